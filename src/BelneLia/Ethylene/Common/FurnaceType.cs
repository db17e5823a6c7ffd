using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A type of cracking furnace: its geometry and operating limits, the feedstock types it
    /// processes, its simulation cases and its regression sets.
    /// </summary>
    public class FurnaceType
    {
        #region Fields
        private readonly BindingList<FeedstockType> _feedstockTypes = new BindingList<FeedstockType>();
        private readonly BindingList<SimulationCase> _simulationCases = new BindingList<SimulationCase>();
        private readonly BindingList<RegressionDataSet> _regressionSets = new BindingList<RegressionDataSet>();
        private string _name = string.Empty;
        private string _description = string.Empty;
        #endregion

        #region Construction
        /// <summary>
        /// Creates a furnace type with one coil, geometry 1, and operating limits taken from the
        /// simulator's warning limits (flow, steam ratio, outlet pressure; inlet temperature at
        /// the middle of its limits).
        /// </summary>
        public FurnaceType()
        {
            SpyroId = 1;
            NumberOfCoils = 1;
            SpyroIOParam flow = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "FLOWR");
            if (flow != null)
            {
                MinFlowrate = EndOfLifeFlowrate = flow.LowWarning;
                MaxFlowrate = flow.HighWarning;
            }
            SpyroIOParam steam = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "STEAM");
            if (steam != null)
            {
                MinSteamHC = steam.LowWarning;
                MaxSteamHC = steam.HighWarning;
            }
            SpyroIOParam pressure = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "POUT");
            if (pressure != null)
            {
                MinOutletPressure = pressure.LowWarning;
                MaxOutletPressure = pressure.HighWarning;
            }
            SpyroIOParam inletTemperature = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "TEMPI");
            if (inletTemperature != null)
            {
                DefaultCITemp = 0.5 * (inletTemperature.LowWarning + inletTemperature.HighWarning);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the furnace type, unique among the furnace types.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        /// <summary>
        /// Description of the furnace type.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        /// <summary>
        /// File the furnace type was last imported from or exported to; null when none.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Id of the furnace type in the database; 0 when not stored.
        /// </summary>
        public int DBSeq { get; internal set; }

        /// <summary>
        /// One-based id of the simulator geometry.
        /// </summary>
        public int SpyroId { get; set; }

        /// <summary>
        /// Number of coils of the furnace.
        /// </summary>
        public int NumberOfCoils { get; set; }

        /// <summary>
        /// True when the geometry is valid and the furnace type processes at least one feedstock.
        /// </summary>
        public bool CanSimulate
        {
            get
            {
                if (!ECSupport.SpyroGeometryIdValid(SpyroId))
                {
                    return false;
                }
                foreach (FeedstockType feedType in _feedstockTypes)
                {
                    if (feedType.Feedstocks.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Default crossover (coil inlet) temperature, internal units.
        /// </summary>
        public double DefaultCITemp { get; set; }

        /// <summary>
        /// Hydrocarbon flow at the end of the run, internal units.
        /// </summary>
        public double EndOfLifeFlowrate { get; set; }

        /// <summary>
        /// Least hydrocarbon flow into the furnace, internal units.
        /// </summary>
        public double MinFlowrate { get; set; }

        /// <summary>
        /// Most hydrocarbon flow into the furnace, internal units.
        /// </summary>
        public double MaxFlowrate { get; set; }

        /// <summary>
        /// Least coil outlet pressure, internal units.
        /// </summary>
        public double MinOutletPressure { get; set; }

        /// <summary>
        /// Most coil outlet pressure, internal units.
        /// </summary>
        public double MaxOutletPressure { get; set; }

        /// <summary>
        /// Least steam to hydrocarbon ratio.
        /// </summary>
        public double MinSteamHC { get; set; }

        /// <summary>
        /// Most steam to hydrocarbon ratio.
        /// </summary>
        public double MaxSteamHC { get; set; }

        /// <summary>
        /// The feedstock types the furnace type processes.
        /// </summary>
        public BindingList<FeedstockType> FeedstockTypes
        {
            get { return _feedstockTypes; }
        }

        /// <summary>
        /// The simulation cases of the furnace type.
        /// </summary>
        public BindingList<SimulationCase> SimulationCases
        {
            get { return _simulationCases; }
        }

        /// <summary>
        /// The case new regression sets are based on: the first simulated case, else the first
        /// case; null when there is none.
        /// </summary>
        public SimulationCase DefaultSimulationCase
        {
            get
            {
                foreach (SimulationCase simulationCase in _simulationCases)
                {
                    if (simulationCase.IsSimulated)
                    {
                        return simulationCase;
                    }
                }
                return _simulationCases.Count > 0 ? _simulationCases[0] : null;
            }
        }

        /// <summary>
        /// The regression sets of the furnace type.
        /// </summary>
        public BindingList<RegressionDataSet> RegressionSets
        {
            get { return _regressionSets; }
        }

        /// <summary>
        /// The sets shown for regression: all sets, in the same order as <see cref="RegressionSets"/>
        /// (sets marked for delete are hidden by the grid, unsimulated ones are skipped on export).
        /// </summary>
        public BindingList<RegressionDataSet> RegressableRegressionSets
        {
            get { return _regressionSets; }
        }

        /// <summary>
        /// A new list of the sets that are regressed.
        /// </summary>
        public BindingList<RegressionDataSet> RegressedRegressionSets
        {
            get
            {
                BindingList<RegressionDataSet> result = new BindingList<RegressionDataSet>();
                foreach (RegressionDataSet regressionSet in _regressionSets)
                {
                    if (regressionSet.Status == RegressionSetStatus.Regressed && !regressionSet.MarkedForDelete)
                    {
                        result.Add(regressionSet);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// True when a set was made, changed or marked for delete since it was read or stored,
        /// so there is something to commit.
        /// </summary>
        public bool RegressionSetsDirty
        {
            get
            {
                foreach (RegressionDataSet regressionSet in _regressionSets)
                {
                    if (regressionSet.MarkedForDelete || regressionSet.Changed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region Feedstock types
        /// <summary>
        /// Tells whether the furnace type processes a feedstock type.
        /// </summary>
        /// <param name="feedstockType">The feedstock type.</param>
        /// <returns>True when it does.</returns>
        public bool FeedstockTypesContains(FeedstockType feedstockType)
        {
            return _feedstockTypes.Contains(feedstockType);
        }

        /// <summary>
        /// Links a feedstock type to the furnace type, on both sides.
        /// </summary>
        /// <param name="feedstockType">The feedstock type.</param>
        public void AddFeedstockType(FeedstockType feedstockType)
        {
            if (!_feedstockTypes.Contains(feedstockType))
            {
                _feedstockTypes.Add(feedstockType);
            }
            if (!feedstockType.FurnaceTypes.Contains(this))
            {
                feedstockType.AddFurnaceType(this);
            }
        }

        /// <summary>
        /// Unlinks a feedstock type from the furnace type, on both sides.
        /// </summary>
        /// <param name="feedstockType">The feedstock type.</param>
        public void RemoveFeedstockType(FeedstockType feedstockType)
        {
            _feedstockTypes.Remove(feedstockType);
            if (feedstockType.FurnaceTypes.Contains(this))
            {
                feedstockType.RemoveFurnaceType(this);
            }
        }

        /// <summary>
        /// Finds a feedstock among the feedstock types of the furnace type.
        /// </summary>
        /// <param name="name">Feedstock name.</param>
        /// <returns>The feedstock, or null when none has the name.</returns>
        public SRFeedstock GetFeedstockByName(string name)
        {
            foreach (FeedstockType feedType in _feedstockTypes)
            {
                foreach (SRFeedstock feedstock in feedType.Feedstocks)
                {
                    if (feedstock.Name == name)
                    {
                        return feedstock;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Simulation cases and regression sets
        /// <summary>
        /// Adds a new case named "Case N" with the furnace type's defaults.
        /// </summary>
        /// <returns>The new case.</returns>
        public SimulationCase NewSimulationCase()
        {
            SimulationCase simulationCase = new SimulationCase(this);
            int number = _simulationCases.Count + 1;
            _simulationCases.Add(simulationCase);
            do
            {
                simulationCase.Name = string.Format(CultureInfo.CurrentCulture, "Case {0}", number++);
            }
            while (!simulationCase.HasValidName());
            return simulationCase;
        }

        /// <summary>
        /// Removes a case; regression sets based on it lose their case.
        /// </summary>
        /// <param name="simulationCase">The case.</param>
        public void DeleteSimulationCase(SimulationCase simulationCase)
        {
            _simulationCases.Remove(simulationCase);
            foreach (RegressionDataSet regressionSet in _regressionSets)
            {
                if (ReferenceEquals(regressionSet.SimulationCase, simulationCase))
                {
                    regressionSet.SimulationCase = null;
                }
            }
        }

        /// <summary>
        /// Adds a new regression set based on the default simulation case. A name already used
        /// gets a number: "Name (2)", "Name (3)", ...
        /// </summary>
        /// <param name="name">Wanted name.</param>
        /// <returns>The new set.</returns>
        public RegressionDataSet NewRegressionSet(string name)
        {
            string uniqueName = name;
            for (int number = 2; GetRegressionSetByName(uniqueName) != null; number++)
            {
                uniqueName = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, number);
            }
            RegressionDataSet regressionSet = new RegressionDataSet(this, uniqueName);
            regressionSet.SimulationCase = DefaultSimulationCase;
            _regressionSets.Add(regressionSet);
            return regressionSet;
        }

        /// <summary>
        /// Finds a regression set by name (ignoring case).
        /// </summary>
        /// <param name="name">Set name.</param>
        /// <param name="create">True to add a new set of that name when none has it.</param>
        /// <returns>The set, or null when none has the name and none is created.</returns>
        public RegressionDataSet GetRegressionSetByName(string name, bool create = false)
        {
            foreach (RegressionDataSet regressionSet in _regressionSets)
            {
                if (string.Equals(regressionSet.Name, name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return regressionSet;
                }
            }
            return create ? NewRegressionSet(name) : null;
        }

        /// <summary>
        /// Finds a regression set by its database id.
        /// </summary>
        /// <param name="seq">Database id.</param>
        /// <returns>The set, or null when none has the id.</returns>
        public RegressionDataSet GetRegressionSetBySeq(int? seq)
        {
            foreach (RegressionDataSet regressionSet in _regressionSets)
            {
                if (seq.HasValue && regressionSet.DBSeq == seq.Value)
                {
                    return regressionSet;
                }
            }
            return null;
        }
        #endregion

        #region Names and XML
        /// <summary>
        /// The furnace type's name, as lists show it and look it up by.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Tells whether a name could be given to this furnace type: not empty and not used by
        /// another furnace type (ignoring case).
        /// </summary>
        /// <param name="name">Wanted name.</param>
        /// <returns>True when it can be used.</returns>
        public bool IsValidName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            foreach (FurnaceType other in ECSupport.FurnaceTypeList)
            {
                if (!ReferenceEquals(other, this) && string.Equals(other.Name.Trim(), name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the furnace type with its feedstock type names, cases and regression sets as a
        /// <c>furnaceType</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("furnaceType");
            writer.WriteAttributeString("name", _name);
            writer.WriteAttributeString("description", _description);
            writer.WriteAttributeString("dbSeq", XmlConvert.ToString(DBSeq));
            writer.WriteAttributeString("spyroId", XmlConvert.ToString(SpyroId));
            writer.WriteAttributeString("numberOfCoils", XmlConvert.ToString(NumberOfCoils));
            writer.WriteAttributeString("defaultCITemp", XmlConvert.ToString(DefaultCITemp));
            writer.WriteAttributeString("endOfLifeFlowrate", XmlConvert.ToString(EndOfLifeFlowrate));
            writer.WriteAttributeString("minFlowrate", XmlConvert.ToString(MinFlowrate));
            writer.WriteAttributeString("maxFlowrate", XmlConvert.ToString(MaxFlowrate));
            writer.WriteAttributeString("minOutletPressure", XmlConvert.ToString(MinOutletPressure));
            writer.WriteAttributeString("maxOutletPressure", XmlConvert.ToString(MaxOutletPressure));
            writer.WriteAttributeString("minSteamHC", XmlConvert.ToString(MinSteamHC));
            writer.WriteAttributeString("maxSteamHC", XmlConvert.ToString(MaxSteamHC));
            writer.WriteStartElement("feedstockTypes");
            foreach (FeedstockType feedType in _feedstockTypes)
            {
                writer.WriteStartElement("feedstockType");
                writer.WriteAttributeString("name", feedType.Name);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("simulationCases");
            foreach (SimulationCase simulationCase in _simulationCases)
            {
                simulationCase.WriteToXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteStartElement("regressionSets");
            foreach (RegressionDataSet regressionSet in _regressionSets)
            {
                regressionSet.WriteToXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads a furnace type from the next <c>furnaceType</c> element and puts it into
        /// <see cref="ECSupport.FurnaceTypeList"/>, in place of a furnace type of the same name.
        /// Feedstock types are linked by name; unknown names are left out.
        /// </summary>
        /// <param name="reader">Source, positioned on or before the element.</param>
        /// <returns>The furnace type read.</returns>
        public static FurnaceType ReadFromXml(XmlReader reader)
        {
            XmlElement element = SimulationCase.ReadElement(reader, "furnaceType");
            if (element == null)
            {
                throw new XmlException("No furnaceType element found.");
            }
            FurnaceType furnaceType = new FurnaceType();
            furnaceType._name = element.GetAttribute("name");
            furnaceType._description = element.GetAttribute("description");
            furnaceType.SpyroId = XmlConvert.ToInt32(element.GetAttribute("spyroId"));
            furnaceType.NumberOfCoils = XmlConvert.ToInt32(element.GetAttribute("numberOfCoils"));
            furnaceType.DefaultCITemp = XmlConvert.ToDouble(element.GetAttribute("defaultCITemp"));
            furnaceType.EndOfLifeFlowrate = XmlConvert.ToDouble(element.GetAttribute("endOfLifeFlowrate"));
            furnaceType.MinFlowrate = XmlConvert.ToDouble(element.GetAttribute("minFlowrate"));
            furnaceType.MaxFlowrate = XmlConvert.ToDouble(element.GetAttribute("maxFlowrate"));
            furnaceType.MinOutletPressure = XmlConvert.ToDouble(element.GetAttribute("minOutletPressure"));
            furnaceType.MaxOutletPressure = XmlConvert.ToDouble(element.GetAttribute("maxOutletPressure"));
            furnaceType.MinSteamHC = XmlConvert.ToDouble(element.GetAttribute("minSteamHC"));
            furnaceType.MaxSteamHC = XmlConvert.ToDouble(element.GetAttribute("maxSteamHC"));

            // The furnace type takes its place in the list first, so the feedstock type links made
            // below and the case names checked against the list refer to the type kept.
            BindingList<FurnaceType> list = ECSupport.FurnaceTypeList;
            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (string.Equals(list[i].Name, furnaceType._name, StringComparison.CurrentCultureIgnoreCase))
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                FurnaceType old = list[index];
                while (old._feedstockTypes.Count > 0)
                {
                    old.RemoveFeedstockType(old._feedstockTypes[0]);
                }
                // The id is the replaced type's: a file's id is another database's.
                furnaceType.DBSeq = old.DBSeq;
                list[index] = furnaceType;
            }
            else
            {
                list.Add(furnaceType);
            }

            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                foreach (XmlNode itemNode in child.ChildNodes)
                {
                    XmlElement item = itemNode as XmlElement;
                    if (item == null)
                    {
                        continue;
                    }
                    if (child.Name == "feedstockTypes")
                    {
                        FeedstockType feedType = ECSupport.GetFeedstockTypeByName(item.GetAttribute("name"));
                        if (feedType != null)
                        {
                            furnaceType.AddFeedstockType(feedType);
                        }
                    }
                    else if (child.Name == "simulationCases")
                    {
                        SimulationCase simulationCase = new SimulationCase(furnaceType);
                        simulationCase.ReadFromXml(item);
                        furnaceType._simulationCases.Add(simulationCase);
                    }
                    else if (child.Name == "regressionSets")
                    {
                        RegressionDataSet regressionSet = new RegressionDataSet(furnaceType, null);
                        regressionSet.ReadFromXml(item);
                        furnaceType._regressionSets.Add(regressionSet);
                    }
                }
            }
            return furnaceType;
        }
        #endregion
    }
}
