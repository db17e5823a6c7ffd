using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A feedstock type: a named group of feedstocks, and the furnace types that may process them.
    /// The link to furnace types is kept on both sides (<see cref="FurnaceType.FeedstockTypes"/>).
    /// </summary>
    public class FeedstockType
    {
        private string _name;
        private string _description;
        private string _fileName;
        private readonly BindingList<SRFeedstock> _feedstocks = new BindingList<SRFeedstock>();
        private readonly BindingList<FurnaceType> _furnaceTypes = new BindingList<FurnaceType>();

        /// <summary>
        /// Creates an unnamed feedstock type (a new grid row; callers name it).
        /// </summary>
        public FeedstockType()
        {
        }

        /// <summary>
        /// Creates a feedstock type with a name.
        /// </summary>
        public FeedstockType(string name)
        {
            _name = name;
        }

        /// <summary>The type's name, unique among the feedstock types.</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Free text describing the type.</summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>The file the type was last read from or written to, or null.</summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>Id of the type in the database; 0 when not stored.</summary>
        public int DBSeq { get; internal set; }

        /// <summary>The type's feedstocks.</summary>
        public BindingList<SRFeedstock> Feedstocks
        {
            get { return _feedstocks; }
        }

        /// <summary>The furnace types that process this type's feedstocks.</summary>
        public BindingList<FurnaceType> FurnaceTypes
        {
            get { return _furnaceTypes; }
        }

        /// <summary>
        /// Adds a feedstock to this type (moving it out of any other type).
        /// </summary>
        public void AddFeedstock(SRFeedstock feedstock)
        {
            feedstock.Type = this;
        }

        /// <summary>
        /// Takes a feedstock out of this type.
        /// </summary>
        public void RemoveFeedstock(SRFeedstock feedstock)
        {
            if (feedstock.Type == this)
                feedstock.Type = null;
            else
                _feedstocks.Remove(feedstock);
        }

        /// <summary>
        /// Links a furnace type to this feedstock type, on both sides.
        /// </summary>
        public void AddFurnaceType(FurnaceType furnaceType)
        {
            if (!_furnaceTypes.Contains(furnaceType))
                _furnaceTypes.Add(furnaceType);
            if (!furnaceType.FeedstockTypesContains(this))
                furnaceType.AddFeedstockType(this);
        }

        /// <summary>
        /// Unlinks a furnace type from this feedstock type, on both sides.
        /// </summary>
        public void RemoveFurnaceType(FurnaceType furnaceType)
        {
            _furnaceTypes.Remove(furnaceType);
            if (furnaceType.FeedstockTypesContains(this))
                furnaceType.RemoveFeedstockType(this);
        }

        /// <summary>
        /// Takes every feedstock out of this type.
        /// </summary>
        public void Clear()
        {
            while (_feedstocks.Count > 0)
                RemoveFeedstock(_feedstocks[_feedstocks.Count - 1]);
        }

        /// <summary>
        /// Whether the type's own name is valid (see <see cref="IsValidName"/>).
        /// </summary>
        public bool HasValidName()
        {
            return IsValidName(_name);
        }

        /// <summary>
        /// Whether this type may take the name: not empty and not the name of another type in
        /// <see cref="ECSupport.FeedstockTypeList"/> (case-insensitive).
        /// </summary>
        public bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
                return false;
            foreach (FeedstockType other in ECSupport.FeedstockTypeList)
            {
                if (other != this && string.Equals(other.Name, name, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the type as a FeedstockType element: name, description, linked furnace types
        /// (by name) and feedstocks.
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("FeedstockType");
            writer.WriteAttributeString("name", _name ?? string.Empty);
            if (_description != null)
                writer.WriteAttributeString("description", _description);
            foreach (FurnaceType furnaceType in _furnaceTypes)
            {
                writer.WriteStartElement("FurnaceType");
                writer.WriteAttributeString("name", furnaceType.Name ?? string.Empty);
                writer.WriteEndElement();
            }
            foreach (SRFeedstock feedstock in _feedstocks)
                feedstock.WriteToXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads a FeedstockType element (the reader is on it) into this type: description,
        /// feedstocks (replacing the old ones) and links to the named furnace types found in
        /// <see cref="ECSupport.FurnaceTypeList"/>. Leaves the reader on the element's end tag.
        /// The name is read by the caller.
        /// </summary>
        internal void ReadContentFromXml(XmlReader reader)
        {
            _description = reader.GetAttribute("description");
            List<SRFeedstock> feedstocks = new List<SRFeedstock>();
            if (!reader.IsEmptyElement)
            {
                int depth = reader.Depth;
                while (reader.Read() && reader.Depth > depth)
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.LocalName == "Feedstock")
                        feedstocks.Add(SRFeedstock.ReadFromXml(reader, false));
                    else if (reader.LocalName == "FurnaceType")
                    {
                        FurnaceType furnaceType = ECSupport.GetFurnaceTypeByName(reader.GetAttribute("name"));
                        if (furnaceType != null)
                            AddFurnaceType(furnaceType);
                    }
                }
            }
            Clear();
            foreach (SRFeedstock feedstock in feedstocks)
                AddFeedstock(feedstock);
        }
    }
}
