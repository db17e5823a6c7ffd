/*
 * A user control for editing furnace banks. A read-only bank grid picks the bank, and tab pages
 * show that bank's furnaces, feed streams, feed headers, lineups and furnace-to-header connection
 * table. UpdateFurnaceBankDetails points four binding sources at the current bank's collections,
 * and CurrentFurnaceBank is either a bank pinned by the host or the bank list's current item.
 * Adding or deleting streams and headers is copied into the bank's lineups, default headers and
 * connections, and handlers that change structure set a flag read through SignificantChange. The
 * connections grid is not bound: it is rebuilt from the model each time its tab is entered, gets a
 * totals row, and validated cell edits are written straight back to the model.
 */
namespace BelneLia.Ethylene.Config
{
    using BelneLia.Ethylene.Common;
    using BelneLia.Ethylene.Config.Properties;
    using BelneLia.Ethylene.Furnace;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public partial class FurnaceBanksCtrl : BaseConfigCtrl
    {
        /// <summary>
        /// Chosen layout; only the CurrentDisplayMode setter changes it, and that setter also
        /// shows, hides and locks the affected controls.
        /// </summary>
        private DisplayMode _displayMode;
        /// <summary>
        /// Bank pinned by the host; while it is null, CurrentFurnaceBank falls back to the bank
        /// list's selection.
        /// </summary>
        private FurnaceBank _furnaceBank;
        /// <summary>
        /// Set when the user starts a new stream row and cleared by the next CellEndEdit, so only
        /// the first commit of a new row gets a default header and is added to the lineups.
        /// </summary>
        private bool _userAddedFeedStreamRow = false;
        /// <summary>
        /// Same role for the header grid, but it is cleared only when an edit of the name column
        /// (column 0) ends.
        /// </summary>
        private bool _userAddedFeedHeaderRow = false;
        /// <summary>
        /// Re-entry guard shared by both CellValidated handlers; a nested call made while one of
        /// them runs returns at once.
        /// </summary>
        private bool _inValidated;
        /// <summary>
        /// Set by every handler that changes bank structure, and no code here sets it back to
        /// false.
        /// </summary>
        private bool _significantChange;

        /// <summary>
        /// Full shows everything. FurnaceBankOnly hides the bank list and locks the name box.
        /// LineupsOnly does the same and also removes the Furnaces and Streams tab.
        /// </summary>
        public enum DisplayMode
        { Full, FurnaceBankOnly, LineupsOnly }

        /// <summary>
        /// Controls must exist before data sources are bound; _furnaceBank is still null here, so
        /// details come from the bank list's current item.
        /// </summary>
        public FurnaceBanksCtrl()
        {
            this.InitializeComponent();
            this.InitialiseDataSources();
            this.UpdateFurnaceBankDetails();
        }

        public DisplayMode CurrentDisplayMode
        {
            get { return this._displayMode; }
            set
            {
                this._displayMode = value;
                // The last-constraints button is visible only in Full mode.
                this.bShowLastConstraints.Visible = this._displayMode == DisplayMode.Full;
                // The chained assignment sets the name box's ReadOnly and the local flag to one
                // value and TabStop to the opposite, so the name is editable and tabbable only in
                // Full mode, and the bank list panel collapses in the other two modes.
                bool noBasicDetails = this.tbFurnaceBlockName.ReadOnly = (this._displayMode == DisplayMode.FurnaceBankOnly) || (this._displayMode == DisplayMode.LineupsOnly);
                this.tbFurnaceBlockName.TabStop = !noBasicDetails;
                this.scFurnaceBanks.Panel1Collapsed = noBasicDetails;
                // Removing the tab is one-way; setting another mode later does not put the tab
                // back.
                if (this._displayMode == DisplayMode.LineupsOnly)
                {
                    this.tcFurnaceBankDetails.TabPages.Remove(this.tpFurnacesStreams);
                }
            }
        }

        public FurnaceBank CurrentFurnaceBank
        {
            // Null when no bank is pinned and the bank list is empty or has no current item.
            get { return this._furnaceBank ?? (FurnaceBank)this.bsFurnaceBanks.Current; }
            set
            {
                this._furnaceBank = value;
                if (this._furnaceBank != null)
                {
                    // Moves the list selection to the pinned bank and disables the list, so the
                    // user cannot select a different bank.
                    this.bsFurnaceBanks.Position = ECSupport.FurnaceBankList.IndexOf(this._furnaceBank);
                    this.dgvFurnaceBanks.Enabled = false;
                }
                else
                {
                    this.dgvFurnaceBanks.Enabled = true;
                }
                // The default-header choices are rebuilt for the new bank before the grids rebind,
                // so stream rows can show that bank's header names.
                this.InitializeFurnaceBankDataSources();
                this.UpdateFurnaceBankDetails();
            }
        }

        /// <summary>
        /// Locks and greys every column after the name in the grid's last row (the placeholder row
        /// while adding is allowed), so only a name can be typed there. For example, with 3 streams
        /// and adding allowed, RowCount is 4 and columns 1 and up of row 3 are locked.
        /// </summary>
        private void DisableLastRowFeedStreamColumns()
        {
            // Last row has one combo fully operational and so causes the width to be
            // unconstrained when the user drops the list... oh dear.
            // Mono completes the binding before it adds the new row, so there may be no row yet.
            if (this.dgvFeedstreams.RowCount == 0) return;
            // Column 0 is skipped so a name can still be entered in the new row.
            for (int i = 1; i < this.dgvFeedstreams.ColumnCount; i++)
            {
                this.dgvFeedstreams[i, this.dgvFeedstreams.RowCount - 1].ReadOnly = true;
                this.dgvFeedstreams[i, this.dgvFeedstreams.RowCount - 1].Style.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// Unlocks the non-name cells of every row except the last one.
        /// </summary>
        private void EnableFeedStreamColumns()
        {
            for (int i = 0; i < this.dgvFeedstreams.RowCount - 1; i++)
            {
                this.EnableFeedStreamColumns(i);
            }
        }

        /// <summary>
        /// Called from CellBeginEdit with the edited row, which can be the placeholder;
        /// DisableLastRowFeedStreamColumns runs right after it and locks that row again.
        /// </summary>
        private void EnableFeedStreamColumns(int i)
        {
            for (int j = 1; j < this.dgvFeedstreams.ColumnCount; j++)
            {
                this.dgvFeedstreams[j, i].ReadOnly = false;
                this.dgvFeedstreams[j, i].Style.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Stream names are fixed once bound; the last row is skipped so a new name can still be
        /// typed.
        /// </summary>
        private void DisableFeedstreamNames()
        {
            for (int i = 0; i < this.dgvFeedstreams.RowCount - 1; i++)
            {
                this.dgvFeedstreams[0, i].ReadOnly = true;
            }
        }

        /// <summary>
        /// Header version of the stream method; a header row has only one non-name column, the
        /// description.
        /// </summary>
        private void DisableLastRowFeedHeaderDescriptions()
        {
            // Last row has one combo fully operational and so causes the width to be
            // unconstrained when the user drops the list... oh dear.
            if (this.dgvFeedHeaders.RowCount == 0) return;
            this.dgvFeedHeaders[1, this.dgvFeedHeaders.RowCount - 1].ReadOnly = true;
            this.dgvFeedHeaders[1, this.dgvFeedHeaders.RowCount - 1].Style.BackColor = System.Drawing.SystemColors.Control;
        }

        private void EnableFeedHeaderDescriptions()
        {
            for (int i = 0; i < this.dgvFeedHeaders.RowCount - 1; i++)
            {
                this.EnableFeedHeaderDescription(i);
            }
        }

        private void EnableFeedHeaderDescription(int i)
        {
            // The last-row guard means a begin-edit on the placeholder row leaves its description
            // locked.
            if (i < this.dgvFeedHeaders.RowCount - 1)
            {
                this.dgvFeedHeaders[1, i].ReadOnly = false;
                this.dgvFeedHeaders[1, i].Style.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Header names are fixed once bound, as with stream names; the last row stays open for a
        /// new name.
        /// </summary>
        private void DisableFeedHeaderNames()
        {
            for (int i = 0; i < this.dgvFeedHeaders.RowCount - 1; i++)
            {
                this.dgvFeedHeaders[0, i].ReadOnly = true;
            }
        }

        /// <summary>
        /// First entry of the global furnace type list, or null when the list is empty. It is the
        /// type handed to new furnaces and also enables or disables the add button.
        /// </summary>
        private static FurnaceType FirstFurnaceType
        {
            get { return ECSupport.FurnaceTypeList.Count == 0 ? null : ECSupport.FurnaceTypeList[0]; }
        }

        #region Data source set ups

        /// <summary>
        /// Binds the bank list and maps each grid column to a property name, because the grids do
        /// not generate columns themselves.
        /// </summary>
        private void InitialiseDataSources()
        {
            this.bsFurnaceBanks.DataSource = ECSupport.FurnaceBankList;
            this.cFurnaceBankName.DataPropertyName = "Name";

            this.cFurnaceName.DataPropertyName = "Name";
            this.cFurnaceType.DataPropertyName = "TypeName";
            this.cFurnaceDescription.DataPropertyName = "Description";

            this.cFeedstream.DataPropertyName = "Name";
            // The type combo offers FeedStream.StreamTypes, and cell values are matched through
            // StreamTypeText.
            this.cFeedstreamType.Items.AddRange(FeedStream.StreamTypes);
            this.cFeedstreamType.DataPropertyName = "StreamTypeText";
            this.cFeedstreamType.ValueMember = "StreamTypeText";
            this.cFeedstreamType.DisplayMember = "StreamTypeText";
            // Fills the default-header combo from the current bank's header names; with no bank
            // the list is left empty.
            this.InitializeFurnaceBankDataSources();
            // The cell value is the header's name text, the same strings that the header grid
            // handlers add to and remove from the combo items.
            this.cDefaultHeader.DataPropertyName = "DefaultFeedHeaderByName";
            this.cDefaultHeader.DisplayMember = "DefaultFeedHeaderByName";
            this.cFSDescription.DataPropertyName = "Description";

            this.cFBLineupName.DataPropertyName = "Name";
            this.cFBLineupDescription.DataPropertyName = "Description";

            this.cFeedHeader.DataPropertyName = "Name";
            this.cFHDescription.DataPropertyName = "Description";
        }

        /// <summary>
        /// Returns at once in design mode, as UpdateFurnaceBankDetails does, so the designer never
        /// reads bank data.
        /// </summary>
        private void InitializeFurnaceBankDataSources()
        {

            if (this.DesignMode)
            {
                return;
            }

            // Items are cleared first so names from the previous bank do not remain.
            this.cDefaultHeader.Items.Clear();

            if (this.CurrentFurnaceBank != null)
            {
                this.cDefaultHeader.Items.AddRange(this.CurrentFurnaceBank.GetFeedHeaderTextList());
            }
        }

        #endregion

        #region External interface

        /// <summary>
        /// Rebinds the furnace, stream, header and lineup grids and copies the name and
        /// description; with no bank, everything is emptied. It runs from the constructor, the
        /// CurrentFurnaceBank setter, bank selection changes and whenever the control becomes
        /// visible.
        /// </summary>
        public void UpdateFurnaceBankDetails()
        {
            if (this.DesignMode)
            {
                return;
            }

            if (this.CurrentFurnaceBank != null)
            {
                this.bsFurnaces.DataSource = this.CurrentFurnaceBank.Furnaces;
                this.bsFBFeedstreams.DataSource = this.CurrentFurnaceBank.FeedStreams;
                this.bsFBFeedHeaders.DataSource = this.CurrentFurnaceBank.FeedHeaders;
                this.bsLineups.DataSource = this.CurrentFurnaceBank.LineUps;
                // Setting Text raises TextChanged. The name is written back to the bank only while
                // the box is editable; the description handler writes back the same text.
                this.tbFurnaceBlockName.Text = this.CurrentFurnaceBank.Name;
                this.tbFBDescription.Text = this.CurrentFurnaceBank.Description;
            }
            else
            {
                this.tbFurnaceBlockName.Text = "";
                this.tbFBDescription.Text = "";
                this.bsFurnaces.DataSource = null;
                this.bsFBFeedstreams.DataSource = null;
                this.bsFBFeedHeaders.DataSource = null;
                this.bsLineups.DataSource = null;
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Recomputes which controls are enabled from the current bank and selections. The lineup
        /// add, copy and delete buttons are always hidden and disabled, and edit is labelled
        /// "View...", so lineups here can only be opened in LineUpDlg.
        /// </summary>
        private void UpdateButtons()
        {
            this.tbFBDescription.Enabled = this.CurrentFurnaceBank != null;
            this.bReport.Enabled = this.CurrentFurnaceBank != null;
            this.bShowLastConstraints.Enabled = this.CurrentFurnaceBank != null
                && FurnaceBankCalculate.CanShowFurnaceBankConstraints(this.CurrentFurnaceBank.Name);
            // Needs a furnace type, a bank and fewer than 50 furnaces; for example, 49 furnaces
            // still allows one more, and 50 disables the button.
            this.bAddFurnaceToBank.Enabled = FurnaceBanksCtrl.FirstFurnaceType != null
                && CurrentFurnaceBank != null
                && CurrentFurnaceBank.Furnaces.Count < 50;
            // Edit and delete are enabled only while a furnace row is selected.
            this.bEditFurnace.Enabled = this.bsFurnaces.Current != null;
            this.bDeleteFurnace.Enabled = this.bEditFurnace.Enabled;
            this.bAddLineUp.Enabled = false;
            this.bEditLineUp.Enabled = this.bsLineups.Current != null;
            this.bEditLineUp.Text = "View...";
            this.bCopy.Enabled = false;
            this.bDeleteLineUp.Enabled = false;
            this.bAddLineUp.Visible = false;
            this.bCopy.Visible = false;
            this.bDeleteLineUp.Visible = false;
            // New rows are allowed only while the bank has fewer than 20 streams.
            this.dgvFeedstreams.AllowUserToAddRows = this.bsFBFeedstreams.Count < 20;
        }

        private void bAddFurnaceToBank_Click(object sender, EventArgs e)
        {
            // Opens FurnaceDlg with no furnace and the first furnace type for this bank. The
            // change flag is set whatever the dialog did.
            FurnaceDlg.ShowFurnaceDlg(this, null, FurnaceBanksCtrl.FirstFurnaceType, this.CurrentFurnaceBank);
            this.dgvFurnaces.Refresh();
            this.UpdateButtons();
            this._significantChange = true;
        }

        private void bEditFurnace_Click(object sender, EventArgs e)
        {
            // Passes the selected furnace; this dialog is owned by the parent form, while the add
            // dialog gets this control.
            FurnaceDlg.ShowFurnaceDlg(this.ParentForm, (SRFurnace)this.bsFurnaces.Current, FurnaceBanksCtrl.FirstFurnaceType, this.CurrentFurnaceBank);
            this.dgvFurnaces.Refresh();
            this.UpdateButtons();
            this._significantChange = true;
        }

        /// <summary>
        /// No row is removed from bsFurnaces here; the selected furnace's Type and FurnaceBank are
        /// set to null, and the grid shows whatever the bank's list then holds.
        /// </summary>
        private void bDeleteFurnace_Click(object sender, EventArgs e)
        {
            SRFurnace selectedFurnace = (SRFurnace)this.bsFurnaces.Current;
            if (selectedFurnace != null)
            {
                selectedFurnace.Type = null;
                selectedFurnace.FurnaceBank = null;
            }
            this.UpdateButtons();
            this._significantChange = true;
        }

        #endregion

        #region Furnace Bank grid event handlers

        /// <summary>
        /// Raised when the bank list selection moves.
        /// </summary>
        private void dgvFurnaceBanks_CurrentCellChanged(object sender, System.EventArgs e)
        {
            // The default header choices are the selected bank's, rebuilt before the details rebind.
            this.InitializeFurnaceBankDataSources();
            this.UpdateFurnaceBankDetails();
        }

        /// <summary>
        /// The bank grid is read-only, so this only rebinds the details.
        /// </summary>
        private void dgvFurnaceBanks_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.UpdateFurnaceBankDetails();
        }

        #endregion

        #region Line-Ups grid event handlers

        /// <summary>
        /// After the dialog closes, the grid is refreshed so changed names and descriptions show.
        /// </summary>
        private void ShowLineUpDlg(LineUp aLineUp)
        {
            LineUpDlg.ShowDlg(this.ParentForm, this.CurrentFurnaceBank, aLineUp);
            this.dgvLineups.Refresh();
            this.UpdateButtons();
        }

        private void bAddLineUp_Click(object sender, EventArgs e)
        {
            this.ShowLineUpDlg(null);
        }

        #endregion

        #region Feedstreams grid event handlers

        /// <summary>
        /// Before an edit, unlocks the edited row's columns and then locks the placeholder row
        /// again.
        /// </summary>
        private void dgvFeedstreams_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            this.EnableFeedStreamColumns(e.RowIndex);
            this.DisableLastRowFeedStreamColumns();
        }

        /// <summary>
        /// Only the first end-edit after a row is added does extra work; later edits just refresh
        /// the buttons.
        /// </summary>
        private void dgvFeedstreams_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this._userAddedFeedStreamRow)
            {
                try
                {
                    FeedStream aFeedstream = (FeedStream)this.bsFBFeedstreams[e.RowIndex];
                    // A new stream with no default takes the bank's first header; if the bank has
                    // no headers, the default stays null.
                    if (aFeedstream.DefaultFeedHeader == null && this.CurrentFurnaceBank.FeedHeaders.Count > 0)
                    {
                        aFeedstream.DefaultFeedHeader = this.CurrentFurnaceBank.FeedHeaders[0];
                    }
                    this.CurrentFurnaceBank.AddFeedstreamToLineups(aFeedstream);
                }
                finally
                {
                    // In finally so the flag is cleared even when the lookup or lineup update
                    // throws, which keeps a later ordinary edit from being treated as a new row.
                    this._significantChange = true;
                    this._userAddedFeedStreamRow = false;
                }
            }
            this.UpdateButtons();
        }

        private void bCopy_Click(object sender, EventArgs e)
        {
            LineUp aLineUp = (LineUp)this.bsLineups.Current;
            aLineUp.Clone();
            this.UpdateButtons();
        }

        private void bEditLineUp_Click(object sender, EventArgs e)
        {
            this.ShowLineUpDlg((LineUp)this.bsLineups.Current);
        }

        private void bDeleteLineUp_Click(object sender, EventArgs e)
        {
            // Removes the selected lineup from the bank's LineUps list through the binding source.
            this.bsLineups.RemoveCurrent();
            this.UpdateButtons();
        }

        /// <summary>
        /// The row just typed into is no longer last, so after the new placeholder is locked, the
        /// other rows, including this one, are unlocked.
        /// </summary>
        private void dgvFeedstreams_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            this._userAddedFeedStreamRow = true;
            this.DisableLastRowFeedStreamColumns();
            this.EnableFeedStreamColumns();
        }

        /// <summary>
        /// Runs before the grid removes the row; the stream is taken out of every lineup and the
        /// deletion is not cancelled.
        /// </summary>
        private void dgvFeedstreams_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            this.CurrentFurnaceBank.RemoveFeedstreamFromLineups((FeedStream)this.bsFBFeedstreams[e.Row.Index]);
            this.UpdateButtons();
            this._significantChange = true;
        }

        private void dgvLineups_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The description is written to the bank on every keystroke, not on leaving the box.
        /// </summary>
        private void tbFBDescription_TextChanged(object sender, EventArgs e)
        {
            if (this.CurrentFurnaceBank != null)
            {
                this.CurrentFurnaceBank.Description = this.tbFBDescription.Text;
            }
        }

        #endregion

        private void dgvFurnaceBanks_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Checks the name against the bank in the same row of the global list; on failure the
            // edit is held and the row shows the message.
            if (!ECSupport.FurnaceBankList[e.RowIndex].IsValidName(e.FormattedValue.ToString()))
            {
                e.Cancel = true;
                this.dgvFurnaceBanks.CurrentRow.ErrorText = "Furnace bank name must be unique.";
            }
        }

        private void dgvFurnaceBanks_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Clears the message once a value passes validation.
            this.dgvFurnaceBanks.CurrentRow.ErrorText = "";
        }

        private void dgvFeedstreams_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0 is the name and column 1 the type; other columns only clear the row error.
            switch (e.ColumnIndex)
            {
                case 0:
                    // is it valid?
                    if (!((FeedStream)this.bsFBFeedstreams.Current).IsValidName(e.FormattedValue.ToString(), this.CurrentFurnaceBank))
                    {
                        // An invalid name is refused on existing rows but let through on the
                        // placeholder row, with the error still shown. For example, with
                        // NewRowIndex 3, editing row 3 is not cancelled and editing row 1 is.
                        e.Cancel = !(e.RowIndex == this.dgvFeedstreams.NewRowIndex);
                        this.dgvFeedstreams.CurrentRow.ErrorText = Resources.InvalidFeedstreamName;
                    }
                    else
                    {
                        this.dgvFeedstreams.CurrentRow.ErrorText = "";
                    }
                    break;
                case 1:
                    if (!((FeedStream)this.bsFBFeedstreams.Current).IsValidType(e.FormattedValue.ToString(), this.CurrentFurnaceBank))
                    {
                        e.Cancel = true;
                        this.dgvFeedstreams.CurrentRow.ErrorText = string.Format(CultureInfo.CurrentCulture, Resources.InvalidFeedstreamType, e.FormattedValue);
                    }
                    // Any validation of the type column marks a change, even when the value is
                    // invalid or unchanged.
                    this._significantChange = true;
                    break;
                default:
                    this.dgvFeedstreams.CurrentRow.ErrorText = "";
                    break;
            }
        }

