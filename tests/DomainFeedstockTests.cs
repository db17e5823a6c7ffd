/*
 * Tests the in-memory domain objects behind the feedstock side of the configuration. These are
 * feedstock types and their feedstocks, XML import with or without merge, name rules, furnace-type
 * links, component normalisation by simulator version, unit systems, component lumping, SPSL
 * geometry lists and the feedstock editor dialog. Types are added to the static ECSupport lists
 * with a counter suffix, so tests in the collection don't clash on names. Static settings each
 * test changes, such as the simulator version, the unit system, the lumping list and the geometry
 * path, are put back in a finally block or by a last reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Ethylene.Common;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Feedstock types, feedstocks, compositions, lumping and units.
    /// Shares the "UI" collection because it changes the ECSupport lists other tests clear.
    /// </summary>
    [Collection("UI")]
    public class DomainFeedstockTests : SharedStateTest
    {
        /// <summary>
        /// Grows by one per NewType. The feed helpers reuse its current value, so feeds carry the
        /// suffix of the last type made.
        /// </summary>
        private static int _count;

        private static FeedstockType NewType(string name)
        {
            // A name such as "Naphtha-dfa3", where the counter keeps names from repeating across
            // the class's tests.
            FeedstockType type = new FeedstockType(name + "-dfa" + (++_count));
            ECSupport.FeedstockTypeList.Add(type);
            return type;
        }

        private static SRFeedstock PinaFeed(FeedstockType type, string name)
        {
            // Setting Type adds the feed to that type's feedstock list. The round-trip test relies
            // on this when it counts two feedstocks.
            SRFeedstock feed = new SRFeedstock() { Name = name + _count, Type = type };
            // Values chosen to be told apart when read back, down to the decimals and the last
            // boiling point.
            feed.PinaAnalysis.SetComposition(30.5, 29.5, 25, 15);
            feed.PinaAnalysis.SetBoilingPoints(310.1, 320, 340, 360, 380, 410, 420, 440.7);
            feed.PinaAnalysis.Density = 0.7213;
            return feed;
        }

        private static SRFeedstock FullFeed(FeedstockType type, string name)
        {
            // Only two components are set, so their fractions, 60.25 and 39.75, add up to 100.
            SRFeedstock feed = new SRFeedstock() { Name = name + _count, Type = type, CharacterisationType = CharacterisationType.Full };
            feed.FullAnalysis.GetComponentByName("C2H6").ComponentFraction = 60.25;
            feed.FullAnalysis.GetComponentByName("C3H8").ComponentFraction = 39.75;
            return feed;
        }

        private static string ToXml(Action<XmlWriter> write)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text))
                write(writer);
            return text.ToString();
        }

        [Fact]
        public void FeedstockTypeXmlRoundTripKeepsEveryValue()
        {
            FeedstockType type = NewType("Naphtha");
            type.Description = "light naphtha";
            SRFeedstock pina = PinaFeed(type, "N");
            SRFeedstock full = FullFeed(type, "E");
            FurnaceType furnace = new FurnaceType() { Name = "dfaF" + _count };
            ECSupport.FurnaceTypeList.Add(furnace);
            try
            {
                // The link is made from the feedstock side. The import must restore it on both
                // sides.
                type.AddFurnaceType(furnace);
                string xml = ToXml(type.WriteToXml);

                // With merge off, the imported type is added as a new type, even though its name
                // is taken.
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                    ECSupport.ReadFeedstocks(reader, false, null);

                // The names are taken, so the import is appended under a unique name, and so are its feedstocks.
                FeedstockType read = ECSupport.FeedstockTypeList.Last();
                // The original's name is taken, so the import is renamed with " (2)", and so is
                // each of its feedstocks, whose names the originals hold too.
                Assert.Equal(type.Name + " (2)", read.Name);
                Assert.Equal("light naphtha", read.Description);
                Assert.Contains(furnace, read.FurnaceTypes);
                Assert.True(furnace.FeedstockTypesContains(read));
                Assert.Equal(2, read.Feedstocks.Count);

                SRFeedstock readPina = read.Feedstocks[0];
                Assert.Equal(pina.Name + " (2)", readPina.Name);
                Assert.Equal(full.Name + " (2)", read.Feedstocks[1].Name);
                Assert.Same(read, readPina.Type);
                Assert.Equal(CharacterisationType.Pina, readPina.CharacterisationType);
                Assert.Equal(pina.PinaAnalysis.BoilingPoints, readPina.PinaAnalysis.BoilingPoints);
                Assert.Equal(0.7213, readPina.PinaAnalysis.Density);
                Assert.Equal(new[] { 30.5, 29.5, 25, 15 }, new[] { readPina.PinaAnalysis.PinaNParaffins, readPina.PinaAnalysis.PinaIsoParaffins,
                    readPina.PinaAnalysis.PinaNaphthenics, readPina.PinaAnalysis.PinaAromatics });

                SRFeedstock readFull = read.Feedstocks[1];
                Assert.Equal(CharacterisationType.Full, readFull.CharacterisationType);
                Assert.Equal(60.25, readFull.FullAnalysis.GetComponentByName("C2H6").ComponentFraction);
                Assert.Equal(39.75, readFull.FullAnalysis.GetComponentByName("C3H8").ComponentFraction);
                // All component groups are kept, one for each ComponentType value, with the same
                // values.
                Assert.Equal(full.ComponentGroups.Values, readFull.ComponentGroups.Values);
                Assert.Equal(Enum.GetNames(typeof(ComponentType)).Length, readFull.ComponentGroups.Count);
            }
            finally
            {
                // Removes only the furnace type, which other tests look up. The imported feedstock
                // types stay in the list, with their counter-made names.
                ECSupport.FurnaceTypeList.Remove(furnace);
            }
        }

        [Fact]
        public void ReadFeedstocksWithMergeReplacesTheFeedstocksOfTheListedType()
        {
            FeedstockType type = NewType("Gas");
            FullFeed(type, "E");
            // The XML is taken while the type has only its full feed. Extra is added after it.
            string xml = ToXml(type.WriteToXml);
            PinaFeed(type, "Extra");
            int count = ECSupport.FeedstockTypeList.Count;

            // With merge on, the listed type is matched to the existing one. No type is added, and
            // its feedstocks are replaced by the file's, so Extra goes.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                ECSupport.ReadFeedstocks(reader, true, null);

            Assert.Equal(count, ECSupport.FeedstockTypeList.Count);
            Assert.Single(type.Feedstocks);
            Assert.Equal(CharacterisationType.Full, type.Feedstocks[0].CharacterisationType);
        }

        [Fact]
        public void TypeAndFeedstockNamesAreUniqueIgnoringCase()
        {
            FeedstockType first = NewType("Unique");
            FeedstockType second = NewType("Other");
            SRFeedstock feed = PinaFeed(first, "U");
            SRFeedstock other = PinaFeed(second, "V");

            // Names are compared without case, so the upper-case form of another type's name is
            // refused.
            Assert.False(second.IsValidName(first.Name.ToUpperInvariant()));
            // A type's own name is valid for itself. A name made only of spaces is not.
            Assert.True(first.IsValidName(first.Name));
            Assert.False(second.IsValidName(" "));
            Assert.False(other.IsValidName(feed.Name.ToLowerInvariant()));
            Assert.True(other.IsValidName(other.Name));

            // FeedstockGroupingDlg names new types this way.
            FeedstockType auto = new FeedstockType();
            // First pass: i is 1, so the type is given first's name, which is taken, and the loop
            // goes on. Second pass: it gets the unique auto name and the loop stops.
            int i = 1;
            while (!auto.HasValidName())
                auto.Name = i++ == 1 ? first.Name : "dfa-auto" + _count;
            Assert.Equal("dfa-auto" + _count, auto.Name);
        }

        [Fact]
        public void FeedstockTypeSetterMovesTheFeedstockBetweenTypes()
        {
            FeedstockType from = NewType("From");
            FeedstockType to = NewType("To");
            SRFeedstock feed = PinaFeed(from, "M");

            // Setting the feed's type takes it out of the old type's list and puts it into the new
            // one.
            feed.Type = to;
            Assert.Empty(from.Feedstocks);
            Assert.Same(feed, to.Feedstocks.Single());

            // Removing the feed from a type also clears the feed's Type.
            to.RemoveFeedstock(feed);
            Assert.Null(feed.Type);
            Assert.Empty(to.Feedstocks);
        }

        [Fact]
        public void NormaliseDropsComponentsTheSimulatorVersionLacks()
        {
            string version = ECSupport.SpyroVersion;
            try
            {
                // Under version 6.5, C10H8 is not a known component, so its share counts as
                // ignored.
                ECSupport.SpyroVersion = "6.5";
                FullCharacterisation analysis = new FullCharacterisation();
                analysis.GetComponentByName("C6H6").ComponentFraction = 30;
                analysis.GetComponentByName("C10H8").ComponentFraction = 10;   // known from 7.1 on
                analysis.GetComponentByName("NC6H14").ComponentFraction = 10;

                // 10 of the total 50 belongs to C10H8, so 20 percent is ignored, and the analysis
                // is not valid while it is there.
                Assert.Equal(20m, Math.Round(analysis.PercentIgnored, 6));
                Assert.False(analysis.IsValid);

                // Drops C10H8 and scales the remaining 40 up to 100. C6H6 goes from 30 of 40 to
                // 75.
                analysis.Normalise(true);
                Assert.Equal(0.0, analysis.GetComponentByName("C10H8").ComponentFraction);
                Assert.Equal(75.0, analysis.GetComponentByName("C6H6").ComponentFraction, 9);
                Assert.True(analysis.IsValid);

                // The same component is valid again once the version knows it.
                ECSupport.SpyroVersion = "7.1";
                Assert.True(analysis.GetComponentByName("C10H8").IsValid());
            }
            finally
            {
                ECSupport.SpyroVersion = version;
            }
        }

        [Fact]
        public void FurnaceTypeLinkIsKeptOnBothSidesAndCleanUpDropsEmptyTypes()
        {
            FeedstockType kept = NewType("Kept");
            FeedstockType empty = NewType("Empty");
            PinaFeed(kept, "K");
            FurnaceType furnace = new FurnaceType() { Name = "dfaL" + _count };
            ECSupport.FurnaceTypeList.Add(furnace);
            try
            {
                // A link made from either side shows up in the other's list.
                kept.AddFurnaceType(furnace);
                furnace.AddFeedstockType(empty);
                Assert.Contains(kept, furnace.FeedstockTypes);
                Assert.Contains(furnace, empty.FurnaceTypes);

                // Removing the link from the furnace side also removes it from the feedstock side.
                furnace.RemoveFeedstockType(kept);
                Assert.DoesNotContain(furnace, kept.FurnaceTypes);
                kept.AddFurnaceType(furnace);

                // Empty has no feedstocks, so the clean-up removes it from the list and from the
                // furnace type's links. Kept, which has a feed, stays.
                ECSupport.CleanUpFeedstockTypeLists();
                Assert.DoesNotContain(empty, ECSupport.FeedstockTypeList);
                Assert.Equal(new[] { kept }, furnace.FeedstockTypes.ToArray());
                Assert.Empty(empty.FurnaceTypes);
            }
            finally
            {
                ECSupport.FurnaceTypeList.Remove(furnace);
            }
        }

        [Fact]
        public void UnitSystemsConvertAndAnUnknownSystemIsIgnored()
        {
            string system = Units.System;
            try
            {
                // In English units, 373.15 internal shows as 212, and the conversion goes back
                // again.
                Units.SelectSystem("English");
                Assert.Equal(212.0, Units.Temperature.Display.External(373.15), 9);
                Assert.Equal(373.15, Units.Temperature.Display.Internal(212.0), 9);
                Assert.Equal(14.503773773, Units.Pressure.Display.External(1.0), 6);
                Units.SelectSystem("Metric");
                // 1373.15 internal shows as 1100 °C in Metric, with the unit after the value.
                Assert.Equal("1100 °C", ECSupport.FormattedDisplayValue(1373.15, Units.Temperature.Display));
                // An unknown system name is ignored, so Metric stays selected.
                Units.SelectSystem("NoSuchSystem");
                Assert.Equal("Metric", Units.System);
                // In Metric, 2.5 shows as 2.5 for mass flow.
                Assert.Equal(2.5, Units.MassFlowrate.Display.External(2.5));
            }
            finally
            {
                Units.SelectSystem(system);
            }
        }

        [Fact]
        public void LumpingXmlRoundTripKeepsLumpsAndFractions()
        {
            ComponentEntry lump = new ComponentEntry() { IsALump = true, Component = "LU01", Description = "C4 olefins" };
            // Each component is taken out of the top-level list, marked as lumped with a fraction
            // of 0.25, and moved under the lump.
            foreach (string name in new[] { "C4H6", "1C4H8" })
            {
                ComponentEntry comp = ComponentList.LumpingList.GetComponentByName(name);
                ComponentList.LumpingList.RemoveComponent(comp);
                comp.IsLumped = true;
                comp.ComponentFraction = 0.25;
                lump.AddChild(comp);
            }
            ComponentList.LumpingList.Components.Insert(0, lump);
            // Lump names are refused if they match an existing lump without case, or a component's
            // name.
            Assert.False(ComponentList.IsValidLumpName("lu01", null));
            Assert.False(ComponentList.IsValidLumpName("C2H4", null));
            string xml = ToXml(ComponentList.WriteLumpingToXml);

            // Reading an empty lumping first resets the list to no lumps. The saved XML then
            // restores it.
            using (XmlReader reader = XmlReader.Create(new StringReader("<ComponentLumping/>")))
                ComponentList.ReadLumpingFromXml(reader);
            Assert.Equal(0, ComponentList.LumpingList.NumberOfLumps);
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                ComponentList.ReadLumpingFromXml(reader);

            ComponentEntry read = ComponentList.LumpingList.GetComponentByName("LU01");
            Assert.Equal("C4 olefins", read.Description);
            Assert.Equal(new[] { "C4H6", "1C4H8" }, read.ChildComponents.Select(c => c.Component).ToArray());
            Assert.All(read.ChildComponents, c => Assert.Equal(0.25, c.ComponentFraction));
            // The lumped components are found only under their lump. Two components become one
            // lump, so the top level holds one entry fewer than the simulator's list.
            Assert.Null(ComponentList.LumpingList.GetComponentByName("C4H6"));
            Assert.Equal(ComponentList.SpyroList.Components.Count - 1, ComponentList.LumpingList.Components.Count);

            // Resets the lumping to none, so later tests don't see LU01.
            using (XmlReader reader = XmlReader.Create(new StringReader("<ComponentLumping/>")))
                ComponentList.ReadLumpingFromXml(reader);
        }

        [Fact]
        public void SPSLGeometriesJoinTheDatabaseListAndTheFolder()
        {
            string type = ECSupport.SpyroType, path = ECSupport.SpyroSPSLGeomPath;
            string dir = Path.Combine(Path.GetTempPath(), "dfa" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // b.geo exists only on disk. a.geo is known only from the database's list.
                File.WriteAllText(Path.Combine(dir, "b.geo"), "");
                ECSupport.SpyroType = "SPSL";
                ECSupport.SpyroSPSLGeomPath = dir;
                ECSupport.InitSPSLGeometries(new System.Xml.XPath.XPathDocument(new StringReader(
                    "<SPSLFilenames><File name=\"a.geo\"/></SPSLFilenames>")).CreateNavigator());

                // The list joins both sources, with the database's entries first. Ids count from
                // 1, so a.geo is 1 and b.geo is 2.
                Assert.Equal(new[] { "a.geo", "b.geo" }, ECSupport.SPSLGeometries.Select(g => g.Filename).ToArray());
                Assert.False(ECSupport.SpyroGeometryIdValid(1));   // a.geo is not on disk
                Assert.True(ECSupport.SpyroGeometryIdValid(2));
                Assert.False(ECSupport.SPSLGeometries[1].InDatabase);

                // Reading the XML text includes b.geo, which marks it as uploaded. The next init
                // finds it in the database.
                Assert.Contains("b.geo", ECSupport.SPSLGeometriesXmlText);   // uploaded ...
                ECSupport.InitSPSLGeometries();
                Assert.True(ECSupport.SPSLGeometries[1].InDatabase);        // ... so now in the database
            }
            finally
            {
                ECSupport.SpyroType = type;
                ECSupport.SpyroSPSLGeomPath = path;
                // Restores the type and path, and rebuilds the geometry list from them with no
                // database list, before the folder is removed.
                ECSupport.InitSPSLGeometries(null);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FeedstockEditorNormalisesAFullAnalysisAndStoresItOnOK()
        {
            FeedstockType type = NewType("Edit");
            // A feed attached to a type, so the editor checks its name against that type's
            // feedstocks.
            SRFeedstock feed = new SRFeedstock() { Type = type };
            using (FeedstockEditDlg dlg = new FeedstockEditDlg(feed))
            {
                dlg.Show();
                Field<TextBox>(dlg, "tbName").Text = "dfa-edited" + _count;
                // Index 1 selects the full characterisation, which the assertions below check.
                Field<ComboBox>(dlg, "cbCharacterisation").SelectedIndex = 1;
                DataGridView grid = Field<DataGridView>(dlg, "dgvComposition");
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Column 0 holds the component name and column 2 the value. Only C2H6 and C3H8
                    // are set.
                    if ((string)row.Cells[0].Value == "C2H6")
                        row.Cells[2].Value = "30";
                    else if ((string)row.Cells[0].Value == "C3H8")
                        row.Cells[2].Value = "10";
                }
                // Normalise scales 30 and 10, a total of 40, to 75 and 25 in the grid. OK then
                // stores them and the new name in the feed.
                Field<Button>(dlg, "bNormalise").PerformClick();
                Field<Button>(dlg, "bOK").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }

            Assert.Equal("dfa-edited" + _count, feed.Name);
            Assert.Equal(CharacterisationType.Full, feed.CharacterisationType);
            Assert.Equal(75.0, feed.FullAnalysis.GetComponentByName("C2H6").ComponentFraction, 9);
            // The C3 group comes out at 25, the normalised share of C3H8.
            Assert.Equal(25.0, feed.ComponentGroups[ComponentType.C3], 9);
        }

        /// <summary>
        /// Reads a private instance field of a form by name, to reach its controls. An unknown name
        /// makes GetField return null, and the call then throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
