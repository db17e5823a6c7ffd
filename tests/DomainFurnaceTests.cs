/*
 * Tests for the furnace type model: an XML round trip of a furnace type with its simulation cases,
 * blend sets and regression sets, copying a case through XML, blend set limits and status, the
 * two-way link between feedstock and furnace types, and name uniqueness with dirty tracking. Each
 * test registers its furnace types in the shared static ECSupport.FurnaceTypeList through
 * NewFurnaceType. The static _count suffix keeps names apart across tests that share those lists.
 * Types are written with ToXml and read back with FurnaceType.ReadFromXml, which the first test
 * shows replaces the registered type of the same name.
 */
using System.IO;
using System.Text;
using System.Xml;
using BelneLia.Ethylene.Common;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Furnace types, simulation cases, blend sets and regression sets.
    /// </summary>
    public class DomainFurnaceTests
    {
        /// <summary>
        /// Shared by every test in the class, so each furnace or feedstock name built from it
        /// differs; this matters because ECSupport's lists are static and outlive a single test.
        /// </summary>
        private static int _count;

        /// <summary>
        /// Builds a furnace type with a flow range of 15000 to 30000, registers it in the global
        /// furnace type list and, when a feedstock type is given, links the two; passing null
        /// leaves it without a feedstock type.
        /// </summary>
        private static FurnaceType NewFurnaceType(FeedstockType feedType)
        {
            FurnaceType furnaceType = new FurnaceType();
            furnaceType.Name = "DomF" + (++_count);
            furnaceType.MinFlowrate = 15000;
            furnaceType.MaxFlowrate = 30000;
            ECSupport.FurnaceTypeList.Add(furnaceType);
            if (feedType != null)
            {
                furnaceType.AddFeedstockType(feedType);
            }
            return furnaceType;
        }

        private static string ToXml(FurnaceType furnaceType)
        {
            StringBuilder text = new StringBuilder();
            // The writer is disposed before ToString, so everything it buffered has reached the
            // StringBuilder by the time the text is read.
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                furnaceType.WriteToXml(writer);
            }
            return text.ToString();
        }

        [Fact]
        public void FurnaceTypeXmlRoundTripKeepsCasesAndRegressionSets()
        {
            // Registered in the global feedstock list, unlike in the other tests, so the furnace
            // type read back can find it by name and relink to it.
            FeedstockType feedType = new FeedstockType("DomNaphtha" + (++_count));
            ECSupport.FeedstockTypeList.Add(feedType);
            FurnaceType furnaceType = NewFurnaceType(feedType);
            furnaceType.Description = "two coils";
            furnaceType.NumberOfCoils = 2;
            furnaceType.MinSteamHC = 0.35;

            SimulationCase simCase = furnaceType.NewSimulationCase();
            // Indexes into the default parameter list the case creates; non-default values give
            // the round trip something to lose.
            simCase.SimulationParameters[0].NumberSteps = 4;
            simCase.SimulationParameters[1].FullFactorial = false;
            simCase.SimulationParameters[4].UserFunction = "[FLOWR]/3";
            simCase.SkipThreshold = 7.5m;
            simCase.FeedstockType = feedType;
            simCase.FeedstockBlends.BlendModel = BlendModel.GlobalBlends;
            simCase.FeedstockBlends.SetBlendValue("N1", 1, 0.25, BlendSource.PercentOfChargeToFurnace);
            BlendSet blendSet = new BlendSet();
            simCase.BlendSets.Add(blendSet);
            // Initialised after it is added to the case, so BlendSetFeedTypes holds an entry for
            // the case's feedstock type, used at index 0 below.
            simCase.InitialiseBlendSet(blendSet);
            blendSet.BlendSetFeedTypes[0].MaxPercentText = "60";
            blendSet.Blends.SetBlendValue("N1", 0, 0.6, BlendSource.Generated);

            RegressionDataSet regSet = furnaceType.NewRegressionSet("Base");
            regSet.SetWeights(feedType.Name, "N1", 0.5, 2);
            regSet.AddScreeningParameter("C2H4").MinChecked = true;
            regSet.Status = RegressionSetStatus.Regressed;

            string xml = ToXml(furnaceType);
            FurnaceType read;
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                read = FurnaceType.ReadFromXml(reader);
            }

            // Writing the type read back must give the same text, character for character, so any
            // field that WriteToXml emits but ReadFromXml drops shows up here.
            Assert.Equal(xml, ToXml(read));
            // The type read replaces the one of the same name, and takes over its links.
            Assert.Contains(read, ECSupport.FurnaceTypeList);
            Assert.DoesNotContain(furnaceType, ECSupport.FurnaceTypeList);
            Assert.Contains(read, feedType.FurnaceTypes);
            Assert.DoesNotContain(furnaceType, feedType.FurnaceTypes);
            // After reading, the regression set points at the very case object in
            // read.SimulationCases, not at a separate copy.
            Assert.Same(read.SimulationCases[0], read.RegressionSets[0].SimulationCase);
            // The test expects a total of 1.0 from the weights 0.5 and 2 set on N1 above.
            Assert.Equal(1.0, read.RegressionSets[0].GetFeedstockTypeWeight(feedType.Name).GetFeedstockWeight("N1").TotalWeight);
            // The regression set's control function is expected to carry the user function given
            // to the fifth simulation parameter.
            Assert.Equal("[FLOWR]/3", read.RegressionSets[0].ControlFunction.Equation);
        }

        [Fact]
        public void CopiedCaseNeedsANewNameAndKeepsTheOneRunPerBlendModel()
        {
            FurnaceType furnaceType = NewFurnaceType(null);
            // Both cases belong to the same furnace type; the copy gets its content by reading the
            // original's XML.
            SimulationCase original = furnaceType.NewSimulationCase();
            original.FeedstockBlends.BlendModel = BlendModel.IndividualBlends;
            SimulationCase copy = furnaceType.NewSimulationCase();
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    original.WriteToXml(writer);
                }
                // Rewind after the writer is disposed and flushed, otherwise the reader starts at
                // the end of the stream.
                stream.Position = 0;
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    copy.ReadFromXml(reader);
                }
            }

            // The copy took the original's name from the XML, so as a duplicate in the same
            // furnace type it is invalid until renamed.
            Assert.False(copy.HasValidName());
            copy.Name = "copy of " + original.Name;
            Assert.True(copy.HasValidName());
            // Both run counters count one run per blend in this model (SimulationListCtrl,
            // SimulationDlgCtrl), each under its own name.
            Assert.Equal(BlendModel.FixedRatio, copy.FeedstockBlends.BlendModel);
            Assert.Equal(BlendModel.VaryingDivided, copy.FeedstockBlends.BlendModel);
            Assert.NotEqual(BlendModel.GlobalBlends, copy.FeedstockBlends.BlendModel);
        }

        [Fact]
        public void BlendSetRefusesRangesBelowTheirMinimumAndChecksTheSum()
        {
            FeedstockType feedType = new FeedstockType("DomGas" + (++_count));
            FurnaceType furnaceType = NewFurnaceType(feedType);
            SimulationCase simCase = furnaceType.NewSimulationCase();
            BlendSet blendSet = new BlendSet();
            simCase.BlendSets.Add(blendSet);
            simCase.InitialiseBlendSet(blendSet);
            BlendSetFeedType limits = blendSet.BlendSetFeedTypes[0];

            // A minimum of 40 gives a fraction of 0.4; a maximum of 30 lies below it and is not
            // taken, so the effective maximum stays at 1.0.
            limits.MinPercentText = "40";
            limits.MaxPercentText = "30";
            Assert.Equal(0.4, limits.MinEffectiveFraction, 9);
            Assert.Equal(1.0, limits.MaxEffectiveFraction, 9);
            // With the single feed type capped at 90 percent the blend cannot reach 100 percent,
            // and the status flags the maximum; at 100 the limits fit and the status only reports
            // that no blends exist yet.
            Assert.Equal(BlendSet.BlendSetStatus.MaxOutOfRange, MaxTo(limits, "90", blendSet));
            Assert.Equal(BlendSet.BlendSetStatus.NoBlendsGenerated, MaxTo(limits, "100", blendSet));

            BlendSet second = new BlendSet();
            simCase.BlendSets.Add(second);
            simCase.InitialiseBlendSet(second);
            // Differing only in case, the new name still clashes with the first set, so set names
            // compare without regard to case.
            second.Name = blendSet.Name.ToUpperInvariant();
            Assert.Equal(BlendSet.BlendSetStatus.BadName, second.Status);
        }

        /// <summary>
        /// Sets the maximum text and returns the status read straight after, so each call shows how
        /// the set reacts to that one change.
        /// </summary>
        private static BlendSet.BlendSetStatus MaxTo(BlendSetFeedType limits, string percent, BlendSet blendSet)
        {
            limits.MaxPercentText = percent;
            return blendSet.Status;
        }

        [Fact]
        public void FeedstockTypeLinksAreKeptOnBothSides()
        {
            FeedstockType feedType = new FeedstockType("DomEthane" + (++_count));
            FurnaceType furnaceType = NewFurnaceType(null);

            // Linking from the feedstock side is enough for the furnace type to list it too.
            feedType.AddFurnaceType(furnaceType);
            Assert.True(furnaceType.FeedstockTypesContains(feedType));
            Assert.Single(furnaceType.FeedstockTypes);

            // Unlinking from the furnace type side clears both lists.
            furnaceType.RemoveFeedstockType(feedType);
            Assert.Empty(feedType.FurnaceTypes);
            Assert.Empty(furnaceType.FeedstockTypes);
        }

        [Fact]
        public void NamesAreUniqueAndChangedRegressionSetsAreDirty()
        {
            FurnaceType first = NewFurnaceType(null);
            FurnaceType second = NewFurnaceType(null);
            // Names compare case-insensitively and blank names are refused; a type's own current
            // name is valid for itself.
            Assert.False(second.IsValidName(first.Name.ToLowerInvariant()));
            Assert.False(second.IsValidName(" "));
            Assert.True(second.IsValidName(second.Name));

            first.NewRegressionSet("Base").Status = RegressionSetStatus.Regressed;
            // With "Base" taken, asking for "base" keeps the requested spelling and appends "
            // (2)".
            Assert.Equal("base (2)", first.NewRegressionSet("base").Name);
            Assert.True(first.RegressionSetsDirty);

            FurnaceType read;
            using (XmlReader reader = XmlReader.Create(new StringReader(ToXml(first))))
            {
                read = FurnaceType.ReadFromXml(reader);
            }
            // A type just read from XML starts with its regression sets clean.
            Assert.False(read.RegressionSetsDirty);
            // Lookup by name ignores case as well.
            RegressionDataSet regSet = read.GetRegressionSetByName("BASE");
            regSet.Description = "changed";
            // Editing a regressed set moves its status to Updated and marks the type's sets dirty
            // again.
            Assert.Equal(RegressionSetStatus.Updated, regSet.Status);
            Assert.True(read.RegressionSetsDirty);
        }
    }
}
