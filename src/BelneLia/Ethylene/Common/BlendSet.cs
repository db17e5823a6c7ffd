using System;
using System.ComponentModel;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A group of furnaces fed from the same feedstock types: the limits of each type, the
    /// component maxima, and the blends generated within them.
    /// </summary>
    public class BlendSet
    {
        /// <summary>
        /// What keeps a blend set from being used.
        /// </summary>
        public enum BlendSetStatus
        {
            /// <summary>
            /// Nothing: the set can be used.
            /// </summary>
            Valid,
            /// <summary>
            /// The name is empty or another set of the case has it.
            /// </summary>
            BadName,
            /// <summary>
            /// No feedstock type may take part in a blend.
            /// </summary>
            NoBlends,
            /// <summary>
            /// The least fractions of the feedstock types add up to more than one.
            /// </summary>
            MinOutOfRange,
            /// <summary>
            /// The most fractions of the feedstock types add up to less than one.
            /// </summary>
            MaxOutOfRange,
            /// <summary>
            /// No blends have been generated.
            /// </summary>
            NoBlendsGenerated
        }

        private readonly FeedstockBlends _blends = new FeedstockBlends();
        private readonly BindingList<BlendSetFeedType> _blendSetFeedTypes = new BindingList<BlendSetFeedType>();
        private readonly FullCharacterisation _componentMaxima = new FullCharacterisation();
        private string _name = string.Empty;

        /// <summary>
        /// Creates an empty set for one furnace whose component maxima set no limit (100 %).
        /// </summary>
        public BlendSet()
        {
            NumberOfFurnaces = 1;
            foreach (ComponentEntry entry in _componentMaxima.Composition)
            {
                entry.ComponentFraction = 100.0;
            }
        }

        /// <summary>
        /// Name of the set, unique within its simulation case.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        /// <summary>
        /// The simulation case the set belongs to; set by <see cref="Common.SimulationCase.InitialiseBlendSet"/>.
        /// </summary>
        public SimulationCase SimulationCase { get; internal set; }

        /// <summary>
        /// Number of furnaces the set feeds.
        /// </summary>
        public int NumberOfFurnaces { get; set; }

        /// <summary>
        /// Least flow into one furnace, internal units.
        /// </summary>
        public double MinFlow { get; set; }

        /// <summary>
        /// Most flow into one furnace, internal units.
        /// </summary>
        public double MaxFlow { get; set; }

        /// <summary>
        /// The blends of the set.
        /// </summary>
        public FeedstockBlends Blends
        {
            get { return _blends; }
        }

        /// <summary>
        /// Limits of each feedstock type of the furnace type.
        /// </summary>
        public BindingList<BlendSetFeedType> BlendSetFeedTypes
        {
            get { return _blendSetFeedTypes; }
        }

        /// <summary>
        /// Most percentage of each component in a blend; 100 sets no limit.
        /// </summary>
        public FullCharacterisation ComponentMaxima
        {
            get { return _componentMaxima; }
        }

        /// <summary>
        /// The first problem that keeps the set from being used, or <see cref="BlendSetStatus.Valid"/>.
        /// </summary>
        public BlendSetStatus Status
        {
            get
            {
                if (_name.Trim().Length == 0 || !HasUniqueName())
                {
                    return BlendSetStatus.BadName;
                }
                double minSum = 0.0;
                double maxSum = 0.0;
                foreach (BlendSetFeedType feedType in _blendSetFeedTypes)
                {
                    minSum += feedType.MinEffectiveFraction;
                    maxSum += feedType.MaxEffectiveFraction;
                }
                if (maxSum <= 0.0)
                {
                    return BlendSetStatus.NoBlends;
                }
                if (minSum > 1.0 + 1e-9)
                {
                    return BlendSetStatus.MinOutOfRange;
                }
                if (maxSum < 1.0 - 1e-9)
                {
                    return BlendSetStatus.MaxOutOfRange;
                }
                return _blends.Blends.Count == 0 ? BlendSetStatus.NoBlendsGenerated : BlendSetStatus.Valid;
            }
        }

        /// <summary>
        /// Writes the set as a <c>blendSet</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("blendSet");
            writer.WriteAttributeString("name", _name);
            writer.WriteAttributeString("numberOfFurnaces", XmlConvert.ToString(NumberOfFurnaces));
            writer.WriteAttributeString("minFlow", XmlConvert.ToString(MinFlow));
            writer.WriteAttributeString("maxFlow", XmlConvert.ToString(MaxFlow));
            foreach (BlendSetFeedType feedType in _blendSetFeedTypes)
            {
                feedType.WriteToXml(writer);
            }
            // Only limits are written; a component not written has no limit (100 %).
            foreach (ComponentEntry entry in _componentMaxima.Composition)
            {
                if (entry.ComponentFraction >= 100.0)
                {
                    continue;
                }
                writer.WriteStartElement("componentMaximum");
                writer.WriteAttributeString("name", entry.Component);
                writer.WriteAttributeString("fraction", XmlConvert.ToString(entry.ComponentFraction));
                writer.WriteEndElement();
            }
            _blends.WriteToXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the set from its <c>blendSet</c> element. Feedstock types are found by name among
        /// those of the case's furnace type; unknown ones are left out.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="simulationCase">The case the set belongs to.</param>
        public void ReadFromXml(XmlElement element, SimulationCase simulationCase)
        {
            SimulationCase = simulationCase;
            _name = element.GetAttribute("name");
            NumberOfFurnaces = XmlConvert.ToInt32(element.GetAttribute("numberOfFurnaces"));
            MinFlow = XmlConvert.ToDouble(element.GetAttribute("minFlow"));
            MaxFlow = XmlConvert.ToDouble(element.GetAttribute("maxFlow"));
            _blendSetFeedTypes.Clear();
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                if (child.Name == "feedType")
                {
                    FeedstockType feedType = FindFeedType(simulationCase, child.GetAttribute("name"));
                    if (feedType != null)
                    {
                        BlendSetFeedType blendSetFeedType = new BlendSetFeedType(this, feedType);
                        blendSetFeedType.ReadFromXml(child);
                        _blendSetFeedTypes.Add(blendSetFeedType);
                    }
                }
                else if (child.Name == "componentMaximum")
                {
                    ComponentEntry entry = _componentMaxima.GetComponentByName(child.GetAttribute("name"));
                    if (entry == null)
                    {
                        entry = new ComponentEntry();
                        entry.Component = child.GetAttribute("name");
                        _componentMaxima.Composition.Add(entry);
                    }
                    entry.ComponentFraction = XmlConvert.ToDouble(child.GetAttribute("fraction"));
                }
                else if (child.Name == "feedstockBlends")
                {
                    _blends.ReadFromXml(child);
                }
            }
        }

        private bool HasUniqueName()
        {
            if (SimulationCase == null)
            {
                return true;
            }
            foreach (BlendSet other in SimulationCase.BlendSets)
            {
                if (!ReferenceEquals(other, this) && string.Equals(other.Name.Trim(), _name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        private static FeedstockType FindFeedType(SimulationCase simulationCase, string name)
        {
            foreach (FeedstockType feedType in simulationCase.FurnaceType.FeedstockTypes)
            {
                if (feedType.Name == name)
                {
                    return feedType;
                }
            }
            return null;
        }
    }
}
