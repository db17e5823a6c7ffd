/*
 * Shows the component lumping list, lets the user regroup components into lumps, and writes each
 * change straight back to ComponentList.LumpingList. Every edit (lump/delump from buttons or menu,
 * drag and drop, label rename, lump dialog, invalid-component lumping, XML import) changes the
 * model first and then calls BuildLumpingListView. That method discards all groups and items and
 * rebuilds them from the model, keeping the selection across the rebuild by component name. The
 * delump ratio column is edited in place through a separate text box laid over the cell. The
 * lumping can also be exported to an XML file or uploaded to the database as a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Config.Properties;

using ListViewItem = System.Windows.Forms.ListViewItem;
using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Control for lumping components
    /// </summary>
    public partial class ComponentLumpingCtrl : BaseConfigCtrl
    {
        #region Members
        /// <summary>
        /// Fixed group for components with AllowLumping false; like _nonlumped, its Tag stays null,
        /// and the drag and edit handlers use that to tell both fixed groups apart from lump
        /// groups, which carry their lump ComponentEntry.
        /// </summary>
        private ListViewGroup _unlumpables = null;
        /// <summary>
        /// Fixed group for lumpable components that are not in a lump; both fixed groups are
        /// recreated on every rebuild, so they are compared by reference only to the current
        /// instances.
        /// </summary>
        private ListViewGroup _nonlumped = null;
        /// <summary>
        /// Component names of the rows selected before a rebuild, used to reselect the same rows
        /// afterwards; entries can stay null when selected rows had no sub-items.
        /// </summary>
        private String[] _selComps = null;
        #endregion

        #region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        public ComponentLumpingCtrl()
        {
            // All event handlers are wired up here, so nothing reacts to the list until this has
            // run.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the lumping tree.
        /// </summary>
        public void BuildLumpingListView()
        {
            // The component list is not read in the designer, so the view stays empty there.
            if (DesignMode)
            {
                return;
            }

            #region Build trees
            // The selection has to be captured before the items are cleared, because it is read
            // from the current rows.
            StoreSelComps();

            lvLumping.Groups.Clear();
            lvLumping.Items.Clear();
            #endregion

            #region Build list view
            // The groups were just cleared, so this branch always runs and the whole view is
            // rebuilt from the model.
            if (lvLumping.Groups.Count == 0)
            {
                _unlumpables = new ListViewGroup("Non-lumpable components");
                _nonlumped = new ListViewGroup("Unlumped components");

                lvLumping.Groups.Add(_unlumpables);
                lvLumping.Groups.Add(_nonlumped);

                foreach (ComponentEntry comp in ComponentList.LumpingList.Components)
                {
                    // The three cases are checked in order: a non-lumpable component goes to the
                    // fixed group even if it is flagged as a lump, and only lumpable non-lumps go
                    // to the unlumped group.
                    if (!comp.AllowLumping)
                    {
                        AddComponentToGroup(comp, _unlumpables);
                    }
                    else if (!comp.IsALump)
                    {
                        AddComponentToGroup(comp, _nonlumped);
                    }
                    else    // ie. a lump
                    {
                        // Each lump gets its own group, headed "Component : Description" (for
                        // example "LU01 : Lumped C2H4"). AfterLabelEdit splits on the same " : "
                        // separator to recover the name.
                        ListViewGroup lumpGroup = new ListViewGroup(comp.Component + 
                                                   " : " + comp.Description);
                        // The Tag links the group back to its lump; the delump, drag, edit and
                        // label handlers all read the lump from here.
                        lumpGroup.Tag = comp;
                        lvLumping.Groups.Add(lumpGroup);

                        foreach (ComponentEntry child in comp.ChildComponents)
                        {
                            AddComponentToGroup(child, lumpGroup);
                        }
                    }
                }
            }

            // Items so far belong only to groups; this step sets their label text and then adds
            // them to the list view in display order.
            SetLumpItemText();

            // Reselects the rows whose component column matches a name stored by StoreSelComps,
            // then scrolls so the first selected row is shown.
            RestoreSelComps();
            if (lvLumping.SelectedItems.Count > 0)
            {
                lvLumping.EnsureVisible(lvLumping.SelectedItems[0].Index);
            }
            #endregion

            // Runs last so the button states reflect the restored selection.
            UpdateButtons();
        }

        /// <summary>
        /// Sets the text of list view header item to group (lump) name.
        /// </summary>
        private void SetLumpItemText()
        {
            // Only the first row of each group shows the group header in the first column; the
            // rest are blanked, so the header appears once per block and only that row can be
            // renamed.
            foreach (ListViewGroup group in lvLumping.Groups)
            {
                foreach (ListViewItem item in group.Items)
                {
                    if (group.Items.IndexOf(item) == 0)
                    {
                        item.Text = group.Header;
                    }
                    else
                    {
                        item.Text = string.Empty;
                    }
                }
            }

            SortLumpList();
        }

        /// <summary>
        /// Sorts out the list of lumping components, ie. unlumpable; unlumped;
        /// lump 1 ... lump x.
        /// </summary>
        private void SortLumpList()
        {
            // The two fixed groups are always listed first, followed by the lump groups in the
            // order the groups were added.
            AddGroupItemsToList(_unlumpables);
            AddGroupItemsToList(_nonlumped);

            foreach (ListViewGroup group in lvLumping.Groups)
            {
                if (group != _unlumpables && group != _nonlumped)
                {
                    AddGroupItemsToList(group);
                }
            }
        }

        /// <summary>
        /// Adds the items of a group to the list.
        /// </summary>
        /// <param name="aGroup">The group.</param>
        private void AddGroupItemsToList(ListViewGroup aGroup)
        {
            // An item can belong to only one ListView, so rows already added to the list are
            // skipped.
            foreach (ListViewItem item in aGroup.Items)
            {
                if (item.ListView == null)
                {
                    lvLumping.Items.Add(item);
                }
            }
            // Add empty line
            lvLumping.Items.Add(string.Empty);
        }

        /// <summary>
        /// Adds a component (lump) to a group.
        /// </summary>
        /// <param name="aComp">A component (lump)</param>
        /// <param name="aGroup">The group to add the component (lump) to</param>
        private static void AddComponentToGroup(ComponentEntry aComp, ListViewGroup aGroup)
        {
            // Builds one row with five columns: the first is left empty here and later set by
            // SetLumpItemText, followed by component, description, formula and delump ratio.
            ListViewItem item = new ListViewItem();

            item.Name = "lvi" + aComp.Component;
            item.Font = new Font(item.Font, item.Font.Style | FontStyle.Bold);
            // Lets each sub-item keep its own colours, which the greyed text and the white ratio
            // cell depend on.
            item.UseItemStyleForSubItems = false;
            item.Tag = aComp;

            ListViewItem.ListViewSubItem subItem;
            // Components that fail IsValid for the current ECSupport.SpyroVersion are shown in
            // grey text, but they stay in the list.
            bool isValid = aComp.IsValid(ECSupport.SpyroVersion);
            Color color = item.ForeColor;
            if (!isValid)
            {
                color = SystemColors.GrayText;
            }

            subItem = new ListViewItem.ListViewSubItem(item, aComp.Component);
            subItem.ForeColor = color;
            item.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem(item, aComp.Description);
            subItem.ForeColor = color;
            item.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem(item, aComp.Formula);
            subItem.ForeColor = color;
            item.SubItems.Add(subItem);

            // The ratio is shown only for lumped, valid components; a non-empty ratio cell gets a
            // white background and a component Tag, and GetSubItemAtMouse treats that Tag as the
            // mark of an editable cell.
            string tag = "";
            if (aComp.IsLumped & isValid)
            {
                tag = aComp.ComponentFraction.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }

            subItem = new ListViewItem.ListViewSubItem(item, tag);
            if (string.IsNullOrEmpty(tag) == false)
            {
                // Add selection color
                subItem.BackColor = SystemColors.Window;
                // Add edit Tag
                subItem.Tag = aComp;
            }

            item.SubItems.Add(subItem);

            AddItemToGroup(item, aGroup);
        }

        /// <summary>
        /// Adds a item to a group.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="group">The group to add the item to</param>
        private static void AddItemToGroup(ListViewItem item, ListViewGroup group)
        {
            // Removing from old group (if differs)
            if (item.Group != null)
            {
                // Detaches the item from its previous group before it is given the new one.
                item.Group.Items.Remove(item);
            }

            // Adding item
            item.Group = group;
        }
 
        /// <summary>
        /// Gets the item group.
        /// </summary>
        /// <param name="aItem">The item.</param>
        /// <returns></returns>
        private ListViewGroup GetGroupByItem(ListViewItem aItem)
        {
            // Linear search over all groups; returns null for spacer rows, which belong to no
            // group.
            foreach (ListViewGroup group in lvLumping.Groups)
            {
                if (group.Items.IndexOf(aItem) >= 0)
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Enables menu entries from the first selected row: lumped rows and lump rows can be
        /// delumped; lumpable loose components can be lumped; other rows and spacers leave all
        /// entries disabled.
        /// </summary>
        private void cmsLumpingList_Opening(object sender, CancelEventArgs e)
        {
            tsmiEditGroup.Enabled = false;
            tsmiListLump.Enabled = false;
            tsmiListDelump.Enabled = false;

            if (lvLumping.SelectedItems.Count>0)
            {
                ListViewItem item = lvLumping.SelectedItems[0];
                ComponentEntry comp = (ComponentEntry)item.Tag;
                if (comp!=null)
                {
                    if (comp.IsLumped || comp.IsALump)
                    {
                        tsmiListLump.Enabled = false;
                        tsmiListDelump.Enabled = true;
                        ListViewGroup group = GetGroupByItem(item);
                        // Editing is offered only for a row inside a lump group, and never for the
                        // group of invalid components named "INVC".
                        tsmiEditGroup.Enabled = (group!=null && string.Compare(((ComponentEntry)group.Tag).Component, "INVC") != 0); 
                    }
                    else if (comp.AllowLumping)
                    {
                        tsmiListLump.Enabled = true;
                        tsmiListDelump.Enabled = false;
                    }
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Stores the selected elements.
        /// </summary>
        private void StoreSelComps()
        {
            // The array is sized to the whole selection, but only rows with sub-items are stored,
            // so trailing slots can stay null.
            _selComps = new string[lvLumping.SelectedItems.Count];

            int count = 0;
            foreach (ListViewItem item in lvLumping.SelectedItems)
            {
                if (item.SubItems.Count > 1)
                {
                    // Sub-item 1 holds the component name, which is stable across rebuilds, unlike
                    // the row objects themselves.
                    _selComps[count] = item.SubItems[1].Text;
                    count++;
                }
            }
        }

        /// <summary>
        /// Restores the selection.
        /// </summary>
        private void RestoreSelComps()
        {
            foreach (String comp in _selComps)
            {
                if (!String.IsNullOrEmpty(comp))
                {
                    // Exact-match search from the first row, including sub-items, so a name is
                    // matched in its component column; only the first matching row is reselected.
                    ListViewItem item = lvLumping.FindItemWithText(comp, true, 0, false);
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the buttons and menu items to reflect the status of the current component.
        /// </summary>
        private void UpdateButtons()
        {
            // Upload to the database is possible only while a database connection is open,
            // whatever is selected.
            bUpdateDB.Enabled = DBSupport.DBIsConnected;
            bLump.Enabled = false;
            bDelump.Enabled = false;

            if (lvLumping.SelectedItems.Count>0)
            {
                ComponentEntry comp = (ComponentEntry)lvLumping.SelectedItems[0].Tag;

                if (comp != null)
                {
                    if (comp.IsLumped || comp.IsALump)
                    {
                        bLump.Enabled = false;
                        bDelump.Enabled = true;
                    }
                    else if (comp.AllowLumping)
                    {
                        bLump.Enabled = true;
                        bDelump.Enabled = false;
                    }
                }
            }
        }
        #endregion

        #region Lump menu handling
        /// <summary>
        /// Shared by the Lump button and the Lump menu entry. Every selected component is taken off
        /// the top level of the list and becomes a child of one new lump with fraction 1.0.
        /// </summary>
        private void tsmiListLump_Click(object sender, EventArgs e)
        {
            if (lvLumping.SelectedItems.Count>0)
            {
                ComponentEntry lump = new ComponentEntry();
                lump.IsALump = true;

                foreach (Object item in lvLumping.SelectedItems)
                {
                    ComponentEntry comp = (ComponentEntry)((ListViewItem)item).Tag;

                    // Remove from lumping list
                    ComponentList.LumpingList.RemoveComponent(comp);

                    //Mark as lumped (since this is only intended for lumpable components)
                    comp.IsLumped = true;
                    comp.ComponentFraction = 1.0;

                    lump.AddChild(comp);
                }
                // Tries names numbered from NumberOfLumps + 1 upward until IsValidLumpName accepts
                // one. With 2 lumps the first candidate is LU03, then LU04, and so on. From the
                // 100th attempt on, the format switches to L{0:D3}.
                int count = 1;
                string format = "LU{0:D2}"; 
                string name;
                do {
                    name = string.Format(System.Globalization.CultureInfo.InvariantCulture, format, ComponentList.LumpingList.NumberOfLumps + count);
                    count++;
                    if (count>99) {
                        format = "L{0:D3}";
                    }
                } while (!ComponentList.IsValidLumpName(name, null));

                lump.Component = name;
                // Selection is limited to one group, so this names the lump after the first
                // component moved into it.
                lump.Description = "Lumped " + lump.ChildComponents[0].Component;

                // The new lump is inserted at index 0 of the component list; the view is then
                // rebuilt from the model.
                ComponentList.LumpingList.Components.Insert(0, lump);

                BuildLumpingListView();
            }
        }

        /// <summary>
        /// Shared by the Delump button and menu entry. The source lump is read from the first
        /// selected row's group, which relies on ItemSelectionChanged keeping all selected rows in
        /// one group.
        /// </summary>
        private void tsmiListDelump_Click(object sender, EventArgs e)
        {
            if (lvLumping.SelectedItems.Count>0)
            {
                ComponentEntry lump = (ComponentEntry)GetGroupByItem(lvLumping.SelectedItems[0]).Tag;

                foreach (Object item in lvLumping.SelectedItems)
                {
                    ComponentEntry comp = (ComponentEntry)((ListViewItem)item).Tag;

                    // Move to root
                    lump.RemoveChild(comp);

                    // A component moved back to the top level is marked unlumped and its fraction
                    // is reset to 0.0, matching what DragDrop does when components are dropped on
                    // the unlumped group.
                    comp.IsLumped = false;
                    comp.ComponentFraction = 0.0;
                    ComponentList.LumpingList.AddComponent(comp);
                }

                // Remove if empty
                if (lump.ChildComponents.Count==0)
                {
                    ComponentList.LumpingList.Components.Remove(lump);
                }

                BuildLumpingListView();
            }
        }
        #endregion

        #region Component dragging code
        /// <summary>
        /// When an item is added to a multiple selection, rows from other groups are deselected.
        /// Lump, delump and drop all rely on this to treat the selection as coming from one source
        /// group.
        /// </summary>
        private void lvLumping_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected==true && lvLumping.SelectedItems.Count>1)
            {
                // Iterates backwards because clearing Selected removes the entry from
                // SelectedItems while the loop runs.
                for (int i=lvLumping.SelectedItems.Count-1; i>=0; i--)
                {
                    ListViewItem item = lvLumping.SelectedItems[i];
                    if (item!=e.Item && GetGroupByItem(item)!=GetGroupByItem(e.Item))
                    {
                        item.Selected = false;
                    }
                }
            }
        }

        private void lvLumping_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Spacer rows have no group, so a drag starting from one is ignored; otherwise the
            // selected rows collection is the drag data.
            if (lvLumping.SelectedItems[0].Group!=null)
            {
                lvLumping.DoDragDrop(lvLumping.SelectedItems, DragDropEffects.Move);
            }
        }

        private void lvLumping_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        private void lvLumping_DragDrop(object sender, DragEventArgs e)
        {
            // Drag coordinates come in screen pixels and are converted to list view client
            // coordinates before hit testing.
            Point pt = lvLumping.PointToClient(new Point(e.X, e.Y));
            ListViewHitTestInfo hitInfo = lvLumping.HitTest(pt);

            if (hitInfo!=null)
            {
                ListViewGroup group = hitInfo.Item.Group;
                ComponentEntry targetLump = null;
                // The source lump is null when the selection comes from a fixed group, because
                // those groups have a null Tag.
                ComponentEntry lump = (ComponentEntry)GetGroupByItem(lvLumping.SelectedItems[0]).Tag;

                if (group!=_nonlumped)
                {
                    
                    // Any target other than the unlumped group is treated as a lump group;
                    // DragOver already refuses drops on the non-lumpable group, on spacer rows and
                    // on the source group.
                    targetLump = (ComponentEntry)group.Tag;
                }
                
                foreach (Object selItem in lvLumping.SelectedItems)
                {
                    ComponentEntry comp = (ComponentEntry)((ListViewItem)selItem).Tag;
                    // For each row, the component is taken from its source and added to its
                    // target. Unlumped to LU01: removed from the top level, fraction 1.0, added as
                    // a child. LU01 to LU02: child moved, fraction kept. Lump to unlumped: added
                    // to the top level with fraction 0.0.
                    comp.IsLumped = (targetLump!=null);
                    if (lump!=null)
                    {
                        lump.RemoveChild(comp);
                    }
                    else
                    {
                        ComponentList.LumpingList.RemoveComponent(comp);
                        comp.ComponentFraction = 1.0;
                    }

                    if (targetLump!=null)
                    {
                        targetLump.AddChild(comp);
                    }
                    else
                    {
                        ComponentList.LumpingList.AddComponent(comp);
                        comp.ComponentFraction = 0.0;
                    }
                }

                // Remove if empty
                if (lump!=null && lump.ChildComponents.Count==0)
                {
                    // A lump left with no children is taken out of the component list before the
                    // rebuild.
                    ComponentList.LumpingList.RemoveComponent(lump);
                }

                BuildLumpingListView();
            }
        }

        private void lvLumping_DragOver(object sender, DragEventArgs e)
        {
            // Hovering within 25 pixels of the top, or 10 pixels of the bottom, sends a one-line
            // WM_VSCROLL so the user can reach rows that are off screen; no drop is allowed while
            // scrolling.
            Point pt = lvLumping.PointToClient(new Point(e.X, e.Y));

            // Check for edge scroll regions
            if (pt.Y < 25)
            {
                WindowsUtilities.WindowsApi.SendMessage(lvLumping.Handle, WindowsUtilities.WindowsApi.WM_VSCROLL, (IntPtr)WindowsUtilities.WindowsApi.SB_LINEUP, IntPtr.Zero);
                e.Effect = DragDropEffects.None;
                return;
            }
            else if (pt.Y > lvLumping.Bounds.Height - 10)
            {
                WindowsUtilities.WindowsApi.SendMessage(lvLumping.Handle, WindowsUtilities.WindowsApi.WM_VSCROLL, (IntPtr)WindowsUtilities.WindowsApi.SB_LINEDOWN, IntPtr.Zero);
                e.Effect = DragDropEffects.None;
                return;
            }

            ListViewHitTestInfo hitInfo = lvLumping.HitTest(pt);

            // A valid target is a real row in a group other than the source group and other than
            // the non-lumpable group; non-lumpable components have no valid target.
            if (hitInfo.Item != null && 
                hitInfo.Item.Group != null &&
                lvLumping.SelectedItems[0].Group != _unlumpables &&
                hitInfo.Item.Group != lvLumping.SelectedItems[0].Group && 
                hitInfo.Item.Group != _unlumpables)
            {
                e.Effect = e.AllowedEffect;

                ComponentEntry targetLump = hitInfo.Item.Group.Tag as ComponentEntry;
                // The "INVC" lump accepts a drop only when every dragged component fails the
                // parameterless IsValid check; one valid component refuses the whole drop.
                if (targetLump != null && string.Compare(targetLump.Component, "INVC") == 0)
                {
                    // Selecting the INVC group, permit only if invalid components are selected
                    foreach (Object selItem in lvLumping.SelectedItems)
                    {
                        ComponentEntry comp = (ComponentEntry)((ListViewItem)selItem).Tag;
                        if (comp.IsValid())
                        {
                            // Valid component selected, deny drag over
                            e.Effect = DragDropEffects.None;
                            break;
                        }
                    }
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

        #region Context menu and edit lump
        private void tsmiEditGroup_Click(object sender, EventArgs e)
        {
            // Opens the lump dialog for the lump that owns the selected row, then rebuilds so the
            // name and description changes appear in the list.
            ListViewItem item = lvLumping.SelectedItems[0];
            ListViewGroup group = GetGroupByItem(item);
            if (group!=null)
            {
                ComponentEntry comp = (ComponentEntry)group.Tag;
                if (comp != null)
                {
                    LumpEditDlg.ShowDlg(ParentForm, comp);
                    group.Header = comp.Component + " : " + comp.Description;
                }

                BuildLumpingListView();
            }
        }
        #endregion

        #region Lumping text editing
        /// <summary>
        /// Lumping item edited by user, propagate change to the models list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvLumping_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // e.Label is null when the edit was cancelled, and then only the rebuild runs.
            ListViewItem nodeLump = lvLumping.Items[e.Item];
            ListViewGroup group = GetGroupByItem(nodeLump);
            // Only the header row of a group can be renamed. The row shows "Component : Description",
            // so the label's text before " : " becomes the lump's Component name, if it is a valid
            // and unused lump name.
            if (group!=null && 
                group.Items.IndexOf(nodeLump)==0 && 
                (!string.IsNullOrEmpty(e.Label)))
            {
                group.Header = e.Label;
                // Example: the label "LU07 : Lumped C3" gives the name "LU07". If IsValidLumpName
                // rejects it, the model is unchanged and the rebuild brings the old header back;
                // the text after " : " is never stored.
                string name = e.Label.Split(new string[] { " : " }, StringSplitOptions.None)[0].Trim();
                if (ComponentList.IsValidLumpName(name, (ComponentEntry)group.Tag))
                {
                    ((ComponentEntry)group.Tag).Component = name;
                }
            }

            // The rebuild regenerates every header from the model, so the header set a few lines
            // above lasts only until then.
            BuildLumpingListView();
        }

        private void lvLumping_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListViewItem nodeLump = lvLumping.Items[e.Item];
            ListViewGroup group = GetGroupByItem(nodeLump);
            // Cancels editing on spacer rows, on the two fixed groups (null Tag) and on every row
            // except the first of a lump.
            if (group==null || group.Tag==null ||
                group.Items.IndexOf(nodeLump)>0)
            {
                e.CancelEdit = true;
            }
        }
        #endregion

        #region Drag/select 
        private void lvLumping_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the Lump, Delump and upload buttons in line with the first selected row.
            UpdateButtons();
        }
        #endregion

        #region Import/export
        private void bImportXml_Click(object sender, EventArgs e)
        {
            // The file's lumping is read into ComponentList inside the using block, and the view
            // is rebuilt from the model.
            if (ofdImportLumping.ShowDialog(ParentForm) == DialogResult.OK)
            {
                using (System.Xml.XmlReader xmlRdr = System.Xml.XmlReader.Create(ofdImportLumping.FileName))
                {
                    ComponentList.ReadLumpingFromXml(xmlRdr);
                    BuildLumpingListView();
                }
            }
        }

        private void bExportXml_Click(object sender, EventArgs e)
        {
            if (sfdExportLumping.ShowDialog(ParentForm) == DialogResult.OK)
            {
                // Writes the current lumping to the chosen file as indented XML, in the same
                // format the import reads.
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Indent = true;
                using (System.Xml.XmlWriter xmlWrt = System.Xml.XmlWriter.Create(sfdExportLumping.FileName, settings))
                {
                    ComponentList.WriteLumpingToXml(xmlWrt);
                }
            }
        }

        private void bUpdateDB_Click(object sender, EventArgs e)
        {
            // Asks for Yes/No confirmation before the current lumping overwrites the database
            // copy.
            if (Support.MessageBoxShow(ParentForm, Resources.UploadLumpingInfo, Resources.ConfirmDatabaseUpload,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                StringBuilder sb = new StringBuilder();
                // The writer must be disposed before sb.ToString, because an XmlWriter buffers
                // output until it is flushed or closed.
                using (System.Xml.XmlWriter xmlWrt = System.Xml.XmlWriter.Create(sb))
                {
                    ComponentList.WriteLumpingToXml(xmlWrt);
                }
                // The XML string is stored in the database under the key "Component lumping".
                DBSupport.OrionDB.SetGlobalInfo("Component lumping", sb.ToString());
            }
        }
        #endregion

        #region Delump ratio edit
        /// <summary>
        /// Takes list view client coordinates and returns a cell only when its Tag is set, which
        /// AddComponentToGroup does only for shown ratio cells of valid lumped components.
        /// </summary>
        private ListViewItem.ListViewSubItem GetSubItemAtMouse(int X, int Y)
        {
            ListViewHitTestInfo info = lvLumping.HitTest(X, Y);
            if (info==null)
            {
                return null;
            }

            ListViewItem.ListViewSubItem subItem = info.SubItem;
            if (subItem==null)
            {
                return null;
            }

            if (subItem.Tag==null)
            {
                // Not editable
                return null;
            }

            return subItem;
        }

        /// <summary>
        /// Both a single and a double click on an editable ratio cell open the inline editor.
        /// </summary>
        private void lvLumping_MouseClick(object sender, MouseEventArgs e)
        {
            EditSubItem(GetSubItemAtMouse(e.X, e.Y));
        }

        private void lvLumping_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditSubItem(GetSubItemAtMouse(e.X, e.Y));
        }

        /// <summary>
        /// Places the text box over the cell (one pixel up and right, two pixels wider) and stores
        /// the cell in its Tag for tbDelumpRatioEdit_Validated. The list view is disabled so no
        /// other row can be used while the editor is open.
        /// </summary>
        private void EditSubItem(ListViewItem.ListViewSubItem aSubItem)
        {
            if (aSubItem!=null)
            {
                tbDelumpRatioEdit.Top = aSubItem.Bounds.Top - 1;
                tbDelumpRatioEdit.Left = aSubItem.Bounds.Left + 1;
                tbDelumpRatioEdit.Width = aSubItem.Bounds.Width + 2;
                tbDelumpRatioEdit.Tag = aSubItem;
                tbDelumpRatioEdit.Text = aSubItem.Text;

                lvLumping.Enabled = false;
                tbDelumpRatioEdit.Visible = true;

                tbDelumpRatioEdit.Focus();
            }
        }

        /// <summary>
        /// Runs only after Validating has accepted the text, so the parse is expected to succeed.
        /// The value is written to the component's ComponentFraction and shown again in
        /// current-culture format; for example, "1.50" in an en-US culture is shown as "1.5".
        /// </summary>
        private void tbDelumpRatioEdit_Validated(object sender, EventArgs e)
        {
            try 
            {
                System.Windows.Forms.ListViewItem.ListViewSubItem subItem = (System.Windows.Forms.ListViewItem.ListViewSubItem)tbDelumpRatioEdit.Tag;

                double newVal = double.Parse(tbDelumpRatioEdit.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture);
                ((ComponentEntry)subItem.Tag).ComponentFraction = newVal;
                subItem.Text = newVal.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            finally
            {
                // Runs whether or not the parse succeeded, so the list is never left disabled with
                // the editor visible.
                lvLumping.Enabled = true;
                tbDelumpRatioEdit.Visible = false;
                lvLumping.Refresh();
            }
        }

        private void tbDelumpRatioEdit_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps focus in the text box, so the editor stays open until the value is
            // accepted.
            e.Cancel = !EditDelumpRatioIsValid;
        }

        /// <summary>
        /// Returns true if value in the delump edit is valid.
        /// </summary>
        private bool EditDelumpRatioIsValid
        {
            get
            {
                // Parsed with the current culture and any number style; non-numbers and negatives
                // are rejected, while 0 is accepted.
                double val;
                if (!double.TryParse(tbDelumpRatioEdit.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out val))
                {
                    return false;
                }

                return (val >= 0.0);
            }
        }

        private void tbDelumpRatioEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // On Enter with a valid value, focus moves to the list view, which must be enabled
            // first to take it. Leaving the text box triggers Validating and Validated, which
            // store the value and close the editor.
            if (e.KeyChar == '\r' && EditDelumpRatioIsValid)
            {
                lvLumping.Enabled = true;
                lvLumping.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Gathers every invalid component into one new lump named "INVC": invalid lumpable loose
        /// components, plus invalid children taken out of existing lumps, including an older "INVC"
        /// lump.
        /// </summary>
        private void bLumpInvalid_Click(object sender, EventArgs e)
        {
            List<ComponentEntry> invalidComps = new List<ComponentEntry>();
            ComponentEntry lump = null;
            ComponentList compList = ComponentList.LumpingList; 
            // Walks the top-level list backwards so that removing an emptied lump does not shift
            // the entries still to be visited.
            for (int i=compList.Components.Count-1; i>=0; i--)
            {
                ComponentEntry comp = compList.Components[i];
                if (comp.IsALump)
                {
                    for (int j=comp.ChildComponents.Count-1; j>=0; j--)
                    {
                        ComponentEntry child = comp.ChildComponents[j];
                        // An invalid child is first unlumped with fraction 0.0 and then lumped
                        // again below with fraction 1.0; a lump left empty is removed from the
                        // list.
                        if (!child.IsValid())
                        {
                            comp.RemoveChild(child);
                            invalidComps.Add(child);
                            child.IsLumped = false;
                            child.ComponentFraction = 0.0;
                        }
                    }
                    if (comp.ChildComponents.Count==0)
                    {
                        ComponentList.LumpingList.RemoveComponent(comp);
                    }
                }
                else if (!comp.IsValid() && comp.AllowLumping && (!invalidComps.Contains(comp)))
                {
                    invalidComps.Add(comp);
                }
            }

            // The new lump is created only when at least one invalid component was found;
            // otherwise the list only loses any lumps emptied above.
            if (lump==null && invalidComps.Count>0)
            {
                lump = new ComponentEntry();
                lump.IsALump = true;
            }

            if (invalidComps.Count > 0)
            {
                foreach (ComponentEntry comp in invalidComps)
                {
                    // Each collected component is taken off the top level (children were already
                    // detached from their lumps above), marked lumped with fraction 1.0 and added
                    // to the new lump.
                    ComponentList.LumpingList.RemoveComponent(comp);

                    //Mark as lumped (since this is only intended for lumpable components)
                    comp.IsLumped = true;
                    comp.ComponentFraction = 1.0;

                    lump.AddChild(comp);
                }
                lump.Component = "INVC";
                lump.Description = "Lumped invalid components";

                // Unlike tsmiListLump_Click, which inserts at index 0, this lump is added with
                // AddComponent, and the rebuild shows it in list order.
                compList.AddComponent(lump);
            }

            BuildLumpingListView();
        }
    }
}
