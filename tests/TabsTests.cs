/*
 * Tests the Feedstock Types, Furnace Types and Global Settings tabs. Each control is hosted in a
 * shown form, its private handlers are called by reflection, and the results are checked in the
 * static lists of ECSupport and ComponentList. Every test instance gets its own temp folder and
 * starts with empty feedstock and furnace type lists, so a type a test adds sits at row 0.
 * Handlers that open a modal window block the caller. So a WinForms timer is armed before the
 * call, and it acts on the first matching modal form from inside that window's message loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelneLia.Ethylene.Common;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// The Feedstock Types, Furnace Types and Global Settings tabs, driven through their handlers as the
    /// program joins them.
    /// </summary>
    [Collection("UI")]
    public class TabsTests : SharedStateTest
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test exports into its own folder and files
        /// never collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tabs-" + Guid.NewGuid().ToString("N"));
        private Form _host;

        public TabsTests()
        {
            // The constructor runs before every test. Clearing both lists lets the tests use
            // Rows[0] and Single() on what they added.
            Directory.CreateDirectory(_dir);
            ECSupport.FeedstockTypeList.Clear();
            ECSupport.FurnaceTypeList.Clear();
        }

        public override void Dispose()
        {
            // Base cleanup runs first, then the folder is deleted recursively along with any
            // exports the test wrote.
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        #region Helpers
        /// <summary>
        /// Each call makes a new host form and replaces _host with it. The fixed size keeps grid
        /// and list rows on screen for tests that use row bounds. DoEvents lets the docked control
        /// create its handle and fill its grids before the test reads rows.
        /// </summary>
        private T Host<T>(T control) where T : Control
        {
            _host = Track(new Form() { Size = new Size(900, 650) });
            control.Dock = DockStyle.Fill;
            _host.Controls.Add(control);
            _host.Show();
            Application.DoEvents();
            return control;
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Finds the method by name only. Any exception thrown inside the handler comes back
            // wrapped in a TargetInvocationException, which the import-failure test relies on.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Searches only the runtime type's own private instance fields, which is where
            // designer-generated controls live.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Once a modal window that matches opens, acts on it (answers a message box, presses a dialog's OK).
        /// </summary>
        private static void WhenModal(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread. A modal dialog's own message loop
            // keeps it ticking while the handler under test is blocked in ShowDialog.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                // OpenForms is copied to a list because the action may close a form and change the
                // collection during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal && match(form))
                    {
                        // The timer is stopped and disposed before acting, so each arming acts on
                        // one window only.
                        timer.Stop();
                        timer.Dispose();
                        act(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static void AnswerMessageBox(DialogResult answer)
        {
            // Matches the form MessageBox shows by its type name. Setting DialogResult on a modal
            // form closes it and returns that answer to the caller.
            WhenModal(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = answer);
        }

        private static void AcceptFileDialog()
        {
            // A file dialog is recognised by an accept button plus "CommonDialog" in its type
            // name. Pressing accept takes the file name already set on the dialog.
            WhenModal(f => f.AcceptButton != null && f.GetType().FullName.Contains("CommonDialog"), f => f.AcceptButton.PerformClick());
        }

        private static FeedstockType NewType(string name, params string[] feeds)
        {
            FeedstockType type = new FeedstockType(name);
            // The type is added only if the list does not already contain an equal one.
            if (!ECSupport.FeedstockTypeList.Contains(type))
                ECSupport.FeedstockTypeList.Add(type);
            foreach (string feed in feeds)
                new SRFeedstock() { Name = feed, Type = type };
            return type;
        }

        private static FurnaceType NewFurnaceType(string name)
        {
            // Fixed values. Only the name differs between furnace types, and some tests change the
            // coil count.
            FurnaceType furnaceType = new FurnaceType() { Name = name, SpyroId = 1, NumberOfCoils = 4 };
            if (!ECSupport.FurnaceTypeList.Contains(furnaceType))
                ECSupport.FurnaceTypeList.Add(furnaceType);
            return furnaceType;
        }

        private static DataGridViewCellValidatingEventArgs Validating(int column, int row, object value)
        {
            // The event args have no public constructor, so the non-public one taking three
            // arguments is invoked with (column, row, value).
            ConstructorInfo ctor = typeof(DataGridViewCellValidatingEventArgs).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(c => c.GetParameters().Length == 3);
            return (DataGridViewCellValidatingEventArgs)ctor.Invoke(new object[] { column, row, value });
        }
        #endregion

        #region Feedstock Types tab
        [Fact]
        public void RenamingAFeedstockTypeToATakenNameIsRefused()
        {
            NewType("Naphtha A");
            NewType("Naphtha B");
            FeedstockTypesCtrl ctrl = Host(new FeedstockTypesCtrl());
            DataGridView dgv = Field<DataGridView>(ctrl, "dgvFeedstockTypes");
            // Row 1 is "Naphtha B". Proposing "Naphtha A", which row 0 holds, must cancel the edit
            // and put the message on row 1. Proposing the unused "Naphtha C" must not cancel.
            dgv.CurrentCell = dgv.Rows[1].Cells[0];

            DataGridViewCellValidatingEventArgs clash = Validating(0, 1, "Naphtha A");
            Call(ctrl, "dgvFeedstockTypes_CellValidating", dgv, clash);
            Assert.True(clash.Cancel);
            Assert.Equal(Properties.Resources.FeedTypeNameUnique, dgv.Rows[1].ErrorText);

            DataGridViewCellValidatingEventArgs free = Validating(0, 1, "Naphtha C");
            Call(ctrl, "dgvFeedstockTypes_CellValidating", dgv, free);
            Assert.False(free.Cancel);
        }

        [Fact]
        public void DeletingAFeedstockTakesItOutOfItsType()
        {
            FeedstockType type = NewType("Gas oil", "GO1", "GO2");
            FeedstockTypesCtrl ctrl = Host(new FeedstockTypesCtrl());
            // Makes GO1, the first row, current. Deleting it should leave only GO2 in the type.
            Field<DataGridView>(ctrl, "dgvFeedstocks").CurrentCell = Field<DataGridView>(ctrl, "dgvFeedstocks").Rows[0].Cells[0];

            Call(ctrl, "bDeleteFeedstock_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { "GO2" }, type.Feedstocks.Select(f => f.Name).ToArray());
        }

        [Fact]
        public void AllocatingAFurnaceTypeToAFeedstockType()
        {
            FeedstockType type = NewType("Naphtha", "N1");
            FurnaceType furnaceType = NewFurnaceType("SRT-VI");
            FeedstockTypesCtrl ctrl = Host(new FeedstockTypesCtrl());
            DataGridView available = Field<DataGridView>(ctrl, "dgvAvailFurnTypes");
            // SRT-VI is the only furnace type, so it is row 0 of the available grid. After adding
            // it, both sides must list each other and the allocated grid must hold one row.
            available.Rows[0].Selected = true;

            Call(ctrl, "bAddFurnaceType_Click", null, EventArgs.Empty);

            Assert.Contains(furnaceType, type.FurnaceTypes);
            Assert.True(furnaceType.FeedstockTypesContains(type));
            Assert.Equal(1, Field<DataGridView>(ctrl, "dgvProcFurnTypes").Rows.Count);
        }

        [Fact]
        public void ExportedFeedstockTypeImportsBack()
        {
            FeedstockType type = NewType("Condensate", "C1", "C2");
            string file = Path.Combine(_dir, "Condensate.FeedstockType.Xml");
            // With FileName set on the type, accepting the export dialog writes to this path.
            type.FileName = file;
            FeedstockTypesCtrl ctrl = Host(new FeedstockTypesCtrl());

            // Armed before the call, because the export handler blocks until its file dialog
            // closes.
            AcceptFileDialog();
            Call(ctrl, "bFTExport_Click", null, EventArgs.Empty);
            Assert.True(File.Exists(file));

            Close(_host);
            // Closing the host and clearing the list means the later Single() can only find the
            // type read back from the file.
            ECSupport.FeedstockTypeList.Clear();
            ctrl = Host(new FeedstockTypesCtrl());
            // The open dialog is pre-filled, so pressing accept imports this exact file.
            Field<OpenFileDialog>(ctrl, "ofdLoadFeeds").FileName = file;
            AcceptFileDialog();
            Call(ctrl, "bFTImport_Click", null, EventArgs.Empty);

            FeedstockType imported = ECSupport.FeedstockTypeList.Single();
            Assert.Equal("Condensate", imported.Name);
            Assert.Equal(file, imported.FileName);
            Assert.Equal(new[] { "C1", "C2" }, imported.Feedstocks.Select(f => f.Name).ToArray());
        }

        [Fact]
        public void ApplyingCorrelatedGroupsCreatesAnAutoType()
        {
            NewType("T1", "F1", "F2");
            NewType("T2", "F3");
            FeedstockCorrelation.ReducedFeedstocks feeds = new FeedstockCorrelation.ReducedFeedstocks();
            // All three compositions sum to 100 and sit close together. With the track bar at 50,
            // the test expects F1 and F2 from T1 and F3 from T2 to land in one new type.
            feeds.Add("F1", new FeedstockCorrelation.ReducedComposition() { 10, 20, 70 });
            feeds.Add("F2", new FeedstockCorrelation.ReducedComposition() { 11, 21, 68 });
            feeds.Add("F3", new FeedstockCorrelation.ReducedComposition() { 9, 19, 72 });
            FeedstockCorrelation.ReducedCompositionNamesCollection names = new FeedstockCorrelation.ReducedCompositionNamesCollection() { "P", "N", "A" };

            FeedstockGroupingDlg.Display(null, feeds, names);
            Application.DoEvents();
            // Display is expected to show the dialog without blocking, so after DoEvents it is
            // found in OpenForms.
            FeedstockGroupingDlg dlg = Application.OpenForms.OfType<FeedstockGroupingDlg>().Single();
            try
            {
                Field<TrackBar>(dlg, "trackBar1").Value = 50;
                // Answers Yes to the confirmation that applying is expected to raise.
                AnswerMessageBox(DialogResult.Yes);
                Call(dlg, "bApply_Click", null, EventArgs.Empty);
            }
            finally
            {
                // Closed in finally so a failing apply does not leave the dialog open for later
                // tests.
                dlg.Close();
            }

            FeedstockType auto = ECSupport.FeedstockTypeList.Single(t => t.Name.StartsWith("Auto-type", StringComparison.Ordinal));
            // Names are sorted because the test does not fix the order in which feedstocks join
            // the auto type.
            Assert.Equal(new[] { "F1", "F2", "F3" }, auto.Feedstocks.Select(f => f.Name).OrderBy(n => n).ToArray());
        }
        #endregion

        #region Furnace Types tab
        [Fact]
        public void AllocatingAFeedstockTypeToAFurnaceType()
        {
            FeedstockType type = NewType("Ethane");
            FurnaceType furnaceType = NewFurnaceType("Gas cracker");
            FurnaceTypesCtrl ctrl = Host(new FurnaceTypesCtrl());
            // Moves the binding's current item to the new furnace type. UpdateFurnaceTypeDetails
            // then refreshes the grids, so Ethane is row 0 of the available feedstock types.
            ECSupport.FurnaceTypes.Position = ECSupport.FurnaceTypeList.IndexOf(furnaceType);
            ctrl.UpdateFurnaceTypeDetails();
            Field<DataGridView>(ctrl, "dgvAvailFeedstockTypes").Rows[0].Selected = true;

            Call(ctrl, "bAddFeedType_Click", null, EventArgs.Empty);

            Assert.True(furnaceType.FeedstockTypesContains(type));
            Assert.Contains(furnaceType, type.FurnaceTypes);
        }

        [Fact]
        public void ADeletedFurnaceTypeLeavesTheFeedstockTypesAllocatedToIt()
        {
            FeedstockType type = NewType("Naphtha", "N1");
            // The feedstock type is allocated to the furnace type before that furnace type is
            // deleted. The asserts expect both the list and the allocation to end up empty.
            type.AddFurnaceType(NewFurnaceType("Spare-300"));
            FurnaceTypesCtrl ctrl = Host(new FurnaceTypesCtrl());
            DataGridView dgv = Field<DataGridView>(ctrl, "dgvFurnaceTypes");
            dgv.CurrentCell = dgv.Rows[0].Cells[0];
            dgv.Rows[0].Selected = true;

            // The Delete key as the grid takes it under Mono: the row goes without UserDeletingRow.
            typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv, new object[] { Keys.Delete });

            Assert.Empty(ECSupport.FurnaceTypeList);
            Assert.Empty(type.FurnaceTypes);
        }

        [Fact]
        public void ExportedFurnaceTypeImportsBack()
        {
            FurnaceType furnaceType = NewFurnaceType("Liquid cracker");
            // Six differs from the four NewFurnaceType sets, so reading 6 after import shows the
            // value came from the file.
            furnaceType.NumberOfCoils = 6;
            string file = Path.Combine(_dir, "Liquid.FurnaceType.Xml");
            furnaceType.FileName = file;
            FurnaceTypesCtrl ctrl = Host(new FurnaceTypesCtrl());
            // Selects the only furnace type, so the export writes that one.
            ECSupport.FurnaceTypes.Position = 0;

            AcceptFileDialog();
            Call(ctrl, "bFTExport_Click", null, EventArgs.Empty);

            Close(_host);
            ECSupport.FurnaceTypeList.Clear();
            ctrl = Host(new FurnaceTypesCtrl());
            Field<OpenFileDialog>(ctrl, "ofdImportFurnaceType").FileName = file;
            AcceptFileDialog();
            Call(ctrl, "bFTImport_Click", null, EventArgs.Empty);

            FurnaceType imported = ECSupport.FurnaceTypeList.Single();
            Assert.Equal("Liquid cracker", imported.Name);
            Assert.Equal(6, imported.NumberOfCoils);
        }

        /// <summary>
        /// Sets the private furnace type directly, then calls GetSpyroParams and SetUIData in that
        /// order. The dialog is shown without blocking, so the test can drive its text boxes and
        /// call its validation handler.
        /// </summary>
        private FurnaceDefaultsDlg ShowDefaults(FurnaceType furnaceType)
        {
            FurnaceDefaultsDlg dlg = new FurnaceDefaultsDlg();
            typeof(FurnaceDefaultsDlg).GetField("_furnaceType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dlg, furnaceType);
            Call(dlg, "GetSpyroParams");
            Call(dlg, "SetUIData");
            dlg.Show();
            Application.DoEvents();
            return dlg;
        }

        [Fact]
        public void DefaultMaximumFlowBelowTheMinimumIsRefused()
        {
            FurnaceType furnaceType = NewFurnaceType("F");
            furnaceType.MinFlowrate = 10.0;
            furnaceType.MaxFlowrate = 20.0;
            using (FurnaceDefaultsDlg dlg = ShowDefaults(furnaceType))
            {
                TextBox tb = Field<TextBox>(dlg, "tbMaxFlowrate");
                // External turns the internal 5.0 into display units, so the text parses back to
                // 5.0. That is below the minimum of 10, so the edit is cancelled and MaxFlowrate
                // stays 20.
                tb.Text = Units.MassFlowrate.Display.External(5.0).ToString(System.Globalization.CultureInfo.CurrentCulture);
                CancelEventArgs e = new CancelEventArgs();
                Call(dlg, "tbMaxFlowrate_Validating", tb, e);

                Assert.True(e.Cancel);
                Assert.Equal(20.0, furnaceType.MaxFlowrate);
            }
        }

        [Fact]
        public void DefaultMaximumFlowAboveTheSimulatorWarningLimitAsksAndWidensIt()
        {
            FurnaceType furnaceType = NewFurnaceType("F");
            SpyroIOParam flow = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "FLOWR");
            double oldHigh = flow.HighWarning;
            // This gives a value above both the warning limit and the minimum. For example, a
            // limit of 100 and a minimum of 10 give 201.
            double wanted = Math.Max(oldHigh, furnaceType.MinFlowrate) * 2.0 + 1.0;
            try
            {
                using (FurnaceDefaultsDlg dlg = ShowDefaults(furnaceType))
                {
                    TextBox tb = Field<TextBox>(dlg, "tbMaxFlowrate");
                    // The "R" format round-trips the double, so after unit conversion the parsed
                    // value matches wanted to six decimals.
                    tb.Text = Units.MassFlowrate.Display.External(wanted).ToString("R", System.Globalization.CultureInfo.CurrentCulture);
                    CancelEventArgs e = new CancelEventArgs();
                    // Answers Yes when asked to raise the warning limit. Both the furnace maximum
                    // and the limit should then equal wanted.
                    AnswerMessageBox(DialogResult.Yes);
                    Call(dlg, "tbMaxFlowrate_Validating", tb, e);

                    Assert.False(e.Cancel);
                    Assert.Equal(wanted, furnaceType.MaxFlowrate, 6);
                    Assert.Equal(wanted, flow.HighWarning, 6);
                }
            }
            finally
            {
                // The FLOWR entry is shared static data, so its warning limit is restored even if
                // an assert fails.
                flow.HighWarning = oldHigh;
            }
        }
        #endregion

        #region Global Settings tab
        [Fact]
        public void ChoosingSPSLShowsTheGeometryFolderAndFiles()
        {
            string oldType = ECSupport.SpyroType;
            try
            {
                GlobalDetailsCtrl ctrl = Host(new GlobalDetailsCtrl());
                ComboBox type = Field<ComboBox>(ctrl, "cbSpyroType");
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, which
                // fires only on user changes, so the handler is called directly.
                type.SelectedItem = "SPSL";
                Call(ctrl, "cbSpyroType_SelectionChangeCommitted", type, EventArgs.Empty);
                Assert.Equal("SPSL", ECSupport.SpyroType);
                Assert.True(Field<GroupBox>(ctrl, "gbSPSLGeometries").Visible);

                // Index 0 is expected to be a type other than SPSL, which hides the geometry group
                // again.
                type.SelectedIndex = 0;
                Call(ctrl, "cbSpyroType_SelectionChangeCommitted", type, EventArgs.Empty);
                Assert.NotEqual("SPSL", ECSupport.SpyroType);
                Assert.False(Field<GroupBox>(ctrl, "gbSPSLGeometries").Visible);
            }
            finally
            {
                ECSupport.SpyroType = oldType;
            }
        }

        private static void Select(ListView list, params ComponentEntry[] entries)
        {
            list.SelectedItems.Clear();
            // Selects exactly the items whose Tag is one of the entries. Items with other tags
            // become unselected.
            foreach (ListViewItem item in list.Items)
                item.Selected = entries.Contains(item.Tag as ComponentEntry);
        }

        private static ComponentEntry[] Lumpable(int count)
        {
            // May return fewer than count, which is why the first lumping test checks the length.
            return ComponentList.LumpingList.Components.Where(c => c.AllowLumping && !c.IsALump).Take(count).ToArray();
        }

        [Fact]
        public void LumpingAndDelumpingSelectedComponents()
        {
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            ctrl.BuildLumpingListView();
            ComponentEntry[] comps = Lumpable(2);
            Assert.Equal(2, comps.Length);
            ListView list = Field<ListView>(ctrl, "lvLumping");

            Select(list, comps);
            Call(ctrl, "tsmiListLump_Click", null, EventArgs.Empty);
            // The new lump is expected at index 0, with the selected components as its children,
            // each at a fraction of 1.0.
            ComponentEntry lump = ComponentList.LumpingList.Components[0];
            Assert.True(lump.IsALump);
            Assert.Equal(comps, lump.ChildComponents.ToArray());
            Assert.All(comps, c => Assert.Equal(1.0, c.ComponentFraction));

            // Selecting the children and delumping should remove the lump and put both components
            // back in the list.
            Select(list, comps);
            Call(ctrl, "tsmiListDelump_Click", null, EventArgs.Empty);
            Assert.DoesNotContain(lump, ComponentList.LumpingList.Components);
            Assert.All(comps, c => Assert.Contains(c, ComponentList.LumpingList.Components));
        }

        [Fact]
        public void NonLumpableComponentsCannotBeDroppedOnALump()
        {
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            ctrl.BuildLumpingListView();
            ListView list = Field<ListView>(ctrl, "lvLumping");
            Select(list, Lumpable(2));
            Call(ctrl, "tsmiListLump_Click", null, EventArgs.Empty);
            // The lump's header row is the item whose group Tag is the lump. EnsureVisible makes
            // its Bounds valid on screen.
            ListViewItem target = list.Items.Cast<ListViewItem>().First(i => i.Group != null && i.Group.Tag == ComponentList.LumpingList.Components[0]);
            list.EnsureVisible(target.Index);
            Select(list, ComponentList.LumpingList.Components.First(c => !c.AllowLumping));
            // DragEventArgs carries screen coordinates, so a point 5 pixels in and halfway down
            // the header is converted with PointToScreen.
            Point pt = list.PointToScreen(new Point(target.Bounds.Left + 5, target.Bounds.Top + target.Bounds.Height / 2));
            // No data is attached. The handler is expected to decide from the list's current
            // selection, which here is a component that does not allow lumping.
            DragEventArgs drag = new DragEventArgs(null, 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.None);

            Call(ctrl, "lvLumping_DragOver", list, drag);

            Assert.Equal(DragDropEffects.None, drag.Effect);
        }

        [Fact]
        public void OnlyALumpsHeaderRowCanBeRenamed()
        {
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            ctrl.BuildLumpingListView();
            ListView list = Field<ListView>(ctrl, "lvLumping");
            // Uses an item from the non-lumped group, a plain component rather than a lump header,
            // so the edit must be cancelled.
            LabelEditEventArgs edit = new LabelEditEventArgs(list.Items.Cast<ListViewItem>().First(i => i.Group == Field<ListViewGroup>(ctrl, "_nonlumped")).Index);

            Call(ctrl, "lvLumping_BeforeLabelEdit", list, edit);

            Assert.True(edit.CancelEdit);
        }

        [Fact]
        public void RenamedHeaderRowNamesTheLumpWithAValidName()
        {
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            ctrl.BuildLumpingListView();
            ListView list = Field<ListView>(ctrl, "lvLumping");
            Select(list, Lumpable(2));
            Call(ctrl, "tsmiListLump_Click", null, EventArgs.Empty);
            ComponentEntry lump = ComponentList.LumpingList.Components[0];
            // The header index is looked up again before each edit instead of being cached.
            Func<int> header = () => list.Items.Cast<ListViewItem>().First(i => i.Group != null && i.Group.Tag == lump).Index;

            // A label of the form "name : description" sets the lump's name to LX9. The following
            // label "C2H4" must leave LX9 in place.
            Call(ctrl, "lvLumping_AfterLabelEdit", list, new LabelEditEventArgs(header(), "LX9 : " + lump.Description));
            Assert.Equal("LX9", lump.Component);
            Call(ctrl, "lvLumping_AfterLabelEdit", list, new LabelEditEventArgs(header(), "C2H4"));
            Assert.Equal("LX9", lump.Component);
        }

        [Fact]
        public void LumpEditDialogRenamesTheLumpAndSetsFractions()
        {
            ComponentEntry child = Lumpable(1).Single();
            ComponentEntry lump = new ComponentEntry() { Component = "LX1", Description = "old", IsALump = true };
            // Builds a lump by hand: the child is taken out of the list, marked lumped, added to
            // the lump, and the lump is added to the list.
            ComponentList.LumpingList.RemoveComponent(child);
            child.IsLumped = true;
            lump.AddChild(child);
            ComponentList.LumpingList.AddComponent(lump);
            try
            {
                // Armed before ShowDlg because it is modal. The action finds controls by name,
                // enters "0.25" in column 2 of the first child row, and presses OK.
                WhenModal(f => f.Text == "Edit lump", f =>
                {
                    f.Controls["tbName"].Text = "LX2";
                    f.Controls["tbDescription"].Text = "Light ends";
                    ((DataGridView)f.Controls["dgvChildren"]).Rows[0].Cells[2].Value = "0.25";
                    ((Button)f.Controls["bOK"]).PerformClick();
                });
                LumpEditDlg.ShowDlg(null, lump);

                Assert.Equal("LX2", lump.Component);
                Assert.Equal("Light ends", lump.Description);
                Assert.Equal(0.25, child.ComponentFraction);
            }
            finally
            {
                // Undoes the hand-built lump so the shared list returns to its earlier shape with
                // the child at fraction 0.
                lump.RemoveChild(child);
                ComponentList.LumpingList.RemoveComponent(lump);
                child.IsLumped = false;
                child.ComponentFraction = 0.0;
                ComponentList.LumpingList.AddComponent(child);
            }
        }

        [Fact]
        public void ExportedLumpingImportsBack()
        {
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            ctrl.BuildLumpingListView();
            Select(Field<ListView>(ctrl, "lvLumping"), Lumpable(2));
            Call(ctrl, "tsmiListLump_Click", null, EventArgs.Empty);
            // The name is taken before exporting. After delumping, the lump exists again only if
            // the import rebuilds it from the file.
            string lumpName = ComponentList.LumpingList.Components[0].Component;
            string file = Path.Combine(_dir, "lumping.xml");

            Field<SaveFileDialog>(ctrl, "sfdExportLumping").FileName = file;
            AcceptFileDialog();
            Call(ctrl, "bExportXml_Click", null, EventArgs.Empty);
            ComponentEntry lump = ComponentList.LumpingList.Components[0];
            Select(Field<ListView>(ctrl, "lvLumping"), lump.ChildComponents.ToArray());
            Call(ctrl, "tsmiListDelump_Click", null, EventArgs.Empty);

            Field<OpenFileDialog>(ctrl, "ofdImportLumping").FileName = file;
            AcceptFileDialog();
            Call(ctrl, "bImportXml_Click", null, EventArgs.Empty);

            ComponentEntry back = ComponentList.LumpingList.Components.Single(c => c.Component == lumpName);
            Assert.True(back.IsALump);
            Assert.Equal(2, back.ChildComponents.Count);
        }

        [Fact]
        public void FileWithoutLumpingLeavesTheLumpingAndSaysWhy()
        {
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            ctrl.BuildLumpingListView();
            Select(Field<ListView>(ctrl, "lvLumping"), Lumpable(2));
            Call(ctrl, "tsmiListLump_Click", null, EventArgs.Empty);
            ComponentList lumping = ComponentList.LumpingList;
            string file = Path.Combine(_dir, "feeds.xml");
            // The file has a different root element, so the import handler is expected to throw.
            File.WriteAllText(file, "<FeedstockType name='Naphtha'/>");

            Field<OpenFileDialog>(ctrl, "ofdImportLumping").FileName = file;
            AcceptFileDialog();
            TargetInvocationException error = Assert.Throws<TargetInvocationException>(() => Call(ctrl, "bImportXml_Click", null, EventArgs.Empty));

            Assert.Equal("No ComponentLumping element found.", error.InnerException.Message);
            // The list instance and its existing lump must be unchanged after the failed import.
            Assert.Same(lumping, ComponentList.LumpingList);
            Assert.True(lumping.Components[0].IsALump);
        }

        [Fact]
        public void InvalidComponentsGoIntoTheINVCLump()
        {
            // A component whose name is not a known component, at fraction 0.
            ComponentEntry unknown = new ComponentEntry("NOT-A-COMPONENT", 0.0);
            ComponentList.LumpingList.AddComponent(unknown);
            ComponentLumpingCtrl ctrl = Host(new ComponentLumpingCtrl());
            try
            {
                // Invalid components are expected to be moved as children into a lump named INVC
                // and taken off the top level.
                Call(ctrl, "bLumpInvalid_Click", null, EventArgs.Empty);

                ComponentEntry invc = ComponentList.LumpingList.Components.Single(c => c.Component == "INVC");
                Assert.Contains(unknown, invc.ChildComponents);
                Assert.DoesNotContain(unknown, ComponentList.LumpingList.Components);
            }
            finally
            {
                // Cleanup removes INVC and puts every child except the test's own unknown entry
                // back as an unlumped component.
                ComponentEntry invc = ComponentList.LumpingList.Components.FirstOrDefault(c => c.Component == "INVC");
                if (invc != null)
                {
                    ComponentList.LumpingList.RemoveComponent(invc);
                    foreach (ComponentEntry child in invc.ChildComponents.Where(c => c != unknown).ToList())
                    {
                        child.IsLumped = false;
                        ComponentList.LumpingList.AddComponent(child);
                    }
                }
            }
        }
        #endregion
    }
}
