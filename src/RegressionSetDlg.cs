/*
 * Edits one regression set of a furnace type in place, with a way back. ShowDlg makes a new set
 * when none is given, copies the set, and shows EditForm. EditForm builds a weight grid with one
 * row per feed type and feedstock pair, taken from the chosen case's results, downloading them
 * when needed, or else from the furnace type's feedstocks. The grid's validation and end-edit
 * handlers keep every weight cell a non-negative double, and Apply writes the cells into the set
 * on OK. On Cancel, ShowDlg removes a new set or copies the saved state back into an edited one;
 * the screening button writes the chosen case into the live set before OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Dialog that adds or edits one regression set of a furnace type: name, description, simulation case,
    /// the weights of its feed types and feedstocks, and (through <see cref="ScreenSpyroResultsDlg"/>) the
    /// screening of its runs against output limits.
    /// </summary>
    public static class RegressionSetDlg
    {
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        /// <param name="furnaceType">The furnace type of the set.</param>
        /// <param name="regSet">The set to edit, or null to add a new set based on the default simulation case.</param>
        public static void ShowDlg(IWin32Window owner, FurnaceType furnaceType, RegressionDataSet regSet)
        {
            bool isNew = regSet == null;
            if (isNew)
            {
                // The number starts one past the current count and climbs until the name is free:
                // with sets "Regression set 1", "Regression set 2" and "Regression set 4", it
                // starts at 4, finds that taken and settles on "Regression set 5".
                int number = furnaceType.RegressionSets.Count + 1;
                while (furnaceType.GetRegressionSetByName("Regression set " + number.ToString(CultureInfo.InvariantCulture)) != null)
                {
                    number++;
                }

                regSet = furnaceType.NewRegressionSet("Regression set " + number.ToString(CultureInfo.InvariantCulture));
                // Starting from the default case makes the combo box preselect it, so OK can be
                // enabled without the user choosing a case.
                regSet.SimulationCase = furnaceType.DefaultSimulationCase;
            }

            // Cancel puts back the case, weights, screening, status and changed flag of an edited set.
            RegressionDataSet original = new RegressionDataSet(furnaceType, regSet.Name);
            original.CopyFrom(regSet);
            original.Status = regSet.Status;
            original.Changed = regSet.Changed;
            // The form is disposed only after Apply has run, so its controls still hold the edited
            // values when Apply reads them.
            using (EditForm form = new EditForm(furnaceType, regSet))
            {
                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    form.Apply();
                }
                else if (isNew)
                {
                    // A new set is taken out of the furnace type's list again, so a cancelled add
                    // leaves nothing behind.
                    furnaceType.RegressionSets.Remove(regSet);
                }
                else
                {
                    regSet.CopyFrom(original);
                    regSet.Status = original.Status;
                    regSet.Changed = original.Changed;
                }
            }
        }

        /// <summary>
        /// The dialog window.
        /// </summary>
        private sealed class EditForm : Form
        {
            private readonly FurnaceType _furnaceType;
            /// <summary>
            /// The set is the live object, not a copy: bScreen_Click changes it before OK, which is
            /// why ShowDlg keeps a copy to restore from.
            /// </summary>
            private readonly RegressionDataSet _regSet;
            private readonly TextBox tbName = new TextBox();
            private readonly TextBox tbDescription = new TextBox();
            private readonly ComboBox cbSimulationCase = new ComboBox();
            private readonly DataGridView dgvWeights = new DataGridView();
            private readonly Button bScreen = new Button();
            private readonly Button bOK = new Button();
            private readonly Button bCancel = new Button();

            /// <summary>
            /// Initialises a new instance of the <see cref="EditForm"/> class.
            /// </summary>
            /// <param name="furnaceType">The furnace type.</param>
            /// <param name="regSet">The set.</param>
            public EditForm(FurnaceType furnaceType, RegressionDataSet regSet)
            {
                this._furnaceType = furnaceType;
                this._regSet = regSet;
                this.Text = "Regression Set - " + furnaceType.Name;
                this.ClientSize = new Size(600, 440);
                this.MinimumSize = new Size(480, 360);
                this.StartPosition = FormStartPosition.CenterParent;
                this.ShowInTaskbar = false;
                this.MinimizeBox = false;

                this.Controls.Add(new Label { Text = "&Name:", Location = new Point(12, 15), AutoSize = true });
                this.tbName.Location = new Point(110, 12);
                this.tbName.Size = new Size(478, 20);
                this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                this.tbName.TabIndex = 0;
                this.tbName.Text = regSet.Name;
                // Each keystroke re-checks the name, because OK depends on it being non-empty and
                // unused by another set.
                this.tbName.TextChanged += (s, e) => this.UpdateControls();

                this.Controls.Add(new Label { Text = "&Description:", Location = new Point(12, 41), AutoSize = true });
                this.tbDescription.Location = new Point(110, 38);
                this.tbDescription.Size = new Size(478, 20);
                this.tbDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                this.tbDescription.TabIndex = 1;
                this.tbDescription.Text = regSet.Description;

                this.Controls.Add(new Label { Text = "&Simulation case:", Location = new Point(12, 67), AutoSize = true });
                this.cbSimulationCase.Location = new Point(110, 64);
                this.cbSimulationCase.Size = new Size(300, 21);
                // DropDownList limits the choice to the furnace type's own cases; if the set's
                // case is not among them, nothing is selected and OK stays disabled.
                this.cbSimulationCase.DropDownStyle = ComboBoxStyle.DropDownList;
                this.cbSimulationCase.TabIndex = 2;
                foreach (SimulationCase simulationCase in furnaceType.SimulationCases)
                {
                    this.cbSimulationCase.Items.Add(new CaseItem(simulationCase));
                    if (simulationCase == regSet.SimulationCase)
                    {
                        // SelectedIndex is set before the SelectedIndexChanged handler is
                        // attached, so it does not trigger a fill; the grid is filled once, at the
                        // end of the constructor.
                        this.cbSimulationCase.SelectedIndex = this.cbSimulationCase.Items.Count - 1;
                    }
                }

                // A new case rebuilds the grid from the weights stored in the set, so grid edits
                // not yet applied are not carried over.
                this.cbSimulationCase.SelectedIndexChanged += (s, e) => this.FillWeights();

                this.Controls.Add(new Label { Text = "&Weights (a run's weight is feed type weight x feedstock weight; 0 leaves it out):", Location = new Point(12, 96), AutoSize = true });
                this.dgvWeights.Location = new Point(12, 115);
                this.dgvWeights.Size = new Size(576, 276);
                this.dgvWeights.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.dgvWeights.AllowUserToAddRows = false;
                this.dgvWeights.AllowUserToDeleteRows = false;
                this.dgvWeights.RowHeadersVisible = false;
                this.dgvWeights.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.dgvWeights.TabIndex = 3;
                this.dgvWeights.Columns.Add("cFeedType", "Feed type");
                this.dgvWeights.Columns.Add("cFeedstock", "Feedstock");
                this.dgvWeights.Columns.Add("cFeedTypeWeight", "Feed type weight");
                this.dgvWeights.Columns.Add("cFeedstockWeight", "Feedstock weight");
                this.dgvWeights.Columns.Add("cTotal", "Run weight");
                // Only the two weight columns can be edited. The handlers and Apply use the
                // indices 0 feed type, 1 feedstock, 2 feed type weight, 3 feedstock weight and 4
                // run weight.
                this.dgvWeights.Columns[0].ReadOnly = true;
                this.dgvWeights.Columns[1].ReadOnly = true;
                this.dgvWeights.Columns[4].ReadOnly = true;
                this.dgvWeights.CellValidating += this.dgvWeights_CellValidating;
                this.dgvWeights.CellEndEdit += this.dgvWeights_CellEndEdit;

                this.bScreen.Text = "S&creen Results...";
                this.bScreen.Location = new Point(12, 405);
                this.bScreen.Size = new Size(120, 23);
                this.bScreen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.bScreen.TabIndex = 4;
                this.bScreen.Click += this.bScreen_Click;

                this.bOK.Text = "OK";
                this.bOK.Location = new Point(432, 405);
                this.bOK.Size = new Size(75, 23);
                this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                this.bOK.DialogResult = DialogResult.OK;
                this.bOK.TabIndex = 5;

                this.bCancel.Text = "Cancel";
                this.bCancel.Location = new Point(513, 405);
                this.bCancel.Size = new Size(75, 23);
                this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                this.bCancel.DialogResult = DialogResult.Cancel;
                this.bCancel.TabIndex = 6;

                this.AcceptButton = this.bOK;
                this.CancelButton = this.bCancel;
                this.Controls.AddRange(new Control[] { this.tbName, this.tbDescription, this.cbSimulationCase, this.dgvWeights, this.bScreen, this.bOK, this.bCancel });
                ECHelpSupport.SetConfigHelpTopic(this, "Regression_Set_Dialog_Box");
                // The first fill also runs UpdateControls, so OK and Screen start in the right
                // state.
                this.FillWeights();
            }

            /// <summary>
            /// Gets the simulation case chosen.
            /// </summary>
            private SimulationCase SelectedCase => (this.cbSimulationCase.SelectedItem as CaseItem)?.Case;

            /// <summary>
            /// Writes the edits into the set.
            /// </summary>
            public void Apply()
            {
                // The name is trimmed in the same way as in the uniqueness check, so the stored
                // name is the one that was checked.
                this._regSet.Name = this.tbName.Text.Trim();
                this._regSet.Description = this.tbDescription.Text;
                this._regSet.SimulationCase = this.SelectedCase;
                // Every row is written, edited or not. The casts work only because AddRow stores
                // doubles and CellEndEdit converts each edit back to a double.
                foreach (DataGridViewRow row in this.dgvWeights.Rows)
                {
                    this._regSet.SetWeights((string)row.Cells[0].Value, (string)row.Cells[1].Value, (double)row.Cells[2].Value, (double)row.Cells[3].Value);
                }

                this._regSet.Refresh();
            }

            /// <summary>
            /// Lists the feed types and feedstocks of the chosen case's results (downloading them when
            /// missing and a database is connected), or else of the furnace type, with their weights.
            /// </summary>
            private void FillWeights()
            {
                this.dgvWeights.Rows.Clear();
                SimulationCase simulationCase = this.SelectedCase;
                // A download is attempted only for a simulated case whose results are not yet
                // loaded and only when a database is connected; otherwise the grid falls back to
                // the furnace type's feedstocks.
                if (simulationCase != null && simulationCase.SimulationResults == null && simulationCase.IsSimulated && DBSupport.DBIsConnected)
                {
                    using (new WaitCursor(this))
                    {
                        OrionUIDatabase db = new OrionUIDatabase();
                        db.Connect(DBSupport.OrionDB);
                        db.DownloadSimulationResults(simulationCase);
                    }
                }

                // Result rows usually repeat a feed type and feedstock pair across runs, so the
                // list of keys keeps one grid row per pair.
                List<string> seen = new List<string>();
                if (simulationCase != null && simulationCase.SimulationResults != null)
                {
                    foreach (SimulationResult result in simulationCase.SimulationResults)
                    {
                        this.AddRow(result.GetAttributeValue("feedstockType"), result.GetAttributeValue("feedstockName"), seen);
                    }
                }
                else
                {
                    foreach (FeedstockType feedstockType in this._furnaceType.FeedstockTypes)
                    {
                        foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                        {
                            this.AddRow(feedstockType.Name, feedstock.Name, seen);
                        }
                    }
                }

                // Screen depends on the case having results, which the download above may just
                // have supplied.
                this.UpdateControls();
            }

            /// <summary>
            /// Adds a weight row once per feed type and feedstock.
            /// </summary>
            /// <param name="feedType">The feed type.</param>
            /// <param name="feedstock">The feedstock.</param>
            /// <param name="seen">The rows already added.</param>
            private void AddRow(string feedType, string feedstock, List<string> seen)
            {
                // The newline keeps pairs apart: feed type "A" with feedstock "B" gives "A\nB".
                // The lookup is a linear search over the pairs added so far.
                string key = feedType + "\n" + feedstock;
                if (seen.Contains(key))
                {
                    return;
                }

                seen.Add(key);
                // A missing weight counts as 1. If the set has feed type weight 0.5 but no entry
                // for the feedstock, the row shows 0.5, 1 and run weight 0.5.
                double typeWeight = 1.0;
                double feedstockWeight = 1.0;
                FeedTypeInputWeight typeInput = this._regSet.GetFeedstockTypeWeight(feedType);
                if (typeInput != null)
                {
                    typeWeight = typeInput.Weight;
                    FeedstockInputWeight feedstockInput = typeInput.GetFeedstockWeight(feedstock);
                    if (feedstockInput != null)
                    {
                        feedstockWeight = feedstockInput.Weight;
                    }
                }

                this.dgvWeights.Rows.Add(feedType, feedstock, typeWeight, feedstockWeight, typeWeight * feedstockWeight);
            }

            /// <summary>
            /// Enables OK for a non-empty name not used by another set, and screening when there are results.
            /// </summary>
            private void UpdateControls()
            {
                string name = this.tbName.Text.Trim();
                RegressionDataSet other = this._furnaceType.GetRegressionSetByName(name);
                // The set's own current name is allowed; only a name held by a different set
                // disables OK, as does an empty name or no chosen case.
                this.bOK.Enabled = name.Length > 0 && (other == null || other == this._regSet) && this.SelectedCase != null;
                // Screening needs loaded results; the fallback list from the furnace type is not
                // enough.
                this.bScreen.Enabled = this.SelectedCase != null && this.SelectedCase.SimulationResults != null;
            }

            /// <summary>
            /// Refuses a weight that is not a non-negative number.
            /// </summary>
            /// <param name="sender">The source of the event.</param>
            /// <param name="e">The event data.</param>
            private void dgvWeights_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
            {
                // Only the two weight columns are checked; the other columns cannot be edited.
                if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
                {
                    double value;
                    // Parsing follows the current culture, so in a culture with a decimal comma
                    // "1,5" is 1.5. Text that is not a number, or a negative value, keeps the cell
                    // in edit mode with the row's error text set.
                    if (!double.TryParse(Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value < 0.0)
                    {
                        this.dgvWeights.Rows[e.RowIndex].ErrorText = "A weight is a number of 0 or more.";
                        e.Cancel = true;
                    }
                }
            }

            /// <summary>
            /// Stores an edited weight as a number, copies a feed type weight to the rows of that feed type and updates the run weights.
            /// </summary>
            /// <param name="sender">The source of the event.</param>
            /// <param name="e">The event data.</param>
            private void dgvWeights_CellEndEdit(object sender, DataGridViewCellEventArgs e)
            {
                DataGridViewRow edited = this.dgvWeights.Rows[e.RowIndex];
                edited.ErrorText = string.Empty;
                // The edit arrives as text and is stored back as a double, using the culture the
                // validation parsed with, so the double casts in Apply and below hold.
                double value = Convert.ToDouble(edited.Cells[e.ColumnIndex].Value, CultureInfo.CurrentCulture);
                edited.Cells[e.ColumnIndex].Value = value;
                // The set keeps one weight per feed type, so a feed type weight typed into one row
                // is copied to all rows of that feed type. For rows (A, x, 1, 2) and (A, y, 1, 3),
                // typing 0.5 in the first gives both rows 0.5 and run weights 1 and 1.5.
                foreach (DataGridViewRow row in this.dgvWeights.Rows)
                {
                    if (e.ColumnIndex == 2 && (string)row.Cells[0].Value == (string)edited.Cells[0].Value)
                    {
                        row.Cells[2].Value = value;
                    }

                    // Every row's run weight is recalculated, not only the edited row's, since a
                    // feed type edit can change several rows.
                    row.Cells[4].Value = (double)row.Cells[2].Value * (double)row.Cells[3].Value;
                }
            }

            /// <summary>
            /// Opens the screening of the runs against output limits.
            /// </summary>
            /// <param name="sender">The source of the event.</param>
            /// <param name="e">The event data.</param>
            private void bScreen_Click(object sender, EventArgs e)
            {
                // The chosen case is written into the live set before the screening opens, so the
                // screening works on the case shown even if OK is never pressed.
                this._regSet.SimulationCase = this.SelectedCase;
                ScreenSpyroResultsDlg.ShowDlg(this, this._regSet);
            }

            /// <summary>
            /// A simulation case shown by name in the combo box.
            /// </summary>
            private sealed class CaseItem
            {
                public CaseItem(SimulationCase simulationCase)
                {
                    this.Case = simulationCase;
                }

                public SimulationCase Case { get; }

                /// <summary>
                /// The combo box shows each item through ToString, so the case's name is what the
                /// user sees.
                /// </summary>
                public override string ToString()
                {
                    return this.Case.Name;
                }
            }
        }
    }
}
