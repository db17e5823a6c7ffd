using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A bank of cracking furnaces: its furnaces, the feed headers they draw from, the feed
    /// streams entering the headers, the furnace/header connections, the line-ups and the
    /// results of its last calculation. Banks are made elsewhere and read from their XML.
    /// </summary>
    public class FurnaceBank
    {
        #region Fields
        private readonly BindingList<SRFurnace> _furnaces = new BindingList<SRFurnace>();
        private readonly BindingList<FeedHeader> _feedHeaders = new BindingList<FeedHeader>();
        private readonly BindingList<FeedStream> _feedStreams = new BindingList<FeedStream>();
        private readonly BindingList<LineUp> _lineUps = new BindingList<LineUp>();
        private readonly FurnaceHeaderConnection _connection;
        #endregion

        #region Construction
        private FurnaceBank()
        {
            Name = string.Empty;
            Description = string.Empty;
            _connection = new FurnaceHeaderConnection(this);
            // Streams and headers added through the grids learn their bank here.
            _feedStreams.ListChanged += (sender, e) =>
            {
                if (e.ListChangedType == ListChangedType.ItemAdded)
                {
                    _feedStreams[e.NewIndex].FurnaceBank = this;
                }
            };
            _feedHeaders.ListChanged += (sender, e) =>
            {
                if (e.ListChangedType == ListChangedType.ItemAdded)
                {
                    _feedHeaders[e.NewIndex].FurnaceBank = this;
                }
            };
        }
        #endregion

        #region Properties

        /// <summary>
        /// The bank's name, unique over the banks.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Free text.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The furnaces.
        /// </summary>
        public BindingList<SRFurnace> Furnaces
        {
            get { return _furnaces; }
        }

        /// <summary>
        /// The feed headers.
        /// </summary>
        public BindingList<FeedHeader> FeedHeaders
        {
            get { return _feedHeaders; }
        }

        /// <summary>
        /// The feed streams.
        /// </summary>
        public BindingList<FeedStream> FeedStreams
        {
            get { return _feedStreams; }
        }

        /// <summary>
        /// The line-ups.
        /// </summary>
        public BindingList<LineUp> LineUps
        {
            get { return _lineUps; }
        }

        /// <summary>
        /// The furnace/header connections, brought in line with the bank's furnaces and headers.
        /// </summary>
        public FurnaceHeaderConnection FurnaceHeaderConnections
        {
            get
            {
                _connection.Synchronise();
                return _connection;
            }
        }

        /// <summary>
        /// The name of the line-up of the last calculation, or null when the bank has none.
        /// </summary>
        internal string LastCalculationLineUp { get; set; }

        /// <summary>
        /// When the last calculation was made.
        /// </summary>
        internal DateTime LastCalculationDate { get; set; }

        #endregion

        #region Names

        /// <summary>
        /// Tells whether the bank could be called so: not empty and not the name of another bank
        /// (ignoring case).
        /// </summary>
        /// <param name="name">Wanted name.</param>
        /// <returns>True when it can be used.</returns>
        public bool IsValidName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            foreach (FurnaceBank other in ECSupport.FurnaceBankList)
            {
                if (!ReferenceEquals(other, this) && SameName(other.Name, name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The names of the headers, in order.
        /// </summary>
        /// <returns>The names.</returns>
        public string[] GetFeedHeaderTextList()
        {
            List<string> names = new List<string>();
            foreach (FeedHeader feedHeader in _feedHeaders)
            {
                names.Add(feedHeader.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// The header of that name, or null.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The header.</returns>
        public FeedHeader GetFeedHeaderByName(string name)
        {
            foreach (FeedHeader feedHeader in _feedHeaders)
            {
                if (feedHeader.Name == name)
                {
                    return feedHeader;
                }
            }
            return null;
        }

        /// <summary>
        /// The stream of that name, or null.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The stream.</returns>
        internal FeedStream GetFeedStreamByName(string name)
        {
            foreach (FeedStream feedStream in _feedStreams)
            {
                if (feedStream.Name == name)
                {
                    return feedStream;
                }
            }
            return null;
        }

        /// <summary>
        /// The furnace of that name, or null.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The furnace.</returns>
        internal SRFurnace GetFurnaceByName(string name)
        {
            foreach (SRFurnace furnace in _furnaces)
            {
                if (furnace.Name == name)
                {
                    return furnace;
                }
            }
            return null;
        }

        /// <summary>
        /// The line-up of that name, or null.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The line-up.</returns>
        internal LineUp GetLineUpByName(string name)
        {
            foreach (LineUp lineUp in _lineUps)
            {
                if (lineUp.Name == name)
                {
                    return lineUp;
                }
            }
            return null;
        }

        /// <summary>
        /// True when no furnace of the bank but <paramref name="except"/> has the name (ignoring
        /// case).
        /// </summary>
        internal bool IsFurnaceNameFree(string name, SRFurnace except)
        {
            foreach (SRFurnace furnace in _furnaces)
            {
                if (!ReferenceEquals(furnace, except) && SameName(furnace.Name, name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The wanted line-up name, or it followed by " (2)", " (3)"... when taken.
        /// </summary>
        internal string UniqueLineUpName(string wanted)
        {
            string name = wanted;
            for (int i = 2; IsLineUpNameTaken(name); i++)
            {
                name = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", wanted, i);
            }
            return name;
        }

        private bool IsLineUpNameTaken(string name)
        {
            foreach (LineUp lineUp in _lineUps)
            {
                if (SameName(lineUp.Name, name))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool SameName(string a, string b)
        {
            return string.Equals((a ?? string.Empty).Trim(), (b ?? string.Empty).Trim(), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region Furnaces

        /// <summary>
        /// Puts a furnace into the bank (taking it from another bank), with its connection and
        /// its part in every line-up; for a furnace already in the bank (edited), a regression
        /// set that its type does not hold is replaced by the type's first regressed set.
        /// </summary>
        /// <param name="furnace">The furnace.</param>
        public void AddFurnace(SRFurnace furnace)
        {
            if (!_furnaces.Contains(furnace))
            {
                furnace.FurnaceBank = null;
                _furnaces.Add(furnace);
                furnace.SetBank(this);
            }
            SynchroniseLineUps();
            FurnaceHeaderInfo info = FurnaceHeaderConnections.GetInfo(furnace);
            info.RegressionSetName = CheckedRegressionSetName(furnace, info.RegressionSetName);
            foreach (LineUp lineUp in _lineUps)
            {
                FurnaceLineUp furnaceLineUp = lineUp.GetFurnaceLineUp(furnace);
                furnaceLineUp.RegressionSetName = CheckedRegressionSetName(furnace, furnaceLineUp.RegressionSetName);
            }
        }

        /// <summary>
        /// Takes a furnace out of the bank, its connection and its line-ups.
        /// </summary>
        /// <param name="furnace">The furnace.</param>
        internal void RemoveFurnace(SRFurnace furnace)
        {
            _furnaces.Remove(furnace);
            furnace.SetBank(null);
            _connection.Synchronise();
            SynchroniseLineUps();
        }

        /// <summary>
        /// The first regressed set of the furnace's type, or null.
        /// </summary>
        internal string FirstRegressionSetName(SRFurnace furnace)
        {
            if (furnace.Type == null || furnace.Type.RegressedRegressionSets.Count == 0)
            {
                return null;
            }
            return furnace.Type.RegressedRegressionSets[0].Name;
        }

        /// <summary>
        /// The regression set the furnace is connected with, else its type's first regressed set.
        /// </summary>
        internal string DefaultRegressionSetName(SRFurnace furnace)
        {
            FurnaceHeaderInfo info = _connection.GetInfo(furnace);
            return info != null ? info.RegressionSetName : FirstRegressionSetName(furnace);
        }

        private string CheckedRegressionSetName(SRFurnace furnace, string name)
        {
            if (furnace.Type == null)
            {
                return name;
            }
            foreach (RegressionDataSet regressionSet in furnace.Type.RegressedRegressionSets)
            {
                if (regressionSet.Name == name)
                {
                    return name;
                }
            }
            return FirstRegressionSetName(furnace);
        }

        #endregion

        #region Line-ups, streams and headers

        /// <summary>
        /// Adds a new line-up, named "Line-up" (made unique), with no splits.
        /// </summary>
        /// <returns>The line-up.</returns>
        public LineUp AddNewLineUp()
        {
            LineUp lineUp = new LineUp(this);
            lineUp.Name = UniqueLineUpName("Line-up");
            lineUp.Synchronise();
            _lineUps.Add(lineUp);
            return lineUp;
        }

        /// <summary>
        /// Adds the line-up "Default" made from the connections: each stream enters its default
        /// header (else the first header) and is split over the furnaces in proportion to their
        /// shares of that header. Nothing is made while the bank lacks furnaces, headers or
        /// streams.
        /// </summary>
        public void GenerateDefaultLineUp()
        {
            if (_furnaces.Count == 0 || _feedHeaders.Count == 0 || _feedStreams.Count == 0)
            {
                return;
            }
            FurnaceHeaderConnection connection = FurnaceHeaderConnections;
            LineUp lineUp = AddNewLineUp();
            lineUp.Name = UniqueLineUpName("Default");
            lineUp.LineUpType = LineUpType.FeedAllocation;
            lineUp.LineUpPriority = LineUpPriority.HonourSplitSettings;
            foreach (FeedStream feedStream in _feedStreams)
            {
                FeedHeader feedHeader = feedStream.DefaultFeedHeader ?? _feedHeaders[0];
                lineUp.GetFeedStreamHeader(feedStream.Name).FeedHeader = feedHeader;
                double total = 0.0;
                foreach (FurnaceHeaderInfo info in connection.FurnaceHeaderInfos)
                {
                    total += info.GetAllocation(feedHeader);
                }
                foreach (FurnaceHeaderInfo info in connection.FurnaceHeaderInfos)
                {
                    FurnaceLineUp furnaceLineUp = lineUp.GetFurnaceLineUp(info.Furnace);
                    furnaceLineUp.RegressionSetName = info.RegressionSetName;
                    furnaceLineUp.GetAllocation(feedStream).Allocation = total > 0.0 ? info.GetAllocation(feedHeader) / total : 0.0;
                }
            }
        }

        /// <summary>
        /// Gives every line-up a split (zero) and a header choice (the stream's default) for a
        /// stream of the bank.
        /// </summary>
        /// <param name="feedStream">The stream.</param>
        public void AddFeedstreamToLineups(FeedStream feedStream)
        {
            if (!_feedStreams.Contains(feedStream))
            {
                _feedStreams.Add(feedStream);
            }
            SynchroniseLineUps();
        }

        /// <summary>
        /// Takes a stream out of every line-up.
        /// </summary>
        /// <param name="feedStream">The stream.</param>
        public void RemoveFeedstreamFromLineups(FeedStream feedStream)
        {
            foreach (LineUp lineUp in _lineUps)
            {
                lineUp.RemoveFeedStream(feedStream);
            }
        }

        /// <summary>
        /// Leaves the streams that enter a header in a line-up without a header there.
        /// </summary>
        /// <param name="feedHeader">The header.</param>
        public void RemoveFeedHeaderFromLineups(FeedHeader feedHeader)
        {
            foreach (LineUp lineUp in _lineUps)
            {
                foreach (FeedStreamHeader feedStreamHeader in lineUp.FeedStreamHeaders)
                {
                    if (ReferenceEquals(feedStreamHeader.FeedHeader, feedHeader))
                    {
                        feedStreamHeader.FeedHeader = null;
                    }
                }
            }
        }

        /// <summary>
        /// Takes a header's shares out of the furnace connections.
        /// </summary>
        /// <param name="feedHeader">The header.</param>
        public void RemoveFeedHeaderFromFurnaceHeaderConnection(FeedHeader feedHeader)
        {
            foreach (FurnaceHeaderInfo info in _connection.FurnaceHeaderInfos)
            {
                info.FeedHeaderAllocations.RemoveAll(a => ReferenceEquals(a.FeedHeader, feedHeader));
            }
        }

        /// <summary>
        /// Moves the streams (default header) and line-ups (header choice) from one header to
        /// another; with <paramref name="oldHeader"/> null, those without a header get the new one.
        /// </summary>
        /// <param name="oldHeader">The header left, or null.</param>
        /// <param name="newHeader">The header taken, or null.</param>
        public void ReplaceDefaultHeader(FeedHeader oldHeader, FeedHeader newHeader)
        {
            foreach (FeedStream feedStream in _feedStreams)
            {
                if (ReferenceEquals(feedStream.DefaultFeedHeader, oldHeader))
                {
                    feedStream.DefaultFeedHeader = newHeader;
                }
            }
            foreach (LineUp lineUp in _lineUps)
            {
                foreach (FeedStreamHeader feedStreamHeader in lineUp.FeedStreamHeaders)
                {
                    if (ReferenceEquals(feedStreamHeader.FeedHeader, oldHeader))
                    {
                        feedStreamHeader.FeedHeader = newHeader;
                    }
                }
            }
        }

        private void SynchroniseLineUps()
        {
            foreach (LineUp lineUp in _lineUps)
            {
                lineUp.Synchronise();
            }
        }

        #endregion

        #region XML

        /// <summary>
        /// Reads one <c>furnaceBank</c> element (the reader before it or on it; left on its end
        /// tag). The bank is not put into <see cref="ECSupport.FurnaceBankList"/>.
        /// </summary>
        /// <param name="reader">Source.</param>
        /// <returns>The bank.</returns>
        public static FurnaceBank ReadFromXml(XmlReader reader)
        {
            reader.MoveToContent();
            XElement root;
            using (XmlReader subtree = reader.ReadSubtree())
            {
                root = XElement.Load(subtree);
            }

            FurnaceBank bank = new FurnaceBank();
            bank.Name = Text(root, "name");
            bank.Description = Text(root, "description");
            foreach (XElement element in Children(root, "furnaces", "furnace"))
            {
                SRFurnace furnace = new SRFurnace(Text(element, "name"), Text(element, "type"));
                furnace.Description = Text(element, "description");
                furnace.NumberOfCoils = (int)Number(element, "numberOfCoils", 1);
                furnace.MaxTmt = Number(element, "maxTmt", furnace.MaxTmt);
                furnace.MinFiredDuty = Number(element, "minFiredDuty", 0.0);
                furnace.MaxFiredDuty = Number(element, "maxFiredDuty", 0.0);
                furnace.FiringEfficiency = Number(element, "firingEfficiency", furnace.FiringEfficiency);
                furnace.IsRecycleFurnace = Text(element, "isRecycleFurnace") == "true";
                bank._furnaces.Add(furnace);
                furnace.SetBank(bank);
            }
            foreach (XElement element in Children(root, "feedHeaders", "feedHeader"))
            {
                FeedHeader feedHeader = new FeedHeader();
                feedHeader.Name = Text(element, "name");
                feedHeader.Description = Text(element, "description");
                bank._feedHeaders.Add(feedHeader);
            }
            foreach (XElement element in Children(root, "feedStreams", "feedStream"))
            {
                FeedStream feedStream = new FeedStream();
                feedStream.Name = Text(element, "name");
                feedStream.Description = Text(element, "description");
                feedStream.StreamTypeText = Text(element, "type");
                feedStream.DefaultFeedHeader = bank.GetFeedHeaderByName((string)element.Attribute("defaultFeedHeader"));
                bank._feedStreams.Add(feedStream);
            }
            bank._connection.Synchronise();
            foreach (XElement element in Children(root, "connections", "furnace"))
            {
                FurnaceHeaderInfo info = bank._connection.GetInfo(bank.GetFurnaceByName(Text(element, "name")));
                if (info == null)
                {
                    continue;
                }
                info.RegressionSetName = (string)element.Attribute("regressionSet");
                info.Equivalence = Number(element, "equivalence", 1.0);
                foreach (XElement headerElement in element.Elements("header"))
                {
                    FeedHeaderAllocation allocation = info.FeedHeaderAllocations.Find(a => a.FeedHeader.Name == Text(headerElement, "name"));
                    if (allocation != null)
                    {
                        allocation.Allocation = Number(headerElement, "allocation", 0.0);
                    }
                }
            }
            foreach (XElement element in Children(root, "lineUps", "lineUp"))
            {
                LineUp lineUp = new LineUp(bank);
                lineUp.Read(element);
                bank._lineUps.Add(lineUp);
            }
            XElement calculation = root.Element("lastCalculation");
            if (calculation != null)
            {
                bank.LastCalculationLineUp = Text(calculation, "lineUp");
                bank.LastCalculationDate = calculation.Attribute("date") == null
                    ? DateTime.MinValue
                    : XmlConvert.ToDateTime((string)calculation.Attribute("date"), XmlDateTimeSerializationMode.RoundtripKind);
                foreach (XElement element in calculation.Elements("feedStream"))
                {
                    FeedStream feedStream = bank.GetFeedStreamByName(Text(element, "name"));
                    if (feedStream != null)
                    {
                        feedStream.LastFlow = Number(element, "flow", double.NaN);
                    }
                }
                foreach (XElement element in calculation.Elements("furnace"))
                {
                    SRFurnace furnace = bank.GetFurnaceByName(Text(element, "name"));
                    if (furnace != null)
                    {
                        furnace.LastAbsorbedDuty = Number(element, "absorbedDuty", double.NaN);
                        furnace.LastTmt = Number(element, "tmt", double.NaN);
                    }
                }
            }
            return bank;
        }

        /// <summary>
        /// Writes the bank as one <c>furnaceBank</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("furnaceBank");
            writer.WriteAttributeString("name", Name);
            writer.WriteAttributeString("description", Description);

            writer.WriteStartElement("furnaces");
            foreach (SRFurnace furnace in _furnaces)
            {
                writer.WriteStartElement("furnace");
                writer.WriteAttributeString("name", furnace.Name);
                writer.WriteAttributeString("description", furnace.Description);
                writer.WriteAttributeString("type", furnace.TypeName);
                writer.WriteAttributeString("numberOfCoils", XmlConvert.ToString(furnace.NumberOfCoils));
                writer.WriteAttributeString("maxTmt", XmlConvert.ToString(furnace.MaxTmt));
                writer.WriteAttributeString("minFiredDuty", XmlConvert.ToString(furnace.MinFiredDuty));
                writer.WriteAttributeString("maxFiredDuty", XmlConvert.ToString(furnace.MaxFiredDuty));
                writer.WriteAttributeString("firingEfficiency", XmlConvert.ToString(furnace.FiringEfficiency));
                writer.WriteAttributeString("isRecycleFurnace", XmlConvert.ToString(furnace.IsRecycleFurnace));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("feedHeaders");
            foreach (FeedHeader feedHeader in _feedHeaders)
            {
                writer.WriteStartElement("feedHeader");
                writer.WriteAttributeString("name", feedHeader.Name);
                writer.WriteAttributeString("description", feedHeader.Description);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("feedStreams");
            foreach (FeedStream feedStream in _feedStreams)
            {
                writer.WriteStartElement("feedStream");
                writer.WriteAttributeString("name", feedStream.Name);
                writer.WriteAttributeString("description", feedStream.Description);
                writer.WriteAttributeString("type", feedStream.StreamTypeText);
                if (feedStream.DefaultFeedHeader != null)
                {
                    writer.WriteAttributeString("defaultFeedHeader", feedStream.DefaultFeedHeader.Name);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("connections");
            foreach (FurnaceHeaderInfo info in FurnaceHeaderConnections.FurnaceHeaderInfos)
            {
                writer.WriteStartElement("furnace");
                writer.WriteAttributeString("name", info.Furnace.Name);
                if (info.RegressionSetName != null)
                {
                    writer.WriteAttributeString("regressionSet", info.RegressionSetName);
                }
                writer.WriteAttributeString("equivalence", XmlConvert.ToString(info.Equivalence));
                foreach (FeedHeaderAllocation allocation in info.FeedHeaderAllocations)
                {
                    writer.WriteStartElement("header");
                    writer.WriteAttributeString("name", allocation.FeedHeader.Name);
                    writer.WriteAttributeString("allocation", XmlConvert.ToString(allocation.Allocation));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("lineUps");
            foreach (LineUp lineUp in _lineUps)
            {
                lineUp.WriteToXml(writer, false);
            }
            writer.WriteEndElement();

            if (LastCalculationLineUp != null)
            {
                writer.WriteStartElement("lastCalculation");
                writer.WriteAttributeString("lineUp", LastCalculationLineUp);
                writer.WriteAttributeString("date", XmlConvert.ToString(LastCalculationDate, XmlDateTimeSerializationMode.RoundtripKind));
                foreach (FeedStream feedStream in _feedStreams)
                {
                    if (!double.IsNaN(feedStream.LastFlow))
                    {
                        writer.WriteStartElement("feedStream");
                        writer.WriteAttributeString("name", feedStream.Name);
                        writer.WriteAttributeString("flow", XmlConvert.ToString(feedStream.LastFlow));
                        writer.WriteEndElement();
                    }
                }
                foreach (SRFurnace furnace in _furnaces)
                {
                    writer.WriteStartElement("furnace");
                    writer.WriteAttributeString("name", furnace.Name);
                    writer.WriteAttributeString("absorbedDuty", XmlConvert.ToString(furnace.LastAbsorbedDuty));
                    writer.WriteAttributeString("tmt", XmlConvert.ToString(furnace.LastTmt));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// An attribute's text, empty when absent.
        /// </summary>
        internal static string Text(XElement element, string attribute)
        {
            return (string)element.Attribute(attribute) ?? string.Empty;
        }

        /// <summary>
        /// An attribute's number (invariant culture), the fallback when absent or not a number.
        /// </summary>
        internal static double Number(XElement element, string attribute, double fallback)
        {
            double value;
            return double.TryParse((string)element.Attribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        private static IEnumerable<XElement> Children(XElement root, string list, string item)
        {
            XElement listElement = root.Element(list);
            return listElement == null ? new XElement[0] : listElement.Elements(item);
        }

        #endregion
    }
}
