using System;
using System.Collections.Generic;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The blend table of a simulation case or blend set: Blends[i][j] is the fraction of
    /// feedstock FeedstockNames[j] in blend i, and BlendSources[i] tells where blend i came from.
    /// </summary>
    public class FeedstockBlends
    {
        private readonly List<List<double>> _blends = new List<List<double>>();
        private readonly List<BlendSource> _blendSources = new List<BlendSource>();
        private readonly List<string> _feedstockNames = new List<string>();

        /// <summary>
        /// How the blends become feeds.
        /// </summary>
        public BlendModel BlendModel { get; set; }

        /// <summary>
        /// The blends, each a list of fractions aligned with <see cref="FeedstockNames"/>.
        /// </summary>
        public List<List<double>> Blends
        {
            get { return _blends; }
        }

        /// <summary>
        /// Where each blend came from, aligned with <see cref="Blends"/>.
        /// </summary>
        public List<BlendSource> BlendSources
        {
            get { return _blendSources; }
        }

        /// <summary>
        /// The feedstocks named in the blends.
        /// </summary>
        public List<string> FeedstockNames
        {
            get { return _feedstockNames; }
        }

        /// <summary>
        /// Sets the fraction of a feedstock in a blend. A feedstock not yet named gets a column of
        /// zeros, and blends up to the index are added as needed.
        /// </summary>
        /// <param name="feedstockName">Feedstock name.</param>
        /// <param name="blendIndex">Zero-based blend index.</param>
        /// <param name="value">Fraction of the feedstock in the blend.</param>
        /// <param name="source">Where the blend came from.</param>
        public void SetBlendValue(string feedstockName, int blendIndex, double value, BlendSource source)
        {
            // The callers may clear names and blends without the sources; sources beyond the
            // blends are stale.
            if (_blendSources.Count > _blends.Count)
            {
                _blendSources.RemoveRange(_blends.Count, _blendSources.Count - _blends.Count);
            }
            int column = _feedstockNames.IndexOf(feedstockName);
            if (column < 0)
            {
                _feedstockNames.Add(feedstockName);
                column = _feedstockNames.Count - 1;
            }
            while (_blends.Count <= blendIndex)
            {
                _blends.Add(new List<double>());
                _blendSources.Add(source);
            }
            foreach (List<double> blend in _blends)
            {
                while (blend.Count < _feedstockNames.Count)
                {
                    blend.Add(0.0);
                }
            }
            _blends[blendIndex][column] = value;
            _blendSources[blendIndex] = source;
        }

        /// <summary>
        /// Orders the feedstocks by name, keeping each blend's fractions with their feedstocks.
        /// </summary>
        public void SortByFeedName()
        {
            List<string> sorted = new List<string>(_feedstockNames);
            sorted.Sort(StringComparer.CurrentCulture);
            int[] order = new int[sorted.Count];
            for (int i = 0; i < sorted.Count; i++)
            {
                order[i] = _feedstockNames.IndexOf(sorted[i]);
            }
            for (int b = 0; b < _blends.Count; b++)
            {
                List<double> blend = new List<double>(order.Length);
                foreach (int j in order)
                {
                    blend.Add(j < _blends[b].Count ? _blends[b][j] : 0.0);
                }
                _blends[b] = blend;
            }
            _feedstockNames.Clear();
            _feedstockNames.AddRange(sorted);
        }

        /// <summary>
        /// Removes all feedstocks and blends; the blend model stays.
        /// </summary>
        public void Clear()
        {
            _feedstockNames.Clear();
            _blends.Clear();
            _blendSources.Clear();
        }

        /// <summary>
        /// Writes the blend table as a <c>feedstockBlends</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("feedstockBlends");
            writer.WriteAttributeString("blendModel", BlendModel == BlendModel.GlobalBlends ? "GlobalBlends" : "IndividualBlends");
            foreach (string name in _feedstockNames)
            {
                writer.WriteStartElement("feedstock");
                writer.WriteAttributeString("name", name);
                writer.WriteEndElement();
            }
            for (int i = 0; i < _blends.Count; i++)
            {
                writer.WriteStartElement("blend");
                writer.WriteAttributeString("source", (i < _blendSources.Count ? _blendSources[i] : BlendSource.InputBlendValue).ToString());
                string[] values = new string[_blends[i].Count];
                for (int j = 0; j < values.Length; j++)
                {
                    values[j] = XmlConvert.ToString(_blends[i][j]);
                }
                writer.WriteAttributeString("values", string.Join(" ", values));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the blend table from its <c>feedstockBlends</c> element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void ReadFromXml(XmlElement element)
        {
            Clear();
            BlendModel = (BlendModel)Enum.Parse(typeof(BlendModel), element.GetAttribute("blendModel"));
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                XmlElement child = (XmlElement)node;
                if (child.Name == "feedstock")
                {
                    _feedstockNames.Add(child.GetAttribute("name"));
                }
                else if (child.Name == "blend")
                {
                    List<double> blend = new List<double>();
                    foreach (string value in child.GetAttribute("values").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        blend.Add(XmlConvert.ToDouble(value));
                    }
                    _blends.Add(blend);
                    _blendSources.Add((BlendSource)Enum.Parse(typeof(BlendSource), child.GetAttribute("source")));
                }
            }
        }
    }
}
