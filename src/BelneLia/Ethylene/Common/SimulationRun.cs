using System;
using System.Collections.Generic;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// One simulator run of a feed at one operating point, read from a <c>spyroRun</c> element of
    /// the simulation results.
    /// </summary>
    public class SimulationRun
    {
        private readonly string _result;
        private readonly string _resultTxt;
        private readonly Dictionary<string, double> _inputs = new Dictionary<string, double>(StringComparer.Ordinal);
        private readonly Dictionary<string, double> _outputs = new Dictionary<string, double>(StringComparer.Ordinal);

        /// <summary>
        /// Reads a run from its <c>spyroRun</c> element: the attributes of the children of
        /// <c>inputs</c> and <c>outputs</c> are its values.
        /// </summary>
        /// <param name="element">The <c>spyroRun</c> element.</param>
        public SimulationRun(XmlElement element)
        {
            _result = element.GetAttribute("result");
            _resultTxt = element.GetAttribute("resultTxt");
            ReadValues(element, "inputs", _inputs);
            ReadValues(element, "outputs", _outputs);
        }

        /// <summary>
        /// Result code of the run, "OK" when it converged and "Error" when it failed.
        /// </summary>
        public string Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Simulator message of the run.
        /// </summary>
        public string ResultTxt
        {
            get { return _resultTxt; }
        }

        /// <summary>
        /// Input values of the run by key (operating parameters and composition).
        /// </summary>
        public Dictionary<string, double> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Output values of the run by key.
        /// </summary>
        public Dictionary<string, double> Outputs
        {
            get { return _outputs; }
        }

        private static void ReadValues(XmlElement element, string groupName, Dictionary<string, double> values)
        {
            foreach (XmlNode group in element.ChildNodes)
            {
                if (group.NodeType != XmlNodeType.Element || group.Name != groupName)
                {
                    continue;
                }
                foreach (XmlNode child in group.ChildNodes)
                {
                    if (child.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    foreach (XmlAttribute attribute in child.Attributes)
                    {
                        values[XmlConvert.DecodeName(attribute.LocalName)] = XmlConvert.ToDouble(attribute.Value);
                    }
                }
            }
        }
    }
}
