/*
 * Checks the regression analysis screens by building a furnace type with one Naphtha feed and a
 * regression set holding fixed correlation XML, then driving the real forms: it finds controls by
 * name, sets checks and selections, and clicks buttons. The results are read back from the
 * plotter's lines and points, from the database's stored normalisation, and from the advice review
 * form. The furnace and feedstock lists are static and shared, so the constructor and Dispose both
 * clear them. The "UI" collection keeps these tests from running alongside each other. Tests that
 * call DBSupport.OrionDB.Connect need the database named in the program's configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using BelneLia.ProcessTools.Maths;
using BelneLia.ProcessTools.Plotter;
using BelneLia.ProcessTools.Rules;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// The Regression Analysis tab: the tree, reports and normalisation update through the database,
    /// correlated-against-simulated plot, sensitivity sweep and pick, import, the regression check, and the
    /// Pearson coefficient.
    /// </summary>
    [Collection("UI")]
    public class AnalysisTests : IDisposable
    {
        /// <summary>
        /// C2H4 = 10 + 2 FLOWR (R² 0.99, straight); COTemp = 1000 + 30 FLOWR - 10 FLOWR² (R² 0.85; over FLOWR
        /// 1..3 it rises above its start and falls below it, which the sweep counts as a turn; not a
        /// composition, so normalising leaves it as it is).
        /// </summary>
        private const string RegressionXml =
            "<regression furnaceType='AnalysisF1' regressionSet='Base'><correlations><input name='FLOWR' min='1' max='3'/>"
            + "<correlation output='C2H4' runs='6' excluded='0' correlationCoefficient='0.99' standardError='0' min='12' max='16'>"
            + "<term expression='1' coefficient='10'/><term expression='FLOWR' coefficient='2'/></correlation>"
            + "<correlation output='COTemp' runs='6' excluded='0' correlationCoefficient='0.85' standardError='0' min='1000' max='1022.5'>"
            + "<term expression='1' coefficient='1000'/><term expression='FLOWR' coefficient='30'/><term expression='FLOWR^2' coefficient='-10'/></correlation>"
            + "</correlations><simulations>"
            + "<run feedstockType='Naphtha' feedstock='N1' index='1' result='OK' weight='1' used='true'><in name='FLOWR' value='1'/><out name='C2H4' value='12'/><out name='COTemp' value='1020'/></run>"
            + "<run feedstockType='Naphtha' feedstock='N1' index='2' result='OK' weight='1' used='true'><in name='FLOWR' value='3'/><out name='C2H4' value='16'/><out name='COTemp' value='1000'/></run>"
            + "</simulations></regression>";

        /// <summary>
        /// Every form opened through Show is kept here, so Dispose closes it even if it is no
        /// longer listed in Application.OpenForms.
        /// </summary>
        private readonly List<Form> _forms = new List<Form>();
        /// <summary>
        /// Null until MakeFurnaceType runs; every helper that reads it calls MakeFurnaceType first.
        /// </summary>
        private FurnaceType _furnaceType;
        private RegressionDataSet _regression;

        public AnalysisTests()
        {
            // Names such as "Naphtha" and "AnalysisF1" are looked up in these static lists, so
            // entries left by another test would be found instead of this test's own.
            ECSupport.FurnaceTypeList.Clear();
            ECSupport.FeedstockTypeList.Clear();
        }

        public void Dispose()
        {
            // The list is copied with ToList because closing a form removes it from
            // Application.OpenForms while the loop is still running. A form in both sources is
            // passed to Close twice.
            foreach (Form form in Application.OpenForms.Cast<Form>().Concat(_forms).ToList())
            {
                SharedStateTest.Close(form);
            }
            ECSupport.FurnaceTypeList.Clear();
            ECSupport.FeedstockTypeList.Clear();
        }

        #region Helpers

        /// <summary>
        /// Furnace type AnalysisF1 with feedstock N1 (Naphtha) weighted into regression set Base, which holds
        /// <see cref="RegressionXml"/>.
        /// </summary>
        private void MakeFurnaceType()
        {
            // Feed N1 of type Naphtha is a full analysis of 60 C2H6 and 40 C3H8.
            using (XmlReader reader = XmlReader.Create(new StringReader("<FeedstockType name='Naphtha' description=''>"
                + "<Feedstock name='N1' characterisation='Full'><Full><Component name='C2H6' fraction='60'/>"
                + "<Component name='C3H8' fraction='40'/></Full></Feedstock></FeedstockType>")))
            {
                ECSupport.ReadFeedstocks(reader, true, null);
            }
            _furnaceType = new FurnaceType { Name = "AnalysisF1", NumberOfCoils = 1 };
            _furnaceType.AddFeedstockType(ECSupport.GetFeedstockTypeByName("Naphtha"));
            ECSupport.FurnaceTypeList.Add(_furnaceType);
            _furnaceType.NewSimulationCase();
            _regression = _furnaceType.NewRegressionSet("Base");
            // Weighting N1 into the set is what gives the feed trees their type/feed type/N1
            // branch. With feed type Gas, which gets no weight, that branch stays empty.
            _regression.SetWeights("Naphtha", "N1", 1.0, 1.0);
            // Gives the set its correlation XML directly through reflection. Every form below
            // reads its correlations from this XML.
            typeof(RegressionDataSet).GetProperty("CorrelationsXml").SetValue(_regression, RegressionXml);
        }

        /// <summary>
        /// The sensitivity plot of set Base holding the given regression, sweeping the input over N1 for C2H4,
        /// not normalised.
        /// </summary>
        private CorrelationSensitivityPlotForm SweepForC2H4(string regressionXml, string input)
        {
            MakeFurnaceType();
            // Replaces the XML that MakeFurnaceType has just stored, so a test can sweep a
            // modified regression.
            typeof(RegressionDataSet).GetProperty("CorrelationsXml").SetValue(_regression, regressionXml);
            CorrelationSensitivityPlotForm form = Show(new CorrelationSensitivityPlotForm());
            form.SetRegression(_regression);
            form.SetFurnaceType(_furnaceType);
            // Unchecked, so the curve is the plain correlation and the expected values can be
            // worked out from its terms by hand.
            Find<CheckBox>(form, "cbNormalise").Checked = false;
            // The third-level node is feed N1, as checked in the sensitivity pick test.
            Find<TreeView>(form, "simulations").Nodes[0].Nodes[0].Nodes[0].Checked = true;
            // Once both an input and an output are selected, the graph already holds a curve, so
            // callers read it without pressing any button.
            Find<ListBox>(form, "Inputs").SelectedItem = input;
            Find<ListBox>(form, "Outputs").SelectedItem = "C2H4";
            return form;
        }

        private T Show<T>(T form) where T : Form
        {
            // Added before Show, so the form is closed in Dispose even if showing it throws.
            _forms.Add(form);
            form.Show();
            // Processes the queued window messages, so the form's load and layout work has run
            // before the test touches its controls.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Stores the furnace type, imports the regression file into the database and hosts the
        /// analysis tab on it.
        /// </summary>
        private CorrelationAnalysisCtrl ImportAndAnalyse(string regressionXml)
        {
            // The text given is the failure message: these tests need a reachable database.
            Assert.True(DBSupport.OrionDB.Connect(), "the PostgreSQL database of the program's .config");
            MakeFurnaceType();
            OrionUIDatabase ui = new OrionUIDatabase();
            ui.Connect(DBSupport.OrionDB);
            // The furnace type is stored first, so the database holds AnalysisF1, the type named
            // on the root element of the imported file.
            ui.UploadFurnaceType(_furnaceType);
            // The file name follows the type-set.regression.xml pattern of regression files.
            string file = Path.Combine(Path.GetTempPath(), "AnalysisF1-Base.regression.xml");
            File.WriteAllText(file, regressionXml);
            Assert.True(DBSupport.OrionDB.ImportRegression(new List<string> { file }));
            // Only the temporary file is removed; the runs and correlations now come from the
            // database.
            File.Delete(file);

            CorrelationAnalysisCtrl control = new CorrelationAnalysisCtrl { Dock = DockStyle.Fill };
            Form host = new Form();
            host.Controls.Add(control);
            Show(host);
            // Called once the host form is shown, so the tree is filled on a live control.
            control.InitDatabase(DBSupport.OrionDB);
            return control;
        }

        /// <summary>
        /// The correlated-against-simulated plot of <see cref="RegressionXml"/> over two runs of the
        /// given feed type: FLOWR 1 and 3, simulated C2H4 12.5 and 15.
        /// </summary>
        private CorrelationPlotForm ShowPlotForm(string feedType)
        {
            MakeFurnaceType();
            // Built from the standard furnace inputs and outputs, so the row indexes below come
            // from the set and not from fixed numbers.
            CorrelationFormulaSet set = new CorrelationFormulaSet(FurnaceSupport.StandardFurnaceInputs, FurnaceSupport.StandardFurnaceOutputs);
            set.ReadRegressionSet(RegressionXml, false);
            int inputs = set.Inputs.Count;
            // The rows are every input and then every output, and the two columns are the two
            // runs. Rows left at 0 play no part in the C2H4 plot.
            double[,] data = new double[inputs + set.Outputs.Count, 2];
            data[set.Inputs.IndexOf("FLOWR"), 0] = 1.0;
            data[set.Inputs.IndexOf("FLOWR"), 1] = 3.0;
            // C2H4 is correlated as 10 + 2 FLOWR, which gives 12 for run 1 and 16 for run 2,
            // against these simulated 12.5 and 15.
            data[inputs + set.Outputs.IndexOf("C2H4"), 0] = 12.5;
            data[inputs + set.Outputs.IndexOf("C2H4"), 1] = 15.0;
            // The runs line up with the data columns: the first run takes column 0 and the second
            // takes column 1.
            List<FurnaceSimulationInfo> runs = new List<FurnaceSimulationInfo>
            {
                new FurnaceSimulationInfo("AnalysisF1", feedType, "N1", "1"),
                new FurnaceSimulationInfo("AnalysisF1", feedType, "N1", "2")
            };
            CorrelationPlotForm form = Show(new CorrelationPlotForm());
            form.SetCorrelations(set);
            form.SetRawData(runs, data, "Base");
            // Unchecked, so the plotted correlated values are the raw 12 and 16.
            Find<CheckBox>(form, "checkBoxNormalised").Checked = false;
            return form;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match; a wrong name throws
            // IndexOutOfRangeException instead of returning null.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Reaches a non-public instance method by name. An exception it throws comes back
            // wrapped in a TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        #endregion

        [Fact]
        public void Pearson_MatchesHandWorkedValue()
        {
            // x 1..4, y 2 4 5 9: Sxy = 11, Sxx = 5, Syy = 26, r = 11 / sqrt(130) = 0.96476382
            Correlation rising = new Correlation();
            Correlation falling = new Correlation();
            Correlation flat = new Correlation();
            double[] y = { 2, 4, 5, 9 };
            for (int i = 0; i < y.Length; i++)
            {
                rising.Add(i + 1, y[i]);
                falling.Add(i + 1, -y[i]);
                flat.Add(i + 1, 7.0);
            }

            // With y negated, Sxy becomes -11 while Sxx and Syy stay the same, so only the sign of
            // r changes.
            Assert.Equal(0.96476382, rising.CorrelationCoefficient, 8);
            Assert.True(rising.IsPositiveCorrelation);
            Assert.Equal(-0.96476382, falling.CorrelationCoefficient, 8);
            Assert.False(falling.IsPositiveCorrelation);
            // A constant y makes Syy 0. The expected value is 0 rather than NaN from dividing by
            // zero, and it does not count as positive.
            Assert.Equal(0.0, flat.CorrelationCoefficient);
            Assert.False(flat.IsPositiveCorrelation);
        }

        [Fact]
        public void TreeReportAndNormalisationUpdateThroughTheDatabase()
        {
            CorrelationAnalysisCtrl control = ImportAndAnalyse(RegressionXml);
            TreeView tree = Find<TreeView>(control, "treeView");
            TreeNode setNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "AnalysisF1").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Base", setNode.Text);
            // The set node's Tag carries the set's database sequence, which the buttons use to
            // find the set.
            Assert.Equal(_regression.DBSeq, (int)setNode.Tag);
            tree.SelectedNode = setNode;

            Find<Button>(control, "bSummary").PerformClick();
            using (Form report = ReportViewer.GetReport())
            {
                // The report is titled "type / set" after the node selected in the tree.
                Assert.Equal("AnalysisF1 / Base", report.Text);
            }

            // Runs with C2H4 12 and 16: the recalculated mean is 14.
            Find<Button>(control, "bUpdate").PerformClick();
            XmlElement statistics = (XmlElement)DBSupport.OrionDB.GetCorrelationXmlDocument(_regression.DBSeq)
                .SelectSingleNode("//normalisation/output[@name='C2H4']");
            // The mean is read from the correlation XML stored in the database after the update,
            // not from the in-memory set.
            Assert.Equal(14.0, double.Parse(statistics.GetAttribute("mean"), CultureInfo.InvariantCulture), 9);
            // The update rebuilds the tree, and the set must still be listed under its type.
            Assert.Contains("Base", tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "AnalysisF1").Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void AComponentAbsentFromARunIsReadAsZero()
        {
            // C2H4 = 10 + 0.1 C3H8; run 2's feed has no C3H8: correlated 10 against simulated 10.5.
            const string xml = "<regression furnaceType='AnalysisF1' regressionSet='Base'><correlations><input name='C3H8' min='0' max='40'/>"
                + "<correlation output='C2H4' runs='2' excluded='0' correlationCoefficient='0.9' standardError='0' min='10' max='14'>"
                + "<term expression='1' coefficient='10'/><term expression='C3H8' coefficient='0.1'/></correlation></correlations><simulations>"
                + "<run feedstockType='Naphtha' feedstock='N1' index='1' result='OK' weight='1' used='true'><in name='C3H8' value='40'/><out name='C2H4' value='14'/></run>"
                + "<run feedstockType='Naphtha' feedstock='N1' index='2' result='OK' weight='1' used='true'><out name='C2H4' value='10.5'/></run>"
                + "</simulations></regression>";
            CorrelationAnalysisCtrl control = ImportAndAnalyse(xml);

            // The input rows come before the output rows and the runs are columns, so [0, 1] is
            // C3H8 of run 2. The run stores no value for it.
            double[,] data = DBSupport.OrionDB.ReadSimulationData(_regression.DBSeq, new List<string> { "C3H8" }, new List<string> { "C2H4" }, new List<FurnaceSimulationInfo>());
            Assert.Equal(0.0, data[0, 1]);

            TreeView tree = Find<TreeView>(control, "treeView");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "AnalysisF1").Nodes.Cast<TreeNode>().Single();
            Find<Button>(control, "bUpdate").PerformClick();
            XmlElement statistics = (XmlElement)DBSupport.OrionDB.GetCorrelationXmlDocument(_regression.DBSeq)
                .SelectSingleNode("//normalisation/output[@name='C2H4']");
            // Run 1 is correlated as 10 + 0.1 × 40 = 14, against 14 simulated, a residual of 0.
            // Run 2 is correlated as 10 against 10.5, a residual of -0.5. The squares sum to 0.25
            // over 2 runs, so the expected error is √0.125 ≈ 0.354.
            Assert.Equal(Math.Sqrt(0.25 / 2), double.Parse(statistics.GetAttribute("standardError"), CultureInfo.InvariantCulture), 9);
        }

        [Fact]
        public void PlotsCorrelatedAgainstSimulatedWithDiagonal()
        {
            CorrelationPlotForm form = ShowPlotForm("Naphtha");

            CheckedListBox outputs = Find<CheckedListBox>(form, "outputs");
            // The fitted outputs are listed first, followed by the two derived entries; index 1 is
            // C2H4.
            Assert.Equal(new[] { "COTemp", "C2H4", "Total composition", "H:C Ratio" }, outputs.Items.Cast<string>());
            outputs.SetItemChecked(1, true);
            // Checking the furnace type root is enough to include both runs.
            Find<TreeView>(form, "simulations").Nodes[0].Checked = true;
            Find<Button>(form, "plot").PerformClick();

            PlotterGraph graph = Find<AxPlotContainer>(form, "plotContainer").Graphs.Single();
            Assert.Equal("Spyro simulated value", graph.GetAxisTitle(EPAxisID.PAI_X_1));
            PlotterLine values = graph.Lines[0];
            // The x axis carries the simulated values and the y axis the correlated ones.
            Assert.Equal(new[] { 12.5, 15.0 }, values.Points.Select(p => p.X));
            Assert.Equal(12.0, values.Points[0].Y, 9);
            Assert.Equal(16.0, values.Points[1].Y, 9);
            // The second line is the dashed diagonal. Its x values span the correlated range 12 to
            // 16, so a perfect fit would lie on it.
            Assert.Equal(LineStyle.LS_PARTIAL, graph.Lines[1].LineStyle);
            Assert.Equal(new[] { 12.0, 16.0 }, graph.Lines[1].Points.Select(p => p.X));
        }

        [Fact]
        public void HCRatioCheckedWithAnOutputLeavesThatOutputsOwnValues()
        {
            CorrelationPlotForm form = ShowPlotForm("Naphtha");
            CheckedListBox outputs = Find<CheckedListBox>(form, "outputs");
            outputs.SetItemChecked(1, true);
            // Index 3 is H:C Ratio; its line comes third, after C2H4's two lines.
            outputs.SetItemChecked(3, true);
            Find<TreeView>(form, "simulations").Nodes[0].Checked = true;
            Find<Button>(form, "plot").PerformClick();

            IList<PlotterLine> lines = Find<AxPlotContainer>(form, "plotContainer").Graphs.Single().Lines;
            // The C2H4 points keep their correlated 12 and 16 when the H:C Ratio is plotted
            // alongside.
            Assert.Equal(12.0, lines[0].Points[0].Y, 9);
            Assert.Equal(16.0, lines[0].Points[1].Y, 9);
            Assert.StartsWith("H:C Ratio", lines[2].Name);
        }

        [Fact]
        public void RunsWhoseFeedTypeHasNoWeightLeaveAnEmptyTreeThatPlots()
        {
            CorrelationPlotForm form = ShowPlotForm("Gas");
            TreeNode root = Find<TreeView>(form, "simulations").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("AnalysisF1", root.Text);
            // The runs are of feed type Gas, which the furnace type has no weight for, so only the
            // type's root node appears.
            Assert.Empty(root.Nodes);
            root.Checked = true;
            Find<CheckedListBox>(form, "outputs").SetItemChecked(1, true);
            Find<Button>(form, "plot").PerformClick();
            // Plotting with no runs still adds a line; it simply holds no points.
            Assert.Empty(Find<AxPlotContainer>(form, "plotContainer").Graphs.Single().Lines[0].Points);
        }

        [Fact]
        public void SensitivitySweepsInputBeyondItsRangeAndPicksTheTurningCurve()
        {
            MakeFurnaceType();
            CorrelationSensitivityPlotForm form = Show(new CorrelationSensitivityPlotForm());
            form.SetRegression(_regression);
            form.SetFurnaceType(_furnaceType);
            ListBox inputs = Find<ListBox>(form, "Inputs");
            ListBox outputs = Find<ListBox>(form, "Outputs");
            TreeView feeds = Find<TreeView>(form, "simulations");
            // Only the inputs of the regression are offered, and that is FLOWR alone.
            Assert.Equal(new[] { "FLOWR" }, inputs.Items.Cast<string>());
            Assert.Equal("N1", feeds.Nodes[0].Nodes[0].Nodes[0].Text);

            // Pick with nothing selected: only COTemp turns over FLOWR 1..3, so only it is picked.
            Find<CheckBox>(form, "cbNormalise").Checked = false;
            Find<Button>(form, "bPick").PerformClick();
            Assert.Equal(new[] { "COTemp" }, outputs.SelectedItems.Cast<string>());
            Assert.Equal(new[] { "FLOWR" }, inputs.SelectedItems.Cast<string>());
            Assert.True(feeds.Nodes[0].Nodes[0].Nodes[0].Checked);

            // The C2H4 curve runs from 20% below to 20% above the fitted FLOWR range 1..3, with the
            // range box, the feed's marker and the fitted output box.
            outputs.SelectedItems.Clear();
            outputs.SelectedItem = "C2H4";
            PlotterGraph graph = Find<AxPlotContainer>(form, "plotContainer").Graphs.Single();
            IList<PlotterLine.PlotPoint> curve = graph.Lines[0].Points;
            // 20% of the fitted range 1..3 is 0.4, so the sweep starts at FLOWR 0.6: 10 + 2 × 0.6
            // = 11.2.
            Assert.Equal(10 + (2 * 0.6), curve[0].Y, 9);
            // At 3.4 C2H4 is 16.8. The check only requires the last point to reach it, since the
            // final step may land on or past 3.4.
            Assert.True(curve.Last().Y >= 10 + (2 * 3.4) - 1e-9);
            Assert.Equal(4, graph.Lines.Count);

            // Clear also unchecks the feed that the pick had checked.
            Find<Button>(form, "bClear").PerformClick();
            Assert.Empty(outputs.SelectedItems);
            Assert.False(feeds.Nodes[0].Nodes[0].Nodes[0].Checked);
        }

        [Fact]
        public void SensitivitySweepsAFeedComponentThroughTheFeed()
        {
            // C2H4 = 10 + 2 FLOWR - CH4, fitted over CH4 0..4 wt%: CH4 swept in N1's composition moves C2H4.
            CorrelationSensitivityPlotForm form = SweepForC2H4(RegressionXml
                .Replace("<input name='FLOWR' min='1' max='3'/>", "<input name='FLOWR' min='1' max='3'/><input name='CH4' min='0' max='4'/>")
                .Replace("<term expression='FLOWR' coefficient='2'/>", "<term expression='FLOWR' coefficient='2'/><term expression='CH4' coefficient='-1'/>"), "CH4");
            // The expected values require the terms other than CH4 to add up to 14 at every point.
            // The curve starts at CH4 0, the bottom of the fitted range.
            IList<PlotterLine.PlotPoint> curve = Find<AxPlotContainer>(form, "plotContainer").Graphs.Single().Lines[0].Points;
            Assert.Equal(14.0, curve[0].Y, 9);
            Assert.Equal(14.0 - curve.Last().X, curve.Last().Y, 9);
            // The last point must lie above 3 wt%, so the sweep of a composition reaches well into
            // the fitted range 0..4.
            Assert.True(curve.Last().X > 3.0);
        }

        [Fact]
        public void SensitivityShowsSimulatedPointsOverACoilOutletTemperatureSweep()
        {
            // COTemp is an input; its own correlation is that input.
            CorrelationSensitivityPlotForm form = SweepForC2H4("<regression><correlations><input name='COTemp' min='1050' max='1200'/>"
                + "<correlation output='C2H4' runs='6'><term expression='1' coefficient='-100'/><term expression='COTemp' coefficient='0.1'/></correlation>"
                + "<correlation output='COTemp' runs='6'><term expression='COTemp' coefficient='1'/></correlation></correlations></regression>", "COTemp");
            // Adds the simulator's own results for the selected feed as the last line of the
            // graph.
            Find<Button>(form, "bShowSpyro").PerformClick();
            PlotterLine simulated = Find<AxPlotContainer>(form, "plotContainer").Graphs.Single().Lines.Last();
            // Eleven simulated points, the last at 1200 K, the top of the fitted COTemp range
            // rather than 20% beyond it.
            Assert.Equal(11, simulated.Points.Count);
            Assert.Equal(1200.0, simulated.Points.Last().X, 6);
            Assert.True(simulated.Points.Last().Y > simulated.Points[0].Y);
        }

        [Fact]
        public void SensitivityPicksACurveThatTurnsWhileStayingAboveItsStart()
        {
            // COTemp = 1000 + 30 FLOWR - 6 FLOWR²: over FLOWR 0.6..3.4 it rises to its top at 2.5 and
            // falls back to 1032.6, above its start 1015.8.
            MakeFurnaceType();
            typeof(RegressionDataSet).GetProperty("CorrelationsXml").SetValue(_regression, RegressionXml.Replace("coefficient='-10'", "coefficient='-6'"));
            CorrelationSensitivityPlotForm form = Show(new CorrelationSensitivityPlotForm());
            form.SetRegression(_regression);
            form.SetFurnaceType(_furnaceType);
            Find<CheckBox>(form, "cbNormalise").Checked = false;
            // The test expects a rise followed by a fall to count as a turn, even though the end,
            // 1032.6, stays above the start, 1015.8.
            Find<Button>(form, "bPick").PerformClick();
            Assert.Equal(new[] { "COTemp" }, Find<ListBox>(form, "Outputs").SelectedItems.Cast<string>());
        }

        [Fact]
        public void ImportIsOfferedOnlyWithAConnectedDatabaseAndUsesItBeforeTheTabIsShown()
        {
            Assert.True(DBSupport.OrionDB.Connect(), "the PostgreSQL database of the program's .config");
            using (CorrelationAnalysisCtrl control = new CorrelationAnalysisCtrl())
            {
                // The control offers a single external function, the import button.
                Button import = (Button)control.ExternalFunctions.Single();
                // A new, unconnected database disables the import.
                control.InitDatabase(new OrionDatabase());
                Assert.False(import.Enabled);
                control.InitDatabase(DBSupport.OrionDB);
                Assert.True(import.Enabled);
                // The control keeps the database it was last given, even though it has never been
                // hosted on a shown form.
                Assert.Same(DBSupport.OrionDB, typeof(CorrelationAnalysisCtrl).GetField("_database", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control));
            }
        }

        [Fact]
        public void RegressionCheckFlagsPoorFitAndTurningCurve()
        {
            MakeFurnaceType();
            CorrelationAnalysisCtrl control = new CorrelationAnalysisCtrl { Dock = DockStyle.Fill };
            Form host = new Form();
            host.Controls.Add(control);
            Show(host);
            TreeView tree = Find<TreeView>(control, "treeView");
            // The tree is filled by hand instead of through InitDatabase, so this check needs no
            // database connection. The Tags carry the sequences that the check uses to find the
            // set.
            TreeNode typeNode = tree.Nodes.Add("AnalysisF1");
            typeNode.Tag = _furnaceType.DBSeq;
            TreeNode setNode = typeNode.Nodes.Add("Base");
            setNode.Tag = _regression.DBSeq;
            tree.SelectedNode = setNode;

            Find<Button>(control, "bCheck").PerformClick();
            // Lets the advice review form that the check opened finish showing, so it appears in
            // Application.OpenForms.
            Application.DoEvents();

            AdviceReviewForm review = Application.OpenForms.OfType<AdviceReviewForm>().Single();
            ListViewItem[] rows = review.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().ToArray();
            // One row for COTemp's low R² and one for its turn over FLOWR.
            Assert.Equal(2, rows.Length);
            // R² 0.85 scores (1 - 0.85) * 5 = 0.75, High; one turn scores 0.5, Warning. C2H4 is not flagged.
            Assert.Equal(new[] { "0.75", "High", "Bad correlation coefficient" }, rows[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
            Assert.Contains("Correlation: COTemp", rows[0].SubItems[3].Text);
            // The sensitivity tests above show COTemp turning over FLOWR 0.6..3.4; that turn is
            // the cause of this row.
            Assert.Equal(new[] { "0.50", "Warning", "Inflection" }, rows[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
            Assert.Contains("Varying: FLOWR", rows[1].SubItems[3].Text);
        }
    }
}
