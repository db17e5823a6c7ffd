using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A line-up of a furnace bank: which header each feed stream enters and how the streams are
    /// split over the furnaces. It holds one part per furnace and one split per stream, in the
    /// bank's order.
    /// </summary>
    public class LineUp
    {
        private readonly List<FurnaceLineUp> _furnaceLineUps = new List<FurnaceLineUp>();
        private readonly List<FeedStreamHeader> _feedStreamHeaders = new List<FeedStreamHeader>();

        /// <summary>
        /// Creates an empty line-up of a bank (not put into its list).
        /// </summary>
        /// <param name="furnaceBank">The bank.</param>
        internal LineUp(FurnaceBank furnaceBank)
        {
            FurnaceBank = furnaceBank;
            Name = string.Empty;
            Description = string.Empty;
        }

        #region Properties

        /// <summary>
        /// The line-up's name, unique in its bank.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Free text.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The bank.
        /// </summary>
        public FurnaceBank FurnaceBank { get; private set; }

        /// <summary>
        /// How the splits are read: per feed or per furnace.
        /// </summary>
        public LineUpType LineUpType { get; set; }

        /// <summary>
        /// What a line-up by feed gives way to.
        /// </summary>
        public LineUpPriority LineUpPriority { get; set; }

        /// <summary>
        /// One part per furnace, in the bank's furnace order.
        /// </summary>
        public List<FurnaceLineUp> FurnaceLineUps
        {
            get { return _furnaceLineUps; }
        }

        /// <summary>
        /// The header of each stream, in the bank's stream order.
        /// </summary>
        internal List<FeedStreamHeader> FeedStreamHeaders
        {
            get { return _feedStreamHeaders; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The header choice of a stream, made (without a header) when the line-up has none for
        /// a stream of the bank; null for a name that is no stream of the bank.
        /// </summary>
        /// <param name="feedStreamName">The stream's name.</param>
        /// <returns>Its header choice.</returns>
        public FeedStreamHeader GetFeedStreamHeader(string feedStreamName)
        {
            FeedStreamHeader header = _feedStreamHeaders.Find(h => h.FeedStream.Name == feedStreamName);
            if (header == null)
            {
                FeedStream feedStream = FurnaceBank.GetFeedStreamByName(feedStreamName);
                if (feedStream != null)
                {
                    header = new FeedStreamHeader(feedStream, null);
                    _feedStreamHeaders.Add(header);
                }
            }
            return header;
        }

        /// <summary>
        /// True when the line-up sends some flow somewhere: no split is negative and their total
        /// is above zero.
        /// </summary>
        /// <returns>True when valid.</returns>
        public bool IsValid()
        {
            double total = 0.0;
            foreach (FurnaceLineUp furnaceLineUp in _furnaceLineUps)
            {
                foreach (FeedStreamAllocation allocation in furnaceLineUp.FeedStreamAllocations)
                {
                    if (allocation.Allocation < 0.0)
                    {
                        return false;
                    }
                    total += allocation.Allocation;
                }
            }
            return total > 0.0;
        }

        /// <summary>
        /// Tells whether the line-up could be called so: not empty and not the name of another
        /// line-up of the bank (ignoring case).
        /// </summary>
        /// <param name="name">Wanted name.</param>
        /// <param name="bank">The bank.</param>
        /// <returns>True when it can be used.</returns>
        public bool IsValidName(string name, FurnaceBank bank)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            if (bank != null)
            {
                foreach (LineUp other in bank.LineUps)
                {
                    if (!ReferenceEquals(other, this) && string.Equals(other.Name.Trim(), name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a copy of the line-up, named "Copy of ..." (made unique), to its bank.
        /// </summary>
        public void Clone()
        {
            LineUp copy = new LineUp(FurnaceBank);
            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
            {
                WriteToXml(writer, true);
            }
            copy.Read(document.Root);
            copy.Name = FurnaceBank.UniqueLineUpName("Copy of " + Name);
            FurnaceBank.LineUps.Add(copy);
        }

        /// <summary>
        /// Replaces the line-up's content by a <c>lineUp</c> element (the reader before it or on
        /// it; left on its end tag). Furnaces and streams are matched by name; those the element
        /// does not name get no split.
        /// </summary>
        /// <param name="reader">Source.</param>
        public void ReadFromXml(XmlReader reader)
        {
            reader.MoveToContent();
            using (XmlReader subtree = reader.ReadSubtree())
            {
                Read(XElement.Load(subtree));
            }
        }

        /// <summary>
        /// Writes the line-up as a <c>lineUp</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        /// <param name="allData">True writes every split; false leaves out the zero, unlocked
        /// ones (read back as zero).</param>
        public void WriteToXml(XmlWriter writer, bool allData)
        {
            writer.WriteStartElement("lineUp");
            writer.WriteAttributeString("name", Name);
            writer.WriteAttributeString("description", Description);
            writer.WriteAttributeString("type", LineUpType.ToString());
            writer.WriteAttributeString("priority", LineUpPriority.ToString());
            foreach (FeedStreamHeader header in _feedStreamHeaders)
            {
                writer.WriteStartElement("feedStreamHeader");
                writer.WriteAttributeString("feedStream", header.FeedStream.Name);
                if (header.FeedHeader != null)
                {
                    writer.WriteAttributeString("feedHeader", header.FeedHeader.Name);
                }
                writer.WriteEndElement();
            }
            foreach (FurnaceLineUp furnaceLineUp in _furnaceLineUps)
            {
                writer.WriteStartElement("furnace");
                writer.WriteAttributeString("name", furnaceLineUp.Furnace.Name);
                if (furnaceLineUp.RegressionSetName != null)
                {
                    writer.WriteAttributeString("regressionSet", furnaceLineUp.RegressionSetName);
                }
                foreach (FeedStreamAllocation allocation in furnaceLineUp.FeedStreamAllocations)
                {
                    if (allData || allocation.Allocation != 0.0 || allocation.IsLocked)
                    {
                        writer.WriteStartElement("feedStream");
                        writer.WriteAttributeString("name", allocation.FeedStream.Name);
                        writer.WriteAttributeString("allocation", XmlConvert.ToString(allocation.Allocation));
                        writer.WriteAttributeString("locked", XmlConvert.ToString(allocation.IsLocked));
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion

        #region Bank support

        /// <summary>
        /// Reads the content from a <c>lineUp</c> element.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void Read(XElement element)
        {
            Name = FurnaceBank.Text(element, "name");
            Description = FurnaceBank.Text(element, "description");
            LineUpType type;
            LineUpType = Enum.TryParse(FurnaceBank.Text(element, "type"), out type) ? type : LineUpType.FeedAllocation;
            LineUpPriority priority;
            LineUpPriority = Enum.TryParse(FurnaceBank.Text(element, "priority"), out priority) ? priority : LineUpPriority.HonourSplitSettings;

            _furnaceLineUps.Clear();
            _feedStreamHeaders.Clear();
            Synchronise();
            foreach (XElement headerElement in element.Elements("feedStreamHeader"))
            {
                FeedStreamHeader header = GetFeedStreamHeader(FurnaceBank.Text(headerElement, "feedStream"));
                if (header != null)
                {
                    header.FeedHeader = FurnaceBank.GetFeedHeaderByName((string)headerElement.Attribute("feedHeader"));
                }
            }
            foreach (XElement furnaceElement in element.Elements("furnace"))
            {
                FurnaceLineUp furnaceLineUp = _furnaceLineUps.Find(f => f.Furnace.Name == FurnaceBank.Text(furnaceElement, "name"));
                if (furnaceLineUp == null)
                {
                    continue;
                }
                if (furnaceElement.Attribute("regressionSet") != null)
                {
                    furnaceLineUp.RegressionSetName = (string)furnaceElement.Attribute("regressionSet");
                }
                foreach (XElement streamElement in furnaceElement.Elements("feedStream"))
                {
                    FeedStreamAllocation allocation = furnaceLineUp.GetAllocation(FurnaceBank.GetFeedStreamByName(FurnaceBank.Text(streamElement, "name")));
                    if (allocation != null)
                    {
                        allocation.Allocation = FurnaceBank.Number(streamElement, "allocation", 0.0);
                        allocation.IsLocked = FurnaceBank.Text(streamElement, "locked") == "true";
                    }
                }
            }
        }

        /// <summary>
        /// Makes the line-up follow the bank: one part per furnace (new ones with the furnace's
        /// connected regression set), one split and one header choice per stream (new ones with
        /// the stream's default header).
        /// </summary>
        internal void Synchronise()
        {
            List<FurnaceLineUp> furnaceLineUps = new List<FurnaceLineUp>();
            foreach (SRFurnace furnace in FurnaceBank.Furnaces)
            {
                FurnaceLineUp furnaceLineUp = GetFurnaceLineUp(furnace) ?? new FurnaceLineUp(furnace, FurnaceBank.DefaultRegressionSetName(furnace));
                furnaceLineUp.Synchronise(FurnaceBank.FeedStreams);
                furnaceLineUps.Add(furnaceLineUp);
            }
            _furnaceLineUps.Clear();
            _furnaceLineUps.AddRange(furnaceLineUps);

            List<FeedStreamHeader> headers = new List<FeedStreamHeader>();
            foreach (FeedStream feedStream in FurnaceBank.FeedStreams)
            {
                headers.Add(_feedStreamHeaders.Find(h => ReferenceEquals(h.FeedStream, feedStream))
                    ?? new FeedStreamHeader(feedStream, feedStream.DefaultFeedHeader));
            }
            _feedStreamHeaders.Clear();
            _feedStreamHeaders.AddRange(headers);
        }

        /// <summary>
        /// The part of a furnace, or null.
        /// </summary>
        /// <param name="furnace">The furnace.</param>
        /// <returns>Its part.</returns>
        internal FurnaceLineUp GetFurnaceLineUp(SRFurnace furnace)
        {
            return _furnaceLineUps.Find(f => ReferenceEquals(f.Furnace, furnace));
        }

        /// <summary>
        /// Takes a stream out of the line-up (its splits and its header choice).
        /// </summary>
        /// <param name="feedStream">The stream.</param>
        internal void RemoveFeedStream(FeedStream feedStream)
        {
            foreach (FurnaceLineUp furnaceLineUp in _furnaceLineUps)
            {
                furnaceLineUp.FeedStreamAllocations.RemoveAll(a => ReferenceEquals(a.FeedStream, feedStream));
            }
            _feedStreamHeaders.RemoveAll(h => ReferenceEquals(h.FeedStream, feedStream));
        }

        #endregion
    }
}
