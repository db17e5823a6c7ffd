using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A simulation case of a furnace type: the feeds (feedstocks and blends), the ranges of the
    /// operating parameters, the simulator options, and the results of its last run.
    /// </summary>
    public class SimulationCase
    {
        #region Fields
        private readonly FurnaceType _furnaceType;
        private readonly FeedstockBlends _feedstockBlends = new FeedstockBlends();
        private readonly BindingList<BlendSet> _blendSets = new BindingList<BlendSet>();
        private readonly BindingList<SimulationParam> _simulationParameters = new BindingList<SimulationParam>();
        private readonly BindingList<SimulationParam> _adjustmentParameters = new BindingList<SimulationParam>();
        private List<SimulationResult> _simulationResults;
        private XmlElement _simulationResultsElement;
        private string _name = string.Empty;
        private string _description = string.Empty;
        #endregion

        #region Construction
        /// <summary>
        /// Creates a case of a furnace type with its default parameters: flow, steam ratio and
        /// outlet pressure over the furnace type's ranges, inlet temperature at its default, coil
        /// outlet temperature over its warning limits (derivable), each in 2 full factorial steps.
        /// Every other simulator input that is not a standard furnace input is an adjustment.
        /// </summary>
        /// <param name="furnaceType">The furnace type the case belongs to.</param>
        public SimulationCase(FurnaceType furnaceType)
        {
            _furnaceType = furnaceType;
            FillInLimit = 0.1;
            SkipThreshold = 10m;
            InitialRadiantWallTemperature = Units.Temperature.Display.Internal(1000.0);
            IntegrationSteps = 300;
            MaximumConversionError = 0.5;
            Tolerance = 0.001;
            Timeout = TimeSpan.FromSeconds(10.0);

            AddParameter("FLOWR", true, false, furnaceType.MinFlowrate, furnaceType.MaxFlowrate);
            AddParameter("STEAM", true, false, furnaceType.MinSteamHC, furnaceType.MaxSteamHC);
            AddParameter("POUT", true, false, furnaceType.MinOutletPressure, furnaceType.MaxOutletPressure);
            AddParameter("TEMPI", false, false, furnaceType.DefaultCITemp, furnaceType.DefaultCITemp);
            SpyroIOParam coilOutlet = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "COTemp");
            AddParameter("COTemp", true, true, coilOutlet != null ? coilOutlet.LowWarning : 0.0, coilOutlet != null ? coilOutlet.HighWarning : 0.0);
            foreach (SpyroIOParam input in ECSupport.SpyroInputs)
            {
                if (input.Key != "RadWTemp" && GetParameter(_simulationParameters, input.Key) == null
                    && !FurnaceSupport.StandardFurnaceInputs.Contains(input.Key))
                {
                    SimulationParam adjustment = new SimulationParam(input.Key, false, false);
                    adjustment.MinValue = adjustment.MaxValue = 0.5 * (input.LowWarning + input.HighWarning);
                    _adjustmentParameters.Add(adjustment);
                }
            }
        }

        private void AddParameter(string key, bool canVary, bool canDerive, double minValue, double maxValue)
        {
            SimulationParam param = new SimulationParam(key, canVary, canDerive);
            param.MinValue = minValue;
            param.MaxValue = maxValue;
            param.NumberSteps = canVary ? 2 : 0;
            param.FullFactorial = canVary;
            _simulationParameters.Add(param);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the case, unique within its furnace type.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        /// <summary>
        /// Description of the case.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        /// <summary>
        /// Folder the case's files were last exported to.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The furnace type the case belongs to.
        /// </summary>
        public FurnaceType FurnaceType
        {
            get { return _furnaceType; }
        }

        /// <summary>
        /// When set, only the feedstocks of this type are simulated.
        /// </summary>
        public FeedstockType FeedstockType { get; set; }

        /// <summary>
        /// The one feedstock simulated by a <see cref="Common.CaseType.SensitivityCase"/>.
        /// </summary>
        public SRFeedstock CurrentFeedstock { get; set; }

        /// <summary>
        /// What the case is run for.
        /// </summary>
        public CaseType CaseType { get; set; }

        /// <summary>
        /// The blends simulated besides the primary feedstocks.
        /// </summary>
        public FeedstockBlends FeedstockBlends
        {
            get { return _feedstockBlends; }
        }

        /// <summary>
        /// The blend sets the blends are generated from.
        /// </summary>
        public BindingList<BlendSet> BlendSets
        {
            get { return _blendSets; }
        }

        /// <summary>
        /// Fill-in factor for the recommended fill-in blends.
        /// </summary>
        public double FillInLimit { get; set; }

        /// <summary>
        /// True when only the blends are simulated.
        /// </summary>
        public bool IgnorePrimaryFeedstocks { get; set; }

        /// <summary>
        /// True when components the simulator does not know are removed from the feeds.
        /// </summary>
        public bool RemoveIgnoredComponents { get; set; }

        /// <summary>
        /// True when feedstocks with more than <see cref="SkipThreshold"/> percent ignored are skipped.
        /// </summary>
        public bool SkipFeedstocks { get; set; }

        /// <summary>
        /// Percentage of ignored components above which a feedstock is skipped.
        /// </summary>
        public decimal SkipThreshold { get; set; }

        /// <summary>
        /// True when every operating point is also run with a perturbed feed.
        /// </summary>
        public bool PerturbFeedstocks { get; set; }

        /// <summary>
        /// Radiant wall temperature the simulator starts from, internal units.
        /// </summary>
        public double InitialRadiantWallTemperature { get; set; }

        /// <summary>
        /// Number of integration steps along the coil.
        /// </summary>
        public int IntegrationSteps { get; set; }

        /// <summary>
        /// Largest conversion error accepted.
        /// </summary>
        public double MaximumConversionError { get; set; }

        /// <summary>
        /// Least number of full factorial parameters.
        /// </summary>
        public int MinFullFactorialCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Convergence tolerance of the simulator.
        /// </summary>
        public double Tolerance { get; set; }

        /// <summary>
        /// Longest time one run may take.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// True once the case has been run.
        /// </summary>
        public bool IsSimulated { get; set; }

        /// <summary>
        /// True when the last run gave usable results.
        /// </summary>
        public bool IsValidSimulation { get; set; }

        /// <summary>
        /// The operating parameters varied over the runs.
        /// </summary>
        public BindingList<SimulationParam> SimulationParameters
        {
            get { return _simulationParameters; }
        }

        /// <summary>
        /// Single-valued simulator adjustments (advanced options).
        /// </summary>
        public BindingList<SimulationParam> AdjustmentParameters
        {
            get { return _adjustmentParameters; }
        }

        /// <summary>
        /// The results of the last run, one per feed; null until results are read.
        /// </summary>
        public List<SimulationResult> SimulationResults
        {
            get { return _simulationResults; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes a blend set, added by the blend set grid, part of this case: a unique name, one
        /// furnace, the furnace type's flow range and every feedstock type of the furnace type.
        /// </summary>
        /// <param name="blendSet">The new blend set.</param>
        public void InitialiseBlendSet(BlendSet blendSet)
        {
            blendSet.SimulationCase = this;
            if (blendSet.Name.Trim().Length == 0)
            {
                int number = _blendSets.Count;
                do
                {
                    blendSet.Name = string.Format(CultureInfo.CurrentCulture, "Blend set {0}", number++);
                }
                while (blendSet.Status == BlendSet.BlendSetStatus.BadName);
            }
            blendSet.NumberOfFurnaces = 1;
            blendSet.MinFlow = _furnaceType.MinFlowrate;
            blendSet.MaxFlow = _furnaceType.MaxFlowrate;
            blendSet.BlendSetFeedTypes.Clear();
            foreach (FeedstockType feedType in _furnaceType.FeedstockTypes)
            {
                blendSet.BlendSetFeedTypes.Add(new BlendSetFeedType(blendSet, feedType));
            }
        }

        /// <summary>
        /// Tells whether the name is not empty and no other case of the furnace type has it.
        /// </summary>
        /// <returns>True when the name can be used.</returns>
        public bool HasValidName()
        {
            if (_name.Trim().Length == 0)
            {
                return false;
            }
            foreach (SimulationCase other in _furnaceType.SimulationCases)
            {
                if (!ReferenceEquals(other, this) && string.Equals(other.Name.Trim(), _name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the case as a <c>simulationCase</c> element (results are not included).
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("simulationCase");
            writer.WriteAttributeString("name", _name);
            writer.WriteAttributeString("description", _description);
            writer.WriteAttributeString("caseType", CaseType.ToString());
            if (FeedstockType != null)
            {
                writer.WriteAttributeString("feedstockType", FeedstockType.Name);
            }
            writer.WriteAttributeString("fillInLimit", XmlConvert.ToString(FillInLimit));
            writer.WriteAttributeString("ignorePrimaryFeedstocks", XmlConvert.ToString(IgnorePrimaryFeedstocks));
            writer.WriteAttributeString("removeIgnoredComponents", XmlConvert.ToString(RemoveIgnoredComponents));
            writer.WriteAttributeString("skipFeedstocks", XmlConvert.ToString(SkipFeedstocks));
            writer.WriteAttributeString("skipThreshold", XmlConvert.ToString(SkipThreshold));
            writer.WriteAttributeString("perturbFeedstocks", XmlConvert.ToString(PerturbFeedstocks));
            writer.WriteAttributeString("initialRadiantWallTemperature", XmlConvert.ToString(InitialRadiantWallTemperature));
            writer.WriteAttributeString("integrationSteps", XmlConvert.ToString(IntegrationSteps));
            writer.WriteAttributeString("maximumConversionError", XmlConvert.ToString(MaximumConversionError));
            writer.WriteAttributeString("tolerance", XmlConvert.ToString(Tolerance));
            writer.WriteAttributeString("timeout", XmlConvert.ToString(Timeout.TotalSeconds));
            writer.WriteAttributeString("isSimulated", XmlConvert.ToString(IsSimulated));
            writer.WriteAttributeString("isValidSimulation", XmlConvert.ToString(IsValidSimulation));
            writer.WriteStartElement("parameters");
            foreach (SimulationParam param in _simulationParameters)
            {
                param.WriteToXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteStartElement("adjustments");
            foreach (SimulationParam param in _adjustmentParameters)
            {
                param.WriteToXml(writer);
            }
            writer.WriteEndElement();
            _feedstockBlends.WriteToXml(writer);
            writer.WriteStartElement("blendSets");
            foreach (BlendSet blendSet in _blendSets)
            {
                blendSet.WriteToXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the case from the next <c>simulationCase</c> element, replacing its contents
        /// (results are kept).
        /// </summary>
        /// <param name="reader">Source, positioned on or before the element.</param>
        public void ReadFromXml(XmlReader reader)
        {
            XmlElement element = ReadElement(reader, "simulationCase");
            if (element == null)
            {
                throw new XmlException("No simulationCase element found.");
            }
            ReadFromXml(element);
        }

        /// <summary>
        /// Reads the case from its <c>simulationCase</c> element.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void ReadFromXml(XmlElement element)
        {
            _name = element.GetAttribute("name");
            _description = element.GetAttribute("description");
            CaseType = (CaseType)Enum.Parse(typeof(CaseType), element.GetAttribute("caseType"));
            FeedstockType = null;
            if (element.HasAttribute("feedstockType"))
            {
                foreach (FeedstockType feedType in _furnaceType.FeedstockTypes)
                {
                    if (feedType.Name == element.GetAttribute("feedstockType"))
                    {
                        FeedstockType = feedType;
                    }
                }
            }
            FillInLimit = XmlConvert.ToDouble(element.GetAttribute("fillInLimit"));
            IgnorePrimaryFeedstocks = XmlConvert.ToBoolean(element.GetAttribute("ignorePrimaryFeedstocks"));
            RemoveIgnoredComponents = XmlConvert.ToBoolean(element.GetAttribute("removeIgnoredComponents"));
            SkipFeedstocks = XmlConvert.ToBoolean(element.GetAttribute("skipFeedstocks"));
            SkipThreshold = XmlConvert.ToDecimal(element.GetAttribute("skipThreshold"));
            PerturbFeedstocks = XmlConvert.ToBoolean(element.GetAttribute("perturbFeedstocks"));
            InitialRadiantWallTemperature = XmlConvert.ToDouble(element.GetAttribute("initialRadiantWallTemperature"));
            IntegrationSteps = XmlConvert.ToInt32(element.GetAttribute("integrationSteps"));
            MaximumConversionError = XmlConvert.ToDouble(element.GetAttribute("maximumConversionError"));
            Tolerance = XmlConvert.ToDouble(element.GetAttribute("tolerance"));
            Timeout = TimeSpan.FromSeconds(XmlConvert.ToDouble(element.GetAttribute("timeout")));
            IsSimulated = XmlConvert.ToBoolean(element.GetAttribute("isSimulated"));
            IsValidSimulation = XmlConvert.ToBoolean(element.GetAttribute("isValidSimulation"));
            _feedstockBlends.Clear();
            _blendSets.Clear();
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                switch (child.Name)
                {
                    case "parameters":
                        ReadParameters(child, _simulationParameters);
                        break;
                    case "adjustments":
                        ReadParameters(child, _adjustmentParameters);
                        break;
                    case "feedstockBlends":
                        _feedstockBlends.ReadFromXml(child);
                        break;
                    case "blendSets":
                        foreach (XmlNode blendSetNode in child.ChildNodes)
                        {
                            if (blendSetNode.NodeType == XmlNodeType.Element)
                            {
                                BlendSet blendSet = new BlendSet();
                                blendSet.ReadFromXml((XmlElement)blendSetNode, this);
                                _blendSets.Add(blendSet);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the results of a run from simulation results XML (the <c>simulationResults</c>
        /// element, alone or inside another document) and marks the case simulated.
        /// </summary>
        /// <param name="stream">Source.</param>
        public void ReadSimulationSetFromStream(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            XmlElement element = document.DocumentElement.Name == "simulationResults"
                ? document.DocumentElement
                : (XmlElement)document.DocumentElement.SelectSingleNode("//simulationResults");
            if (element == null)
            {
                throw new XmlException("No simulationResults element found.");
            }
            List<SimulationResult> results = new List<SimulationResult>();
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == "feedstock")
                {
                    results.Add(new SimulationResult((XmlElement)node));
                }
            }
            _simulationResultsElement = element;
            _simulationResults = results;
            IsSimulated = true;
        }

        /// <summary>
        /// Writes the results last read, as their <c>simulationResults</c> element; nothing when
        /// the case holds no results.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteSimulationResultsToXml(XmlWriter writer)
        {
            if (_simulationResultsElement != null)
            {
                _simulationResultsElement.WriteTo(writer);
            }
        }

        /// <summary>
        /// Reads the next element of the given name from a reader into a DOM element.
        /// </summary>
        /// <param name="reader">Source, positioned on or before the element.</param>
        /// <param name="name">Element name.</param>
        /// <returns>The element, or null when there is none.</returns>
        internal static XmlElement ReadElement(XmlReader reader, string name)
        {
            reader.MoveToContent();
            if ((reader.NodeType != XmlNodeType.Element || reader.Name != name) && !reader.ReadToFollowing(name))
            {
                return null;
            }
            return (XmlElement)new XmlDocument().ReadNode(reader);
        }

        private static SimulationParam GetParameter(IList<SimulationParam> parameters, string key)
        {
            foreach (SimulationParam param in parameters)
            {
                if (param.Key == key)
                {
                    return param;
                }
            }
            return null;
        }

        private static void ReadParameters(XmlElement element, BindingList<SimulationParam> parameters)
        {
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement child = (XmlElement)node;
                SimulationParam param = GetParameter(parameters, child.GetAttribute("key"));
                if (param != null)
                {
                    param.ReadFromXml(child);
                }
            }
        }
        #endregion
    }
}
