using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A feedstock: its name, the feedstock type it belongs to and its analysis, given as PINA or
    /// as a full component analysis.
    /// </summary>
    public class SRFeedstock
    {
        private string _name;
        private FeedstockType _type;
        private CharacterisationType _characterisationType = CharacterisationType.Pina;
        private readonly FullCharacterisation _fullAnalysis = new FullCharacterisation();
        private readonly PinaCharacterisation _pinaAnalysis = new PinaCharacterisation();

        /// <summary>The feedstock's name, unique among all feedstocks.</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The feedstock type holding this feedstock. Setting it moves the feedstock: it leaves
        /// the old type's <see cref="FeedstockType.Feedstocks"/> and joins the new one's; null
        /// takes it out of every type.
        /// </summary>
        public FeedstockType Type
        {
            get { return _type; }
            set
            {
                FeedstockType old = _type;
                _type = value;
                if (old != null && old != value)
                    old.Feedstocks.Remove(this);
                if (value != null && !value.Feedstocks.Contains(this))
                    value.Feedstocks.Add(this);
            }
        }

        /// <summary>Whether the PINA or the full analysis describes the feedstock.</summary>
        public CharacterisationType CharacterisationType
        {
            get { return _characterisationType; }
            set { _characterisationType = value; }
        }

        /// <summary>The full component analysis (also filled from PINA by the simulator).</summary>
        public FullCharacterisation FullAnalysis
        {
            get { return _fullAnalysis; }
        }

        /// <summary>The PINA analysis.</summary>
        public PinaCharacterisation PinaAnalysis
        {
            get { return _pinaAnalysis; }
        }

        /// <summary>
        /// The reduced composition: wt% per component group, one entry per
        /// <see cref="ComponentType"/> in declaration order. A PINA feedstock fills the paraffin,
        /// iso-paraffin, naphthene and aromatic groups from its PINA analysis.
        /// </summary>
        public Dictionary<ComponentType, double> ComponentGroups
        {
            get
            {
                Dictionary<ComponentType, double> groups = new Dictionary<ComponentType, double>();
                foreach (ComponentType group in Enum.GetValues(typeof(ComponentType)))
                    groups.Add(group, 0.0);
                if (_characterisationType == CharacterisationType.Full)
                {
                    foreach (ComponentEntry entry in _fullAnalysis.Composition)
                        groups[entry.Group] += entry.ComponentFraction;
                }
                else
                {
                    groups[ComponentType.NormalParaffins] = _pinaAnalysis.PinaNParaffins;
                    groups[ComponentType.IsoParaffins] = _pinaAnalysis.PinaIsoParaffins;
                    groups[ComponentType.Naphthenes] = _pinaAnalysis.PinaNaphthenics;
                    groups[ComponentType.Aromatics] = _pinaAnalysis.PinaAromatics;
                }
                return groups;
            }
        }

        /// <summary>
        /// A one-line summary of the analysis, shown in the feedstock grid.
        /// </summary>
        public string Description
        {
            get
            {
                if (_characterisationType == CharacterisationType.Full)
                {
                    int count = 0;
                    foreach (ComponentEntry entry in _fullAnalysis.Composition)
                    {
                        if (entry.ComponentFraction != 0.0)
                            count++;
                    }
                    return string.Format(CultureInfo.CurrentCulture, "Full analysis, {0} components, H/C {1:F3}",
                        count, _fullAnalysis.HydrogenCarbonRatio);
                }
                return string.Format(CultureInfo.CurrentCulture, "PINA {0:F1}/{1:F1}/{2:F1}/{3:F1} wt%, SG {4:F4}",
                    _pinaAnalysis.PinaNParaffins, _pinaAnalysis.PinaIsoParaffins, _pinaAnalysis.PinaNaphthenics,
                    _pinaAnalysis.PinaAromatics, _pinaAnalysis.Density);
            }
        }

        /// <summary>
        /// Whether the feedstock may take this name: not empty and not the name of another
        /// feedstock of any feedstock type (or of its own type).
        /// </summary>
        public bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
                return false;
            List<FeedstockType> types = new List<FeedstockType>(ECSupport.FeedstockTypeList);
            if (_type != null && !types.Contains(_type))
                types.Add(_type);
            foreach (FeedstockType type in types)
            {
                foreach (SRFeedstock other in type.Feedstocks)
                {
                    if (other != this && string.Equals(other.Name, name, StringComparison.OrdinalIgnoreCase))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the feedstock editor on this feedstock. The feedstock changes only when the user
        /// confirms with OK.
        /// </summary>
        /// <returns>True when the feedstock was changed.</returns>
        public bool EditFeedstock(IWin32Window owner, IMessage log)
        {
            using (FeedstockEditDlg dlg = new FeedstockEditDlg(this))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
            }
            if (log != null)
                log.Log(MessageType.Information, string.Format(CultureInfo.CurrentCulture, "Feedstock {0} edited.", _name));
            return true;
        }

        /// <summary>
        /// Writes the feedstock as one Feedstock element (both analyses, so a round trip keeps
        /// every value).
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("Feedstock");
            writer.WriteAttributeString("name", _name ?? string.Empty);
            writer.WriteAttributeString("characterisation", _characterisationType == CharacterisationType.Full ? "Full" : "Pina");
            if (_type != null)
                writer.WriteAttributeString("type", _type.Name ?? string.Empty);

            writer.WriteStartElement("Pina");
            WriteDouble(writer, "density", _pinaAnalysis.Density);
            WriteDouble(writer, "nParaffins", _pinaAnalysis.PinaNParaffins);
            WriteDouble(writer, "isoParaffins", _pinaAnalysis.PinaIsoParaffins);
            WriteDouble(writer, "naphthenics", _pinaAnalysis.PinaNaphthenics);
            WriteDouble(writer, "aromatics", _pinaAnalysis.PinaAromatics);
            double[] bp = _pinaAnalysis.BoilingPoints;
            for (int i = 0; i < bp.Length; i++)
                WriteDouble(writer, BoilingPointNames[i], bp[i]);
            writer.WriteEndElement();

            writer.WriteStartElement("Full");
            foreach (ComponentEntry entry in _fullAnalysis.Composition)
            {
                if (entry.ComponentFraction == 0.0)
                    continue;
                writer.WriteStartElement("Component");
                writer.WriteAttributeString("name", entry.Component);
                WriteDouble(writer, "fraction", entry.ComponentFraction);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>Attribute names of the distillation points, in PinaCharacterisation order.</summary>
        private static readonly string[] BoilingPointNames = { "ibp", "bp10", "bp30", "bp50", "bp70", "bp90", "bp95", "fbp" };

        private static void WriteDouble(XmlWriter writer, string name, double value)
        {
            writer.WriteAttributeString(name, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static double ReadDouble(XmlReader reader, string name)
        {
            string text = reader.GetAttribute(name);
            return string.IsNullOrEmpty(text) ? 0.0 : XmlConvert.ToDouble(text);
        }

        /// <summary>
        /// Reads one Feedstock element (the reader is on it or before it) and leaves the reader
        /// on its end tag.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="linkToType">When true, the feedstock joins the feedstock type named in
        /// the element if that type is in <see cref="ECSupport.FeedstockTypeList"/>.</param>
        public static SRFeedstock ReadFromXml(XmlReader reader, bool linkToType)
        {
            reader.MoveToContent();
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Feedstock")
            {
                if (!reader.ReadToFollowing("Feedstock"))
                    throw new XmlException("No Feedstock element found.");
            }
            SRFeedstock feedstock = new SRFeedstock();
            feedstock._name = reader.GetAttribute("name");
            feedstock._characterisationType = string.Equals(reader.GetAttribute("characterisation"), "Full", StringComparison.OrdinalIgnoreCase)
                ? CharacterisationType.Full : CharacterisationType.Pina;
            string typeName = reader.GetAttribute("type");
            feedstock._fullAnalysis.Clear();
            if (!reader.IsEmptyElement)
            {
                int depth = reader.Depth;
                while (reader.Read() && reader.Depth > depth)
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.LocalName == "Pina")
                    {
                        PinaCharacterisation pina = feedstock._pinaAnalysis;
                        pina.Density = ReadDouble(reader, "density");
                        pina.SetComposition(ReadDouble(reader, "nParaffins"), ReadDouble(reader, "isoParaffins"),
                            ReadDouble(reader, "naphthenics"), ReadDouble(reader, "aromatics"));
                        double[] bp = new double[BoilingPointNames.Length];
                        for (int i = 0; i < bp.Length; i++)
                            bp[i] = ReadDouble(reader, BoilingPointNames[i]);
                        pina.SetBoilingPoints(bp[0], bp[1], bp[2], bp[3], bp[4], bp[5], bp[6], bp[7]);
                    }
                    else if (reader.LocalName == "Component")
                    {
                        feedstock._fullAnalysis.SetFraction(reader.GetAttribute("name"), ReadDouble(reader, "fraction"));
                    }
                }
            }
            if (linkToType && !string.IsNullOrEmpty(typeName))
            {
                FeedstockType type = ECSupport.GetFeedstockTypeByName(typeName);
                if (type != null)
                    feedstock.Type = type;
            }
            return feedstock;
        }
    }
}