        /// <summary>
        /// After a name is accepted on an existing row, that name cell is locked. With 3 streams
        /// (RowCount 4), a validated name in row 2 is locked, while row 3, the placeholder, stays
        /// open.
        /// </summary>
        private void dgvFeedstreams_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (this._inValidated)
            {
                return;
            }
            try
            {
                this._inValidated = true;

                // Make a new row read only once it has a non-null value.
                if (e.ColumnIndex == 0 && e.RowIndex < this.dgvFeedstreams.RowCount - 1)
                {
                    this.dgvFeedstreams[e.ColumnIndex, e.RowIndex].ReadOnly = true;
                }

                this.dgvFeedstreams.CurrentRow.ErrorText = "";
            }
            finally
            {
                this._inValidated = false;
            }
        }

        private void FurnaceBanksCtrl_VisibleChanged(object sender, EventArgs e)
        {
            // The current bank is read again each time the control is shown.
            if (this.Visible)
            {
                this.UpdateFurnaceBankDetails();
            }
        }

        /// <summary>
        /// Runs after every rebind: names are locked, other cells unlocked, and then the
        /// placeholder row is locked again.
        /// </summary>
        private void dgvFeedstreams_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            this.DisableFeedstreamNames();
            this.EnableFeedStreamColumns();
            this.DisableLastRowFeedStreamColumns();
        }

        private void bReport_Click(object sender, EventArgs e)
        {
            // Uses the bank name; the button is disabled when there is no bank.
            FurnaceBankSummary.Summarise(this.ParentForm, this.CurrentFurnaceBank.Name);
        }

        private void bShowLastConstraints_Click(object sender, EventArgs e)
        {
            // FurnaceBankCalculate fills the form. It is shown without blocking and owned by this
            // control only if it has content; otherwise it is disposed at once.
            FurnaceLimitReview frm = new FurnaceLimitReview();
            FurnaceBankCalculate.AddFurnaceBankConstraints(frm, this.CurrentFurnaceBank.Name);
            if (frm.AnythingToShow)
            {
                frm.Show(this);
            }
            else
            {
                frm.Dispose();
            }
        }

        private void tbFurnaceBlockName_TextChanged(object sender, EventArgs e)
        {
            // In the modes where the box is read-only it only displays the name, so the Text
            // assignment in UpdateFurnaceBankDetails is not written back.
            if (!this.tbFurnaceBlockName.ReadOnly && this.CurrentFurnaceBank != null)
            {
                this.CurrentFurnaceBank.Name = this.tbFurnaceBlockName.Text;
            }
        }

        /// <summary>
        /// Read by the host to learn whether the bank's structure was changed during this session.
        /// </summary>
        public bool SignificantChange
        {
            get { return this._significantChange; }
        }

        #region Feedheaders grid event handlers

        private void dgvFeedHeaders_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // If we are not already editing a cell (i.e. the user clicking on a new cell
            // in view mode) allow editing.
            this.EnableFeedHeaderDescription(e.RowIndex);
        }

        private void dgvFeedHeaders_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the end of a name edit on a user-added row registers the header; a description
            // edit leaves the flag set.
            if (this._userAddedFeedHeaderRow && e.ColumnIndex == 0 /* Feedheader Name */ )
            {
                try
                {
                    FeedHeader newHeader = (FeedHeader)this.bsFBFeedHeaders[e.RowIndex];
                    // Links the header to the bank and adds its name to the stream default-header
                    // combo, so streams can choose it straight away.
                    newHeader.FurnaceBank = this.CurrentFurnaceBank;

                    this.cDefaultHeader.Items.Add(newHeader.Name);

                    // A new header has been added but it is not the default unless there are no other headers.
                    this.CurrentFurnaceBank.ReplaceDefaultHeader(null, newHeader);
                }
                finally
                {
                    this._significantChange = true;
                    this._userAddedFeedHeaderRow = false;
                }
            }
            this.UpdateButtons();
        }

        private void dgvFeedHeaders_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            this._userAddedFeedHeaderRow = true;
            this.DisableLastRowFeedHeaderDescriptions();
            this.EnableFeedHeaderDescriptions();
        }

        /// <summary>
        /// Header version of dgvFeedstreams_CellValidated; with 2 headers (RowCount 3), validating
        /// row 1 locks its name and row 2 stays open.
        /// </summary>
        private void dgvFeedHeaders_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (this._inValidated)
            {
                return;
            }
            try
            {
                this._inValidated = true;

                // Make a new Feedheader read only once it has a non-null value.
                if (e.ColumnIndex == 0 && e.RowIndex < this.dgvFeedHeaders.RowCount - 1)
                {
                    this.dgvFeedHeaders[e.ColumnIndex, e.RowIndex].ReadOnly = true;
                }

                this.dgvFeedHeaders.CurrentRow.ErrorText = "";
            }
            finally
            {
                this._inValidated = false;
            }
        }

        /// <summary>
        /// Same name check as for streams, including letting an invalid name through on the
        /// placeholder row; the description column only clears the row error.
        /// </summary>
        private void dgvFeedHeaders_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case 0:
                    // is it valid?
                    if (!((FeedHeader)this.bsFBFeedHeaders.Current).IsValidName(e.FormattedValue.ToString(), this.CurrentFurnaceBank))
                    {
                        e.Cancel = !(e.RowIndex == this.dgvFeedHeaders.NewRowIndex);
                        this.dgvFeedHeaders.CurrentRow.ErrorText = Resources.InvalidFeedHeaderName;
                    }
                    else
                    {
                        this.dgvFeedHeaders.CurrentRow.ErrorText = "";
                    }
                    break;
                default:
                    this.dgvFeedHeaders.CurrentRow.ErrorText = "";
                    break;
            }
        }

        /// <summary>
        /// Same order as for streams: lock names, unlock descriptions, then lock the placeholder
        /// row.
        /// </summary>
        private void dgvFeedHeaders_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            this.DisableFeedHeaderNames();
            this.EnableFeedHeaderDescriptions();
            this.DisableLastRowFeedHeaderDescriptions();
        }

        /// <summary>
        /// Before the row is removed, its name is dropped from the combo and a new default is
        /// chosen: row 1 when row 0 is deleted, otherwise row 0. With headers A, B, C, deleting A
        /// gives B and deleting C gives A; with one header the new default is null. The header is
        /// then removed from the lineups and the connections.
        /// </summary>
        private void dgvFeedHeaders_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            FeedHeader rowToBeDeleted = (FeedHeader)this.bsFBFeedHeaders[e.Row.Index];
            this.cDefaultHeader.Items.Remove(rowToBeDeleted.Name);
            FeedHeader aNewDefault = null;
            if (this.bsFBFeedHeaders.Count > 1)
            {
                int index = e.Row.Index == 0 ? 1 : 0;
                aNewDefault = (FeedHeader)this.bsFBFeedHeaders[index];
            }
            this.CurrentFurnaceBank.ReplaceDefaultHeader(rowToBeDeleted, aNewDefault);
            this.CurrentFurnaceBank.RemoveFeedHeaderFromLineups(rowToBeDeleted);
            this.CurrentFurnaceBank.RemoveFeedHeaderFromFurnaceHeaderConnection(rowToBeDeleted);

            this.UpdateButtons();
            this._significantChange = true;
        }
        #endregion

        private void dgvConnections_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Editing a cell clears the page-level error set by
            // tpFurnaceHeaderConnections_Validating.
            this.errorProvider1.SetError(this.dgvConnections, "");
        }

        private void dgvConnections_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // CellValidating has already written the value to the model, so the totals are
            // recomputed from the model.
            this.SetTotals();
        }

        private void dgvConnections_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Are we in the columns for which we don't want to display zero's.
            if (e.ColumnIndex > 2 && Convert.ToDouble(e.Value, CultureInfo.CurrentCulture) == 0.0)
            {
                e.Value = "";
                e.FormattingApplied = true; // We only want to give something different to the null string.
            }
        }

        /// <summary>
        /// Writes straight to the model while validating: column 2 is the regression set name,
        /// column 3 the equivalence, and column 4 onward the allocation at index column minus 4.
        /// The row guard skips the totals row, whose index equals the furnace count; for example,
        /// with 3 furnaces, row 3 is skipped.
        /// </summary>
        private void dgvConnections_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            double aDouble = 0.0;

            if (e.RowIndex < this._furnaceHeaderConnection.FurnaceHeaderInfos.Count)
            {
                if (e.ColumnIndex == 2)
                {
                    this._furnaceHeaderConnection.FurnaceHeaderInfos[e.RowIndex].RegressionSetName = e.FormattedValue.ToString();
                }
                else if (e.ColumnIndex == 3)
                {
                    // As for the allocations, an empty cell stores zero and text that does not
                    // parse as a number is cancelled.
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString())
                        || double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out aDouble))
                    {
                        // For an empty cell TryParse is not called and aDouble stays 0.0. Negative
                        // values are refused, so -1 is cancelled while 0 and 2.5 are stored.
                        if (aDouble < 0.0)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            this._furnaceHeaderConnection.FurnaceHeaderInfos[e.RowIndex].Equivalence = aDouble;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else if (e.ColumnIndex > 2
                    && (e.ColumnIndex - 4) < this._furnaceHeaderConnection.FurnaceHeaderInfos[e.RowIndex].FeedHeaderAllocations.Count)
                {
                    // Column 4 maps to allocation 0; for example, column 6 maps to allocation 2
                    // and is written only if the row has at least 3 allocations.
                    if (string.IsNullOrEmpty(e.FormattedValue.ToString())
                        || double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out aDouble))
                    {
                        if (aDouble < 0.0)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            this._furnaceHeaderConnection.FurnaceHeaderInfos[e.RowIndex].FeedHeaderAllocations[e.ColumnIndex - 4].Allocation = aDouble;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void dgvConnections_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The editor uses the grid's default background rather than the shading of alternate
            // header columns.
            e.CellStyle.BackColor = this.dgvConnections.DefaultCellStyle.BackColor;
        }

        #region Furnaces and Headers page

        private void SetUIFromData()
        {
            // The alternating row style is copied once, before SetGridPattern clears it, so it can
            // be reused as the column shading each time the page is entered.
            this._alternateStyle = this._alternateStyle ?? this.dgvConnections.AlternatingRowsDefaultCellStyle.Clone();
        }

        /// <summary>
        /// The current bank's connection model for this page, set on each entry; null when there is
        /// no bank.
        /// </summary>
        private FurnaceHeaderConnection _furnaceHeaderConnection;
        /// <summary>
        /// Extra unbound row below the furnace rows that holds the column totals; it is set to null
        /// on each rebuild so SetGridPattern adds a new one.
        /// </summary>
        private DataGridViewRow _totalsRow;

        private void tpFurnaceHeaderConnections_Enter(object sender, EventArgs e)
        {
            // The model is read again on every entry, so furnaces or headers changed on other tabs
            // show up.
            this._furnaceHeaderConnection = this.CurrentFurnaceBank == null ? null : this.CurrentFurnaceBank.FurnaceHeaderConnections;
            this.SetUIFromData();
            this.BuildFurnaceHeaderConnectionsTable();
        }

        private void BuildFurnaceHeaderConnectionsTable()
        {
            if (this._furnaceHeaderConnection == null)
            {
                return;
            }

            // Keeps only the four fixed columns. cFeedHeaderTemplate is the fifth designer column,
            // so it is removed as well and is used only as the object that new header columns are
            // cloned from.
            while (this.dgvConnections.ColumnCount > 4)
            {
                this.dgvConnections.Columns.RemoveAt(this.dgvConnections.Columns.Count - 1);
            }

            while (this.dgvConnections.RowCount > 0)
            {
                this.dgvConnections.Rows.RemoveAt(0);
            }

            // One grid row per furnace; setting RowCount creates the empty rows.
            this.dgvConnections.RowCount = this._furnaceHeaderConnection.FurnaceHeaderInfos.Count;

            if (this.dgvConnections.RowCount > 0)
            {
                // Header columns follow the first furnace's allocations in order, and every row
                // then fills its cells by position from column 4.
                foreach (FeedHeaderAllocation aFeedHeaderAllocation in this._furnaceHeaderConnection.FurnaceHeaderInfos[0].FeedHeaderAllocations)
                {
                    DataGridViewTextBoxColumn newCol = (DataGridViewTextBoxColumn)this.cFeedHeaderTemplate.Clone();
                    // Feed Header columns
                    string feedHeaderName = aFeedHeaderAllocation.FeedHeader.Name;
                    newCol.HeaderText = string.Format(CultureInfo.CurrentUICulture, Resources.Header, feedHeaderName);
                    this.dgvConnections.Columns.Add(newCol);
                }
            }

            int row = 0;
            foreach (FurnaceHeaderInfo aFurnaceHeaderInfo in this._furnaceHeaderConnection.FurnaceHeaderInfos)
            {
                string furnaceName = aFurnaceHeaderInfo.Furnace.Name;
                // Recycle furnaces are marked with " (r)" after the name.
                if (aFurnaceHeaderInfo.Furnace.IsRecycleFurnace)
                {
                    furnaceName += " (r)";
                }
                this.dgvConnections[0, row].Value = furnaceName;

                this.dgvConnections[1, row].Value = aFurnaceHeaderInfo.Furnace.TypeName;

                // Column 2 lists the regressed regression sets of the furnace's type, matched and
                // shown by Name.
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this.dgvConnections[2, row];
                cell.DataSource = aFurnaceHeaderInfo.Furnace.Type.RegressedRegressionSets;
                cell.DisplayMember = "Name";
                cell.ValueMember = "Name";
                cell.Value = aFurnaceHeaderInfo.RegressionSetName;

                this.dgvConnections[3, row].Value = aFurnaceHeaderInfo.Equivalence;

                int col = 4;
                foreach (FeedHeaderAllocation aFeedHeaderAllocation in aFurnaceHeaderInfo.FeedHeaderAllocations)
                {
                    this.dgvConnections[col, row].Value = aFeedHeaderAllocation.Allocation;
                    ++col;
                }
                ++row;
            }

            // Cleared so SetGridPattern appends a fresh totals row under the furnace rows.
            this._totalsRow = null;

            this.SetGridPattern();
            this.SetTotals();
        }

        /// <summary>
        /// Sums each allocation column over all furnaces into the totals row, only when that row
        /// exists and the grid has a column for every feed header. For example, allocations 0.4 and
        /// 0.6 in column 4 total 1.0.
        /// </summary>
        private void SetTotals()
        {
            if (this._totalsRow != null
                && this._furnaceHeaderConnection.FurnaceBank.FeedHeaders.Count <= (this.dgvConnections.Columns.Count - 4))
            {
                for (int c = 0; c < this._furnaceHeaderConnection.FurnaceBank.FeedHeaders.Count; c++)
                {
                    double columnTotal = 0.0;
                    foreach (FurnaceHeaderInfo aFurnaceHeaderInfo in this._furnaceHeaderConnection.FurnaceHeaderInfos)
                    {
                        columnTotal += aFurnaceHeaderInfo.FeedHeaderAllocations[c].Allocation;
                    }
                    this.dgvConnections[c + 4, this._totalsRow.Index].Value = columnTotal;
                }
            }
        }

        private DataGridViewCellStyle _alternateStyle;

        /// <summary>
        /// Row striping is replaced by column shading: header columns 4, 6, 8 and so on get the
        /// saved style. SetUIFromData must have stored _alternateStyle before this runs.
        /// </summary>
        private void SetGridPattern()
        {
            this.dgvConnections.AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle();
            for (int i = 4; i < this.dgvConnections.ColumnCount; i += 2)
            {
                this.dgvConnections.Columns[i].DefaultCellStyle = this._alternateStyle.Clone();
                this.dgvConnections.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
            if (this._totalsRow == null)
            {
                int lastRowIndex = this.dgvConnections.Rows.Add();
                this._totalsRow = this.dgvConnections.Rows[lastRowIndex];
                // The totals row has no regression set, so its combo cell is replaced by a plain
                // text cell.
                this.dgvConnections[2, lastRowIndex] = new DataGridViewTextBoxCell();
                // Uses the first column's background colour so the locked totals row matches the
                // fixed furnace column.
                Color aColour = this.dgvConnections.Columns[0].DefaultCellStyle.BackColor;
                for (int i = 0; i < this.dgvConnections.ColumnCount; i++)
                {
                    this.dgvConnections[i, lastRowIndex].ReadOnly = true;
                    this.dgvConnections[i, lastRowIndex].Style.BackColor = aColour;
                }
                this.dgvConnections[0, this._totalsRow.Index].Value = "Totals";
            }
        }

        private void tpFurnaceHeaderConnections_Validating(object sender, CancelEventArgs e)
        {
            // The page cannot be left while the model reports the connections as invalid; the
            // error icon is placed at the grid's top right.
            e.Cancel = this._furnaceHeaderConnection != null && !this._furnaceHeaderConnection.IsValid;
            if (e.Cancel)
            {
                this.errorProvider1.SetError(this.dgvConnections, Properties.Resources.HeaderConnectionsNonZero);
                this.errorProvider1.SetIconAlignment(this.dgvConnections, ErrorIconAlignment.TopRight);
            }
            else
            {
                this.errorProvider1.SetError(this.dgvConnections, "");
            }
        }

        private void tpFurnaceHeaderConnections_Leave(object sender, EventArgs e)
        {
            // On leaving the page with valid connections and no lineups yet, a default lineup is
            // generated and the change is flagged.
            if (this.CurrentFurnaceBank != null
                && this.CurrentFurnaceBank.FurnaceHeaderConnections.IsValid
                && this.CurrentFurnaceBank.LineUps.Count == 0)
            {
                this.CurrentFurnaceBank.GenerateDefaultLineUp();
                this._significantChange = true;
            }
        }

        #endregion
    }
}
