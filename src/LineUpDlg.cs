/*
 * Edits one line-up of a furnace bank in a modal dialog. ShowDlg saves the line-up to XML in
 * memory and shows the form. On any result other than OK, it removes a line-up it created or reads
 * the saved copy back. Edits go straight into the line-up object as they happen (text boxes, radio
 * buttons, grid validation), so that saved copy is the only undo. The grid has columns 0–3
 * (furnace, type, regression set, group) and then one column per feed stream from index 4. Row 0
 * holds the feed-header combos and furnace rows start at 1, so cell (c, r) maps to
 * FurnaceLineUps[r - 1].FeedStreamAllocations[c - 4]. BuildLineUpTable fills the grid,
 * SetGridPattern switches between a totals row and a totals column, and SetTotals and
 * AssignLoadBalanceGroups recompute the derived cells after edits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BelneLia.Ethylene.Common;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLia.Ethylene.Config.Properties;
using BelneLia.Common.Library;
using SysGlobalization = System.Globalization;

namespace BelneLia.Ethylene.Config
{
	public class LineUpDlg : System.Windows.Forms.Form
	{
		private FurnaceBank _furnaceBank;
		private LineUp _lineUp;
		/// <summary>
		/// True when ShowDlg created the line-up itself, so a cancel removes it from the bank
		/// instead of restoring the saved copy.
		/// </summary>
		private bool _newLineUp;
		/// <summary>
		/// When set, DisableControls locks the inputs and the OK button; the ShowDlg overload
		/// without a readOnly argument passes true.
		/// </summary>
		private bool _readOnly;

		/// <summary>
		/// Copy of the grid's alternating-row style, taken before any restyling; SetGridPattern
		/// applies clones of it either to every second feed column or back to the alternating rows.
		/// </summary>
		private DataGridViewCellStyle _alternateStyle;
		/// <summary>
		/// Totals row, present only when allocating by feed; null otherwise and after the grid is
		/// cleared.
		/// </summary>
		private DataGridViewRow _totalsRow;
		/// <summary>
		/// Totals column, present only when allocating by furnace; it is added at the right end,
		/// after the feed columns.
		/// </summary>
		private DataGridViewColumn _totalsColumn;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pName;
		private TextBox tbDescription;
		private TextBox tbName;
		private Label lDescription;
		private Label lName;
		private Panel pButtons;
		private Button bOK;
		private GroupBox gbConfiguration;
		private DataGridView dgvConfiguration;
		private ErrorProvider errorProvider1;
		private Panel panel1;
		private Label lFeedAllocationNote;
		private Button bHelp;
		private Label lLPGroupExplanation;
		private Button bCancel;
        private Panel pLineUpType;
        private RadioButton rbByFurnace;
        private RadioButton rbByFeed;
        private Label lType;
        private Panel pPriority;
        private RadioButton rbMaximiseFlow;
        private RadioButton rbHonourSplits;
        private Label lPriority;
        private Panel pLockButton;
        private CheckBox cbLockSplit;
        private ToolTip toolTip1;
		private DataGridViewTextBoxColumn cFurnaceName;
		private DataGridViewTextBoxColumn cFurnaceType;
		private DataGridViewComboBoxColumn cRegressionSet;
		private DataGridViewTextBoxColumn cGroup;
		private DataGridViewTextBoxColumn cFeedstreamTemplate;

		/// <summary>
		/// Maps a feed column's grid index to the line-up's FeedStreamHeader for that stream, so a
		/// header picked in row 0 can be written to the model by column index.
		/// </summary>
		private Dictionary<int, FeedStreamHeader> _columnFeedStreamHeader = new Dictionary<int, FeedStreamHeader>();

		#region Constructors

		public LineUpDlg()
		{
			InitializeComponent();
            ECHelpSupport.SetSchedulerHelpTopic(this, "HIDD_Line_up_Configuration");
        }

		#endregion

		#region UI handling

		/// <summary>
		/// Show LineUp dialog for particular line-up
		/// </summary>
		public static DialogResult ShowDlg(IWin32Window parent, FurnaceBank furnaceBank, LineUp lineUp)
		{
			// This overload always opens the dialog read-only.
			return ShowDlg(parent, furnaceBank, lineUp, true);
		}

		/// <summary>
		/// Show LineUp dialog for particular line-up
		/// </summary>
		public static DialogResult ShowDlg(IWin32Window parent, FurnaceBank furnaceBank, LineUp lineUp, bool readOnly)
		{
			DialogResult dialogResult;

			if(null == furnaceBank)
				throw new ArgumentNullException("furnaceBank", Resources.NoFurnaceBankName);
			LineUpDlg dlg = new LineUpDlg();
			dlg._readOnly  = readOnly;
			dlg._furnaceBank = furnaceBank;

			//Clone the lineup in case user hits cancel. Cloning via XmlWriter/XmlReader 
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// A null line-up means create one: it is added to the bank now and removed again
				// on cancel, so nothing needs saving first.
				if(null == lineUp)
				{
					dlg._newLineUp = true;
					lineUp = furnaceBank.AddNewLineUp();
				}
				else
				{
					dlg._newLineUp = false;

					// Write out the data into a ram stream to save for later.
					using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream))
					{
						//Need all data because scheduler nixes the sets
						//that aren't being solved.
						lineUp.WriteToXml(xmlWriter, true);
					}
				}

				dlg._lineUp = lineUp;
				// Order matters here. SetUIFromData clones the alternate style before its radio
				// buttons can raise LineUpTypeChanged. BuildLineUpTable then rebuilds the grid,
				// and DisableControls runs last so the feed columns it marks read-only already
				// exist.
				dlg.SetUIFromData();
				dlg.BuildLineUpTable();
				dlg.DisableControls();
				dialogResult = dlg.ShowDialog(parent);
				// Cancel, closing the window, and read-only mode (where OK is disabled) all take
				// this path.
				if (DialogResult.OK != dialogResult)
				{
					if (dlg._newLineUp)
					{
						furnaceBank.LineUps.Remove(lineUp);
					}
					else
					{
						// Rewind the saved XML so the reader starts at its beginning.
						memoryStream.Position = 0;

						// User didn't save it, serialize it back in
						// to the object so we get a true cancel.
						using(XmlReader xmlReader = XmlReader.Create(memoryStream))
						{
							lineUp.ReadFromXml(xmlReader);
						}
					}
				}
			}

			// ShowDialog does not dispose a modal form, so it is disposed here after its result
			// has been read.
			dlg.Dispose();
			return dialogResult;
		}

		private void SetUIFromData()
		{
			// Cloned first because setting the radio buttons below can raise LineUpTypeChanged,
			// whose SetGridPattern reads _alternateStyle.
			_alternateStyle = dgvConfiguration.AlternatingRowsDefaultCellStyle.Clone();
			tbName.Text = _lineUp.Name;
			tbDescription.Text = _lineUp.Description;
			UpdateRadioButtons();
			// Shows a name error at once; FormClosing refuses OK while that error text is set.
			IsValidName();
		}

		private void DisableControls()
		{
			if(_readOnly)
			{
				tbName.Enabled = false;
				tbDescription.Enabled = false;
				rbByFeed.Enabled = false;
				rbByFurnace.Enabled = false;
                lPriority.Enabled = false;
                pPriority.Enabled = false;
				// Covers the feed columns too, which is why this runs after BuildLineUpTable.
				for(int cols = 0; cols < dgvConfiguration.ColumnCount; cols++)
				{
					dgvConfiguration.Columns[cols].ReadOnly = true;
				}

				// With OK disabled the dialog can only be cancelled, so ShowDlg reads the saved
				// copy back and any edits are undone.
				bOK.Enabled = false;
			}

		}

		private void UpdateRadioButtons()
		{
			LineUpType lineUpType = _lineUp.LineUpType;
			// Setting Checked raises LineUpTypeChanged, which writes the same type back and calls
			// this method again. The second pass finds the buttons already set, so no further
			// events fire.
			if(LineUpType.FeedAllocation == lineUpType)
			{
				rbByFeed.Checked = true;
				gbConfiguration.Text = Resources.FurnaceAllocationbyFeed;
				lFeedAllocationNote.Text = Resources.LineUpAllocationByFeed;
			}
			else
			{
				rbByFurnace.Checked = true;
				gbConfiguration.Text = Resources.FeedAllocationByFurnace;
				lFeedAllocationNote.Text = Resources.LineUpAllocationByFurnace;
			}
            LineUpPriority priority = _lineUp.LineUpPriority;
            if (LineUpPriority.HonourSplitSettings == priority)
            {
                rbHonourSplits.Checked = true;
            }
            else
            {
                rbMaximiseFlow.Checked = true;
            }
            // Priority and the lock button only apply when allocating by feed.
            lPriority.Enabled = pPriority.Enabled = rbByFeed.Checked;
            pLockButton.Visible = rbByFeed.Checked;
            SetLineupLockButton();
            gbConfiguration.PerformLayout();
        }

        private void SetLineupLockButton()
        {
            // Starts disabled and is enabled only for a furnace feed cell with a positive
            // allocation, in feed mode. In furnace mode the panel is hidden by UpdateRadioButtons.
            cbLockSplit.Enabled = false;
            if (_lineUp.LineUpType == LineUpType.FeedAllocation)
            {
                DataGridViewCell currentCell = dgvConfiguration.CurrentCell;
                // Row 0, columns 0–3 and the totals row all fail these bounds checks. For example,
                // current cell (5, 2) maps to furnace 1, feed 1.
                if (currentCell != null && currentCell.ColumnIndex > 3 && currentCell.RowIndex > 0 &&
                    currentCell.RowIndex - 1 < _lineUp.FurnaceLineUps.Count &&
                    (currentCell.ColumnIndex - 4) < _lineUp.FurnaceLineUps[currentCell.RowIndex - 1].FeedStreamAllocations.Count)
                {
                    FeedStreamAllocation feedAlloc = _lineUp.FurnaceLineUps[currentCell.RowIndex - 1].FeedStreamAllocations[currentCell.ColumnIndex - 4];
                    cbLockSplit.Enabled = feedAlloc.Allocation > 0.0;
                    // A locked allocation of zero is shown as unlocked. Changing Checked here
                    // raises cbLockSplit_CheckedChanged, which copies the box into IsLocked for
                    // the current cell.
                    cbLockSplit.Checked = (feedAlloc.IsLocked && cbLockSplit.Enabled);
                }
                else
                {
                    cbLockSplit.Checked = false;
                }
                // The tooltip names the action a click will take, so a locked cell offers to
                // unlock.
                if (cbLockSplit.Checked)
                {
                    toolTip1.SetToolTip(cbLockSplit, Resources.LineupValueUnlock);
                    cbLockSplit.Image = Resources.PadLockClosed;
                    cbLockSplit.Text = Resources.LineupValueLocked;
                }
                else
                {
                    toolTip1.SetToolTip(cbLockSplit, Resources.LineupValueLock);
                    cbLockSplit.Image = Resources.PadLockOpen;
                    cbLockSplit.Text = Resources.LineupValueUnlocked;
                }

            }
        }

		private void BuildLineUpTable()
		{
			int col, row;
			DataGridViewTextBoxColumn feedColumn;
			DataGridViewComboBoxCell headerCell;
			DataGridViewTextBoxCell cell;
			FeedHeader feedHeader = null;
			string feedName;

			// Keeps only columns 0–3. This also drops the designer's feed template column and any
			// totals column, which are re-created below.
			while(dgvConfiguration.ColumnCount > 4)
				dgvConfiguration.Columns.RemoveAt(dgvConfiguration.Columns.Count - 1);

			while(dgvConfiguration.RowCount > 0)
				dgvConfiguration.Rows.RemoveAt(0);

			_columnFeedStreamHeader.Clear();
			// Row 0 holds the feed-header combos; its column-2 cell becomes a plain read-only text
			// cell so no regression-set combo appears there.
			dgvConfiguration.Rows.Add();
			cell = new DataGridViewTextBoxCell();
			dgvConfiguration[2, 0] = cell;
			dgvConfiguration[2, 0].ReadOnly = true;
			dgvConfiguration[2, 0].Style.BackColor = dgvConfiguration.Columns[0].DefaultCellStyle.BackColor;

			// The bank's first header is the last fallback below; it stays null when the bank has
			// none.
			if(_lineUp.FurnaceBank.FeedHeaders.Count > 0)
				feedHeader = _lineUp.FurnaceBank.FeedHeaders[0];

			// Feed columns come from the first furnace's allocations, and each row fills column 4
			// + i from its allocation i, so all furnaces are expected to list the feeds in the
			// same order.
			foreach(FeedStreamAllocation feedStreamAllocation in _lineUp.FurnaceLineUps[0].FeedStreamAllocations)
			{
				feedColumn = (DataGridViewTextBoxColumn)cFeedstreamTemplate.Clone();
				feedName = feedStreamAllocation.FeedStream.Name;
				// Stream types not listed here keep the plain stream name.
				switch(feedStreamAllocation.FeedStream.StreamType)
				{
					case FeedStreamType.Exchange:
						feedName += " (er)";
						break;
					case FeedStreamType.Preheat:
						feedName += " (pr)";
						break;
					case FeedStreamType.Recycle:
						feedName += " (r)";
						break;
					case FeedStreamType.Fuel:
						feedName += " (f)";
						break;
				}

				feedColumn.HeaderText = String.Format(SysGlobalization.CultureInfo.CurrentUICulture, Resources.Feed, feedName);
				dgvConfiguration.Columns.Add(feedColumn);

				headerCell = new DataGridViewComboBoxCell();
				headerCell.DataSource = _lineUp.FurnaceBank.FeedHeaders;
				headerCell.DisplayMember = "Name";
				headerCell.ValueMember = "Name";

				FeedStreamHeader fsh = _lineUp.GetFeedStreamHeader(feedStreamAllocation.FeedStream.Name);
				_columnFeedStreamHeader.Add(feedColumn.Index, fsh);

				// Header precedence: the one already stored for the stream, else the stream's
				// default, else the bank's first header. Both fallbacks are also written into the
				// model; with none of them the combo stays empty.
				if(null != fsh.FeedHeader)
					headerCell.Value = fsh.FeedHeader.Name;
				else if(null != feedStreamAllocation.FeedStream.DefaultFeedHeader)
				{
					headerCell.Value = feedStreamAllocation.FeedStream.DefaultFeedHeader.Name;
					SetFeedStreamHeader(feedColumn.Index, feedStreamAllocation.FeedStream.DefaultFeedHeader.Name);
				}
				else if(null != feedHeader)
				{
					headerCell.Value = feedHeader.Name;
					SetFeedStreamHeader(feedColumn.Index, feedHeader.Name);
				}
				dgvConfiguration[feedColumn.Index, 0] = headerCell;
			}

			row = 1;
			// Appends one row per furnace after row 0, so furnace i sits at row i + 1.
			dgvConfiguration.RowCount += _lineUp.FurnaceLineUps.Count;
			foreach(FurnaceLineUp furnaceLineUp in _lineUp.FurnaceLineUps)
			{
				feedName = furnaceLineUp.Furnace.Name;
				if(furnaceLineUp.Furnace.IsRecycleFurnace)
					feedName += " (r)";
				dgvConfiguration[0, row].Value = feedName;

				dgvConfiguration[1, row].Value = furnaceLineUp.Furnace.TypeName;

				// Each column-2 cell gets its own list, the regressed sets of that furnace's type.
				DataGridViewComboBoxCell cell2 = (DataGridViewComboBoxCell)dgvConfiguration[2, row];
				cell2.DataSource = furnaceLineUp.Furnace.Type.RegressedRegressionSets;
				cell2.DisplayMember = "Name";
				cell2.ValueMember = "Name";
				cell2.Value = furnaceLineUp.RegressionSetName;

				col = 4;
				foreach(FeedStreamAllocation feedStreamAllocation in furnaceLineUp.FeedStreamAllocations)
				{
					dgvConfiguration[col, row].Value = feedStreamAllocation.Allocation;
					col++;
				}

				row++;
			}

			AssignLoadBalanceGroups();
			// The clearing above removed the old totals row and column, so the references are
			// dropped to make SetGridPattern create new ones.
			_totalsRow = null;
			_totalsColumn = null;
			SetGridPattern();

			SetTotals();

		}

		/// <summary>
		/// Fills the totals row or column from the model, not from the cells. By feed, each feed's
		/// allocations are summed down all furnaces; by furnace, each furnace's allocations are
		/// summed across all feeds. Example: allocations 0.3 and 0.5 give a total of 0.8.
		/// </summary>
		private void SetTotals()
		{
			LineUpType lineUpType = _lineUp.LineUpType;

			if(LineUpType.FeedAllocation == lineUpType)
			{
				// Skips the update while the totals row is missing or the grid has fewer feed
				// columns than the bank has streams.
				if(null == _totalsRow || _lineUp.FurnaceBank.FeedStreams.Count > dgvConfiguration.Columns.Count - 4)
					return;

				for(int i = 0; i < _lineUp.FurnaceBank.FeedStreams.Count; i++)
				{
					double sum = 0.0;
					foreach(FurnaceLineUp furnaceLineUp in _lineUp.FurnaceLineUps)
						sum += furnaceLineUp.FeedStreamAllocations[i].Allocation;
					dgvConfiguration[i + 4, _totalsRow.Index].Value = sum;
				}
			}
			else
			{
				// Skips the update while the totals column is missing or the grid has fewer rows
				// than furnaces.
				if(null == _totalsColumn || _lineUp.FurnaceLineUps.Count > dgvConfiguration.RowCount)
					return;

				for(int i = 0; i < _lineUp.FurnaceLineUps.Count; i++)
				{
					double sum = 0.0;
					foreach(FeedStreamAllocation feed in _lineUp.FurnaceLineUps[i].FeedStreamAllocations)
						sum += feed.Allocation;
					dgvConfiguration[_totalsColumn.Index, i + 1].Value = sum;
				}
			}
		}

		/// <summary>
		/// Switches layout by line-up type: by feed it stripes columns and shows a totals row, by
		/// furnace it stripes rows and shows a totals column. Each branch removes the other
		/// branch's totals.
		/// </summary>
		private void SetGridPattern()
		{
			LineUpType lineUpType = _lineUp.LineUpType;

			if(LineUpType.FeedAllocation == lineUpType)
			{
				// Remove any cell patterns
				dgvConfiguration.AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle();


				// Stripe columns and add a totals row
				for(int i = 5; i < dgvConfiguration.ColumnCount; i += 2)
				{
					dgvConfiguration.Columns[i].DefaultCellStyle = this._alternateStyle.Clone();
					dgvConfiguration.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				}
				if(null != this._totalsColumn)
				{
					dgvConfiguration.Columns.Remove(this._totalsColumn);
					this._totalsColumn = null;
				}
				if(null == _totalsRow)
				{
					// The totals row is added after the furnace rows, and every cell in it is
					// read-only and uses the grey of column 0.
					int whichRow = dgvConfiguration.Rows.Add();
					_totalsRow = dgvConfiguration.Rows[whichRow];
					dgvConfiguration[2, whichRow] = new DataGridViewTextBoxCell();
					Color bkColor = dgvConfiguration.Columns[0].DefaultCellStyle.BackColor;
					for (int i = 0; i < dgvConfiguration.ColumnCount; i++)
					{
						dgvConfiguration[i, whichRow].ReadOnly = true;
						dgvConfiguration[i, whichRow].Style.BackColor = bkColor;
					}
					dgvConfiguration[0, _totalsRow.Index].Value = Resources.Totals;
				}
			}
			else
			{
				// Stripe rows and add a totals column
				for(int i = 5; i < dgvConfiguration.ColumnCount; i += 2)
				{
					// Undoes the column striping by sharing the neighbouring column's style.
					dgvConfiguration.Columns[i].DefaultCellStyle = dgvConfiguration.Columns[i - 1].DefaultCellStyle;
				}
				// Add style here
				dgvConfiguration.AlternatingRowsDefaultCellStyle = this._alternateStyle.Clone();

				if(null != this._totalsRow)
				{
					dgvConfiguration.Rows.Remove(this._totalsRow);
					this._totalsRow = null;
				}
				if(null == _totalsColumn)
				{
					// Cloned from the name column for its grey read-only look. Frozen is cleared
					// because the clone copies it, and this column sits at the right end.
					_totalsColumn = (DataGridViewColumn)cFurnaceName.Clone();
					_totalsColumn.Frozen = false;
					_totalsColumn.HeaderText = Resources.Totals;
					_totalsColumn.ReadOnly = true;
					_totalsColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
					dgvConfiguration.Columns.Add(_totalsColumn);
				}
			}
		}

		/// <summary>
		/// Whether two furnace are in the same load balancing group
		/// </summary>
		/// <param name="furnaceIndex1"></param>
		/// <param name="furnaceIndex2"></param>
		/// <returns></returns>
		private bool SameGroup(int furnaceIndex1, int furnaceIndex2)
		{
			// Furnaces group together only if they share furnace type and regression set name and
			// have exactly equal allocations for every feed stream. The same index is used for the
			// bank's furnaces and the line-up's entries.
			if(_furnaceBank.Furnaces[furnaceIndex1].Type != _furnaceBank.Furnaces[furnaceIndex2].Type || _lineUp.FurnaceLineUps[furnaceIndex1].RegressionSetName != _lineUp.FurnaceLineUps[furnaceIndex2].RegressionSetName)
				return false;

			for(int i = 0; i < _furnaceBank.FeedStreams.Count; i++)
			{
				if(_lineUp.FurnaceLineUps[furnaceIndex1].FeedStreamAllocations[i].Allocation != _lineUp.FurnaceLineUps[furnaceIndex2].FeedStreamAllocations[i].Allocation)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Save/recalculate the line up loading balance
		/// </summary>
		private void AssignLoadBalanceGroups()
		{
			// Groups are numbered from 1 in the order of their first member, and 0 means the
			// furnace has no partner. Example: if furnaces A and C match and B matches neither, A
			// and C get 1 and B keeps 0.
			int groupIndex = 0;

			for(int i = 0; i < this._furnaceBank.Furnaces.Count; i++)
				dgvConfiguration[this.cGroup.Index, i + 1].Value = 0;

			for(int i = 0; i < this._furnaceBank.Furnaces.Count; i++)
			{
				// A non-zero value means the furnace already joined an earlier group.
				if(System.Convert.ToInt32(dgvConfiguration[this.cGroup.Index, i + 1].Value, SysGlobalization.CultureInfo.CurrentCulture) == 0)
				{
					for(int j = i + 1; j < this._furnaceBank.Furnaces.Count; j++)
					{
						if(SameGroup(i, j))
						{
							groupIndex++;
							// Starting at k = i includes furnace i itself, since SameGroup(i, i)
							// is true.
							for(int k = i; k < this._furnaceBank.Furnaces.Count; k++)
							{
								if(SameGroup(i, k))
									dgvConfiguration[this.cGroup.Index, k + 1].Value = groupIndex;
							}
							break;
						}
					}
				}
			}
		}

		private void SetFeedStreamHeader(int columnIndex, string headerName)
		{
			// Empty names are ignored, so clearing a header combo leaves the stored header
			// unchanged.
			if (!string.IsNullOrEmpty(headerName))
			{
				// Callers pass only feed column indexes, which BuildLineUpTable registered.
				FeedStreamHeader fsh = _columnFeedStreamHeader[columnIndex];

				if (fsh != null)
					fsh.FeedHeader = _lineUp.FurnaceBank.GetFeedHeaderByName(headerName);
			}
		}

		#endregion

		#region Data grid handling

		/// <summary>
		/// Writes each edit into the model during validation, before the grid commits it; setting
		/// e.Cancel keeps the cell in edit mode.
		/// </summary>
		private void dgvConfiguration_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			double ddvFlow = 0.0;

			if (e.RowIndex == 0)			// Ignore row 0
			{
				// Row 0 feed columns carry the header selection for that stream.
				if (e.ColumnIndex > 3 && e.ColumnIndex - 4 < _lineUp.FurnaceLineUps[e.RowIndex].FeedStreamAllocations.Count)
					SetFeedStreamHeader(e.ColumnIndex, e.FormattedValue.ToString());
			}
			else
			{
				// Excludes the totals row, whose index is one past the last furnace row.
				if(e.RowIndex -1 < _lineUp.FurnaceLineUps.Count)			// Ignore group column and row 0
				{
					int iFurnaceIndex = e.RowIndex - 1;
					if(e.ColumnIndex == 2)		// Regression set column
					{
						_lineUp.FurnaceLineUps[e.RowIndex - 1].RegressionSetName = e.FormattedValue.ToString();
						// The regression set is part of the grouping key, so groups are
						// recomputed.
						AssignLoadBalanceGroups();
					}
					else if(e.ColumnIndex > 3 && e.ColumnIndex - 4 < _lineUp.FurnaceLineUps[iFurnaceIndex].FeedStreamAllocations.Count)
					{
						// Empty text leaves ddvFlow at 0, so clearing a cell stores an allocation
						// of zero. NumberStyles.Any also accepts forms such as thousands
						// separators in the current culture. Examples: "" stores 0.0, while "-1"
						// and "abc" are rejected.
						if(string.IsNullOrEmpty(e.FormattedValue.ToString()) || Double.TryParse(e.FormattedValue.ToString(), System.Globalization.NumberStyles.Any, SysGlobalization.CultureInfo.CurrentCulture, out ddvFlow))
						{
                            if (ddvFlow < 0.0)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                _lineUp.FurnaceLineUps[iFurnaceIndex].FeedStreamAllocations[e.ColumnIndex - 4].Allocation = ddvFlow;
                                // Allocations are part of the grouping key, so groups are
                                // recomputed.
                                AssignLoadBalanceGroups();
                            }
						}
						else
						{
							e.Cancel = true;
						}
					}
				}
			}
		}

		#endregion

		#region UI events

		private void tbName_TextChanged(object sender, EventArgs e)
		{
			// Written straight into the model; a cancel undoes it through the saved copy in
			// ShowDlg.
			_lineUp.Name = tbName.Text;
		}

		private void tbDescription_TextChanged(object sender, EventArgs e)
		{
			_lineUp.Description = tbDescription.Text;
		}

		private void cbIsDefault_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void tbName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Keeps focus in the name box while _lineUp.IsValidName rejects the text.
			e.Cancel = !IsValidName();
		}

		private bool IsValidName()
		{
			if(!_lineUp.IsValidName(tbName.Text, _furnaceBank))
			{
				errorProvider1.SetError(tbName, Resources.LineupNameUnique);
				return false;
			}

			errorProvider1.SetError(tbName, "");
			return true;
		}

		private void tbName_Validated(object sender, EventArgs e)
		{
			errorProvider1.SetError(tbName, "");
		}

		private void LineUpDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only an OK close is checked; any other result closes without checks.
			if(DialogResult.OK == DialogResult)
			{
				// A name error still showing blocks the close.
				e.Cancel = !String.IsNullOrEmpty(errorProvider1.GetError(tbName));
				if(!e.Cancel)
				{
					// Next comes the line-up's own validity check. On failure the error sits on
					// the OK button until the next grid edit clears it.
					e.Cancel = !_lineUp.IsValid();
					if(e.Cancel)
					{
						errorProvider1.SetError(bOK, Resources.LineupNonZero);
						errorProvider1.SetIconAlignment(bOK, ErrorIconAlignment.MiddleLeft);
					}
					else
						errorProvider1.SetError(bOK, "");
				}
			}
		}

		private void dgvConfiguration_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			errorProvider1.SetError(bOK, "");
		}

		private void bHelp_Click(object sender, EventArgs e)
		{
            ECHelpSupport.ShowSchedulerHelpTopic(this, "HIDD_Line_up_Configuration");
		}

		private void dgvConfiguration_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Shows zero as blank in the group, feed and totals cells below row 0, so furnaces
			// without a group and unused feeds look empty. A null value converts to 0 and is
			// blanked too.
			if(e.ColumnIndex > 2 && e.RowIndex > 0 && System.Convert.ToDouble(e.Value, SysGlobalization.CultureInfo.CurrentCulture) == 0.0)
			{

				e.Value = "";
				e.FormattingApplied = true;
			}
		}

		private void dgvConfiguration_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// The editor uses the grid's plain background instead of a stripe colour.
			e.CellStyle.BackColor = dgvConfiguration.DefaultCellStyle.BackColor;
		}

		private void LineUpTypeChanged(object sender, EventArgs e)
		{
			// Wired only to rbByFurnace, which raises CheckedChanged both when checked and when
			// unchecked, so one handler covers both buttons.
			if(rbByFeed.Checked)
				_lineUp.LineUpType = LineUpType.FeedAllocation;
			else
				_lineUp.LineUpType = LineUpType.FurnaceAllocation;
			UpdateRadioButtons();
			SetGridPattern();
			SetTotals();
			// No message while the form is still being set up before ShowDialog, when
			// UpdateRadioButtons sets the buttons.
			if(Visible)
				Support.MessageBoxShow(this, Resources.LineupChangeMsg, Resources.LineupChangedCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

        private void LineUpPriorityChanged(object sender, EventArgs e)
        {
            // Wired only to rbMaximiseFlow, which fires on both check and uncheck, like the type
            // handler.
            if (rbHonourSplits.Checked)
            {
                _lineUp.LineUpPriority = LineUpPriority.HonourSplitSettings;
            }
            else
            {
                _lineUp.LineUpPriority = LineUpPriority.MaximizeFlow;
            }
        }

        private void dgvConfiguration_SelectionChanged(object sender, EventArgs e)
        {
            SetLineupLockButton();
        }

        private void cbLockSplit_CheckedChanged(object sender, EventArgs e)
        {
            if (_lineUp.LineUpType == LineUpType.FeedAllocation)
            {
                DataGridViewCell currentCell = dgvConfiguration.CurrentCell;
                if (currentCell != null && currentCell.ColumnIndex > 3 && currentCell.RowIndex > 0 &&
                    currentCell.RowIndex - 1 < _lineUp.FurnaceLineUps.Count &&
                    (currentCell.ColumnIndex - 4) < _lineUp.FurnaceLineUps[currentCell.RowIndex - 1].FeedStreamAllocations.Count)
                {
                    _lineUp.FurnaceLineUps[currentCell.RowIndex - 1].FeedStreamAllocations[currentCell.ColumnIndex - 4].IsLocked =
                        cbLockSplit.Checked;
                    // Refreshes the checkbox text and icon, and repaints the cell so its padlock
                    // appears or disappears.
                    SetLineupLockButton();
                    dgvConfiguration.InvalidateCell(currentCell);
                }
            }
        }

        private void dgvConfiguration_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Draws a padlock only in locked feed cells of furnace rows, in feed mode, using the
            // same bounds checks as the lock button.
            if (_lineUp.LineUpType == LineUpType.FeedAllocation &&
                e.ColumnIndex > 3 &&
                e.RowIndex > 0 &&
                e.RowIndex - 1 < _lineUp.FurnaceLineUps.Count &&
                (e.ColumnIndex - 4) < _lineUp.FurnaceLineUps[e.RowIndex - 1].FeedStreamAllocations.Count &&
                _lineUp.FurnaceLineUps[e.RowIndex - 1].FeedStreamAllocations[e.ColumnIndex - 4].IsLocked)
            {
                // Paints the cell normally, draws the padlock at its left edge, then repaints the
                // text on top. Example: a 22-pixel-high cell and a 16-pixel icon put the icon 3
                // pixels below the cell's top.
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

                Image locked = Resources.PadLockClosed;

                System.Drawing.Rectangle dest = new Rectangle(
                    e.CellBounds.X + 1,
                    e.CellBounds.Y + ((e.CellBounds.Height - locked.Height) / 2),
                    locked.Width, locked.Height);

                e.Graphics.DrawImage(locked, dest);
                e.Paint(e.ClipBounds, DataGridViewPaintParts.ContentForeground);

                // Stops the grid painting the cell again over the padlock.
                e.Handled = true;
            }
        }

        private void dgvConfiguration_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after CellValidating has stored the value, so totals reflect the new
            // allocation.
            SetTotals();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the error provider and the tooltip.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LineUpDlg));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			this.pName = new System.Windows.Forms.Panel();
            this.pPriority = new System.Windows.Forms.Panel();
            this.rbMaximiseFlow = new System.Windows.Forms.RadioButton();
            this.rbHonourSplits = new System.Windows.Forms.RadioButton();
            this.lPriority = new System.Windows.Forms.Label();
            this.pLineUpType = new System.Windows.Forms.Panel();
            this.rbByFurnace = new System.Windows.Forms.RadioButton();
            this.rbByFeed = new System.Windows.Forms.RadioButton();
            this.lType = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
			this.tbName = new System.Windows.Forms.TextBox();
			this.lDescription = new System.Windows.Forms.Label();
			this.lName = new System.Windows.Forms.Label();
			this.pButtons = new System.Windows.Forms.Panel();
			this.bCancel = new System.Windows.Forms.Button();
			this.bHelp = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.dgvConfiguration = new System.Windows.Forms.DataGridView();
			this.cFurnaceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cFurnaceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cRegressionSet = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.cGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cFeedstreamTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pLockButton = new System.Windows.Forms.Panel();
			this.cbLockSplit = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lLPGroupExplanation = new System.Windows.Forms.Label();
			this.lFeedAllocationNote = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pName.SuspendLayout();
            this.pPriority.SuspendLayout();
            this.pLineUpType.SuspendLayout();
			this.pButtons.SuspendLayout();
			this.gbConfiguration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvConfiguration)).BeginInit();
			this.pLockButton.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// pName
			// 
			this.pName.Controls.Add(this.pPriority);
            this.pName.Controls.Add(this.lPriority);
			this.pName.Controls.Add(this.pLineUpType);
			this.pName.Controls.Add(this.lType);
			this.pName.Controls.Add(this.tbDescription);
			this.pName.Controls.Add(this.tbName);
			this.pName.Controls.Add(this.lDescription);
			this.pName.Controls.Add(this.lName);
			resources.ApplyResources(this.pName, "pName");
			this.pName.Name = "pName";
			// 
            // pPriority
            // 
            resources.ApplyResources(this.pPriority, "pPriority");
            this.pPriority.Controls.Add(this.rbMaximiseFlow);
            this.pPriority.Controls.Add(this.rbHonourSplits);
            this.pPriority.Name = "pPriority";
            // 
            // rbMaximiseFlow
            // 
            resources.ApplyResources(this.rbMaximiseFlow, "rbMaximiseFlow");
            this.rbMaximiseFlow.Checked = true;
            this.rbMaximiseFlow.Name = "rbMaximiseFlow";
            this.rbMaximiseFlow.TabStop = true;
            this.rbMaximiseFlow.UseVisualStyleBackColor = true;
            this.rbMaximiseFlow.CheckedChanged += new System.EventHandler(this.LineUpPriorityChanged);
            // 
            // rbHonourSplits
            // 
            resources.ApplyResources(this.rbHonourSplits, "rbHonourSplits");
            this.rbHonourSplits.Name = "rbHonourSplits";
            this.rbHonourSplits.UseVisualStyleBackColor = true;
            // 
            // lPriority
            // 
            resources.ApplyResources(this.lPriority, "lPriority");
            this.lPriority.Name = "lPriority";
            // 
            // pLineUpType
            // 
            resources.ApplyResources(this.pLineUpType, "pLineUpType");
            this.pLineUpType.Controls.Add(this.rbByFurnace);
            this.pLineUpType.Controls.Add(this.rbByFeed);
            this.pLineUpType.Name = "pLineUpType";
            // 
            // rbByFurnace
            // 
            resources.ApplyResources(this.rbByFurnace, "rbByFurnace");
            this.rbByFurnace.Checked = true;
            this.rbByFurnace.Name = "rbByFurnace";
            this.rbByFurnace.TabStop = true;
            this.rbByFurnace.UseVisualStyleBackColor = true;
            this.rbByFurnace.CheckedChanged += new System.EventHandler(this.LineUpTypeChanged);
            // 
            // rbByFeed
            // 
            resources.ApplyResources(this.rbByFeed, "rbByFeed");
            this.rbByFeed.Name = "rbByFeed";
            this.rbByFeed.UseVisualStyleBackColor = true;
            // 
            // lType
            // 
            resources.ApplyResources(this.lType, "lType");
            this.lType.Name = "lType";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.TextChanged += new System.EventHandler(this.tbDescription_TextChanged);
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            this.tbName.Validating += new System.ComponentModel.CancelEventHandler(this.tbName_Validating);
            this.tbName.Validated += new System.EventHandler(this.tbName_Validated);
            // 
            // lDescription
            // 
            resources.ApplyResources(this.lDescription, "lDescription");
            this.lDescription.Name = "lDescription";
            // 
            // lName
            // 
            resources.ApplyResources(this.lName, "lName");
            this.lName.Name = "lName";
            // 
            // pButtons
            // 
            this.pButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pButtons.Controls.Add(this.bCancel);
            this.pButtons.Controls.Add(this.bHelp);
            this.pButtons.Controls.Add(this.bOK);
            resources.ApplyResources(this.pButtons, "pButtons");
            this.pButtons.Name = "pButtons";
            // 
            // bCancel
            // 
            this.bCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            this.bCancel.UseVisualStyleBackColor = false;
            // 
            // bHelp
            // 
            this.bHelp.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bHelp, "bHelp");
            this.bHelp.Name = "bHelp";
            this.bHelp.UseVisualStyleBackColor = false;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // bOK
            // 
            this.bOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bOK, "bOK");
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Name = "bOK";
            this.bOK.UseVisualStyleBackColor = false;
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.Controls.Add(this.dgvConfiguration);
            this.gbConfiguration.Controls.Add(this.pLockButton);
            this.gbConfiguration.Controls.Add(this.panel1);
            resources.ApplyResources(this.gbConfiguration, "gbConfiguration");
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.TabStop = false;
            // 
            // dgvConfiguration
            // 
            this.dgvConfiguration.AllowUserToAddRows = false;
            this.dgvConfiguration.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dgvConfiguration.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvConfiguration.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvConfiguration.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConfiguration.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFurnaceName,
            this.cFurnaceType,
            this.cRegressionSet,
            this.cGroup,
            this.cFeedstreamTemplate});
            resources.ApplyResources(this.dgvConfiguration, "dgvConfiguration");
            this.dgvConfiguration.MultiSelect = false;
            this.dgvConfiguration.Name = "dgvConfiguration";
            this.dgvConfiguration.RowHeadersVisible = false;
            this.dgvConfiguration.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvConfiguration.StandardTab = true;
            this.dgvConfiguration.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvConfiguration_CellBeginEdit);
            this.dgvConfiguration.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvConfiguration_CellFormatting);
            this.dgvConfiguration.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvConfiguration_CellValidating);
            this.dgvConfiguration.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConfiguration_CellEndEdit);
            this.dgvConfiguration.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvConfiguration_CellPainting);
            this.dgvConfiguration.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvConfiguration_EditingControlShowing);
            this.dgvConfiguration.SelectionChanged += new System.EventHandler(this.dgvConfiguration_SelectionChanged);
            // 
            // cFurnaceName
            // 
            this.cFurnaceName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.cFurnaceName.DefaultCellStyle = dataGridViewCellStyle2;
            this.cFurnaceName.Frozen = true;
            resources.ApplyResources(this.cFurnaceName, "cFurnaceName");
            this.cFurnaceName.Name = "cFurnaceName";
            this.cFurnaceName.ReadOnly = true;
            this.cFurnaceName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cFurnaceType
            // 
            this.cFurnaceType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.cFurnaceType.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.cFurnaceType, "cFurnaceType");
            this.cFurnaceType.Name = "cFurnaceType";
            this.cFurnaceType.ReadOnly = true;
            this.cFurnaceType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cRegressionSet
            // 
            this.cRegressionSet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.cRegressionSet, "cRegressionSet");
            this.cRegressionSet.Name = "cRegressionSet";
            // 
            // cGroup
            // 
            this.cGroup.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.DimGray;
            this.cGroup.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.cGroup, "cGroup");
            this.cGroup.Name = "cGroup";
            this.cGroup.ReadOnly = true;
            this.cGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cFeedstreamTemplate
            // 
            this.cFeedstreamTemplate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.cFeedstreamTemplate.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.cFeedstreamTemplate, "cFeedstreamTemplate");
            this.cFeedstreamTemplate.Name = "cFeedstreamTemplate";
            this.cFeedstreamTemplate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pLockButton
            // 
            this.pLockButton.BackColor = System.Drawing.SystemColors.Control;
            this.pLockButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pLockButton.Controls.Add(this.cbLockSplit);
            resources.ApplyResources(this.pLockButton, "pLockButton");
            this.pLockButton.Name = "pLockButton";
            // 
            // cbLockSplit
            // 
            this.cbLockSplit.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cbLockSplit.Image = global::BelneLia.Ethylene.Config.Properties.Resources.PadLockOpen;
            resources.ApplyResources(this.cbLockSplit, "cbLockSplit");
            this.cbLockSplit.Name = "cbLockSplit";
            this.toolTip1.SetToolTip(this.cbLockSplit, resources.GetString("cbLockSplit.ToolTip"));
            this.cbLockSplit.UseVisualStyleBackColor = false;
            this.cbLockSplit.CheckedChanged += new System.EventHandler(this.cbLockSplit_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lLPGroupExplanation);
            this.panel1.Controls.Add(this.lFeedAllocationNote);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lLPGroupExplanation
            // 
            resources.ApplyResources(this.lLPGroupExplanation, "lLPGroupExplanation");
            this.lLPGroupExplanation.Name = "lLPGroupExplanation";
            // 
            // lFeedAllocationNote
            // 
            resources.ApplyResources(this.lFeedAllocationNote, "lFeedAllocationNote");
            this.lFeedAllocationNote.Name = "lFeedAllocationNote";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // LineUpDlg
            // 
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.gbConfiguration);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.pName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "LineUpDlg";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LineUpDlg_FormClosing);
            this.pName.ResumeLayout(false);
            this.pName.PerformLayout();
            this.pPriority.ResumeLayout(false);
            this.pPriority.PerformLayout();
            this.pLineUpType.ResumeLayout(false);
            this.pLineUpType.PerformLayout();
			this.pButtons.ResumeLayout(false);
			this.gbConfiguration.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvConfiguration)).EndInit();
			this.pLockButton.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion        
    }
}
