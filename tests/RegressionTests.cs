/*
 * Tests the regression engine end to end. Each test writes a regression input XML file into its
 * own temporary folder and runs RegressionProcessing.Show on it through Regress. It then reads
 * coefficients and flags back from the output XML by XPath. The runs are built from exact linear
 * formulas, so the fitted coefficients and a correlation coefficient of 1 are known in advance,
 * and a tenth run with a wild C2H4 value tests exclusion by zero weight or by screening. Engine
 * messages collect in _log through TestLog and become the failure message when a regression fails.
 * Other tests read the same output back through CorrelationFormulaSet, the simulation check report
 * and the XSLT summary report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Furnace;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Tests of the regression engine and of reading its results back.
    /// </summary>
    public class RegressionTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix gives each test instance its own folder, because xUnit creates a new
        /// instance for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "RegressionTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Shared by TestLog and the assertions: Regress joins it into the failure message, and the
        /// refusal test looks for an entry starting with "Error".
        /// </summary>
        private readonly List<string> _log = new List<string>();

        public RegressionTests()
        {
            Directory.CreateDirectory(this._folder);
        }

        public void Dispose()
        {
            // The delete is recursive because tests leave input, output and other files in the
            // folder.
            Directory.Delete(this._folder, true);
        }

        /// <summary>
        /// C2H4 = 10 + 2 FLOWR - 4 STEAM, CH4 = 100 - C2H4 + STEAM^2 (exact). Runs: FLOWR 1..3 x STEAM 0.2, 0.5, 0.8.
        /// Extra run 10 holds a wild C2H4 and is excluded by weight (weight 0) or screening.
        /// </summary>
        private string WriteInput(string name, string run7Weight, string screening)
        {
            // The nine runs, indexed 1 to 9, come from the 3 x 3 grid. For flow 2 and steam 0.5,
            // C2H4 = 10 + 4 - 2 = 12 and CH4 = 90 - 4 + 2 + 0.25 = 88.25, so CH4 = 100 - C2H4 +
            // STEAM^2 holds exactly.
            StringBuilder runs = new StringBuilder();
            int index = 1;
            foreach (double flow in new[] { 1.0, 2.0, 3.0 })
            {
                foreach (double steam in new[] { 0.2, 0.5, 0.8 })
                {
                    runs.Append(Run(index++, "1", flow, steam, 10 + (2 * flow) - (4 * steam), 90 - (2 * flow) + (4 * steam) + (steam * steam)));
                }
            }

            // index is 10 after the loop. This run's C2H4 of 500 lies far off the fitted plane,
            // and the caller's weight decides whether it counts.
            runs.Append(Run(index, run7Weight, 2.5, 0.3, 500.0, 10.0));
            // C2H4 lists no terms, while CH4 lists four. No run supplies TotalFlow, and the first
            // test expects it to be absent from the result's inputs. The screening text is
            // inserted as raw XML.
            string xml = "<regressionInput furnaceType='F1' regressionSet='Base' description='d' simulationCase='C'>"
                + "<inputs><input name='FLOWR'/><input name='STEAM'/><input name='TotalFlow'/></inputs>"
                + "<outputs><output name='C2H4'/><output name='CH4'><term expression='1'/><term expression='FLOWR'/><term expression='STEAM'/><term expression='STEAM^2'/></output></outputs>"
                + "<screening>" + screening + "</screening><runs>" + runs + "</runs></regressionInput>";
            // Regress strips only the final ".xml", so the input "weights" produces the output
            // file weights.RegressionInput.regression.xml.
            string file = Path.Combine(this._folder, name + ".RegressionInput.xml");
            File.WriteAllText(file, xml);
            return file;
        }

        private static string Run(int index, string weight, double flow, double steam, double c2h4, double ch4)
        {
            // The invariant culture keeps dots as decimal separators. The "R" format round-trips
            // each double, so sums such as 10 + 2 - 0.8 are written bit-for-bit and the fit stays
            // exact.
            return string.Format(CultureInfo.InvariantCulture, "<run feedstockType='Naphtha' feedstock='N1' index='{0}' result='OK' weight='{1}'><in name='FLOWR' value='{2}'/><in name='STEAM' value='{3}'/><out name='C2H4' value='{4:R}'/><out name='CH4' value='{5:R}'/></run>", index, weight, flow, steam, c2h4, ch4);
        }

        private XmlDocument Regress(string input)
        {
            string output = Path.Combine(this._folder, Path.GetFileNameWithoutExtension(input) + ".regression.xml");
            // The input and output lists are parallel, one output path per input. A true return
            // means failure.
            bool failed = RegressionProcessing.Show(null, new List<string> { input }, new List<string> { output }, false, new TestLog(this._log));
            Assert.False(failed, string.Join("\n", this._log));
            XmlDocument document = new XmlDocument();
            document.Load(output);
            return document;
        }

        private static double Attribute(XmlDocument document, string xpath)
        {
            // The attribute is chosen by the path: a path containing "term" reads a term's
            // coefficient, and any other path reads the correlation coefficient of the output. A
            // path that matches nothing throws a NullReferenceException.
            return double.Parse(((XmlElement)document.SelectSingleNode(xpath)).GetAttribute(xpath.Contains("term") ? "coefficient" : "correlationCoefficient"), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void Regress_ExactData_GivesKnownCoefficientsAndR2One_WithZeroWeightRunExcluded()
        {
            XmlDocument result = this.Regress(this.WriteInput("weights", "0", string.Empty));

            // The result is 1 to nine digits only because run 10 has weight 0 and the nine
            // remaining runs lie exactly on the plane.
            Assert.Equal(1.0, Attribute(result, "//correlation[@output='C2H4']"), 9);
            Assert.Equal(10.0, Attribute(result, "//correlation[@output='C2H4']/term[@expression='1']"), 9);
            Assert.Equal(2.0, Attribute(result, "//correlation[@output='C2H4']/term[@expression='FLOWR']"), 9);
            Assert.Equal(-4.0, Attribute(result, "//correlation[@output='C2H4']/term[@expression='STEAM']"), 9);
            Assert.Equal(1.0, Attribute(result, "//correlation[@output='CH4']/term[@expression='STEAM^2']"), 6);
            Assert.Equal(1.0, Attribute(result, "//correlation[@output='CH4']"), 9);
            // Nine runs are counted: the grid without run 10.
            Assert.Equal("9", ((XmlElement)result.SelectSingleNode("//correlation[@output='C2H4']")).GetAttribute("runs"));
            Assert.Equal("false", ((XmlElement)result.SelectSingleNode("//simulations/run[@index='10']")).GetAttribute("used"));
            Assert.Null(result.SelectSingleNode("//correlations/input[@name='TotalFlow']"));
            // 3 is the largest FLOWR among the runs, and run 10's 2.5 would not change it. The
            // value is compared as text.
            Assert.Equal("3", ((XmlElement)result.SelectSingleNode("//correlations/input[@name='FLOWR']")).GetAttribute("max"));
        }

        [Fact]
        public void Regress_WeightedRunIncluded_SpoilsTheFit()
        {
            XmlDocument result = this.Regress(this.WriteInput("included", "1", string.Empty));

            // With weight 1 the outlier of 500 enters the fit and pulls the coefficient below 0.9.
            Assert.True(Attribute(result, "//correlation[@output='C2H4']") < 0.9);
        }

        [Fact]
        public void Regress_ScreeningLimitExcludesRun()
        {
            // Run 10 keeps weight 1, but the checked maximum of 100 on C2H4 rejects its 500. The
            // minimum of 0 is unchecked, so it does not apply.
            XmlDocument result = this.Regress(this.WriteInput("screened", "1", "<parameter name='C2H4' minChecked='false' min='0' maxChecked='true' max='100'/>"));

            Assert.Equal(1.0, Attribute(result, "//correlation[@output='C2H4']"), 9);
            Assert.Equal(2.0, Attribute(result, "//correlation[@output='C2H4']/term[@expression='FLOWR']"), 9);
        }

        [Fact]
        public void Regress_FileThatIsNotARegressionInput_IsRefused()
        {
            string input = Path.Combine(this._folder, "bad.xml");
            // The root element is not regressionInput. The test expects no output file, a true
            // return and an "Error" log entry.
            File.WriteAllText(input, "<simulatedFurnaceType/>");

            bool failed = RegressionProcessing.Show(null, new List<string> { input }, new List<string> { input + ".out" }, false, new TestLog(this._log));

            Assert.True(failed);
            Assert.False(File.Exists(input + ".out"));
            Assert.Contains(this._log, m => m.StartsWith("Error"));
        }

        [Fact]
        public void CorrelationFormulaSet_EvaluatesRegressionAndNormalisesComposition()
        {
            XmlDocument result = this.Regress(this.WriteInput("evaluate", "0", string.Empty));
            // The inputs are listed in a different order from the regression, plus COT, and the
            // outputs include TAD, which was never regressed. Values must therefore be matched by
            // name.
            CorrelationFormulaSet set = new CorrelationFormulaSet(new List<string> { "STEAM", "FLOWR", "COT" }, new List<string> { "CH4", "C2H4", "TAD" });

            set.ReadRegressionSet(result.OuterXml, false);
            // The values are given in the set's input order: STEAM 0.4, FLOWR 2.5, COT 0. So C2H4
            // = 10 + 5 - 1.6 = 13.4 and CH4 = 90 - 5 + 1.6 + 0.16 = 86.76.
            set.SetData(new List<double> { 0.4, 2.5, 0.0 });

            Assert.Equal(new[] { "CH4", "C2H4" }, set.Outputs);
            Assert.Equal(new[] { true, true, false }, set.IsPresent);
            // COT is not in the regression, so it carries no range and reports double.MinValue.
            Assert.Equal(double.MinValue, set.Minimum[2]);
            Assert.Equal(0.2, set.Minimum[0], 12);
            Assert.Equal(10 + 5 - 1.6, set.OutputData(1), 9);
            Assert.Equal(90 - 5 + 1.6 + 0.16, set.OutputData(0), 9);
            Assert.Null(set.Correlation("TAD"));

            // exact fits: no error variance, so the closure error 0.16 is shared by value
            double sum;
            double errorSum;
            // Here sum = 13.4 + 86.76 = 100.16. C2H4 gives up 0.16 * 13.4 / 100.16, about 0.0214,
            // and the normalised values then add to 100.
            double[] normalised = set.NormalisedValues(out sum, out errorSum);
            Assert.Equal(100.16, sum, 9);
            Assert.Equal(100.0, normalised.Sum(), 9);
            Assert.Equal(13.4 - (0.16 * 13.4 / 100.16), normalised[1], 9);
        }

        [Fact]
        public void CheckSimulations_ReportsExcludedAndBadRuns()
        {
            string input = this.WriteInput("check", "0", string.Empty);
            // The check is disposed by the using block after its HTML has been read.
            using (RegressionCheck check = new RegressionCheck("Simulation check", null))
            {
                RegressionProcessing.CheckSimulations(check, new List<string> { input });
                string html = new StreamReader(check.Html(new TestLog(this._log))).ReadToEnd();

                // The report is expected to show the furnace type and set, the reason for
                // excluding run 10, that run's feedstock type, feedstock and index, and the run
                // counts.
                Assert.Contains("F1 / Base", html);
                Assert.Contains("Weight zero", html);
                Assert.Contains("Naphtha / N1 : 10", html);
                Assert.Contains("10 runs, 9 regressed", html);
            }
        }

        [Fact]
        public void SummaryReport_TransformsRegressionIntoShownReport()
        {
            XmlDocument result = this.Regress(this.WriteInput("report", "0", string.Empty));
            XsltArgumentList args = new XsltArgumentList();
            // XsltFunctions is looked up by name in the assembly that holds RegressionSetsCtrl.
            // Passing true lets Activator use a non-public parameterless constructor.
            args.AddExtensionObject("http://www.belnelia.com/ethylene/config", Activator.CreateInstance(typeof(RegressionSetsCtrl).Assembly.GetType("BelneLia.Ethylene.Config.XsltFunctions"), true));
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(result.OuterXml)))
            {
                // The stylesheet comes from RegressionBuilder.Config("correlationDetailReport"),
                // and the regression XML is fed to it as a UTF-8 stream.
                ReportViewer.TransformShow("F1 / Base", stream, RegressionBuilder.Config("correlationDetailReport"), args);
            }

            // GetReport returns the shown form. Its title, its Tag (which holds the transformed
            // text) and its first control are checked, and the form is disposed afterwards.
            using (Form report = ReportViewer.GetReport())
            {
                Assert.Equal("F1 / Base", report.Text);
                Assert.Contains("STEAM^2", (string)report.Tag);
                Assert.Contains("C2H4", report.Controls[0].Text);
            }
        }

        [Fact]
        public void ReadSimulationSetFromFile_RefusesOtherFiles()
        {
            // This is a furnace type file, not a simulation set, so the reader must return null.
            string file = Path.Combine(this._folder, "F1.FurnaceType.Xml");
            File.WriteAllText(file, "<furnaceType name='F1'/>");

            Assert.Null(SimulatedFurnaceType.ReadSimulationSetFromFile(file));
        }

        private class TestLog : IMessage
        {
            private readonly List<string> _messages;

            public TestLog(List<string> messages)
            {
                this._messages = messages;
            }

            public void Log(MessageType type, string message)
            {
                // The message type is prefixed so tests can match on names such as "Error".
                this._messages.Add(type + ": " + message);
            }
        }
    }
}
