using BelneLia.Common.Library;
using BelneLia.Ethylene.Furnace;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BelneLia.Ethylene.Config.Properties;
using static BelneLia.Ethylene.Common.ECSupport;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    ///     User Interface Control to configure feedstock blends
    /// </summary>
    public partial class FeedstockBlendsCtrl : UserControl
    {
        /// <summary>
        ///     Delegate used to determine if the data has changed
        /// </summary>
        public delegate void DataChanged();

        /// <summary>
        ///     A flag indicating any errors within the table of blend ratios
        /// </summary>
        private bool _blendErrors;

        /// <summary>
        ///     The furnace type that is being configured
        /// </summary>
        private FurnaceType _furnaceType;

        /// <summary>
        ///     A <see cref="DataChanged"/> handler to notify any changes to the data
        /// </summary>
        private DataChanged _onDataChanged;

        /// <summary>
        ///     The simulation case that is being configured
        /// </summary>
        private SimulationCase _simulationCase;

        /// <summary>
        ///     The constructor
        /// </summary>
        public FeedstockBlendsCtrl()
        {
            InitializeComponent();
            // The designer columns are removed from the grid but kept as templates. cSource is
            // re-added and cFeedstockName is cloned for each feedstock.
            dgvBlends.Columns.Clear();
        }

        /// <summary>
        ///     Event handler to notify when a change in the input data has been understood.
        /// </summary>
        public DataChanged OnDataChanged
        {
            get => _onDataChanged;
            set => _onDataChanged = value;
        }

        /// <summary>
        ///     Interface to pass the loaded simulation case into the configuration control
        /// </summary>
        /// <param name="simulationCase">The loaded simulation case</param>
        public void SetSimulationCase(SimulationCase simulationCase)
        {
            if (_simulationCase != simulationCase)
            {
                _simulationCase = simulationCase;
                _furnaceType = _simulationCase?.FurnaceType;
                if (_simulationCase != null)
                {
                    rbIndividualBlends.Checked =
                        _simulationCase.FeedstockBlends.BlendModel == BlendModel.IndividualBlends;
                    nudFillInFactor.Value = (decimal) _simulationCase.FillInLimit;
                }
                // With no simulation case, the current radio state is kept and only mirrored to
                // the other button.
                rbGlobalBlends.Checked = !rbIndividualBlends.Checked;
                bAutoBlend.Enabled = rbIndividualBlends.Checked;
                bDefineBlendSets.Enabled = bAutoBlend.Enabled;
                cbIgnorePrimaryFeedstocks.Checked = _simulationCase != null ? _simulationCase.IgnorePrimaryFeedstocks : false;
                BuildFeedstockTree();
                BuildBlendTable();
            }
        }

        /// <summary>
        ///     Helper method to notify any listeners of either a data change or chemistry change
        /// </summary>
        private void DoDataChanged()
        {
            if (_onDataChanged != null)
            {
                _onDataChanged();
            }
        }

        /// <summary>
        ///     Event handler to change the blend model for the feedstock blending procedure
        /// </summary>
        /// <param name="sender">The RadioButton that has been clicked</param>
        /// <param name="e">The click event arguments</param>
        private void BlendModelClick(object sender, EventArgs e)
        {
            if (_furnaceType == null)
            {
                return;
            }
            var feedBlends = _simulationCase.FeedstockBlends;

            //if the radio button for individual blends is selected but the current model is global
            //or if the radio button for global blends is selected but the current model is not global
            if ((rbIndividualBlends.Checked && feedBlends.BlendModel != BlendModel.IndividualBlends) ||
                (rbGlobalBlends.Checked && feedBlends.BlendModel != BlendModel.GlobalBlends))
            {
                //if the blend table has no feedstocks defined or the user approves the change
                if (dgvBlends.ColumnCount == 1 || Support.MessageBoxShow(this,
                        Resources.ChangeBlendModelText, Resources.ChangeBlendModelCaption,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    SetFeedstockBlends();
                }
                else
                {
                    // On refusal the radio buttons go back to the stored model so that the UI and
                    // the model agree again.
                    rbIndividualBlends.Checked = _simulationCase.FeedstockBlends.BlendModel ==
                                                 BlendModel.IndividualBlends;
                    rbGlobalBlends.Checked = !rbIndividualBlends.Checked;
                }
            }
        }

        /// <summary>
        ///     Interface method to handle changes to the feedstock blends
        /// </summary>
        private void SetFeedstockBlends()
        {
            if (_simulationCase == null)
            {
                return;
            }
            FeedstockBlends feedBlends = _simulationCase.FeedstockBlends;

            //the count of the blends changes when the blending model changes, so we
            //mustn't overwrite the blends with an incorrect total
            bool blendsChanged = false;

            //if the radio button for individual blends is selected but the current model is not individual
            if (rbIndividualBlends.Checked && feedBlends.BlendModel != BlendModel.IndividualBlends)
            {
                feedBlends.BlendModel = BlendModel.IndividualBlends;
                blendsChanged = true;
            }
            //if the radio button for global blends is selected but the current model is not global
            else if (rbGlobalBlends.Checked && feedBlends.BlendModel != BlendModel.GlobalBlends)
            {
                feedBlends.BlendModel = BlendModel.GlobalBlends;
                blendsChanged = true;
            }

            bAutoBlend.Enabled = rbIndividualBlends.Checked;
            bDefineBlendSets.Enabled = bAutoBlend.Enabled;

            // Names and ratios are cleared before both branches. When the model has just switched,
            // the rebuilt table therefore starts empty.
            feedBlends.FeedstockNames.Clear();
            feedBlends.Blends.Clear();

            // After a model switch the grid columns no longer match the cleared model, so the grid
            // is rebuilt from the model instead of being copied into it.
            if (blendsChanged)
            {
                BuildBlendTable();
            }
            else
            {
                foreach (DataGridViewRow row in dgvBlends.Rows)
                {
                    if (row.Index != dgvBlends.NewRowIndex)
                    {
                        foreach (DataGridViewColumn col in dgvBlends.Columns)
                        {
                            if (col.Index != 0)
                            {
                                // The model is rebuilt from the grid row by row. Cells are parsed
                                // with the current culture, and a source text that does not parse
                                // falls back to InputBlendValue. A null cell value throws here.
                                feedBlends.SetBlendValue(col.HeaderText, row.Index, double.Parse(dgvBlends[col.Index, row.Index].Value.ToString(), CultureInfo.CurrentCulture), (BlendSource)Support.ParseEnum(typeof(BlendSource), dgvBlends[0, row.Index].Value.ToString(), BlendSource.InputBlendValue));
                            }
                        }
                    }
                }
            }
            DoDataChanged();
        }

        /// <summary>
        ///     Helper method to construct the feedstock tree from the feedstocks as read
        ///     from the furnace type
        /// </summary>
        private void BuildFeedstockTree()
        {
            tvFeedstocks.Nodes.Clear();
            if (_simulationCase == null)
            {
                return;
            }

            lIgnoredFeedstocks.Visible = _simulationCase.RemoveIgnoredComponents && _simulationCase.SkipFeedstocks;
            if (_furnaceType != null)
            {
                foreach (FeedstockType feedstockType in _furnaceType.FeedstockTypes)
                {
                    TreeNode treeNode = new TreeNode(feedstockType.Name) {Tag = feedstockType};
                    foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                    {
                        // The prompt can appear once for each PINA feedstock found. A Yes answer
                        // converts them all, which stops later prompts in the same build.
                        if (feedstock.CharacterisationType == CharacterisationType.Pina)
                        {
                            ConvertPinaFeedstocks();
                        }
                        TreeNode child = new TreeNode(feedstock.Name);
                        if (_simulationCase.RemoveIgnoredComponents && _simulationCase.SkipFeedstocks &&
                            feedstock.FullAnalysis.PercentIgnored > _simulationCase.SkipThreshold)
                        {
                            child.Text += "*";
                        }
                        child.Tag = feedstock;
                        treeNode.Nodes.Add(child);
                    }

                    tvFeedstocks.Nodes.Add(treeNode);
                }
            }
            tvFeedstocks.ExpandAll();
            if (tvFeedstocks.Nodes.Count > 0)
            {
                tvFeedstocks.Nodes[0].EnsureVisible();
            }
        }

        /// <summary>
        ///     If any feedstocks are defined by their PINA, convert them to a full analysis so that the blending calculation
        ///     can properly factor each component of the blend
        /// </summary>
        private void ConvertPinaFeedstocks()
        {
            // No prompt is shown while hidden. VisibleChanged rebuilds the tree on show, so the
            // conversion is offered then.
            if (_furnaceType != null && Visible)
            {
                if (Support.MessageBoxShow(this,
                        Resources.ConvertPinaToFull, Resources.PinaConversion,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    foreach (FeedstockType feedstockType in _furnaceType.FeedstockTypes)
                    {
                        foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                        {
                            if (feedstock.CharacterisationType == CharacterisationType.Pina)
                            {
                                if (!SpyroWrapper.RunPinaToFullConversion(DBSupport.Log, feedstock))
                                {
                                    Support.MessageBoxShow(this, string.Format(CultureInfo.CurrentCulture, Resources.ConversionFailed, feedstock.Name, SpyroWrapper.LastResultMsg, SpyroWrapper.LastResultCode), Resources.PinaConversion);
                                    // After a failed conversion or a refusal the panel stays
                                    // disabled until it is shown again, when VisibleChanged
                                    // re-enables it.
                                    Enabled = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    Enabled = false;
                }
            }
        }

        /// <summary>
        ///     Event handler to enable or disable the feedstock add or remove buttons based on whether
        ///     each feedstock is already in the blending ratios
        /// </summary>
        /// <param name="sender">The feedstock tree</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> indicating which tree node has been selected</param>
        private void tvFeedstocks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            bAdd.Enabled = false;
            bRemove.Enabled = false;
            if (e.Node.Tag is SRFeedstock)
            {
                foreach (DataGridViewColumn column in dgvBlends.Columns)
                {
                    // Columns are matched by reference to the feedstock object kept in Tag, not by
                    // name.
                    if (column.Tag == e.Node.Tag)
                    {
                        bRemove.Enabled = true;
                        if (dgvBlends.CurrentCell != null)
                        {
                            // The current row is kept and the cursor moves to the selected
                            // feedstock's column, which keeps the grid in step with the tree.
                            dgvBlends.CurrentCell = dgvBlends[column.Index, dgvBlends.CurrentCell.RowIndex];
                        }
                        break;
                    }
                }

                bAdd.Enabled = !bRemove.Enabled;
            }
        }

        /// <summary>
        ///     Event handler to add a feedstock to the blends table
        /// </summary>
        /// <param name="sender">The Add button</param>
        /// <param name="e">The click event arguments</param>
        private void bAdd_Click(object sender, EventArgs e)
        {
            // SelectedNode is assumed to be set, because the button is only enabled after a
            // feedstock node has been selected.
            if (tvFeedstocks.SelectedNode.Tag is SRFeedstock)
            {
                AddFeedstock((SRFeedstock) tvFeedstocks.SelectedNode.Tag);
                bRemove.Enabled = true;
                bAdd.Enabled = !bRemove.Enabled;
                SetFeedstockBlends();
            }
        }

        /// <summary>
        ///     Helper method to add a new column to the blending table representing the provided feedstock
        /// </summary>
        /// <param name="feedstock">The feedstock for which a blending column will be created</param>
        private void AddFeedstock(SRFeedstock feedstock)
        {
            if (feedstock == null)
            {
                return;
            }
            var newColumn = (DataGridViewTextBoxColumn) cFeedstockName.Clone();
            newColumn.HeaderCell = new DataGridViewColumnHeaderCell(); // Mono's Clone shares the header cell
            newColumn.HeaderText = feedstock.Name;
            newColumn.Tag = feedstock;
            dgvBlends.Columns.Add(newColumn);
            foreach (DataGridViewRow row in dgvBlends.Rows)
            {
                // Every existing row, including the new-row placeholder, starts at zero for the
                // added feedstock.
                dgvBlends[newColumn.Index, row.Index].Value = 0d;
            }
        }

        /// <summary>
        ///     Helper method to build the table of blending ratios
        /// </summary>
        private void BuildBlendTable()
        {
            dgvBlends.Rows.Clear();
            dgvBlends.Columns.Clear();
            if (_simulationCase == null)
            {
                return;
            }

            FeedstockBlends feedBlends = _simulationCase.FeedstockBlends;

            //if a feedstock has been deleted, mark the blend ratios as dirty so they
            //are rebuilt with the current configuration
            bool blendsChanged = false;
            // The source column is always index 0. Every loop over the grid skips index 0 as the
            // non-numeric column.
            dgvBlends.Columns.Add(cSource);
            foreach (string feedstockName in feedBlends.FeedstockNames)
            {
                SRFeedstock feedstock = _furnaceType.GetFeedstockByName(feedstockName);

                //if a feedstock has been removed, mark the blends as being changed so that the
                //algorithm will remove the ratio for that feedstock
                if (feedstock != null)
                {
                    var newColumn = (DataGridViewTextBoxColumn) cFeedstockName.Clone();
                    newColumn.HeaderCell = new DataGridViewColumnHeaderCell(); // Mono's Clone shares the header cell
                    newColumn.Tag = feedstock;
                    newColumn.HeaderText = feedstock.Name;
                    // Values are stored as typed doubles but the column is declared as string.
                    // Readers convert through ToString and parse with the current culture.
                    newColumn.ValueType = typeof(string);
                    dgvBlends.Columns.Add(newColumn);
                }
                else
                {
                    blendsChanged = true;
                }
            }

            //don't add any empty rows when there are no columns or when the blends are empty
            if (feedBlends.Blends.Count > 0 && dgvBlends.ColumnCount > 1)
            {
                // Rows.Add(count) inserts rows ahead of the new-row placeholder. Grid row i
                // therefore matches model blend i, and column j shows the feedstock of its header.
                dgvBlends.Rows.Add(feedBlends.Blends.Count);
            }
            for (int i = 0; i < dgvBlends.Rows.Count; i++)
            {
                if (i == dgvBlends.NewRowIndex)
                {
                    dgvBlends[0, i].Value = BlendSource.InputBlendValue.ToString();
                }
                else
                {
                    dgvBlends[0, i].Value = feedBlends.BlendSources[i].ToString();
                }

                for (int j = 1; j < dgvBlends.Columns.Count; j++)
                {
                    if (i == dgvBlends.NewRowIndex)
                    {
                        dgvBlends[j, i].Value = 0d;
                    }
                    else
                    {
                        dgvBlends[j, i].Value = feedBlends.Blends[i][feedBlends.FeedstockNames.IndexOf(dgvBlends.Columns[j].HeaderText)];
                    }
                }
            }

            //if any feedstocks have been removed, rebuild the blend with the remaining feedstocks
            if (blendsChanged)
            {
                // This recursion ends because SetFeedstockBlends only calls BuildBlendTable when
                // the blend model changed, and nothing in this path changes it.
                SetFeedstockBlends();
            }

            dgvBlends.Refresh();
            CheckBlends();
            UpdateButtons();
        }

        /// <summary>
        ///     Event handler to clean up the newly added row when the user manually adds a row to
        ///     the blend ratios table
        /// </summary>
        /// <param name="sender">The blend ratios table</param>
        /// <param name="e">The row validation event arguments</param>
        private void dgvBlends_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            foreach (DataGridViewColumn column in dgvBlends.Columns)
            {
                if (column.Index == 0)
                {
                    dgvBlends[column.Index, e.Row.Index].Value = BlendSource.InputBlendValue.ToString();
                }
                else
                {
                    dgvBlends[column.Index, e.Row.Index].Value = 0d;
                }
            }
            CheckBlends();
            SetFeedstockBlends();
            UpdateButtons();
        }

        /// <summary>
        ///     Helper method to recheck the blend ratios after any change
        /// </summary>
        private void CheckBlends()
        {
            _blendErrors = false;
            foreach (DataGridViewRow row in dgvBlends.Rows)
            {
                if (row.Index != dgvBlends.NewRowIndex)
                {
                    double sum = 0.0;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.ColumnIndex > 0)
                        {
                            // Blank cells show as empty through CellFormatting but hold 0. A row
                            // only counts as valid when its feedstock ratios sum to more than
                            // zero.
                            sum += Convert.ToDouble(cell.Value, CultureInfo.CurrentCulture);
                        }
                    }
                    if (sum <= 0.0)
                    {
                        row.ErrorText = Resources.InvalidBlendValue;
                        _blendErrors = true;
                    }
                    else
                    {
                        row.ErrorText = "";
                    }
                }
            }
        }

        /// <summary>
        ///     Interface to indicate whether the table of blend ratios is valid
        /// </summary>
        public bool IsValid => !_blendErrors;

        /// <summary>
        ///     Event handler to remove the selected feedstock from the table of blend ratios
        /// </summary>
        /// <param name="sender">The Remove button</param>
        /// <param name="e">The button click event arguments</param>
        private void bRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn column in dgvBlends.Columns)
            {
                if (column.Tag == tvFeedstocks.SelectedNode.Tag)
                {
                    dgvBlends.Columns.Remove(column);
                    // Once only the source column remains, all rows are dropped and the
                    // placeholder is reset to the default source.
                    if (dgvBlends.ColumnCount == 1)
                    {
                        dgvBlends.Rows.Clear();
                        dgvBlends[0, dgvBlends.NewRowIndex].Value = BlendSource.InputBlendValue.ToString();
                        bRemove.Enabled = false;
                        bAdd.Enabled = !bRemove.Enabled;
                    }
                    SetFeedstockBlends();
                    // The loop must exit right after Remove, because the column collection has
                    // changed under the enumerator.
                    break;
                }
            }
        }

        /// <summary>
        ///     Event handler to select the feedstock in the tree to match the column that the user is editing
        /// </summary>
        /// <param name="sender">The table of blending ratios</param>
        /// <param name="e">Event arguments</param>
        private void dgvBlends_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvBlends.CurrentCell != null)
            {
                foreach (TreeNode node in tvFeedstocks.Nodes)
                {
                    foreach (TreeNode feedNode in node.Nodes)
                    {
                        if (feedNode.Tag == dgvBlends.Columns[dgvBlends.CurrentCell.ColumnIndex].Tag)
                        {
                            tvFeedstocks.SelectedNode = feedNode;
                            // This break only leaves the inner loop, so the outer loop keeps
                            // scanning the remaining types.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Event handler to validate a blend ratio entered by the user
        /// </summary>
        /// <param name="sender">The table of blending ratios</param>
        /// <param name="e">The cell validation event arguments</param>
        private void dgvBlends_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            double value = 0.0;
            if (e.ColumnIndex == 0)
            {
                return;
            }

            DataGridViewRow row = dgvBlends.Rows[e.RowIndex];
            // An empty entry leaves value at 0.0 and is checked as zero.
            if (string.IsNullOrEmpty(e.FormattedValue.ToString()) ||
                double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out value))
            {
                if (value < 0.0)
                {
                    row.ErrorText = Resources.ValueMustBeGEZero;
                }
                else
                {
                    double sum = 0.0;
                    for (int col = 1; col < dgvBlends.Columns.Count; col++)
                    {
                        if (col == e.ColumnIndex)
                        {
                            sum += value;
                        }
                        else
                        {
                            // The other cells still hold stored values, not the edited text, so
                            // they are parsed directly.
                            sum += double.Parse(dgvBlends[col, e.RowIndex].Value.ToString(), CultureInfo.CurrentCulture);
                        }
                    }

                    if (sum <= 0.0 && e.RowIndex != dgvBlends.NewRowIndex)
                    {
                        row.ErrorText = rbGlobalBlends.Checked ? Resources.SumBlendsGTZero : Resources.InvalidBlends;
                    }
                    else if (rbGlobalBlends.Checked && sum > 100.0)
                    {
                        row.ErrorText = Resources.SumBlendsMustBeLE100;
                    }
                    else
                    {
                        row.ErrorText = "";
                    }
                }
            }
            else
            {
                row.ErrorText = Resources.InvalidValue;
            }
            // Cancelling keeps the user in the cell until the error clears.
            e.Cancel = !string.IsNullOrEmpty(row.ErrorText);
        }

        /// <summary>
        ///     Automatically create blends for the currently loaded feedstocks.
        ///     Feedstocks with 2 or more feedstock types will be individual blends of each
        ///     feedstock in the feedstock type.
        ///     Blends of different feedstock types will result in every permutation of
        ///     blends between those feedstock types.
        /// </summary>
        /// <param name="sender">The button used to create individual blends automatically</param>
        /// <param name="e">The button click event arguments</param>
        private void bAutoBlend_Click(object sender, EventArgs e)
        {
            // Any existing blends are discarded without asking. Auto-blend is only enabled under
            // the individual blend model.
            FeedstockBlends blends = _simulationCase.FeedstockBlends;
            blends.FeedstockNames.Clear();
            blends.Blends.Clear();

            int blendNumber = 0;
            int totalFeedstocks = 0;

            int feedTypesWithValidFeeds = 0;

            //get the number of feedstock types containing at least one feedstock that passes filtering
            foreach (FeedstockType feedstockType in _furnaceType.FeedstockTypes)
            {
                int validFeedstockCount = 0;
                foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                {
                    if (IsFeedstockValid(_simulationCase, feedstock))
                    {
                        ++validFeedstockCount;
                    }
                }

                if (validFeedstockCount > 0)
                {
                    ++feedTypesWithValidFeeds;
                }
            }

            foreach (FeedstockType feedstockType in _furnaceType.FeedstockTypes)
            {
                int validFeedstockCount = 0;
                foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                {
                    if (IsFeedstockValid(_simulationCase, feedstock))
                    {
                        ++validFeedstockCount;
                    }
                }

                //if no feedstocks passed filtering, do not generate blends
                if (validFeedstockCount == 0)
                {
                    continue;
                }

                //if the feedstock type will contain a blend of more than one feedstock
                //then admit that a blend set will be defined
                if (validFeedstockCount > 1)
                {
                    ++blendNumber;
                }

                //if there are individual blends or the feedstock
                //type did not have any of its feedstocks loaded in the simulation case
                if (feedTypesWithValidFeeds > 1 || validFeedstockCount > 1)
                {
                    foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                    {
                        //ignore any non-active feedstocks
                        if (!IsFeedstockValid(_simulationCase, feedstock))
                        {
                            continue;
                        }
                        ++totalFeedstocks;

                        // Row 0 always receives every valid feedstock at ratio 1.0. SetBlendValue
                        // is called with row indices in any order, so it must extend the blend
                        // table as needed.
                        blends.SetBlendValue(feedstock.Name, 0, 1.0, BlendSource.PercentOfChargeToFurnace);
                        //if there is more than one feedstock of this type we need to make sure that the
                        //individual blends are linked to the weights of the feedstock type
                        if (feedTypesWithValidFeeds > 1 && validFeedstockCount > 1)
                        {
                            blends.SetBlendValue(feedstock.Name, blendNumber, 1.0, BlendSource.PercentOfChargeToFurnace);
                        }
                    }
                }
            }

            //if global blends create a blend between every feedstock
            if (feedTypesWithValidFeeds > 1 && totalFeedstocks > feedTypesWithValidFeeds)
            {
                ++blendNumber;
                foreach (FeedstockType feedstockType in _furnaceType.FeedstockTypes)
                {
                    foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                    {
                        //ignore any non-active feedstocks
                        if (!IsFeedstockValid(_simulationCase, feedstock))
                        {
                            continue;
                        }

                        // Each valid feedstock gets the count of all valid feedstocks divided by
                        // the size of its own type, and the size includes filtered-out feedstocks.
                        // Example: 6 valid feedstocks, with a type of 2 and a type of 4, give 3.0
                        // and 1.5.
                        blends.SetBlendValue(feedstock.Name, blendNumber, totalFeedstocks / (double) feedstockType.Feedstocks.Count, BlendSource.PercentOfChargeToFurnace);
                    }
                }
            }
            //if there are more than two different feedstock types generate blends between each feedstock type independently
            //this is for individual blends only
            if (feedTypesWithValidFeeds > 2)
            {
                // Every unordered pair of types (i < j) is visited once. Types with no valid
                // feedstock on either side are skipped, and blendNumber only advances for a pair
                // that is written.
                for (int i = 0; i < _furnaceType.FeedstockTypes.Count - 1; ++i)
                {
                    int feedCount = 0;
                    FeedstockType type1 = _furnaceType.FeedstockTypes[i];
                    foreach (SRFeedstock feedstock in type1.Feedstocks)
                    {
                        if (IsFeedstockValid(_simulationCase, feedstock))
                        {
                            ++feedCount;
                        }
                    }

                    if (feedCount <= 0)
                    {
                        continue;
                    }
                    for (int j = i + 1; j < _furnaceType.FeedstockTypes.Count; ++j)
                    {
                        int feedCount2 = 0;
                        FeedstockType type2 = _furnaceType.FeedstockTypes[j];
                        foreach (SRFeedstock feedstock in type2.Feedstocks)
                        {
                            if (IsFeedstockValid(_simulationCase, feedstock))
                            {
                                ++feedCount2;
                            }
                        }

                        if (feedCount2 <= 0)
                        {
                            continue;
                        }
                        ++blendNumber;
                        foreach (SRFeedstock feedstock in type1.Feedstocks)
                        {
                            //ignore any non-active feedstocks
                            if (!IsFeedstockValid(_simulationCase, feedstock))
                            {
                                continue;
                            }

                            // The shared ratio is the combined valid count of both types divided
                            // by the full size of type1. Example: 2 valid in type1, 3 valid in
                            // type2, and type1 holding 4 feedstocks gives 5 / 4 = 1.25 for each
                            // type1 feedstock.
                            blends.SetBlendValue(feedstock.Name, blendNumber, (feedCount + feedCount2) / (double)type1.Feedstocks.Count, BlendSource.PercentOfChargeToFurnace);
                        }
                        foreach (SRFeedstock feedstock in type2.Feedstocks)
                        {
                            //ignore any non-active feedstocks
                            if (!IsFeedstockValid(_simulationCase, feedstock))
                            {
                                continue;
                            }

                            // Same shared numerator as for type1, divided by the full size of
                            // type2, so type2 feedstocks in the pair get (feedCount + feedCount2)
                            // / type2.Feedstocks.Count.
                            blends.SetBlendValue(feedstock.Name, blendNumber, (feedCount + feedCount2) / (double)type2.Feedstocks.Count, BlendSource.PercentOfChargeToFurnace);
                        }
                    }
                }
            }

            // Fill-in blends are generated from the compositions of the blends built above, so
            // this must run after all SetBlendValue calls and before the table is rebuilt from the
            // model.
            ComponentDistributions compositions = BlendSetCtrl.GetComponentCompositions(false, _furnaceType, _simulationCase,
                blends, _simulationCase.IgnorePrimaryFeedstocks);
            BlendSetCtrl.GenerateFillInBlends(blends, _simulationCase.IgnorePrimaryFeedstocks ? 0 : totalFeedstocks, compositions, _furnaceType, _simulationCase);
            BuildBlendTable();
            DoDataChanged();
        }

        /// <summary>
        ///     Helper method to determine if a feedstock is valid according to the series of user-provided criteria
        /// </summary>
        /// <param name="simulationCase"><see cref="SimulationCase"/> containing skipping options.</param>
        /// <param name="feedstock">The <see cref="SRFeedstock"/> to verify</param>
        /// <returns>True if the feedstock meets all criteria, False otherwise</returns>
        private static bool IsFeedstockValid(SimulationCase simulationCase, SRFeedstock feedstock)
        {
            return !simulationCase.RemoveIgnoredComponents ||
                   !simulationCase.SkipFeedstocks ||
                   !(feedstock.FullAnalysis.PercentIgnored > simulationCase.SkipThreshold);
        }

        /// <summary>
        ///     Event handler to provide post-validation processing of the table of blending ratios
        /// </summary>
        /// <param name="sender">The blending ratio table</param>
        /// <param name="e">The cell validation arguments</param>
        private void dgvBlends_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvBlends[e.ColumnIndex, e.RowIndex].Value == null)
            {
                // A cleared cell is stored as 0 so that later parses and sums never see null.
                dgvBlends[e.ColumnIndex, e.RowIndex].Value = 0;
                dgvBlends.Refresh();
            }
        }

        /// <summary>
        ///     Event handler to execute the feedstock analysis tool
        /// </summary>
        /// <param name="sender">The Feedstock Analysis Button</param>
        /// <param name="e">The button click event arguments</param>
        private void bFeedstockAnalysis_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(this))
            {
                SetFeedstockBlends();
                ComponentDistributions compositions = BlendSetCtrl.GetComponentCompositions(true, _furnaceType, _simulationCase,
                    _simulationCase.FeedstockBlends, _simulationCase.IgnorePrimaryFeedstocks);
                ComponentDistributionDlg.Display(ParentForm, compositions, _furnaceType.Name);
            }
        }

        /// <summary>
        ///     Event handler to generate regression data sets for blend sets.  Gives users an option
        ///     to to upload them to the orion repository.
        /// </summary>
        /// <param name="sender">The Button that generates the blend sets</param>
        /// <param name="e">the button click event arguments</param>
        private void bDefineBlendSets_Click(object sender, EventArgs e)
        {
            if (BlendSetDlg.ShowForm(ParentForm, _simulationCase) == DialogResult.OK)
            {
                if (Support.MessageBoxShow(this,
                        Resources.ApplyBlendSetsText, Resources.ApplyBlendSetsCaption,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    FeedstockBlends blends = _simulationCase.FeedstockBlends;
                    blends.Clear();

                    RegressionDataSet masterDataSet = _furnaceType.NewRegressionSet("Master");

                    masterDataSet.SimulationCase = _simulationCase;
                    masterDataSet.FeedstockTypeWeights.Clear();
                    FeedTypeInputWeight typeWeights = null;

                    //set the individual blends to the maximum blended value and then normalize to ensure that
                    //they aren't weighted too highly in the regression
                    int maxBlendNum = 0;

                    foreach (BlendSet blendSet in _simulationCase.BlendSets)
                    {
                        // Blends are sorted by feed name before the blended feedstocks are
                        // created, so a blend's composition lines up with the sorted names.
                        blendSet.Blends.SortByFeedName();
                        for (int i = 0; i < blendSet.Blends.Blends.Count; ++i)
                        {
                            var feedCompositions = blendSet.Blends.Blends[i];
                            var blendedFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(blendSet.Blends.FeedstockNames, feedCompositions, _furnaceType);

                            //it's possible that we won't create a blended feedstock
                            if (blendedFeedstock != null)
                            {
                                //avoid duplicate weidghts
                                if (typeWeights == null || typeWeights.GetFeedstockWeight(blendedFeedstock.Name) == null)
                                {
                                    masterDataSet.SetWeights("Blend", blendedFeedstock.Name, 0, 0);
                                    if (typeWeights == null)
                                    {
                                        typeWeights = masterDataSet.GetFeedstockTypeWeight("Blend");
                                    }

                                    for (int j = 0; j < blendSet.Blends.FeedstockNames.Count; ++j)
                                    {
                                        blends.SetBlendValue(blendSet.Blends.FeedstockNames[j], maxBlendNum,
                                                             blendSet.Blends.Blends[i][j],
                                                             blendSet.Blends.BlendSources[i]);
                                    }
                                    // maxBlendNum counts the blends actually added, which keeps
                                    // the rows of the combined model contiguous.
                                    ++maxBlendNum;
                                }
                            }
                        }
                    }

                    blends.SortByFeedName();

                    foreach (BlendSet blendSet in _simulationCase.BlendSets)
                    {
                        FeedstockBlends curBlends = blendSet.Blends;

                        var masterSetName = _simulationCase.Name + "." + blendSet.Name;

                        RegressionDataSet regSet = _furnaceType.GetRegressionSetByName(masterSetName, true);
                        regSet.FeedstockTypeWeights.Clear();

                        //seed the regression set with all of the blends from the master set so that we will
                        //create a new regression set for every blend set
                        regSet.CopyFrom(masterDataSet);
                        regSet.Description = string.Format(CultureInfo.CurrentCulture, Resources.AutoRegSetDescription,
                                                           masterSetName);
                        typeWeights = regSet.GetFeedstockTypeWeight("Blend");

                        //activate the feedstock weights for this regression set
                        for (int i = 0; i < curBlends.Blends.Count; ++i)
                        {
                            var feedCompositions = curBlends.Blends[i];
                            var blendedFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(curBlends.FeedstockNames, feedCompositions, _furnaceType);

                            //it's possible that we won't create a blended feedstock
                            if (blendedFeedstock != null)
                            {
                                if (typeWeights != null)
                                {
                                    FeedstockInputWeight feedstockWeights = typeWeights.GetFeedstockWeight(blendedFeedstock.Name);
                                    if(feedstockWeights != null)
                                    {
                                        typeWeights.Weight = 1.0;
                                        feedstockWeights.Weight = 1.0;
                                    }
                                }
                            }
                        }
                    }
                    // The master set is only a template and does not stay in the furnace type.
                    _furnaceType.RegressionSets.Remove(masterDataSet);

                    //find all of the regression sets defined for this simulation case and delete them if they are not master regression sets
                    //master regression sets will be handled separately so as not to change previously defined weights
                    for (int i = _furnaceType.RegressionSets.Count - 1; i >= 0; --i)
                    {
                        var reg = _furnaceType.RegressionSets[i];
                        if (reg.SimulationCase == _simulationCase)
                        {
                            bool foundMatch = false;
                            foreach (BlendSet blend in _simulationCase.BlendSets)
                            {
                                var blendRegSetName = _simulationCase.Name + "." + blend.Name;
                                // Names are matched without regard to case, using the same
                                // "case.blendset" form as when they were created.
                                if (string.Compare(blendRegSetName, reg.Name, true, CultureInfo.CurrentCulture) == 0)
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }

                            if (!foundMatch)
                            {
                                _furnaceType.RegressionSets.Remove(reg);
                            }
                        }
                    }

                    //set the ignore primary setting to true as all blend sets require that the master have their feedstocks ignored
                    _simulationCase.IgnorePrimaryFeedstocks = true;
                    cbIgnorePrimaryFeedstocks.Checked = true;

                    BuildBlendTable();
                    DoDataChanged();
                    if (Support.MessageBoxShow(this, Resources.UpdateFurnaceType2, Resources.DBFurnaceTypeUpdate,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        OrionUIDatabase db = new OrionUIDatabase();
                        // The progress dialog is closed even when connecting or uploading throws.
                        // The exception itself is still passed up.
                        try
                        {
                            DBProgressDialog.ShowDBProgressDialog(ParentForm, Resources.DBFurnaceTypeUpdate);

                            db.Connect(DBSupport.OrionDB);

                            db.UploadFurnaceType(_furnaceType);
                            db.UploadRegressionSets(_furnaceType);
                        }
                        finally
                        {
                            DBProgressDialog.CloseProgressDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Event handler to save the 'ignore feedstocks' setting in the simulation case
        /// </summary>
        /// <param name="sender">The 'Ignore primary feedstocks' check box</param>
        /// <param name="e">checkbox state change event arguments</param>
        private void cbIgnorePrimaryFeedstocks_Click(object sender, EventArgs e)
        {
            _simulationCase.IgnorePrimaryFeedstocks = cbIgnorePrimaryFeedstocks.Checked;
            DoDataChanged();
        }

        /// <summary>
        ///     Event handler to set a native empty cell if its value is zero
        /// </summary>
        /// <param name="sender">The DataGrid</param>
        /// <param name="e">The event arguments containing the cell value to change</param>
        private void dgvBlends_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            //only format 0 values in the feedstock blends, not the source column
            if (e.ColumnIndex > 0 && Convert.ToDouble(e.Value, CultureInfo.CurrentCulture) == 0.0)
            {
                e.Value = "";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        ///     Event handler to recheck the blend ratios after the user deletes a row
        /// </summary>
        /// <param name="sender">The table of blending ratios</param>
        /// <param name="e">The deleted row event arguments</param>
        private void dgvBlends_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            CheckBlends();
            UpdateButtons();
            DoDataChanged();
        }

        /// <summary>
        ///     Helper method to enable the 'ignore primary feedstocks' option only when blends are defined
        /// </summary>
        private void UpdateButtons()
        {
            // RowCount includes the new-row placeholder, so 1 or fewer means no real blends. The
            // option is then forced off.
            if (dgvBlends.RowCount <= 1)
            {
                cbIgnorePrimaryFeedstocks.Checked = false;
                cbIgnorePrimaryFeedstocks.Enabled = false;
            }
            else
            {
                cbIgnorePrimaryFeedstocks.Enabled = true;
            }
        }

        /// <summary>
        ///     Event handler to recompute for changes to the feedstock blending table
        /// </summary>
        /// <param name="sender">The Feedstock Blending DataGrid</param>
        /// <param name="e">The cell change event arguemnts</param>
        private void dgvBlends_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CheckBlends();
            DoDataChanged();
        }

        /// <summary>
        ///     Event handler to save fill in factor
        /// </summary>
        /// <param name="sender">The fill in factor control</param>
        /// <param name="e">fill in factor value change</param>
        private void nudFillInFactor_ValueChanged(object sender, EventArgs e)
        {
            if (_simulationCase != null)
            {
                // FillInLimit is written straight to the case and listeners are not notified.
                _simulationCase.FillInLimit = (double) nudFillInFactor.Value;
            }
        }

        /// <summary>
        ///     Event handler to re-enable and rebuild this panel when it becomes visible
        /// </summary>
        /// <param name="sender">This control</param>
        /// <param name="e">visibility status event arguments</param>
        private void FeedstockBlendsCtrl_VisibleChanged(object sender, EventArgs e)
        {
            if(Visible)
            {
                Enabled = true;
                BuildFeedstockTree();
                BuildBlendTable();
            }
        }

        /// <summary>
        ///     Event handler to save changes to feedstock blends or common blending
        ///     options
        /// </summary>
        /// <param name="sender">this control</param>
        /// <param name="e">Leave event args</param>
        private void FeedstockBlendsCtrl_Leave(object sender, EventArgs e)
        {
            SetFeedstockBlends();
        }
    }
}
