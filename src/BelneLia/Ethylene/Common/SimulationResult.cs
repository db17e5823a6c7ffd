using System.Collections.Generic;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The results of one feed of a simulation case, read from a <c>feedstock</c> element of the
    /// simulation results. A skipped feed has no runs.
    /// </summary>
    public class SimulationResult
    {
        private readonly XmlElement _element;
        private readonly List<SimulationRun> _runs = new List<SimulationRun>();

        /// <summary>
        /// Reads the results of a feed from its <c>feedstock</c> element.
        /// </summary>
        /// <param name="element">The <c>feedstock</c> element.</param>
        public SimulationResult(XmlElement element)
        {
            _element = element;
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == "spyroRun")
                {
                    _runs.Add(new SimulationRun((XmlElement)node));
                }
            }
        }

        /// <summary>
        /// Gets an attribute of the feed, such as "feedstockName", "feedstockType" or
        /// "feedstockProcessedDescription".
        /// </summary>
        /// <param name="name">Attribute name.</param>
        /// <returns>Its value, or an empty string when the feed has no such attribute.</returns>
        public string GetAttributeValue(string name)
        {
            return _element.GetAttribute(name);
        }

        /// <summary>
        /// The runs of the feed, one per operating point.
        /// </summary>
        public List<SimulationRun> Runs
        {
            get { return _runs; }
        }
    }
}
