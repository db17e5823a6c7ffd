using System;
using System.Collections.Generic;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A regression set of a furnace type: which simulation case it regresses, the weight of each
    /// feedstock type and feedstock, the screening of the outputs, and the correlations made from it.
    /// </summary>
    public class RegressionDataSet
    {
        #region Fields
        private readonly FurnaceType _furnaceType;
        private readonly Dictionary<string, FeedTypeInputWeight> _feedstockTypeWeights =
            new Dictionary<string, FeedTypeInputWeight>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, ScreeningParameter> _screeningParameters =
            new Dictionary<string, ScreeningParameter>(StringComparer.Ordinal);
        private string _name;
        private string _description = string.Empty;
        private SimulationCase _simulationCase;
        #endregion

        /// <summary>
        /// Creates a new set of a furnace type.
        /// </summary>
        /// <param name="furnaceType">The furnace type.</param>
        /// <param name="name">Name of the set.</param>
        public RegressionDataSet(FurnaceType furnaceType, string name)
        {
            _furnaceType = furnaceType;
            _name = name ?? string.Empty;
            Status = RegressionSetStatus.New;
            Changed = true;
        }

        #region Properties
        /// <summary>
        /// Name of the set.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value ?? string.Empty;
                MarkChanged();
            }
        }

        /// <summary>
        /// Description of the set.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                MarkChanged();
            }
        }

        /// <summary>
        /// Id of the set in the database; 0 when not stored.
        /// </summary>
        public int DBSeq { get; internal set; }

        /// <summary>
        /// True when the set is removed on the next commit.
        /// </summary>
        public bool MarkedForDelete { get; set; }

        /// <summary>
        /// State of the set, one of New, Updated, OutOfDate, Regressed and Error.
        /// </summary>
        public RegressionSetStatus Status { get; set; }

        /// <summary>
        /// True when the set was made or changed after it was read or stored; the database
        /// layer clears it once the set is stored.
        /// </summary>
        internal bool Changed { get; set; }

        /// <summary>
        /// The furnace type the set belongs to.
        /// </summary>
        public FurnaceType FurnaceType
        {
            get { return _furnaceType; }
        }

        /// <summary>
        /// The simulation case whose results are regressed.
        /// </summary>
        public SimulationCase SimulationCase
        {
            get { return _simulationCase; }
            set
            {
                _simulationCase = value;
                MarkChanged();
            }
        }

        /// <summary>
        /// The regression made from the set (regression XML); null when none is loaded.
        /// </summary>
        public string CorrelationsXml { get; internal set; }

        /// <summary>
        /// The control function of the simulation case: the user function of its derived
        /// parameter and that parameter's unit set (an empty equation in unity when none).
        /// </summary>
        public ControlFunctionObject ControlFunction
        {
            get
            {
                if (_simulationCase != null)
                {
                    foreach (SimulationParam param in _simulationCase.SimulationParameters)
                    {
                        if (!string.IsNullOrEmpty(param.UserFunction))
                        {
                            return new ControlFunctionObject(param.UserFunction, param.UnitSet);
                        }
                    }
                }
                return new ControlFunctionObject(string.Empty, Units.Unity);
            }
        }

        /// <summary>
        /// Weights by feedstock type name (blended feeds under "Blend").
        /// </summary>
        public Dictionary<string, FeedTypeInputWeight> FeedstockTypeWeights
        {
            get { return _feedstockTypeWeights; }
        }

        /// <summary>
        /// Screening of the outputs by output key.
        /// </summary>
        public Dictionary<string, ScreeningParameter> ScreeningParameters
        {
            get { return _screeningParameters; }
        }
        #endregion

        #region Weights and screening
        /// <summary>
        /// Gets the weight of a feedstock type.
        /// </summary>
        /// <param name="feedType">Feedstock type name.</param>
        /// <returns>The weight, or null when the type has none.</returns>
        public FeedTypeInputWeight GetFeedstockTypeWeight(string feedType)
        {
            FeedTypeInputWeight weight;
            return feedType != null && _feedstockTypeWeights.TryGetValue(feedType, out weight) ? weight : null;
        }

        /// <summary>
        /// Sets the weights of a feedstock type and of one of its feedstocks, adding them when absent.
        /// </summary>
        /// <param name="feedType">Feedstock type name.</param>
        /// <param name="feedstock">Feedstock name.</param>
        /// <param name="feedTypeWeight">Weight of the type.</param>
        /// <param name="feedstockWeight">Weight of the feedstock.</param>
        public void SetWeights(string feedType, string feedstock, double feedTypeWeight, double feedstockWeight)
        {
            FeedTypeInputWeight typeWeight = GetFeedstockTypeWeight(feedType);
            if (typeWeight == null)
            {
                typeWeight = new FeedTypeInputWeight(feedTypeWeight);
                _feedstockTypeWeights.Add(feedType, typeWeight);
            }
            else
            {
                typeWeight.Weight = feedTypeWeight;
            }
            typeWeight.SetFeedstockWeight(feedstock, feedstockWeight);
            MarkChanged();
        }

        /// <summary>
        /// Gets the screening of an output.
        /// </summary>
        /// <param name="name">Output key.</param>
        /// <returns>The screening, or null when the output is not screened.</returns>
        public ScreeningParameter GetScreeningParameter(string name)
        {
            ScreeningParameter parameter;
            return _screeningParameters.TryGetValue(name, out parameter) ? parameter : null;
        }

        /// <summary>
        /// Screens an output, replacing any screening it had.
        /// </summary>
        /// <param name="name">Output key.</param>
        /// <returns>The new screening.</returns>
        public ScreeningParameter AddScreeningParameter(string name)
        {
            ScreeningParameter parameter = new ScreeningParameter(name);
            _screeningParameters[name] = parameter;
            MarkChanged();
            return parameter;
        }

        /// <summary>
        /// Replaces the screening with the one read from the next <c>screening</c> element.
        /// </summary>
        /// <param name="reader">Source.</param>
        public void ReadScreeningParametersFromXml(XmlReader reader)
        {
            XmlElement element = SimulationCase.ReadElement(reader, "screening");
            _screeningParameters.Clear();
            if (element != null)
            {
                ReadScreening(element);
            }
        }

        /// <summary>
        /// Writes the screening as a <c>screening</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteScreeningParametersToXml(XmlWriter writer)
        {
            writer.WriteStartElement("screening");
            foreach (ScreeningParameter parameter in _screeningParameters.Values)
            {
                writer.WriteStartElement("parameter");
                writer.WriteAttributeString("name", parameter.ParameterName);
                writer.WriteAttributeString("minChecked", XmlConvert.ToString(parameter.MinChecked));
                writer.WriteAttributeString("minValue", XmlConvert.ToString(parameter.MinValue));
                writer.WriteAttributeString("maxChecked", XmlConvert.ToString(parameter.MaxChecked));
                writer.WriteAttributeString("maxValue", XmlConvert.ToString(parameter.MaxValue));
                writer.WriteAttributeString("simMinValue", XmlConvert.ToString(parameter.SimMinValue));
                writer.WriteAttributeString("simMaxValue", XmlConvert.ToString(parameter.SimMaxValue));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void ReadScreening(XmlElement element)
        {
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                ScreeningParameter parameter = new ScreeningParameter(child.GetAttribute("name"));
                parameter.MinChecked = XmlConvert.ToBoolean(child.GetAttribute("minChecked"));
                parameter.MinValue = XmlConvert.ToDouble(child.GetAttribute("minValue"));
                parameter.MaxChecked = XmlConvert.ToBoolean(child.GetAttribute("maxChecked"));
                parameter.MaxValue = XmlConvert.ToDouble(child.GetAttribute("maxValue"));
                parameter.SimMinValue = XmlConvert.ToDouble(child.GetAttribute("simMinValue"));
                parameter.SimMaxValue = XmlConvert.ToDouble(child.GetAttribute("simMaxValue"));
                _screeningParameters[parameter.ParameterName] = parameter;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the regression input file: the correlation inputs and outputs, the screening,
        /// and every run of the simulation case with its weight.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteRegressionInputsToXml(XmlWriter writer)
        {
            writer.WriteStartElement("regressionInput");
            writer.WriteAttributeString("furnaceType", _furnaceType.Name);
            writer.WriteAttributeString("regressionSet", _name);
            writer.WriteAttributeString("description", _description);
            writer.WriteAttributeString("simulationCase", _simulationCase != null ? _simulationCase.Name : string.Empty);
            writer.WriteStartElement("inputs");
            foreach (string input in FurnaceSupport.StandardFurnaceInputs)
            {
                writer.WriteStartElement("input");
                writer.WriteAttributeString("name", input);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("outputs");
            foreach (string output in FurnaceSupport.StandardFurnaceOutputs)
            {
                writer.WriteStartElement("output");
                writer.WriteAttributeString("name", output);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("screening");
            foreach (ScreeningParameter parameter in _screeningParameters.Values)
            {
                writer.WriteStartElement("parameter");
                writer.WriteAttributeString("name", parameter.ParameterName);
                writer.WriteAttributeString("minChecked", XmlConvert.ToString(parameter.MinChecked));
                writer.WriteAttributeString("min", XmlConvert.ToString(parameter.MinValue));
                writer.WriteAttributeString("maxChecked", XmlConvert.ToString(parameter.MaxChecked));
                writer.WriteAttributeString("max", XmlConvert.ToString(parameter.MaxValue));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("runs");
            if (_simulationCase != null && _simulationCase.SimulationResults != null)
            {
                foreach (SimulationResult result in _simulationCase.SimulationResults)
                {
                    string feedType = result.GetAttributeValue("feedstockType");
                    string feedstock = result.GetAttributeValue("feedstockName");
                    FeedTypeInputWeight typeWeight = GetFeedstockTypeWeight(feedType);
                    FeedstockInputWeight weight = typeWeight != null ? typeWeight.GetFeedstockWeight(feedstock) : null;
                    int index = 1;
                    foreach (SimulationRun run in result.Runs)
                    {
                        writer.WriteStartElement("run");
                        writer.WriteAttributeString("feedstockType", feedType);
                        writer.WriteAttributeString("feedstock", feedstock);
                        writer.WriteAttributeString("index", XmlConvert.ToString(index++));
                        writer.WriteAttributeString("result", run.Result);
                        writer.WriteAttributeString("weight", XmlConvert.ToString(weight != null ? weight.TotalWeight : 0.0));
                        WriteValues(writer, "in", FurnaceSupport.StandardFurnaceInputs, run.Inputs);
                        WriteValues(writer, "out", FurnaceSupport.StandardFurnaceOutputs, run.Outputs);
                        writer.WriteEndElement();
                    }
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static void WriteValues(XmlWriter writer, string elementName, List<string> names, Dictionary<string, double> values)
        {
            foreach (string name in names)
            {
                double value;
                if (values.TryGetValue(name, out value))
                {
                    writer.WriteStartElement(elementName);
                    writer.WriteAttributeString("name", name);
                    writer.WriteAttributeString("value", XmlConvert.ToString(value));
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Takes the description, simulation case, weights and screening of another set; the name
        /// and database id stay.
        /// </summary>
        /// <param name="other">Set to copy.</param>
        public void CopyFrom(RegressionDataSet other)
        {
            _description = other._description;
            _simulationCase = other._simulationCase;
            _feedstockTypeWeights.Clear();
            foreach (KeyValuePair<string, FeedTypeInputWeight> typeWeight in other._feedstockTypeWeights)
            {
                FeedTypeInputWeight copy = new FeedTypeInputWeight(typeWeight.Value.Weight);
                foreach (KeyValuePair<string, FeedstockInputWeight> weight in typeWeight.Value.FeedstockWeights)
                {
                    copy.SetFeedstockWeight(weight.Key, weight.Value.Weight);
                }
                _feedstockTypeWeights.Add(typeWeight.Key, copy);
            }
            _screeningParameters.Clear();
            foreach (ScreeningParameter parameter in other._screeningParameters.Values)
            {
                ScreeningParameter copy = new ScreeningParameter(parameter.ParameterName);
                copy.MinChecked = parameter.MinChecked;
                copy.MinValue = parameter.MinValue;
                copy.MaxChecked = parameter.MaxChecked;
                copy.MaxValue = parameter.MaxValue;
                copy.SimMinValue = parameter.SimMinValue;
                copy.SimMaxValue = parameter.SimMaxValue;
                _screeningParameters.Add(copy.ParameterName, copy);
            }
            MarkChanged();
        }

        /// <summary>
        /// Gives every simulated feed of the simulation case a weight (1 for a new feedstock, the
        /// type's weight kept), so the set covers its current results.
        /// </summary>
        public void Refresh()
        {
            if (_simulationCase == null || _simulationCase.SimulationResults == null)
            {
                return;
            }
            foreach (SimulationResult result in _simulationCase.SimulationResults)
            {
                string feedType = result.GetAttributeValue("feedstockType");
                string feedstock = result.GetAttributeValue("feedstockName");
                FeedTypeInputWeight typeWeight = GetFeedstockTypeWeight(feedType);
                if (typeWeight == null)
                {
                    typeWeight = new FeedTypeInputWeight(1.0);
                    _feedstockTypeWeights.Add(feedType, typeWeight);
                }
                if (typeWeight.GetFeedstockWeight(feedstock) == null)
                {
                    typeWeight.SetFeedstockWeight(feedstock, 1.0);
                    MarkChanged();
                }
            }
        }

        /// <summary>
        /// Notes a change; a regressed set that changes is no longer up to date.
        /// </summary>
        private void MarkChanged()
        {
            Changed = true;
            if (Status == RegressionSetStatus.Regressed)
            {
                Status = RegressionSetStatus.Updated;
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// Writes the set as a <c>regressionSet</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("regressionSet");
            writer.WriteAttributeString("name", _name);
            writer.WriteAttributeString("description", _description);
            writer.WriteAttributeString("dbSeq", XmlConvert.ToString(DBSeq));
            writer.WriteAttributeString("status", Status.ToString());
            if (_simulationCase != null)
            {
                writer.WriteAttributeString("simulationCase", _simulationCase.Name);
            }
            writer.WriteAttributeString("markedForDelete", XmlConvert.ToString(MarkedForDelete));
            writer.WriteStartElement("weights");
            foreach (KeyValuePair<string, FeedTypeInputWeight> typeWeight in _feedstockTypeWeights)
            {
                writer.WriteStartElement("feedType");
                writer.WriteAttributeString("name", typeWeight.Key);
                writer.WriteAttributeString("weight", XmlConvert.ToString(typeWeight.Value.Weight));
                foreach (KeyValuePair<string, FeedstockInputWeight> weight in typeWeight.Value.FeedstockWeights)
                {
                    writer.WriteStartElement("feedstock");
                    writer.WriteAttributeString("name", weight.Key);
                    writer.WriteAttributeString("weight", XmlConvert.ToString(weight.Value.Weight));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            WriteScreeningParametersToXml(writer);
            if (!string.IsNullOrEmpty(CorrelationsXml))
            {
                writer.WriteElementString("correlations", CorrelationsXml);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the set from its <c>regressionSet</c> element; the simulation case is found by
        /// name among the furnace type's cases.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void ReadFromXml(XmlElement element)
        {
            _name = element.GetAttribute("name");
            _description = element.GetAttribute("description");
            Status = DisplayStatus((RegressionSetStatus)Enum.Parse(typeof(RegressionSetStatus), element.GetAttribute("status")));
            MarkedForDelete = XmlConvert.ToBoolean(element.GetAttribute("markedForDelete"));
            _simulationCase = null;
            if (element.HasAttribute("simulationCase"))
            {
                foreach (SimulationCase simulationCase in _furnaceType.SimulationCases)
                {
                    if (simulationCase.Name == element.GetAttribute("simulationCase"))
                    {
                        _simulationCase = simulationCase;
                    }
                }
            }
            _feedstockTypeWeights.Clear();
            _screeningParameters.Clear();
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                if (child.Name == "weights")
                {
                    foreach (XmlNode typeNode in child.ChildNodes)
                    {
                        XmlElement typeElement = typeNode as XmlElement;
                        if (typeElement == null)
                        {
                            continue;
                        }
                        FeedTypeInputWeight typeWeight = new FeedTypeInputWeight(XmlConvert.ToDouble(typeElement.GetAttribute("weight")));
                        foreach (XmlNode feedstockNode in typeElement.ChildNodes)
                        {
                            XmlElement feedstockElement = feedstockNode as XmlElement;
                            if (feedstockElement != null)
                            {
                                typeWeight.SetFeedstockWeight(feedstockElement.GetAttribute("name"), XmlConvert.ToDouble(feedstockElement.GetAttribute("weight")));
                            }
                        }
                        _feedstockTypeWeights[typeElement.GetAttribute("name")] = typeWeight;
                    }
                }
                else if (child.Name == "screening")
                {
                    ReadScreening(child);
                }
                else if (child.Name == "correlations")
                {
                    CorrelationsXml = child.InnerText;
                }
            }
            Changed = false;
        }

        /// <summary>
        /// Gives the state the set holds for a state the database reports.
        /// </summary>
        /// <param name="status">A state of either vocabulary.</param>
        /// <returns>New, Updated, OutOfDate, Regressed or Error.</returns>
        private static RegressionSetStatus DisplayStatus(RegressionSetStatus status)
        {
            switch (status)
            {
                case RegressionSetStatus.NoRegressions:
                    return RegressionSetStatus.New;
                case RegressionSetStatus.RegressionOutOfDate:
                    return RegressionSetStatus.Updated;
                case RegressionSetStatus.SimulationsOutOfDate:
                    return RegressionSetStatus.OutOfDate;
                case RegressionSetStatus.IndexError:
                    return RegressionSetStatus.Error;
                default:
                    return status;
            }
        }
        #endregion
    }
}
