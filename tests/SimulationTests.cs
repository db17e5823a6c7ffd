/*
 * Drives the simulation parts of the configuration program through their Windows Forms controls
 * and dialogs: the case list, case editor, regression set and screening dialogs, the run dialog,
 * feedstock blends and blend sets, fill-in pairing, the arithmetic evaluator and PerturbPINA.
 * NewCase builds a fresh furnace type each time, with feedstock types added to the shared
 * ECSupport.FeedstockTypeList under counter-made names. Private fields and handlers are reached by
 * reflection through Get, Call and Click. Modal dialogs are driven by WhenShown, a timer that
 * hands each newly visible form to a callback while the modal loop runs. The static constructor
 * prepares the simulator path before any test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Common.UI;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using BelneLia.ProcessTools.Rules;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Simulations tab, case editor, blends, running cases and PerturbPINA.
    /// </summary>
    public class SimulationTests
    {
        /// <summary>
        /// Incremented by NewCase and the PerturbPINA test so names added to the shared lists do
        /// not collide between tests in the same process.
        /// </summary>
        private static int _count;

        /// <summary>
        /// The simulator counts as configured once its file exists (the Global Settings tab would point at it).
        /// </summary>
        static SimulationTests()
        {
            // Only when the configured file is missing is the setting redirected into a "simtests"
            // temporary folder under the same file name, where an empty file is written.
            // CreateDirectory returns the existing folder on later runs.
            if (!File.Exists(ECSupport.SpyroSourceDllName))
            {
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "simtests")).FullName;
                ECSupport.SpyroSourceDllName = Path.Combine(dir, Path.GetFileName(ECSupport.SpyroSourceDllName));
                File.WriteAllText(ECSupport.SpyroSourceDllName, "");
            }
        }

        #region Helpers

        /// <summary>
        /// A furnace type with two feedstock types of two feedstocks each (ethane/propane mixes)
        /// and one case varying FLOWR and STEAM over three steps each: 4 feeds x 16 points.
        /// </summary>
        private static SimulationCase NewCase()
        {
            // n suffixes the furnace type, feedstock type and feedstock names so every call gets
            // fresh ones.
            int n = ++_count;
            FurnaceType ft = new FurnaceType();
            ft.Name = "SimF" + n;
            ft.SpyroId = 1;
            ft.NumberOfCoils = 4;
            ft.MinFlowrate = 15000;
            ft.MaxFlowrate = 30000;
            ft.MinSteamHC = 0.3;
            ft.MaxSteamHC = 0.8;
            ft.MinOutletPressure = 1.5;
            ft.MaxOutletPressure = 2.5;
            ft.DefaultCITemp = 870;
            // Feedstock 2t + i takes ethane[2t + i], with propane as the remainder to 100. Type 0
            // therefore holds 90 and 70 percent ethane, and type 1 holds 30 and 10.
            double[] ethane = { 90, 70, 30, 10 };
            for (int t = 0; t < 2; t++)
            {
                FeedstockType type = new FeedstockType("SimT" + n + "_" + t);
                for (int i = 0; i < 2; i++)
                {
                    SRFeedstock feed = new SRFeedstock();
                    feed.Name = "SimN" + n + "_" + (2 * t + i);
                    feed.CharacterisationType = CharacterisationType.Full;
                    feed.FullAnalysis.SetFraction("C2H6", ethane[2 * t + i]);
                    feed.FullAnalysis.SetFraction("C3H8", 100 - ethane[2 * t + i]);
                    type.AddFeedstock(feed);
                }
                // Each type is registered in the shared list as well as on the furnace type, and
                // it stays there after the test.
                ECSupport.FeedstockTypeList.Add(type);
                ft.AddFeedstockType(type);
            }
            SimulationCase sc = ft.NewSimulationCase();
            sc.Name = "Case 1";
            foreach (SimulationParam p in sc.SimulationParameters)
            {
                // Every parameter gets three steps, but only FLOWR and STEAM are full factorial.
                // The export test expects 16 runs per feed from these settings.
                p.FullFactorial = p.Key == "FLOWR" || p.Key == "STEAM";
                p.NumberSteps = 3;
            }
            return sc;
        }

        private static object Get(object o, string field)
        {
            // Only fields declared on the runtime type are found. A wrong name yields null from
            // GetField and then a NullReferenceException.
            return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static object Call(object o, string method, params object[] args)
        {
            // MethodInfo.Invoke wraps any exception the method throws in a
            // TargetInvocationException, which RunThatThrowsLeavesTheCaseInvalid relies on.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        private static void Click(object o, string handler)
        {
            // Event handlers take a sender and EventArgs, so the sender is passed as null.
            Call(o, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// While a modal loop runs, hands each newly opened form to act once.
        /// </summary>
        private static Timer WhenShown(Action<Form> act)
        {
            // Forms already open are recorded now, so only forms opened later reach the callback.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks through the UI thread's message loop, so it fires only
            // while a loop such as a ShowDialog call is pumping. Disposing the returned timer at
            // the end of the using block stops it.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // seen.Add returns false for a form already handled, so each form is acted on
                    // once. A form that is not yet visible is picked up on a later tick.
                    if (form.Visible && seen.Add(form))
                    {
                        // Run after this tick returns, so a nested modal loop does not stall the timer.
                        form.BeginInvoke(act, form);
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all descendants and takes the first match. It throws
            // IndexOutOfRangeException when nothing matches.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static DataGridViewCellValidatingEventArgs Validating(int column, int row, object value)
        {
            // DataGridViewCellValidatingEventArgs has no public constructor, so the non-public one
            // taking column, row and value is invoked.
            ConstructorInfo ctor = typeof(DataGridViewCellValidatingEventArgs).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(c => c.GetParameters().Length == 3);
            return (DataGridViewCellValidatingEventArgs)ctor.Invoke(new object[] { column, row, value });
        }

        /// <summary>
        /// A regression set "Base" over the case, simulated through the simulator stand-in.
        /// </summary>
        private static RegressionDataSet SimulatedSet(SimulationCase sc)
        {
            // The writer is disposed, which flushes it, before the stream is rewound and read back
            // into the case. DoSimulation must report success.
            using (MemoryStream results = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(results))
                {
                    Assert.True(ECSupport.SpyroWrapper.DoSimulation(DBSupport.Log, sc, writer, null));
                }
                results.Position = 0;
                sc.ReadSimulationSetFromStream(results);
            }
            // The set is named "Base", created on the case's furnace type and tied to the case.
            RegressionDataSet set = sc.FurnaceType.NewRegressionSet("Base");
            set.SimulationCase = sc;
            return set;
        }

        #endregion

        [Theory]
        [InlineData(BlendModel.IndividualBlends)]
        [InlineData(BlendModel.GlobalBlends)]
        public void CaseListCountsRunsPerBlendModel(BlendModel model)
        {
            SimulationCase sc = NewCase();
            // With primaries ignored, only blend rows can produce feeds.
            sc.IgnorePrimaryFeedstocks = true;
            sc.FeedstockBlends.BlendModel = model;
            string[] feeds = sc.FurnaceType.FeedstockTypes.SelectMany(t => t.Feedstocks).Select(f => f.Name).ToArray();
            using (SimulationListCtrl list = new SimulationListCtrl())
            {
                Button run = Find<Button>(list, "bRun");
                // Primaries ignored, no blends: no runs.
                list.FurnaceType = sc.FurnaceType;
                // Assigning FurnaceType again after each blend change refreshes the list, and the
                // Run button follows the resulting run count.
                Assert.False(run.Enabled);
                // A blend of one feedstock: one feed, or one per other feedstock.
                sc.FeedstockBlends.SetBlendValue(feeds[0], 0, 100, BlendSource.InputBlendValue);
                list.FurnaceType = sc.FurnaceType;
                Assert.True(run.Enabled);
                // A blend naming every feedstock: still one feed, but no feedstock left to take a global blend.
                foreach (string name in feeds)
                {
                    // Row 0 becomes 4 x 25 = 100 percent of every feedstock, which overwrites the
                    // earlier single-feedstock entry.
                    sc.FeedstockBlends.SetBlendValue(name, 0, 25, BlendSource.InputBlendValue);
                }
                list.FurnaceType = sc.FurnaceType;
                Assert.Equal(model != BlendModel.GlobalBlends, run.Enabled);
            }
        }

        [Fact]
        public void CaseCopiesUnderNewNameAndDeletes()
        {
            SimulationCase sc = NewCase();
            using (SimulationListCtrl list = new SimulationListCtrl())
            {
                list.FurnaceType = sc.FurnaceType;
                // The copy gets the name "Copy of Case 1" and keeps both full factorial
                // parameters. Delete then leaves one case.
                Click(list, "bCopy_Click");
                Assert.Equal(new[] { "Case 1", "Copy of Case 1" }, sc.FurnaceType.SimulationCases.Select(c => c.Name));
                Assert.Equal(2, sc.FurnaceType.SimulationCases[1].SimulationParameters.Count(p => p.FullFactorial));
                Click(list, "bDelete_Click");
                Assert.Single(sc.FurnaceType.SimulationCases);
            }
        }

        [Fact]
        public void EditDialogEnablesOkAndCancelRestoresTheCase()
        {
            SimulationCase sc = NewCase();
            bool okEnabled = false;
            // Any form without a SimulationDlgCtrl is closed. The edit dialog records whether OK
            // is enabled, edits the description both in its text box and on the case, changes the
            // steps from 3 to 7, then cancels. After the dialog returns, both edits must be
            // undone.
            using (WhenShown(form =>
            {
                if (!form.Controls.OfType<SimulationDlgCtrl>().Any())
                {
                    form.Close();
                    return;
                }
                okEnabled = ((Button)form.AcceptButton).Enabled;
                Find<TextBox>(form, "tbDescription").Text = "edited";
                sc.Description = "edited";
                sc.SimulationParameters[0].NumberSteps = 7;
                ((Button)form.CancelButton).PerformClick();
            }))
            {
                // ShowEditDlg blocks in its modal loop, and the timer callback runs inside that
                // loop.
                SimulationEditDlg.ShowEditDlg(null, sc);
            }
            Assert.True(okEnabled);
            Assert.NotEqual("edited", sc.Description);
            Assert.Equal(3, sc.SimulationParameters[0].NumberSteps);
        }

        [Fact]
        public void ToleranceWithATrailingSignIsStored()
        {
            SimulationCase sc = NewCase();
            using (SimulationDlgCtrl ctrl = new SimulationDlgCtrl())
            {
                ctrl.SimulationCase = sc;
                // "2+" has a trailing sign. Validating must accept it, and Validated stores 2.
                Find<TextBox>(ctrl, "tbTolerance").Text = "2+";
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                Call(ctrl, "tbTolerance_Validating", null, e);
                Assert.False(e.Cancel);
                Click(ctrl, "tbTolerance_Validated");
            }
            Assert.Equal(2, sc.Tolerance);
        }

        [Fact]
        public void RegressionSetCancelAfterScreeningLeavesTheSetAsItWas()
        {
            SimulationCase sc = NewCase();
            RegressionDataSet set = SimulatedSet(sc);
            // The status is set to Regressed first so the test can check that Cancel leaves it
            // unchanged.
            set.Status = RegressionSetStatus.Regressed;
            // OK in the screening dialog with one output screened, then Cancel in the set dialog.
            using (WhenShown(form =>
            {
                if (form is ScreenSpyroResultsDlg)
                {
                    // The return keeps the screening dialog out of the branch meant for the set
                    // dialog.
                    Find<CheckedListBox>(form, "clbSpyroParams").SetItemChecked(0, true);
                    Find<Button>(form, "bOK").PerformClick();
                    return;
                }
                // The & marks the button's mnemonic. The click opens the screening dialog modally
                // inside this callback, which is why WhenShown defers each action with
                // BeginInvoke. Cancel follows once the screening dialog has closed.
                form.Controls.OfType<Button>().Single(b => b.Text == "S&creen Results...").PerformClick();
                ((Button)form.CancelButton).PerformClick();
            }))
            {
                RegressionSetDlg.ShowDlg(null, sc.FurnaceType, set);
            }
            Assert.Empty(set.ScreeningParameters);
            Assert.Equal(RegressionSetStatus.Regressed, set.Status);
        }

        [Fact]
        public void ScreeningLimitsTakeTheNumberFormsTheirValidationAccepts()
        {
            RegressionDataSet set = SimulatedSet(NewCase());
            using (ScreenSpyroResultsDlg dlg = new ScreenSpyroResultsDlg())
            {
                // The set is injected into the private field and InitialiseUI is called directly,
                // so the dialog is never shown.
                typeof(ScreenSpyroResultsDlg).GetField("_regressionSet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, set);
                Call(dlg, "InitialiseUI");
                // A trailing sign, as NumberStyles.Any allows: 5- is -5.
                Find<TextBox>(dlg, "tbMinimumValue").Text = "5-";
                Find<TextBox>(dlg, "tbMaximumValue").Text = "7-";
                Click(dlg, "tbMinimumValue_Validated");
                Click(dlg, "tbMaximumValue_Validated");
                // SetMinMaxDisplay rewrites the boxes from the stored limits, so "-5" and "-7"
                // show what was stored.
                Call(dlg, "SetMinMaxDisplay");
                Assert.Equal("-5", Find<TextBox>(dlg, "tbMinimumValue").Text);
                Assert.Equal("-7", Find<TextBox>(dlg, "tbMaximumValue").Text);
            }
        }

        [Fact]
        public void RegressionSetWithoutSimulationCaseLoadsForEditing()
        {
            RegressionDataSet set = NewCase().FurnaceType.NewRegressionSet("Base");
            set.SimulationCase = null;
            using (RegressionSetsCtrl control = new RegressionSetsCtrl())
            {
                // The test passes if loading a set that has no simulation case does not throw.
                Call(control, "EnsureSimulationSetLoaded", set);
            }
        }

        [Fact]
        public void RunExportsResultsThatReadBackAndCancelStopsHalfway()
        {
            SimulationCase sc = NewCase();
            // A fresh folder: an existing file would raise the save dialog's overwrite prompt.
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "simtests" + Guid.NewGuid().ToString("N"))).FullName, sc.FurnaceType.Name + ".SimulationResults.xml");
            // The save dialog gets the file name; any message box (the cancelled run) is dismissed.
            using (WhenShown(form =>
            {
                // A form with a Save button is treated as the save dialog, and its editable combo
                // box receives the path. Any other form, such as a message box, is closed.
                Button save = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                if (save == null)
                {
                    form.Close();
                    return;
                }
                form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                save.PerformClick();
            }))
            using (RunSimulationDlg dlg = new RunSimulationDlg())
            {
                // The case is injected into the private field and RunSimulation is called
                // directly, so no dialog is shown.
                typeof(RunSimulationDlg).GetField("_simulationCase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, sc);
                Call(dlg, "RunSimulation");
                Assert.True(sc.IsValidSimulation);
                ((SaveFileDialog)Get(dlg, "sfdSimulationCase")).InitialDirectory = Path.GetDirectoryName(file);
                dlg.SimCaseXmlStrm.Position = 0;
                using (MemoryStream copy = new MemoryStream())
                {
                    // WriteTo copies the whole buffer, so reading from the copy leaves the
                    // dialog's own stream for the export.
                    dlg.SimCaseXmlStrm.WriteTo(copy);
                    copy.Position = 0;
                    sc.ReadSimulationSetFromStream(copy);
                }
                // Four results, one per feedstock of the two types.
                Assert.Equal(4, sc.SimulationResults.Count);
                Click(dlg, "bExport_Click");
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                // 4 feeds x 16 grid points, each expected with result OK.
                Assert.Equal(4 * 16, doc.SelectNodes("/simulatedFurnaceType/simulationResults/feedstock/spyroRun[@result='OK']").Count);
                Assert.NotNull(doc.SelectSingleNode("/simulatedFurnaceType/furnaceType/simulationCases/simulationCase[@name='Case 1']"));

                // Cancel from within the progress callback as the third of four feeds starts (a timer
                // may not tick before a fast run ends).
                int feedsStarted = 0;
                // The group box caption changes as each feed starts, so the third change comes as
                // the third of four feeds begins.
                Find<GroupBox>(dlg, "gbProcessingFeedstock").TextChanged += (s, e) =>
                {
                    if (++feedsStarted == 3)
                    {
                        Click(dlg, "bCancel_Click");
                    }
                };
                Call(dlg, "RunSimulation");
                // After the cancelled run the case is invalid and Export is disabled.
                Assert.False(sc.IsValidSimulation);
                Assert.False(Find<Button>(dlg, "bExport").Enabled);
            }
            // Removes the fresh folder and the exported file.
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void RunThatThrowsLeavesTheCaseInvalid()
        {
            SimulationCase sc = NewCase();
            // The error's message box is dismissed.
            using (WhenShown(form => form.Close()))
            using (RunSimulationDlg dlg = new RunSimulationDlg())
            {
                typeof(RunSimulationDlg).GetField("_simulationCase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, sc);
                // The progress callback throws as the third feed starts, after good runs.
                int feedsStarted = 0;
                Find<GroupBox>(dlg, "gbProcessingFeedstock").TextChanged += (s, e) =>
                {
                    if (++feedsStarted == 3)
                    {
                        // The exception escapes RunSimulation, and Invoke wraps it in a
                        // TargetInvocationException. Afterwards the case must still be invalid and
                        // Export disabled.
                        throw new InvalidOperationException();
                    }
                };
                Assert.Throws<TargetInvocationException>(() => Call(dlg, "RunSimulation"));
                Assert.False(sc.IsValidSimulation);
                Assert.False(Find<Button>(dlg, "bExport").Enabled);
            }
        }

        [Fact]
        public void AutoBlendCreatesTypeAndCrossTypeBlendsWithFillIns()
        {
            SimulationCase sc = NewCase();
            // Fill-in limit 0.1: a pairing threshold of 0.1 times the spread between blends.
            sc.FillInLimit = 0.1;
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                Click(blends, "bAutoBlend_Click");
            }
            FeedstockBlends fb = sc.FeedstockBlends;
            // One blend column for each of the four feedstocks.
            Assert.Equal(4, fb.FeedstockNames.Count);
            // Row 0 all feeds, rows 1-2 one type each, row 3 all feeds across types, then fill-ins.
            Assert.True(fb.Blends.Count > 4);
            Assert.Equal(BlendSource.PercentOfChargeToFurnace, fb.BlendSources[3]);
            Assert.Contains(BlendSource.BasicFillIn, fb.BlendSources);
        }

        [Fact]
        public void AutoBlendWithoutPrimariesFillsInBetweenBlends()
        {
            SimulationCase sc = NewCase();
            sc.FillInLimit = 0.1;
            sc.IgnorePrimaryFeedstocks = true;
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                Click(blends, "bAutoBlend_Click");
            }
            // Every blend mixes two or more feedstocks, so no fill-in is a pair of single feedstocks.
            FeedstockBlends fb = sc.FeedstockBlends;
            Assert.Contains(BlendSource.BasicFillIn, fb.BlendSources);
            // Every fill-in row must have more than two non-zero entries, that is, at least three
            // feedstocks.
            Assert.All(Enumerable.Range(0, fb.Blends.Count).Where(i => fb.BlendSources[i] == BlendSource.BasicFillIn),
                i => Assert.True(fb.Blends[i].Count(v => v > 0) > 2));
        }

        [Fact]
        public void AutoBlendKeepsATypeWithOneSkippedFeedstockOutOfAnotherTypesBlend()
        {
            SimulationCase sc = NewCase();
            FeedstockType second = sc.FurnaceType.FeedstockTypes[1];
            // An unknown component in the second type's second feedstock, combined with
            // RemoveIgnoredComponents and SkipFeedstocks, sets up the skipped feedstock.
            second.Feedstocks[1].FullAnalysis.SetFraction("NOT-A-COMPONENT", 50);
            sc.RemoveIgnoredComponents = true;
            sc.SkipFeedstocks = true;
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                Click(blends, "bAutoBlend_Click");
            }
            // Row 1 blends the first type's two feedstocks only.
            FeedstockBlends fb = sc.FeedstockBlends;
            // The second type's remaining feedstock must have a zero share in row 1.
            Assert.Equal(0, fb.Blends[1][fb.FeedstockNames.IndexOf(second.Feedstocks[0].Name)]);
        }

        [Fact]
        public void BlendColumnsAfterADeletedFeedstockKeepTheirRatios()
        {
            SimulationCase sc = NewCase();
            FeedstockBlends fb = sc.FeedstockBlends;
            string[] feeds = sc.FurnaceType.FeedstockTypes.SelectMany(t => t.Feedstocks).Select(f => f.Name).ToArray();
            fb.SetBlendValue(feeds[0], 0, 10, BlendSource.InputBlendValue);
            // "Deleted" is not a feedstock of the furnace type. After SetSimulationCase its column
            // must be gone, with 10 and 30 kept as they were.
            fb.SetBlendValue("Deleted", 0, 20, BlendSource.InputBlendValue);
            fb.SetBlendValue(feeds[1], 0, 30, BlendSource.InputBlendValue);
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
            }
            Assert.Equal(new[] { feeds[0], feeds[1] }, fb.FeedstockNames);
            Assert.Equal(new[] { 10.0, 30.0 }, fb.Blends[0]);
        }

        [Fact]
        public void GlobalBlendRowMaySumToExactly100()
        {
            SimulationCase sc = NewCase();
            sc.FeedstockBlends.BlendModel = BlendModel.GlobalBlends;
            string[] feeds = sc.FurnaceType.FeedstockTypes.SelectMany(t => t.Feedstocks).Select(f => f.Name).ToArray();
            sc.FeedstockBlends.SetBlendValue(feeds[0], 0, 40, BlendSource.InputBlendValue);
            sc.FeedstockBlends.SetBlendValue(feeds[1], 0, 50, BlendSource.InputBlendValue);
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                // Column 2 holds feeds[1]. Replacing its 50 with 60 gives 40 + 60 = 100 exactly,
                // which must not be refused.
                DataGridViewCellValidatingEventArgs e = Validating(2, 0, "60");
                Call(blends, "dgvBlends_CellValidating", null, e);
                Assert.False(e.Cancel);
            }
        }

        [Fact]
        public void FeedstockAnalysisShowsAutoBlendsWithEqualProportions()
        {
            SimulationCase sc = NewCase();
            ComponentDistributions shown = null;
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            using (WhenShown(form =>
            {
                // The private _data field holds the distributions shown by the analysis window. It
                // is read before the window is closed.
                shown = (ComponentDistributions)Get(form.Controls.OfType<ComponentDistributionControl>().Single(), "_data");
                form.Close();
            }))
            {
                blends.SetSimulationCase(sc);
                Click(blends, "bAutoBlend_Click");
                Click(blends, "bFeedstockAnalysis_Click");
            }
            FeedstockBlends fb = sc.FeedstockBlends;
            // Rows 0 and 3 both blend the four feeds in equal proportions: one blend, one entry.
            Assert.Equal(fb.Blends[0].Select(v => v / fb.Blends[0].Sum()), fb.Blends[3].Select(v => v / fb.Blends[3].Sum()));
            Assert.NotNull(shown);
            // All four feeds at 25 percent give C2H6 = (90 + 70 + 30 + 10) / 4 = 50.
            string key = "PercentOfChargeToFurnace: Blend(" + string.Join(", ", fb.FeedstockNames.Select(n => n + " 25%")) + ")";
            Assert.Equal((90 + 70 + 30 + 10) / 4.0, shown["C2H6"][key], 6);
        }

        [Fact]
        public void AddedFeedstocksBecomeBlendColumnsUnderTheirOwnNames()
        {
            SimulationCase sc = NewCase();
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                TreeView tree = Find<TreeView>(blends, "tvFeedstocks");
                // The first feedstock of each type node is added in turn and should become grid
                // columns 1 and 2, named after the node text.
                foreach (TreeNode node in new[] { tree.Nodes[0].Nodes[0], tree.Nodes[1].Nodes[0] })
                {
                    tree.SelectedNode = node;
                    Click(blends, "bAdd_Click");
                }
                DataGridView grid = Find<DataGridView>(blends, "dgvBlends");
                Assert.Equal(new[] { tree.Nodes[0].Nodes[0].Text, tree.Nodes[1].Nodes[0].Text },
                    new[] { grid.Columns[1].HeaderText, grid.Columns[2].HeaderText });
            }
        }

        [Fact]
        public void BlendModelSwitchesToGlobal()
        {
            SimulationCase sc = NewCase();
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                // Setting Checked does not raise Click, so the click handler is called directly.
                Find<RadioButton>(blends, "rbGlobalBlends").Checked = true;
                Click(blends, "BlendModelClick");
            }
            Assert.Equal(BlendModel.GlobalBlends, sc.FeedstockBlends.BlendModel);
            // Opened under Global blends, the case offers no blend sets, as after the switch.
            using (FeedstockBlendsCtrl blends = new FeedstockBlendsCtrl())
            {
                blends.SetSimulationCase(sc);
                Assert.False(Find<Button>(blends, "bDefineBlendSets").Enabled);
            }
        }

        [Fact]
        public void GlobalBlendRowsInPercentBlendEachOtherFeedstock()
        {
            SimulationCase sc = NewCase();
            sc.IgnorePrimaryFeedstocks = true;
            sc.FeedstockBlends.BlendModel = BlendModel.GlobalBlends;
            string[] feeds = sc.FurnaceType.FeedstockTypes.SelectMany(t => t.Feedstocks).Select(f => f.Name).ToArray();
            // 40% + 50% of the charge, the rest the base; a row of the whole charge leaves no base.
            sc.FeedstockBlends.SetBlendValue(feeds[0], 0, 40, BlendSource.InputBlendValue);
            sc.FeedstockBlends.SetBlendValue(feeds[1], 0, 50, BlendSource.InputBlendValue);
            // Row 1 is 70 + 30 = 100 percent of the charge, leaving no base. Only row 0, at 40 +
            // 50 = 90 percent, combines with each of the other two feedstocks as a 10 percent
            // base.
            sc.FeedstockBlends.SetBlendValue(feeds[0], 1, 70, BlendSource.InputBlendValue);
            sc.FeedstockBlends.SetBlendValue(feeds[1], 1, 30, BlendSource.InputBlendValue);
            // A message box (a case with no feeds) is dismissed.
            using (WhenShown(form => form.Close()))
            using (RunSimulationDlg dlg = new RunSimulationDlg())
            {
                typeof(RunSimulationDlg).GetField("_simulationCase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, sc);
                Call(dlg, "RunSimulation");
                Assert.True(sc.IsValidSimulation);
                dlg.SimCaseXmlStrm.Position = 0;
                sc.ReadSimulationSetFromStream(dlg.SimCaseXmlStrm);
            }
            // Two results are expected, one for each of feeds[2] and feeds[3], named after the
            // base feedstock plus the blend.
            Assert.Equal(new[] { 2, 3 }.Select(i => feeds[i] + " + Blend(" + feeds[0] + " 40%, " + feeds[1] + " 50%)"),
                sc.SimulationResults.Select(r => r.GetAttributeValue("feedstockName")));
        }

        [Fact]
        public void BlendSetsGenerateBlendsAndEnableOk()
        {
            SimulationCase sc = NewCase();
            for (int i = 0; i < 2; i++)
            {
                BlendSet set = new BlendSet();
                sc.BlendSets.Add(set);
                // Each set is initialised from the case before it is named.
                sc.InitialiseBlendSet(set);
                set.Name = "BS" + i;
            }
            bool okEnabled = false;
            DialogResult result;
            using (WhenShown(form =>
            {
                if (!form.Controls.OfType<BlendSetCtrl>().Any())
                {
                    form.Close();
                    return;
                }
                // Generate runs first, then the OK button's state is recorded and OK is pressed.
                // Every set must end up with blends.
                Click(form.Controls.OfType<BlendSetCtrl>().Single(), "bGenerate_Click");
                okEnabled = ((Button)form.AcceptButton).Enabled;
                ((Button)form.AcceptButton).PerformClick();
            }))
            {
                result = BlendSetDlg.ShowForm(null, sc);
            }
            Assert.True(okEnabled);
            Assert.Equal(DialogResult.OK, result);
            Assert.All(sc.BlendSets, s => Assert.NotEmpty(s.Blends.Blends));
        }

        [Fact]
        public void BlendSetFlowBelowFurnaceMinimumIsRefused()
        {
            SimulationCase sc = NewCase();
            BlendSet set = new BlendSet();
            sc.BlendSets.Add(set);
            sc.InitialiseBlendSet(set);
            set.Name = "BS";
            double before = set.MinFlow;
            using (BlendSetCtrl ctrl = new BlendSetCtrl())
            {
                ctrl.SimulationCase = sc;
                // Half the furnace's minimum flow is entered in display units, so validation must
                // cancel and MinFlow must stay as it was.
                Find<TextBox>(ctrl, "tbMinFlow").Text = (Units.MassFlowrate.Display.External(sc.FurnaceType.MinFlowrate) / 2).ToString();
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                Call(ctrl, "tbMinFlow_Validating", null, e);
                Assert.True(e.Cancel);
            }
            Assert.Equal(before, set.MinFlow);
        }

        [Fact]
        public void FillInPairsBridgeGapsWiderThanTheLimit()
        {
            ComponentDistributions data = new ComponentDistributions();
            ComponentDistribution ethane = new ComponentDistribution();
            // One component with three samples, 90, 80 and 10, keyed "1" to "3".
            ethane.Add("1", 90);
            ethane.Add("2", 80);
            ethane.Add("3", 10);
            data.Add("C2H6", ethane);
            List<string> indices = new List<string>();
            List<string> other = new List<string>();
            using (ComponentDistributionControl control = new ComponentDistributionControl())
            {
                control.SetDistributions(data);
                control.FindRecommendedBlends(indices, other, 0.4);
            }
            // Gaps 70 and 10 of a spread of 80: only 3-2 exceeds 0.4 * 80.
            Assert.Equal(new[] { "2" }, indices);
            Assert.Equal(new[] { "3" }, other);
        }

        [Fact]
        public void FillInsOfGlobalBlendsPairTheBlends()
        {
            SimulationCase sc = NewCase();
            sc.FillInLimit = 0.1;
            FeedstockBlends fb = new FeedstockBlends();
            fb.BlendModel = BlendModel.GlobalBlends;
            string first = sc.FurnaceType.FeedstockTypes[0].Feedstocks[0].Name;
            // Two global blend rows of the first feedstock, at 0.1 and 0.5. The fill-in is
            // expected as a third row marked BasicFillIn.
            fb.SetBlendValue(first, 0, 0.1, BlendSource.Generated);
            fb.SetBlendValue(first, 1, 0.5, BlendSource.Generated);
            // As Generate does: distributions without primaries, fill-ins with no primaries counted.
            ComponentDistributions data = BlendSetCtrl.GetComponentCompositions(false, sc.FurnaceType, sc, fb, true);
            BlendSetCtrl.GenerateFillInBlends(fb, 0, data, sc.FurnaceType, sc);
            Assert.Equal(3, fb.Blends.Count);
            Assert.Equal(BlendSource.BasicFillIn, fb.BlendSources[2]);
        }

        [Fact]
        public void ControlFunctionEvaluatesThroughItsDelegates()
        {
            Dictionary<string, double> values = new Dictionary<string, double> { { "COTemp", 1100 }, { "HCRatio", 2 } };
            Arithmetic function = new Arithmetic();
            // OnCheck accepts only known names called with no arguments and passes the name on as
            // the check token. OnValue then reads the dictionary on each evaluation, so later
            // changes to values show up in Value.
            function.OnCheck = (object data, string name, int n, out object check) =>
            {
                check = name;
                return n == 0 && values.ContainsKey(name);
            };
            function.OnValue = (object data, object check, object[] args, out object result) =>
            {
                result = values[(string)check];
                return true;
            };
            // Worked through: (2 + 1)^2 = 9, 2 * 9 = 18, 18 / -3 = -6, and 1100 - (-6) = 1106.
            // Names both with and without brackets resolve through the delegates.
            function.Equation = "[COTemp] - 2 * (HCRatio + 1) ^ 2 / -3";
            Assert.Equal(1106, function.Value, 9);
            values["COTemp"] = 1000;
            Assert.Equal(1006, function.Value, 9);
            // The unknown name is accepted when assigned and fails only when Value is read. A
            // malformed equation fails on assignment.
            function.Equation = "[Unknown] + 1";
            Assert.Throws<ArithmeticException>(() => function.Value);
            Assert.Throws<ArithmeticException>(() => function.Equation = "2 * (3 + ");
        }

        [Fact]
        public void PerturbPinaAddsCheckedVariants()
        {
            FeedstockType type = new FeedstockType("SimPina" + ++_count);
            SRFeedstock feed = new SRFeedstock();
            feed.Name = type.Name + "N";
            feed.CharacterisationType = CharacterisationType.PINA;
            // A PINA-characterised feedstock with eight boiling points, a four-part composition
            // and a density.
            feed.PinaAnalysis.SetBoilingPoints(310, 320, 340, 360, 380, 410, 420, 440);
            feed.PinaAnalysis.SetComposition(30, 30, 25, 15);
            feed.PinaAnalysis.Density = 0.72;
            type.AddFeedstock(feed);
            ECSupport.FeedstockTypeList.Add(type);
            using (PerturbPINA dlg = new PerturbPINA())
            {
                ComboBox cb = Find<ComboBox>(dlg, "cbFeedType");
                cb.DataSource = ECSupport.FeedstockTypeList;
                cb.DisplayMember = "Name";
                // The dialog is shown and its combo box is bound to the shared list so the new
                // type can be selected before Run.
                dlg.Show();
                cb.SelectedItem = type;
                Click(dlg, "bRun_Click");
            }
            // The perturbed variants are expected in a new type named with a "-P" suffix, each
            // holding a valid full analysis.
            FeedstockType perturbed = ECSupport.GetFeedstockTypeByName(type.Name + "-P");
            Assert.InRange(perturbed.Feedstocks.Count, 2, 81);
            Assert.All(perturbed.Feedstocks, f => Assert.True(f.FullAnalysis.IsValid));
        }

        [Fact]
        public void EquationFilesTranslateToPinaCorrelations()
        {
            string dir = Path.Combine(Path.GetTempPath(), "simtests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "C2H4_yield.txt");
            // Three lines; the test expects the component C2H4 taken from the file name and the
            // "@" dropped from the formula, written next to the input as an .xml file.
            File.WriteAllLines(file, new[] { "Input", "Form", "0.5*@exp(x)+1" });
            using (PerturbPINA dlg = new PerturbPINA())
            {
                ((OpenFileDialog)Get(dlg, "openFileDialog1")).FileName = file;
                Find<TextBox>(dlg, "tbFilename").Text = file;
                Click(dlg, "bTranslate_Click");
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.ChangeExtension(file, ".xml"));
            XmlElement eq = (XmlElement)doc.SelectSingleNode("/pinaCorrelations/pinaCorrelation");
            Assert.Equal("C2H4", eq.GetAttribute("component"));
            Assert.Equal("0.5*exp(x)+1", eq.InnerText);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SeparateFileWithoutComponentInItsNameIsClosed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "simtests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "C2H4yield.txt");
            File.WriteAllLines(file, new[] { "Input", "Form", "0.5*@exp(x)+1" });
            using (PerturbPINA dlg = new PerturbPINA())
            {
                ((OpenFileDialog)Get(dlg, "openFileDialog1")).FileName = file;
                Find<TextBox>(dlg, "tbFilename").Text = file;
                Find<CheckBox>(dlg, "cbSeparateFiles").Checked = true;
                Click(dlg, "bTranslate_Click");
            }
            // Opening for sole use fails while the program still holds the file.
            using (new FileStream(Path.ChangeExtension(file, ".xml"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
            }
            // Deleting the folder succeeds only once nothing holds files in it.
            Directory.Delete(dir, true);
        }
    }
}
