using System;
using System.Globalization;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The share a feedstock type may take in the blends of a blend set, given as flows (for the
    /// whole set of furnaces) and as percentages. The effective fractions combine both limits.
    /// </summary>
    public class BlendSetFeedType
    {
        private readonly BlendSet _blendSet;
        private readonly FeedstockType _feedType;
        private double _minFlow;
        private double _maxFlow = double.NaN;
        private double _minPercent;
        private double _maxPercent = 100.0;

        /// <summary>
        /// Creates the limits of a feedstock type in a blend set: no flow limits, 0 to 100 %.
        /// </summary>
        /// <param name="blendSet">The blend set.</param>
        /// <param name="feedType">The feedstock type.</param>
        public BlendSetFeedType(BlendSet blendSet, FeedstockType feedType)
        {
            _blendSet = blendSet;
            _feedType = feedType;
        }

        /// <summary>
        /// The feedstock type.
        /// </summary>
        public FeedstockType FeedType
        {
            get { return _feedType; }
        }

        /// <summary>
        /// Name of the feedstock type.
        /// </summary>
        public string TypeName
        {
            get { return _feedType.Name; }
        }

        /// <summary>
        /// Least flow of this type into the whole set of furnaces, display units. Text that is not
        /// a non-negative number at most the maximum flow is refused.
        /// </summary>
        public string MinFlowText
        {
            get { return FlowText(_minFlow); }
            set
            {
                double flow;
                if (string.IsNullOrWhiteSpace(value))
                {
                    _minFlow = 0.0;
                }
                else if (TryParse(value, out flow))
                {
                    flow = Units.MassFlowrate.Display.Internal(flow);
                    if (flow >= 0.0 && (double.IsNaN(_maxFlow) || flow <= _maxFlow))
                    {
                        _minFlow = flow;
                    }
                }
            }
        }

        /// <summary>
        /// Most flow of this type into the whole set of furnaces, display units; empty for no
        /// limit. Text below the minimum flow is refused.
        /// </summary>
        public string MaxFlowText
        {
            get { return FlowText(_maxFlow); }
            set
            {
                double flow;
                if (string.IsNullOrWhiteSpace(value))
                {
                    _maxFlow = double.NaN;
                }
                else if (TryParse(value, out flow))
                {
                    flow = Units.MassFlowrate.Display.Internal(flow);
                    if (flow >= _minFlow)
                    {
                        _maxFlow = flow;
                    }
                }
            }
        }

        /// <summary>
        /// Least percentage of this type in a blend. Text outside 0 to the maximum percentage is
        /// refused.
        /// </summary>
        public string MinPercentText
        {
            get { return _minPercent.ToString("N2", CultureInfo.CurrentCulture); }
            set
            {
                double percent;
                if (TryParse(value, out percent) && percent >= 0.0 && percent <= _maxPercent)
                {
                    _minPercent = percent;
                }
            }
        }

        /// <summary>
        /// Most percentage of this type in a blend. Text outside the minimum percentage to 100 is
        /// refused.
        /// </summary>
        public string MaxPercentText
        {
            get { return _maxPercent.ToString("N2", CultureInfo.CurrentCulture); }
            set
            {
                double percent;
                if (TryParse(value, out percent) && percent >= _minPercent && percent <= 100.0)
                {
                    _maxPercent = percent;
                }
            }
        }

        /// <summary>
        /// The effective range as "min - max" percent.
        /// </summary>
        public string EffectivePercent
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:N2} - {1:N2}",
                    100.0 * MinEffectiveFraction, 100.0 * MaxEffectiveFraction);
            }
        }

        /// <summary>
        /// Least fraction of this type in a blend: the larger of the minimum percentage and the
        /// minimum flow over the set's largest total flow.
        /// </summary>
        public double MinEffectiveFraction
        {
            get
            {
                double fraction = _minPercent / 100.0;
                double total = _blendSet.MaxFlow * _blendSet.NumberOfFurnaces;
                if (total > 0.0)
                {
                    fraction = Math.Max(fraction, _minFlow / total);
                }
                return Math.Min(1.0, Math.Max(0.0, fraction));
            }
        }

        /// <summary>
        /// Most fraction of this type in a blend: the smaller of the maximum percentage and the
        /// maximum flow over the set's smallest total flow.
        /// </summary>
        public double MaxEffectiveFraction
        {
            get
            {
                double fraction = _maxPercent / 100.0;
                double total = _blendSet.MinFlow * _blendSet.NumberOfFurnaces;
                if (!double.IsNaN(_maxFlow) && total > 0.0)
                {
                    fraction = Math.Min(fraction, _maxFlow / total);
                }
                return Math.Min(1.0, Math.Max(0.0, fraction));
            }
        }

        /// <summary>
        /// Writes the limits as a <c>feedType</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("feedType");
            writer.WriteAttributeString("name", _feedType.Name);
            writer.WriteAttributeString("minFlow", XmlConvert.ToString(_minFlow));
            if (!double.IsNaN(_maxFlow))
            {
                writer.WriteAttributeString("maxFlow", XmlConvert.ToString(_maxFlow));
            }
            writer.WriteAttributeString("minPercent", XmlConvert.ToString(_minPercent));
            writer.WriteAttributeString("maxPercent", XmlConvert.ToString(_maxPercent));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the limits from a <c>feedType</c> element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void ReadFromXml(XmlElement element)
        {
            _minFlow = XmlConvert.ToDouble(element.GetAttribute("minFlow"));
            _maxFlow = element.HasAttribute("maxFlow") ? XmlConvert.ToDouble(element.GetAttribute("maxFlow")) : double.NaN;
            _minPercent = XmlConvert.ToDouble(element.GetAttribute("minPercent"));
            _maxPercent = XmlConvert.ToDouble(element.GetAttribute("maxPercent"));
        }

        private static string FlowText(double flow)
        {
            return double.IsNaN(flow) ? string.Empty : Units.MassFlowrate.Display.External(flow).ToString("N2", CultureInfo.CurrentCulture);
        }

        private static bool TryParse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value);
        }
    }
}
