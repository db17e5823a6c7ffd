using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A list of components. <see cref="SpyroList"/> is the furnace simulator's component list;
    /// <see cref="LumpingList"/> is the program's lumping: the simulator components, some of them
    /// gathered into lumps.
    /// </summary>
    public class ComponentList
    {
        private static readonly ComponentList _spyroList = CreateSpyroList();
        private static ComponentList _lumpingList;

        private readonly List<ComponentEntry> _components = new List<ComponentEntry>();

        /// <summary>
        /// The simulator's components (name, description, formula, group, lumpable, first
        /// simulator version that knows it).
        /// </summary>
        private static ComponentList CreateSpyroList()
        {
            ComponentList list = new ComponentList();
            list.Add("H2", "Hydrogen", "H2", ComponentType.Light, false, 0);
            list.Add("CH4", "Methane", "CH4", ComponentType.Light, false, 0);
            list.Add("C2H2", "Acetylene", "C2H2", ComponentType.Light, true, 0);
            list.Add("C2H4", "Ethylene", "C2H4", ComponentType.Light, false, 0);
            list.Add("C2H6", "Ethane", "C2H6", ComponentType.Light, false, 0);
            list.Add("C3H4", "Methylacetylene + propadiene", "C3H4", ComponentType.C3, true, 0);
            list.Add("C3H6", "Propylene", "C3H6", ComponentType.C3, false, 0);
            list.Add("C3H8", "Propane", "C3H8", ComponentType.C3, false, 0);
            list.Add("C4H6", "1,3-Butadiene", "C4H6", ComponentType.C4, true, 0);
            list.Add("1C4H8", "1-Butene", "C4H8", ComponentType.C4, true, 0);
            list.Add("IC4H8", "Isobutene", "C4H8", ComponentType.C4, true, 0);
            list.Add("2C4H8", "2-Butenes", "C4H8", ComponentType.C4, true, 0);
            list.Add("NC4H10", "n-Butane", "C4H10", ComponentType.C4, true, 0);
            list.Add("IC4H10", "Isobutane", "C4H10", ComponentType.C4, true, 0);
            list.Add("NC5H12", "n-Pentane", "C5H12", ComponentType.NormalParaffins, true, 0);
            list.Add("IC5H12", "Isopentane", "C5H12", ComponentType.IsoParaffins, true, 0);
            list.Add("1C5H10", "1-Pentene", "C5H10", ComponentType.Olefins, true, 0);
            list.Add("CC5H10", "Cyclopentane", "C5H10", ComponentType.Naphthenes, true, 0);
            list.Add("NC6H14", "n-Hexane", "C6H14", ComponentType.NormalParaffins, true, 0);
            list.Add("IC6H14", "2-Methylpentane", "C6H14", ComponentType.IsoParaffins, true, 0);
            list.Add("1C6H12", "1-Hexene", "C6H12", ComponentType.Olefins, true, 7.0);
            list.Add("MCC5H9", "Methylcyclopentane", "C6H12", ComponentType.Naphthenes, true, 0);
            list.Add("CC6H12", "Cyclohexane", "C6H12", ComponentType.Naphthenes, true, 0);
            list.Add("C6H6", "Benzene", "C6H6", ComponentType.Aromatics, true, 0);
            list.Add("NC7H16", "n-Heptane", "C7H16", ComponentType.NormalParaffins, true, 0);
            list.Add("IC7H16", "2-Methylhexane", "C7H16", ComponentType.IsoParaffins, true, 0);
            list.Add("MCC6H11", "Methylcyclohexane", "C7H14", ComponentType.Naphthenes, true, 7.0);
            list.Add("C7H8", "Toluene", "C7H8", ComponentType.Aromatics, true, 0);
            list.Add("NC8H18", "n-Octane", "C8H18", ComponentType.NormalParaffins, true, 0);
            list.Add("IC8H18", "Isooctane", "C8H18", ComponentType.IsoParaffins, true, 0);
            list.Add("C8H10", "Xylenes + ethylbenzene", "C8H10", ComponentType.Aromatics, true, 0);
            list.Add("C8H8", "Styrene", "C8H8", ComponentType.Aromatics, true, 7.1);
            list.Add("NC9H20", "n-Nonane", "C9H20", ComponentType.NormalParaffins, true, 0);
            list.Add("IC9H20", "Methyloctanes", "C9H20", ComponentType.IsoParaffins, true, 7.0);
            list.Add("NC10H22", "n-Decane", "C10H22", ComponentType.NormalParaffins, true, 0);
            list.Add("C10H8", "Naphthalene", "C10H8", ComponentType.Aromatics, true, 7.1);
            list.Add("C11P", "C11+ paraffins", "C12H26", ComponentType.Heavies, true, 0);
            list.Add("PFO", "Pyrolysis fuel oil", "C12H12", ComponentType.Heavies, true, 0);
            return list;
        }

        private void Add(string component, string description, string formula, ComponentType group, bool allowLumping, double minimumVersion)
        {
            _components.Add(new ComponentEntry(component, description, formula, group, allowLumping, minimumVersion));
        }

        /// <summary>
        /// The simulator's component list (definitions only; fractions are 0).
        /// </summary>
        public static ComponentList SpyroList
        {
            get { return _spyroList; }
        }

        /// <summary>
        /// The component lumping: unlumped components and lumps. Starts with every simulator
        /// component unlumped.
        /// </summary>
        public static ComponentList LumpingList
        {
            get
            {
                if (_lumpingList == null)
                    _lumpingList = NewUnlumpedList();
                return _lumpingList;
            }
        }

        /// <summary>
        /// A list of fresh entries of every simulator component, none lumped.
        /// </summary>
        private static ComponentList NewUnlumpedList()
        {
            ComponentList list = new ComponentList();
            foreach (ComponentEntry entry in _spyroList.Components)
                list.AddComponent(new ComponentEntry(entry.Component, 0.0));
            return list;
        }

        /// <summary>The entries (for the lumping list: lumps and unlumped components).</summary>
        public List<ComponentEntry> Components
        {
            get { return _components; }
        }

        /// <summary>The number of lumps in the list.</summary>
        public int NumberOfLumps
        {
            get
            {
                int count = 0;
                foreach (ComponentEntry entry in _components)
                {
                    if (entry.IsALump)
                        count++;
                }
                return count;
            }
        }

        /// <summary>Appends an entry (if not already in the list).</summary>
        public void AddComponent(ComponentEntry entry)
        {
            if (!_components.Contains(entry))
                _components.Add(entry);
        }

        /// <summary>Removes an entry from the top level of the list.</summary>
        public void RemoveComponent(ComponentEntry entry)
        {
            _components.Remove(entry);
        }

        /// <summary>
        /// The top-level entry of that name (case-insensitive), or null.
        /// </summary>
        public ComponentEntry GetComponentByName(string name)
        {
            foreach (ComponentEntry entry in _components)
            {
                if (string.Equals(entry.Component, name, StringComparison.OrdinalIgnoreCase))
                    return entry;
            }
            return null;
        }

        /// <summary>
        /// Whether a lump may take this name: not empty, not a simulator component and not the
        /// name of another entry (or lumped component) of the lumping list.
        /// </summary>
        /// <param name="name">The proposed name.</param>
        /// <param name="entry">The lump being named (its own name does not count), or null.</param>
        public static bool IsValidLumpName(string name, ComponentEntry entry)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
                return false;
            if (_spyroList.GetComponentByName(name) != null)
                return false;
            foreach (ComponentEntry other in LumpingList.Components)
            {
                if (other != entry && string.Equals(other.Component, name, StringComparison.OrdinalIgnoreCase))
                    return false;
                foreach (ComponentEntry child in other.ChildComponents)
                {
                    if (string.Equals(child.Component, name, StringComparison.OrdinalIgnoreCase))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the lumping list by the one in the XML (a ComponentLumping element at or after
        /// the reader's position): every simulator component starts unlumped, then each Lump
        /// element takes its components out of the top level. Unknown component names are kept as
        /// (invalid) components. Without a ComponentLumping element the list stays and an
        /// XmlException says why.
        /// </summary>
        public static void ReadLumpingFromXml(XmlReader reader)
        {
            ComponentList list = NewUnlumpedList();
            List<ComponentEntry> lumps = new List<ComponentEntry>();
            reader.MoveToContent();
            if (reader.LocalName != "ComponentLumping" && !reader.ReadToFollowing("ComponentLumping"))
                throw new XmlException("No ComponentLumping element found.");
            if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
            {
                int depth = reader.Depth;
                ComponentEntry lump = null;
                while (reader.Read() && reader.Depth > depth)
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.LocalName == "Lump")
                    {
                        lump = new ComponentEntry();
                        lump.IsALump = true;
                        lump.Component = reader.GetAttribute("name");
                        lump.Description = reader.GetAttribute("description");
                        lumps.Add(lump);
                    }
                    else if (reader.LocalName == "Component" && lump != null)
                    {
                        string name = reader.GetAttribute("name");
                        ComponentEntry comp = list.GetComponentByName(name);
                        if (comp == null)
                            comp = new ComponentEntry(name, 0.0);
                        list.RemoveComponent(comp);
                        comp.IsLumped = true;
                        string fraction = reader.GetAttribute("fraction");
                        comp.ComponentFraction = fraction == null ? 1.0 : XmlConvert.ToDouble(fraction);
                        lump.AddChild(comp);
                    }
                }
            }
            list.Components.InsertRange(0, lumps);
            _lumpingList = list;
        }

        /// <summary>
        /// Writes the lumping list's lumps as a ComponentLumping element.
        /// </summary>
        public static void WriteLumpingToXml(XmlWriter writer)
        {
            writer.WriteStartElement("ComponentLumping");
            foreach (ComponentEntry lump in LumpingList.Components)
            {
                if (!lump.IsALump)
                    continue;
                writer.WriteStartElement("Lump");
                writer.WriteAttributeString("name", lump.Component);
                if (lump.Description != null)
                    writer.WriteAttributeString("description", lump.Description);
                foreach (ComponentEntry child in lump.ChildComponents)
                {
                    writer.WriteStartElement("Component");
                    writer.WriteAttributeString("name", child.Component);
                    writer.WriteAttributeString("fraction", child.ComponentFraction.ToString("R", CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
