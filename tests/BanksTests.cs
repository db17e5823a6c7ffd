/*
 * xUnit tests that drive the furnace-bank editing UI in a real WinForms form and then check the
 * model objects behind it. Each bank is built from an XML fixture and registered in the static
 * ECSupport lists; the constructor resets those lists, and Dispose closes every open form, so
 * tests do not leak state into one another. Private handlers and fields are reached by reflection
 * through Call and Field instead of by simulated mouse input. Modal dialogs are driven by
 * WhenModal, which must be armed before the call that opens the dialog, because ShowDialog blocks
 * until the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Furnace banks through FurnaceBanksCtrl, FurnaceDlg and LineUpDlg, and the rules
    /// they rest on.
    /// </summary>
    [Collection("UI")]
    public class BanksTests : IDisposable
    {
        /// <summary>
        /// Two BT1 furnaces with 4 coils each, of which only F-102 is a recycle furnace, headers H1
        /// and H2, fresh stream S1 defaulting to H1 and recycle stream S2 defaulting to H2. The
        /// connections are F-101 to H1 with share 3, and F-102 to H1 and H2 with share 1 each.
        /// Tests index by position: FeedHeaders[1] is H2, FeedStreams[1] is S2 and
        /// FurnaceHeaderInfos[0] is F-101.
        /// </summary>
        private const string Furnaces =
            "<furnaces><furnace name='F-101' type='BT1' numberOfCoils='4' maxTmt='1350' minFiredDuty='10' maxFiredDuty='40' firingEfficiency='0.9'/>"
            + "<furnace name='F-102' type='BT1' numberOfCoils='4' maxTmt='1350' minFiredDuty='10' maxFiredDuty='40' firingEfficiency='0.9' isRecycleFurnace='true'/></furnaces>"
            + "<feedHeaders><feedHeader name='H1'/><feedHeader name='H2'/></feedHeaders>"
            + "<feedStreams><feedStream name='S1' type='Fresh' defaultFeedHeader='H1'/><feedStream name='S2' type='Recycle' defaultFeedHeader='H2'/></feedStreams>"
            + "<connections><furnace name='F-101' regressionSet='RS1'><header name='H1' allocation='3'/></furnace>"
            + "<furnace name='F-102' regressionSet='RS1'><header name='H1' allocation='1'/><header name='H2' allocation='1'/></furnace></connections>";

        /// <summary>
        /// One line-up L1 that splits S1 0.5/0.5 over both furnaces and sends all of S2 to F-102,
        /// plus a last calculation whose flows, duties and TMTs feed the constraints test.
        /// Bank(name, false) leaves this out, so that bank has no line-ups.
        /// </summary>
        private const string LineUps =
            "<lineUps><lineUp name='L1' type='FeedAllocation' priority='HonourSplitSettings'>"
            + "<feedStreamHeader feedStream='S1' feedHeader='H1'/><feedStreamHeader feedStream='S2' feedHeader='H2'/>"
            + "<furnace name='F-101' regressionSet='RS1'><feedStream name='S1' allocation='0.5'/></furnace>"
            + "<furnace name='F-102' regressionSet='RS1'><feedStream name='S1' allocation='0.5'/><feedStream name='S2' allocation='1'/></furnace>"
            + "</lineUp></lineUps>"
            + "<lastCalculation lineUp='L1' date='2026-12-01T10:00:00'><feedStream name='S1' flow='40000'/><feedStream name='S2' flow='10000'/>"
            + "<furnace name='F-101' absorbedDuty='37.8' tmt='1300'/><furnace name='F-102' absorbedDuty='20' tmt='1349'/></lastCalculation>";

        /// <summary>
        /// Form created by Host; Dispose closes it along with every other open form.
        /// </summary>
        private Form _host;

        public BanksTests()
        {
            // Both lists are static and shared by every test, so they are emptied before each one.
            ECSupport.FurnaceBankList.Clear();
            ECSupport.FurnaceTypeList.Clear();
            // Min and max flowrate matter to the constraints test, where F-102's feed of 30000
            // equals MaxFlowrate.
            FurnaceType type = new FurnaceType() { Name = "BT1", NumberOfCoils = 4, MinFlowrate = 15000, MaxFlowrate = 30000 };
            // The fixture's connections and line-up both name regression set RS1 of type BT1.
            type.NewRegressionSet("RS1").Status = RegressionSetStatus.Regressed;
            ECSupport.FurnaceTypeList.Add(type);
        }

        public void Dispose()
        {
            // ToList takes a copy first, since closing a form changes Application.OpenForms during
            // the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                SharedStateTest.Close(form);
            }
        }

        #region Helpers
        /// <summary>
        /// The name is placed inside a single-quoted attribute, so it must not contain an
        /// apostrophe. The bank is added to FurnaceBankList so that the control's bindings see it
        /// and Host can find its index.
        /// </summary>
        private static FurnaceBank Bank(string name, bool lineUps)
        {
            string xml = "<furnaceBank name='" + name + "' description='d'>" + Furnaces + (lineUps ? LineUps : "") + "</furnaceBank>";
            FurnaceBank bank = FurnaceBank.ReadFromXml(XmlReader.Create(new StringReader(xml)));
            ECSupport.FurnaceBankList.Add(bank);
            return bank;
        }

        /// <summary>
        /// The form is shown before the display mode and position are set, so the control runs with
        /// its window open. Passing null selects no bank, because IndexOf then returns -1. DoEvents
        /// processes the messages queued by these steps before the test goes on.
        /// </summary>
        private FurnaceBanksCtrl Host(FurnaceBank bank)
        {
            FurnaceBanksCtrl ctrl = new FurnaceBanksCtrl() { Dock = DockStyle.Fill };
            _host = new Form() { Size = new Size(900, 600) };
            _host.Controls.Add(ctrl);
            _host.Show();
            ctrl.CurrentDisplayMode = FurnaceBanksCtrl.DisplayMode.Full;
            Field<BindingSource>(ctrl, "bsFurnaceBanks").Position = ECSupport.FurnaceBankList.IndexOf(bank);
            ctrl.UpdateFurnaceBankDetails();
            Application.DoEvents();
            return ctrl;
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Only a non-public instance method of the runtime type is found. A missing name fails
            // with a NullReferenceException, and any exception thrown by the handler arrives
            // wrapped in a TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Only non-public instance fields declared on the runtime type are found; a missing
            // name fails with a NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Acts once on the first modal form of that type (runs inside the modal loop).
        /// </summary>
        private static void WhenModal<T>(Action<T> act) where T : Form
        {
            // A WinForms Timer ticks on the UI thread through the message loop, and ShowDialog's
            // modal loop keeps pumping messages, so the tick runs while the dialog is open.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                // The Modal filter skips non-modal forms that are already open, such as the host
                // form.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (form != null)
                {
                    // The timer is stopped before act runs, so the callback runs at most once. If
                    // no matching dialog appears, the timer keeps ticking.
                    timer.Stop();
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        private static string ToXml(FurnaceBank bank)
        {
            StringBuilder text = new StringBuilder();
            // The writer is disposed before the text is read, so all output has been flushed into
            // the builder.
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                bank.WriteToXml(writer);
            }
            return text.ToString();
        }

        private static double[] Splits(LineUp lineUp, int furnace)
        {
            // The index is the furnace's position in the line-up: 0 is F-101 and 1 is F-102.
            // Values come in the order of that furnace's stream allocations.
            return lineUp.FurnaceLineUps[furnace].FeedStreamAllocations.Select(a => a.Allocation).ToArray();
        }
        #endregion

        [Fact]
        public void SelectedBankShowsAndTakesNameAndDescription()
        {
            Bank("Bank A", true);
            FurnaceBank bank = Bank("Bank B", true);
            FurnaceBanksCtrl ctrl = Host(bank);

            Assert.Equal("Bank B", Field<TextBox>(ctrl, "tbFurnaceBlockName").Text);
            Field<TextBox>(ctrl, "tbFBDescription").Text = "new text";
            Field<TextBox>(ctrl, "tbFurnaceBlockName").Text = "Bank C";
            Assert.Equal("new text", bank.Description);
            Assert.Equal("Bank C", bank.Name);
            // After the rename to Bank C, "bank a" is still refused, since it matches the other
            // bank, Bank A, apart from case.
            Assert.False(bank.IsValidName("bank a"));
        }

        [Fact]
        public void SelectedBankOffersItsOwnHeadersAsStreamDefaults()
        {
            FurnaceBank first = Bank("Bank A", true);
            // The second bank's H2 is renamed H3, so the combo items show which bank's headers
            // were loaded.
            Bank("Bank B", true).FeedHeaders[1].Name = "H3";
            FurnaceBanksCtrl ctrl = Host(first);

            Field<BindingSource>(ctrl, "bsFurnaceBanks").Position = 1;
            // The handler is invoked directly to refresh the header column for the bank at
            // position 1.
            Call(ctrl, "dgvFurnaceBanks_CurrentCellChanged", null, EventArgs.Empty);

            Assert.Equal(new object[] { "H1", "H3" }, Field<DataGridViewComboBoxColumn>(ctrl, "cDefaultHeader").Items.Cast<object>());
        }

        [Fact]
        public void FurnaceDlgRefusesDutyOutsideLimitsAndDuplicateName()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            bool refusedDuty = false, refusedName = false;
            // WhenModal is armed here, and the dialog opens later when bAddFurnaceToBank_Click
            // runs.
            WhenModal<FurnaceDlg>(dlg =>
            {
                // Max TMT is given in display units, converted from the internal value 1300.
                Field<TextBox>(dlg, "tbMaxTMT").Text = Units.Temperature.Display.External(1300).ToString();
                Field<TextBox>(dlg, "tbFurnaceName").Text = "F-101";
                // While the name duplicates F-101, OK stays disabled.
                refusedName = !Field<Button>(dlg, "bOK").Enabled;
                Field<TextBox>(dlg, "tbFurnaceName").Text = "F-103";
                // A minimum duty of 50 above a maximum of 40 is refused after validation. Raising
                // the maximum to 60 makes the entry valid, so OK can be clicked.
                Field<TextBox>(dlg, "tbMinDuty").Text = "50";
                Field<TextBox>(dlg, "tbMaxDuty").Text = "40";
                dlg.ValidateChildren();
                refusedDuty = !Field<Button>(dlg, "bOK").Enabled;
                Field<TextBox>(dlg, "tbMaxDuty").Text = "60";
                dlg.ValidateChildren();
                Field<Button>(dlg, "bOK").PerformClick();
            });
            Call(ctrl, "bAddFurnaceToBank_Click", null, EventArgs.Empty);

            Assert.True(refusedName);
            Assert.True(refusedDuty);
            SRFurnace added = bank.Furnaces.Single(f => f.Name == "F-103");
            // The dialog takes duty in display units, and the furnace stores it internally, so 60
            // is converted before comparing to 6 decimal places.
            Assert.Equal(Units.Duty.Display.Internal(60), added.MaxFiredDuty, 6);
            Assert.Same(bank, added.FurnaceBank);
            // The new furnace joins the existing line-up, which now has 3 furnaces, and the
            // connections at index 2 with regression set RS1.
            Assert.Equal(3, bank.LineUps[0].FurnaceLineUps.Count);
            Assert.Equal("RS1", bank.FurnaceHeaderConnections.FurnaceHeaderInfos[2].RegressionSetName);
        }

        [Fact]
        public void FurnaceDlgTakesTheChosenTypesCoilsAndAddStartsTheNext()
        {
            // BT2 is added second, so it is index 1 in the type combo, and it has 6 coils where
            // BT1 has 4.
            FurnaceType other = new FurnaceType() { Name = "BT2", NumberOfCoils = 6 };
            other.NewRegressionSet("RS1").Status = RegressionSetStatus.Regressed;
            ECSupport.FurnaceTypeList.Add(other);
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            decimal coils = 0;
            WhenModal<FurnaceDlg>(dlg =>
            {
                // The finally block closes the dialog even if a step throws, so ShowDialog returns
                // instead of hanging the test.
                try
                {
                    Field<ComboBox>(dlg, "cbFurnaceType").SelectedIndex = 1;
                    coils = Field<NumericUpDown>(dlg, "nudNumberCoils").Value;
                    Field<TextBox>(dlg, "tbFurnaceName").Text = "F-103";
                    // bAdd stores F-103 and leaves the dialog open for the next furnace; OK then
                    // stores F-104.
                    Field<Button>(dlg, "bAdd").PerformClick();
                    Field<TextBox>(dlg, "tbFurnaceName").Text = "F-104";
                    Field<Button>(dlg, "bOK").PerformClick();
                }
                finally
                {
                    dlg.Close();
                }
            });

            Call(ctrl, "bAddFurnaceToBank_Click", null, EventArgs.Empty);

            Assert.Equal(6, coils);
            // Skip(2) passes over the two fixture furnaces. Both new furnaces carry BT2's 6 coils.
            Assert.Equal(new[] { "F-103/BT2/6", "F-104/BT2/6" }, bank.Furnaces.Skip(2).Select(f => f.Name + "/" + f.TypeName + "/" + f.NumberOfCoils));
        }

        [Fact]
        public void BankEditedInTheStartsWindowIsStoredAndReadBack()
        {
            MainForm main = new MainForm();
            try
            {
                main.Show();
                // A random suffix keeps the name unique in the persistent database across runs.
                FurnaceBank bank = Bank("Bank " + Guid.NewGuid().ToString("N").Substring(0, 8), true);
                string oldName = bank.Name;
                // The bank is uploaded first, so the database already holds it under the old name
                // before the edits.
                OrionUIDatabase restart = new OrionUIDatabase();
                restart.Connect(DBSupport.OrionDB);
                restart.UploadFurnaceBanks();
                // Any modal form matches here; the first one opened by the click below is expected
                // to host a FurnaceBanksCtrl.
                WhenModal<Form>(window =>
                {
                    FurnaceBanksCtrl ctrl = window.Controls.OfType<FurnaceBanksCtrl>().Single();
                    Field<BindingSource>(ctrl, "bsFurnaceBanks").Position = ECSupport.FurnaceBankList.IndexOf(bank);
                    // Neither edit sets the control's significant-change flag.
                    Field<TextBox>(ctrl, "tbFurnaceBlockName").Text = oldName + " renamed";
                    // Column 1, row 0 is the first header's description, which is read back below.
                    Field<DataGridView>(ctrl, "dgvFeedHeaders")[1, 0].Value = "edited";
                    window.Close();
                });

                // The click on the first button in the main form's flow panel opens the window
                // handled above.
                main.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().First().PerformClick();

                // A fresh connection downloads the banks, and the assertions then look in
                // FurnaceBankList for what came back.
                OrionDatabase db = new OrionDatabase();
                Assert.True(db.Connect());
                restart.Connect(db);
                restart.DownloadFurnaceBanks();
                Assert.DoesNotContain(ECSupport.FurnaceBankList, b => b.Name == oldName);
                FurnaceBank stored = ECSupport.FurnaceBankList.Single(b => b.Name == oldName + " renamed");
                Assert.Equal("edited", stored.FeedHeaders[0].Description);
                // The edited in-memory bank and the stored one must serialize to identical XML.
                Assert.Equal(ToXml(bank), ToXml(stored));
            }
            finally
            {
                SharedStateTest.Close(main);
                // DBSupport.Log is static, so it is cleared to keep this test's logging from
                // reaching other tests.
                DBSupport.Log = null;
            }
        }

        [Fact]
        public void DeletedFurnaceLeavesBankLineUpsAndConnections()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            SRFurnace first = bank.Furnaces[0];
            // F-101 is selected, since the delete handler acts on the current furnace.
            Field<BindingSource>(ctrl, "bsFurnaces").Position = 0;

            Call(ctrl, "bDeleteFurnace_Click", null, EventArgs.Empty);

            Assert.DoesNotContain(first, bank.Furnaces);
            // The removed furnace is detached from its bank as well as removed from the lists.
            Assert.Null(first.FurnaceBank);
            Assert.Equal("F-102", bank.LineUps[0].FurnaceLineUps.Single().Furnace.Name);
            Assert.Equal("F-102", bank.FurnaceHeaderConnections.FurnaceHeaderInfos.Single().Furnace.Name);
        }

        [Fact]
        public void DeletedHeaderHandsStreamsToAnotherAndLeavesConnections()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            DataGridView grid = Field<DataGridView>(ctrl, "dgvFeedHeaders");
            FeedHeader h1 = bank.FeedHeaders[0];

            // The handler runs with H2's row before the row is gone, as a grid would raise it. The
            // test then removes the header itself, since calling the handler does not delete the
            // row.
            Call(ctrl, "dgvFeedHeaders_UserDeletingRow", grid, new DataGridViewRowCancelEventArgs(grid.Rows[1]));
            bank.FeedHeaders.RemoveAt(1);

            // S2 defaulted to H2, so it is handed to the remaining header, H1, in both its default
            // and the line-up.
            Assert.Same(h1, bank.FeedStreams[1].DefaultFeedHeader);
            Assert.Same(h1, bank.LineUps[0].GetFeedStreamHeader("S2").FeedHeader);
            // F-102's H2 share is dropped, leaving a single H1 allocation on each furnace.
            Assert.All(bank.FurnaceHeaderConnections.FurnaceHeaderInfos, i => Assert.Same(h1, i.FeedHeaderAllocations.Single().FeedHeader));
        }

        [Fact]
        public void AddedStreamJoinsLineUpsUpToTwentyStreams()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            // AddNew on the binding source appends an empty stream to the bank's FeedStreams.
            FeedStream stream = (FeedStream)Field<BindingSource>(ctrl, "bsFBFeedstreams").AddNew();
            stream.Name = "S3";
            // The private flag is set the way a user-added grid row would set it, so CellEndEdit
            // treats row 2 as new.
            ctrl.GetType().GetField("_userAddedFeedStreamRow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ctrl, true);

            Call(ctrl, "dgvFeedstreams_CellEndEdit", null, new DataGridViewCellEventArgs(0, 2));

            Assert.Same(bank.FeedHeaders[0], stream.DefaultFeedHeader);
            // The new S3 takes H1 as its default and joins F-102's splits with 0.0, after S1's 0.5
            // and S2's 1.0.
            Assert.Equal(new[] { 0.5, 1.0, 0.0 }, Splits(bank.LineUps[0], 1));
            Assert.True(Field<DataGridView>(ctrl, "dgvFeedstreams").AllowUserToAddRows);
            // Twenty streams is the limit: once it is reached, the grid offers no new row, and a
            // second refresh keeps it off.
            while (bank.FeedStreams.Count < 20)
            {
                bank.FeedStreams.Add(new FeedStream() { Name = "X" + bank.FeedStreams.Count });
            }
            ctrl.UpdateFurnaceBankDetails();
            Assert.False(Field<DataGridView>(ctrl, "dgvFeedstreams").AllowUserToAddRows);
            ctrl.UpdateFurnaceBankDetails();
            Assert.False(Field<DataGridView>(ctrl, "dgvFeedstreams").AllowUserToAddRows);
        }

        [Fact]
        public void DeletedStreamLeavesLineUps()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            DataGridView grid = Field<DataGridView>(ctrl, "dgvFeedstreams");

            // Row 0 is S1. After its deletion, F-102 keeps only S2 at 1.0, and the line-up has no
            // header entry for S1.
            Call(ctrl, "dgvFeedstreams_UserDeletingRow", grid, new DataGridViewRowCancelEventArgs(grid.Rows[0]));

            Assert.Equal(new[] { 1.0 }, Splits(bank.LineUps[0], 1));
            Assert.Null(bank.LineUps[0].FeedStreamHeaders.FirstOrDefault(h => h.FeedStream.Name == "S1"));
        }

        [Fact]
        public void LeavingConnectionsMakesDefaultLineUpOnlyWhenValid()
        {
            // No line-ups, so leaving the connections page is the only thing that can create one.
            FurnaceBank bank = Bank("Bank A", false);
            FurnaceBanksCtrl ctrl = Host(bank);
            DataGridView grid = Field<DataGridView>(ctrl, "dgvConnections");
            Call(ctrl, "tpFurnaceHeaderConnections_Enter", null, EventArgs.Empty);
            // Column 4 holds the H1 shares edited at row 0 below. Row 2, after the two furnace
            // rows, reads 4.0, the same as 3 + 1.
            Assert.Equal(4.0, grid[4, 2].Value);

            // F-101's only header share cleared: the page cannot be left and no line-up is made.
            DataGridViewCellValidatingEventArgs edit = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { 4, 0, "0" }, null);
            // The validating event args have no public constructor, so the instance is made by
            // reflection for column 4, row 0, with text "0".
            Call(ctrl, "dgvConnections_CellValidating", grid, edit);
            CancelEventArgs leaving = new CancelEventArgs();
            // Validating then Leave are called in the order the tab page raises them when focus
            // leaves it.
            Call(ctrl, "tpFurnaceHeaderConnections_Validating", null, leaving);
            Call(ctrl, "tpFurnaceHeaderConnections_Leave", null, EventArgs.Empty);
            Assert.True(leaving.Cancel);
            Assert.Empty(bank.LineUps);

            // F-101's H1 share is restored to 3 directly on the model, so the page becomes valid
            // again.
            bank.FurnaceHeaderConnections.FurnaceHeaderInfos[0].FeedHeaderAllocations[0].Allocation = 3;
            leaving = new CancelEventArgs();
            Call(ctrl, "tpFurnaceHeaderConnections_Validating", null, leaving);
            Call(ctrl, "tpFurnaceHeaderConnections_Leave", null, EventArgs.Empty);
            Assert.False(leaving.Cancel);
            LineUp lineUp = bank.LineUps.Single();
            Assert.Equal("Default", lineUp.Name);
            // S1 defaults to H1, which F-101 and F-102 share 3:1, giving 3/4 = 0.75 and 1/4 =
            // 0.25. Only F-102 connects to H2, so S2 gives 0.0 and 1.0.
            Assert.Equal(new[] { 0.75, 0.0 }, Splits(lineUp, 0));
            Assert.Equal(new[] { 0.25, 1.0 }, Splits(lineUp, 1));
            Assert.Equal("H2", lineUp.GetFeedStreamHeader("S2").FeedHeader.Name);
        }

        [Fact]
        public void EquivalenceRefusesTextThatIsNoNumber()
        {
            FurnaceBank bank = Bank("Bank A", false);
            FurnaceBanksCtrl ctrl = Host(bank);
            Call(ctrl, "tpFurnaceHeaderConnections_Enter", null, EventArgs.Empty);
            // Column 3, row 0 is F-101's equivalence, given the text "abc".
            DataGridViewCellValidatingEventArgs edit = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { 3, 0, "abc" }, null);

            Call(ctrl, "dgvConnections_CellValidating", Field<DataGridView>(ctrl, "dgvConnections"), edit);

            Assert.True(edit.Cancel);
            // The equivalence keeps 1.0, the value it had before the edit, since the fixture sets
            // none.
            Assert.Equal(1.0, bank.FurnaceHeaderConnections.FurnaceHeaderInfos[0].Equivalence);
        }

        [Fact]
        public void ConnectionsPageWithoutBanksIsEnteredAndLeft()
        {
            // With no bank selected, entering and leaving the page must not throw or block.
            FurnaceBanksCtrl ctrl = Host(null);
            CancelEventArgs leaving = new CancelEventArgs();

            Call(ctrl, "tpFurnaceHeaderConnections_Enter", null, EventArgs.Empty);
            Call(ctrl, "tpFurnaceHeaderConnections_Validating", null, leaving);
            Call(ctrl, "tpFurnaceHeaderConnections_Leave", null, EventArgs.Empty);

            Assert.False(leaving.Cancel);
        }

        [Fact]
        public void LineUpDlgShowsLineUpAndCancelRestoresIt()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            object recycle = null, split = null, header = null;
            bool okEnabled = true;
            // The grid is read while the dialog is open, then the model is changed and the dialog
            // cancelled.
            WhenModal<LineUpDlg>(dlg =>
            {
                DataGridView grid = Field<DataGridView>(dlg, "dgvConfiguration");
                header = grid[4, 0].Value;
                // Row 2 column 0 marks the recycle furnace F-102 with "(r)"; its S2 split in
                // column 5 is 1.0.
                recycle = grid[0, 2].Value;
                split = grid[5, 2].Value;
                // OK is expected to be disabled before any edit is made.
                okEnabled = Field<Button>(dlg, "bOK").Enabled;
                bank.LineUps[0].FurnaceLineUps[0].FeedStreamAllocations[0].Allocation = 0.9;
                // Setting DialogResult ends the modal loop, and cancelling must undo the 0.9
                // written to the model.
                dlg.DialogResult = DialogResult.Cancel;
            });

            Call(ctrl, "bEditLineUp_Click", null, EventArgs.Empty);

            Assert.Equal("H1", header);
            Assert.Equal("F-102 (r)", recycle);
            Assert.Equal(1.0, split);
            Assert.False(okEnabled);
            Assert.Equal(new[] { 0.5, 0.0 }, Splits(bank.LineUps[0], 0));
        }

        [Fact]
        public void ReportShowsTheBank()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);

            Call(ctrl, "bReport_Click", null, EventArgs.Empty);

            // ReportViewer.GetReport returns the report form, and its Tag holds the generated
            // HTML.
            Form report = ReportViewer.GetReport();
            Assert.Equal("Furnace bank Bank A", report.Text);
            string html = (string)report.Tag;
            Assert.Contains("<td>F-102</td>", html);
            Assert.Contains("<th>S2 (H2)</th>", html);
        }

        [Fact]
        public void ConstraintsOfLastCalculationAreTheLimitsReached()
        {
            FurnaceBank bank = Bank("Bank A", true);
            FurnaceBanksCtrl ctrl = Host(bank);
            // The button is enabled because the bank has a last calculation.
            Assert.True(Field<Button>(ctrl, "bShowLastConstraints").Enabled);

            Call(ctrl, "bShowLastConstraints_Click", null, EventArgs.Empty);

            FurnaceLimitReview review = Application.OpenForms.OfType<FurnaceLimitReview>().Single();
            // Each row is read as furnace / constraint / state from cells 0, 1 and 4.
            string[] rows = review.Constraints.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "/" + r.Cells[1].Value + "/" + r.Cells[4].Value).ToArray();
            // F-101: fired 37.8 / 0.9 = 42 > 40. F-102: feed 40000 * 0.5 + 10000 = 30000 = max; TMT 1349 within 1 % of 1350.
            Assert.Equal(new[] { "F-101/Fired duty/Above maximum", "F-102/Feed flow/At maximum", "F-102/Tube metal temperature/At maximum" }, rows);
            // Bank B has no last calculation, so its constraints cannot be shown.
            Assert.False(FurnaceBankCalculate.CanShowFurnaceBankConstraints(Bank("Bank B", false).Name));
        }

        [Fact]
        public void BankXmlRoundTripsAndLineUpCloneJoinsBank()
        {
            FurnaceBank bank = Bank("Bank A", true);
            string xml = ToXml(bank);
            // Write, read back and write again must give the same text.
            Assert.Equal(xml, ToXml(FurnaceBank.ReadFromXml(XmlReader.Create(new StringReader(xml)))));

            // Clone's return value is ignored: the copy adds itself to the bank as the second
            // line-up, named "Copy of L1", with the same splits.
            bank.LineUps[0].Clone();

            Assert.Equal("Copy of L1", bank.LineUps[1].Name);
            Assert.Equal(Splits(bank.LineUps[0], 1), Splits(bank.LineUps[1], 1));
        }
    }
}
