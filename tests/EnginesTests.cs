/*
 * Tests for the engines: the blend generator choosing extreme blends under feed type and component
 * rules, filling of component distributions, case simulation through ECSupport.SpyroWrapper with
 * progress, skipping, cancelling and failure, PINA to full analysis conversion, and blending
 * feedstocks by ratio. TwoParameterCase builds a four-coil case where only FLOWR and COTemp vary,
 * and sets the simulator library and entry names on the static ECSupport first. Simulate runs a
 * case into an in-memory XML document that the tests query with XPath, reading numbers through
 * Value. Each run lands as a spyroRun under its feedstock element, with inputs and outputs as
 * attributes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Furnace;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Blend generation, case simulation through the simulator stand-in and PINA to full conversion
    /// </summary>
    public class EnginesTests
    {
        /// <summary>
        /// Collects each logged message as "type: message"; the tests pass it where an IMessage is
        /// needed but do not read the messages back.
        /// </summary>
        private class TestLog : IMessage
        {
            public readonly List<string> Messages = new List<string>();

            public void Log(MessageType type, string message)
            {
                Messages.Add(type + ": " + message);
            }
        }

        /// <summary>
        /// Builds one property's values for feedstocks A, B and C; the figures in the next test
        /// take a blend's value as the fraction-weighted sum of these.
        /// </summary>
        private static ComponentDistribution Contents(double a, double b, double c)
        {
            return new ComponentDistribution { { "A", a }, { "B", b }, { "C", c } };
        }

        [Fact]
        public void GenerateBlendsGivesTheExtremeBlendsTheRulesAllow()
        {
            // A (type Light), B and C (type Heavy). Rules: Light >= 0.2, X <= 30 wt%.
            // With X = 20 - 10A + 30B the feasible vertices are V1 (A .2, C .8), V2 (A 1), V3 (A .5, B .5)
            // and V4 (A .2, B .4, C .4); X at V1..V4 = 18, 10, 30, 30; Y = 10B + 60C = 48, 0, 5, 28;
            // Z = 90A + 40B + 20C = 34, 90, 65, 42.
            // min X: V2; max X: edge V3-V4 (either vertex); min Y: V2; max Y: V1; min Z: V1; max Z: V2.
            ComponentDistributions data = new ComponentDistributions();
            data.Add("X", Contents(10, 50, 20));
            data.Add("Y", Contents(0, 10, 60));
            data.Add("Z", Contents(90, 40, 20));
            BlendGenerator generator = new BlendGenerator(new TestLog());
            generator.SetComponentDistributions(data);
            generator.FeedstockFeedtypes.Add("A", "Light");
            generator.FeedstockFeedtypes.Add("B", "Heavy");
            generator.FeedstockFeedtypes.Add("C", "Heavy");
            generator.Rules.Add(new BlendGeneratorFeedTypeMinimumRule("Light", 0.2));
            generator.Rules.Add(new BlendGeneratorComponentMaximumRule("X", 30));

            // Six objectives, the minimum and maximum of X, Y and Z, collapse to three distinct
            // blends: V2 is min X, min Y and max Z, V1 is max Y and min Z, and max X falls on V3
            // or V4.
            Blends blends = generator.GenerateBlends(false);

            Assert.Equal(3, blends.Count);
            // Expected order: V2 first, then the max X blend, then V1.
            AssertBlend(blends[0], 1.0, 0.0, 0.0);
            // The max X optimum lies along a whole edge, so either end is accepted; whether C is
            // present tells which vertex came back.
            if (blends[1].ContainsKey("C"))
            {
                AssertBlend(blends[1], 0.2, 0.4, 0.4);
            }
            else
            {
                AssertBlend(blends[1], 0.5, 0.5, 0.0);
            }
            AssertBlend(blends[2], 0.2, 0.0, 0.8);
        }

        /// <summary>
        /// A component expected at zero must be absent from the blend, not stored as 0; when
        /// absent, TryGetValue leaves value at 0.0, so the value check still passes.
        /// </summary>
        private static void AssertBlend(Blend blend, double a, double b, double c)
        {
            double[] expected = { a, b, c };
            string[] names = { "A", "B", "C" };
            for (int i = 0; i < 3; i++)
            {
                double value;
                Assert.Equal(expected[i] > 0.0, blend.TryGetValue(names[i], out value));
                Assert.Equal(expected[i], value, 12);
            }
        }

        [Fact]
        public void ComponentDistributionsProcessGivesEveryFeedstockEveryComponent()
        {
            ComponentDistributions data = new ComponentDistributions();
            data.Add("X", new ComponentDistribution { { "A", 5 } });
            data.Add("Y", new ComponentDistribution { { "B", 7 } });

            // Process adds to each feedstock the components it lacks, at zero, and leaves its own
            // values as they were.
            data.Process();

            Assert.Equal(0.0, data["X"]["B"]);
            Assert.Equal(0.0, data["Y"]["A"]);
            Assert.Equal(5.0, data["X"]["A"]);
        }

        private static SimulationCase TwoParameterCase(out SRFeedstock feedstock)
        {
            // The simulator library and entry point are static settings on ECSupport, so each case
            // builder sets them before running.
            ECSupport.SpyroSourceDllName = "FurnaceSimulator.dll";
            ECSupport.SpyroEntryName = "RunFurnace";
            FurnaceType furnaceType = new FurnaceType();
            furnaceType.Name = "EnginesF1";
            // The simulation records FLOWR per coil, dividing by this count of four.
            furnaceType.NumberOfCoils = 4;
            FeedstockType feedstockType = new FeedstockType("EnginesGas");
            feedstock = new SRFeedstock();
            feedstock.Name = "EthanePropane";
            feedstock.CharacterisationType = CharacterisationType.Full;
            feedstock.FullAnalysis.SetFraction("C2H6", 60);
            feedstock.FullAnalysis.SetFraction("C3H8", 40);
            feedstockType.AddFeedstock(feedstock);
            furnaceType.AddFeedstockType(feedstockType);
            SimulationCase simulationCase = new SimulationCase(furnaceType);
            simulationCase.Name = "Two parameters";
            // Only FLOWR and COTemp vary, each with one step giving its minimum and maximum, so 2
            // × 2 = 4 runs; every other parameter gets no steps and no user function.
            foreach (SimulationParam parameter in simulationCase.SimulationParameters)
            {
                parameter.UserFunction = null;
                parameter.FullFactorial = parameter.Key == "FLOWR" || parameter.Key == "COTemp";
                parameter.NumberSteps = parameter.FullFactorial ? 1 : 0;
            }
            SetRange(simulationCase, "FLOWR", 3000, 4000);
            SetRange(simulationCase, "COTemp", 1100, 1140);
            // Equal bounds hold the remaining parameters fixed.
            SetRange(simulationCase, "STEAM", 0.4, 0.4);
            SetRange(simulationCase, "POUT", 2.0, 2.0);
            SetRange(simulationCase, "TEMPI", 870, 870);
            return simulationCase;
        }

        private static void SetRange(SimulationCase simulationCase, string key, double min, double max)
        {
            // First throws when no parameter has the key, so a missing key fails the test here.
            SimulationParam parameter = simulationCase.SimulationParameters.First(p => p.Key == key);
            parameter.MinValue = min;
            parameter.MaxValue = max;
        }

        private static XmlDocument Simulate(SimulationCase simulationCase, SpyroProgressCallback progress, out bool done)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    // done reports whether the whole case finished; the writer is disposed before
                    // the stream is rewound, so the document loads the complete output.
                    done = ECSupport.SpyroWrapper.DoSimulation(new TestLog(), simulationCase, writer, progress);
                }
                stream.Position = 0;
                XmlDocument document = new XmlDocument();
                document.Load(stream);
                return document;
            }
        }

        private static double Value(XmlNode run, string path)
        {
            // XmlConvert parses numbers by XML's invariant rules, so the result does not depend on
            // the current culture.
            return XmlConvert.ToDouble(run.SelectSingleNode(path).Value);
        }

        [Fact]
        public void SimulationOfTwoParameterCaseGivesOneResultPerRunFollowingTheInputs()
        {
            SRFeedstock feedstock;
            SimulationCase simulationCase = TwoParameterCase(out feedstock);
            List<int> progressRuns = new List<int>();

            bool done;
            // The callback's first argument numbers the runs as they are reported; returning false
            // lets the simulation go on.
            XmlDocument document = Simulate(simulationCase, (s, sc, f, rc, ri, fc, sk, r) => { progressRuns.Add(s); return false; }, out done);

            Assert.True(done);
            Assert.Equal(new[] { 1, 2, 3, 4 }, progressRuns);
            XmlNodeList runs = document.SelectNodes("/simulationResults/feedstock[@feedstockName='EthanePropane']/spyroRun");
            Assert.Equal(4, runs.Count);
            // Points: the last full factorial parameter (COTemp) varies fastest.
            double[,] points = { { 3000, 1100 }, { 3000, 1140 }, { 4000, 1100 }, { 4000, 1140 } };
            double[] conversion = new double[4];
            double[] ethylene = new double[4];
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal("OK", runs[i].Attributes["result"].Value);
                // FLOWR comes back per coil: the point's flow over 4 coils, e.g. 3000 / 4 = 750.
                Assert.Equal(points[i, 0] / 4, Value(runs[i], "inputs/*/@FLOWR"));
                Assert.Equal(points[i, 1], Value(runs[i], "inputs/*/@COTemp"));
                Assert.Equal(60.0, Value(runs[i], "inputs/composition/@C2H6"), 9);
                conversion[i] = Value(runs[i], "outputs/*/@Conversion");
                ethylene[i] = Value(runs[i], "outputs/*/@C2H4");
            }
            // Hotter coil outlet converts more and makes more ethylene; more flow converts less.
            Assert.True(conversion[1] > conversion[0] && conversion[3] > conversion[2]);
            Assert.True(ethylene[1] > ethylene[0] && ethylene[3] > ethylene[2]);
            Assert.True(conversion[2] < conversion[0]);

            // The case reads the results back as RunSimulationDlg's commit does; every output keeps its key.
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream);
                stream.Position = 0;
                simulationCase.ReadSimulationSetFromStream(stream);
            }
            // Runs[3] is the fourth run, at FLOWR 4000 and COTemp 1140.
            SimulationRun read = simulationCase.SimulationResults[0].Runs[3];
            Assert.Equal(ethylene[3], new SpyroRun("EthanePropane : 4", read).ParamValues["C2H4"]);
            // A key that starts with a digit also comes back unchanged.
            Assert.True(new SpyroRun("EthanePropane : 4", read).ParamValues.ContainsKey("1C4H8"));

            // A heavier feed gives other results at the same point.
            feedstock.FullAnalysis.SetFraction("C2H6", 10);
            feedstock.FullAnalysis.SetFraction("C3H8", 90);
            // A null callback is accepted.
            XmlNode first = Simulate(simulationCase, null, out done).SelectSingleNode("//spyroRun");
            Assert.True(Value(first, "outputs/*/@C2H4") < ethylene[0]);
        }

        [Fact]
        public void SimulationRecordsFlowPerCoilWithTotalFlowAndResidenceTimeFromIt()
        {
            SRFeedstock feedstock;
            bool done;
            XmlNode run = Simulate(TwoParameterCase(out feedstock), null, out done).SelectSingleNode("//spyroRun");

            // FLOWR 3000 on the type's 4 coils, STEAM 0.4: 750 per coil, total 750 x 1.4 = 1050.
            Assert.Equal("OK", run.Attributes["result"].Value);
            Assert.Equal(750.0, Value(run, "inputs/*/@FLOWR"), 9);
            Assert.Equal(1050.0, Value(run, "inputs/*/@TotalFlow"), 9);
            // Residence time is expected as the reciprocal of total flow, 1 / 1050.
            Assert.Equal(1.0 / 1050.0, Value(run, "inputs/*/@ResTime"), 12);
        }

        [Fact]
        public void SimulationDerivesTheControlFunctionParameter()
        {
            SRFeedstock feedstock;
            SimulationCase simulationCase = TwoParameterCase(out feedstock);
            SimulationParam outlet = simulationCase.SimulationParameters.First(p => p.Key == "COTemp");
            // Taking COTemp out of the full factorial leaves FLOWR alone varying, so two runs.
            outlet.FullFactorial = false;
            // COTemp is derived from FLOWR instead: at the second run FLOWR 4000 gives 4000 / 100
            // + 1070 = 1110, so the function sees the total flow, not the 1000 per coil.
            outlet.UserFunction = "[FLOWR] / 100 + 1070";

            bool done;
            XmlNodeList runs = Simulate(simulationCase, null, out done).SelectNodes("//spyroRun");

            Assert.Equal(2, runs.Count);
            Assert.Equal(1110.0, Value(runs[1], "inputs/*/@COTemp"), 9);
            // The derived value is also recorded under Control.
            Assert.Equal(1110.0, Value(runs[1], "inputs/*/@Control"), 9);
        }

        [Fact]
        public void SimulationSkipsFeedsWithTooMuchIgnored()
        {
            SRFeedstock feedstock;
            SimulationCase simulationCase = TwoParameterCase(out feedstock);
            // The 25 percent of a component the simulator does not know is above the SkipThreshold
            // of 10, so with skipping on, this feed is left out.
            feedstock.FullAnalysis.SetFraction("NotASimulatorComponent", 25);
            simulationCase.RemoveIgnoredComponents = simulationCase.SkipFeedstocks = true;
            simulationCase.SkipThreshold = 10m;
            int skipped = 0;

            bool done;
            XmlDocument document = Simulate(simulationCase, (s, sc, f, rc, ri, fc, sk, r) => { skipped = sk; return false; }, out done);

            Assert.True(done);
            // The callback's seventh argument counts skipped feedstocks; a skipped feed still gets
            // its feedstock element, just with no runs.
            Assert.Equal(1, skipped);
            Assert.Equal(0, document.SelectNodes("//spyroRun").Count);
            Assert.Equal(1, document.SelectNodes("//feedstock[@feedstockName='EthanePropane']").Count);
        }

        [Fact]
        public void SimulationStopsWhenTheCallbackCancels()
        {
            SRFeedstock feedstock;
            SimulationCase simulationCase = TwoParameterCase(out feedstock);

            bool done;
            // Returning true cancels: the callback asks to stop once run 2 has been reported.
            XmlDocument document = Simulate(simulationCase, (s, sc, f, rc, ri, fc, sk, r) => s == 2, out done);

            Assert.False(done);
            // After a cancel the wrapper reports -1 and the two runs already written stay in the
            // output.
            Assert.Equal(-1, ECSupport.SpyroWrapper.LastResultCode);
            Assert.Equal(2, document.SelectNodes("//spyroRun").Count);
        }

        [Fact]
        public void SimulationWithUnknownSimulatorFails()
        {
            SRFeedstock feedstock;
            SimulationCase simulationCase = TwoParameterCase(out feedstock);
            // The library is set but the entry point does not exist, for which the test expects
            // result code -2.
            ECSupport.SpyroEntryName = "NoSuchEntry";

            bool done;
            // The output is discarded; only the returned flag and the result code are checked.
            using (XmlWriter writer = XmlWriter.Create(new MemoryStream()))
            {
                done = ECSupport.SpyroWrapper.DoSimulation(new TestLog(), simulationCase, writer, null);
            }

            Assert.False(done);
            Assert.Equal(-2, ECSupport.SpyroWrapper.LastResultCode);
            // Put the shared entry name back for later code that reads it.
            ECSupport.SpyroEntryName = "RunFurnace";
        }

        [Fact]
        public void PinaToFullConversionFillsTheFullAnalysis()
        {
            ECSupport.SpyroSourceDllName = "FurnaceSimulator.dll";
            ECSupport.SpyroEntryName = "RunFurnace";
            SRFeedstock feedstock = new SRFeedstock();
            feedstock.Name = "Naphtha P";
            feedstock.CharacterisationType = CharacterisationType.Pina;
            // Going by the checks below, the third and fourth figures are the naphthene and
            // aromatic shares, 25 and 15.
            feedstock.PinaAnalysis.SetComposition(30, 30, 25, 15);
            feedstock.PinaAnalysis.SetBoilingPoints(310, 320, 340, 360, 380, 410, 420, 440);
            feedstock.PinaAnalysis.Density = 0.72;

            // On success the feedstock switches to a full analysis summing to 100, keeping the
            // aromatic and naphthene totals from the PINA figures.
            Assert.True(ECSupport.SpyroWrapper.RunPinaToFullConversion(new TestLog(), feedstock));

            Assert.Equal(CharacterisationType.Full, feedstock.CharacterisationType);
            Assert.Equal(100.0, feedstock.FullAnalysis.Total, 9);
            Assert.Equal(15.0, feedstock.FullAnalysis.Composition.Where(c => c.Group == ComponentType.Aromatics).Sum(c => c.ComponentFraction), 9);
            Assert.Equal(25.0, feedstock.FullAnalysis.Composition.Where(c => c.Group == ComponentType.Naphthenes).Sum(c => c.ComponentFraction), 9);
        }

        [Fact]
        public void PinaConversionRefusesFallingBoilingPointsAndKeepsPina()
        {
            ECSupport.SpyroSourceDllName = "FurnaceSimulator.dll";
            ECSupport.SpyroEntryName = "RunFurnace";
            SRFeedstock feedstock = new SRFeedstock();
            feedstock.CharacterisationType = CharacterisationType.Pina;
            feedstock.PinaAnalysis.SetComposition(30, 30, 25, 15);
            // 400 before 320 and 390 after 420 make the boiling curve fall, which the conversion
            // refuses.
            feedstock.PinaAnalysis.SetBoilingPoints(400, 320, 340, 360, 380, 410, 420, 390);

            // A refusal leaves a non-zero result code and the feedstock still characterised as
            // PINA.
            Assert.False(ECSupport.SpyroWrapper.RunPinaToFullConversion(new TestLog(), feedstock));

            Assert.NotEqual(0, ECSupport.SpyroWrapper.LastResultCode);
            Assert.Equal(CharacterisationType.Pina, feedstock.CharacterisationType);
        }

        [Fact]
        public void BlendedFeedstockMixesAnalysesByRatio()
        {
            SRFeedstock feedstock;
            SimulationCase simulationCase = TwoParameterCase(out feedstock);
            SRFeedstock other = new SRFeedstock();
            other.Name = "Propane";
            other.FullAnalysis.SetFraction("C3H8", 100);
            // Adding to feedstock.Type puts Propane in the same feedstock type, which the furnace
            // type passed below can reach.
            feedstock.Type.AddFeedstock(other);

            // Ratios 1 and 3 are normalised to 25% and 75%; C2H6 is 0.25 × 60 = 15 and C3H8 is
            // 0.25 × 40 + 0.75 × 100 = 85.
            SRFeedstock blend = SRSpyroWrapper.CreateBlendedFeedstock(
                new List<string> { "EthanePropane", "Propane" }, new List<double> { 1, 3 }, simulationCase.FurnaceType);

            Assert.Equal("Blend(EthanePropane 25%, Propane 75%)", blend.Name);
            Assert.Equal(15.0, blend.FullAnalysis.GetComponentByName("C2H6").ComponentFraction, 9);
            Assert.Equal(85.0, blend.FullAnalysis.GetComponentByName("C3H8").ComponentFraction, 9);
            // A name that no feedstock of the furnace type carries makes the blend come back null.
            Assert.Null(SRSpyroWrapper.CreateBlendedFeedstock(
                new List<string> { "EthanePropane", "Missing" }, new List<double> { 1, 1 }, simulationCase.FurnaceType));
        }
    }
}
