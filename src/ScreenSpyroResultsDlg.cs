/*
 * Lets the user pick which simulation outputs screen the regression runs, give each an optional
 * lower and upper limit, and see which runs fall outside. ShowDlg saves the regression set's
 * screening parameters as XML, fills the dialog through InitialiseUI, and reads the saved copy
 * back if the dialog is cancelled. InitialiseUI puts every run in the grid, tracks each output's
 * simulated range and checks the outputs that already have screening parameters. Checking an
 * output adds a grid column that SetColumnData fills, and SetExcludedRunText counts the rows with
 * any out-of-range cell. Limit edits refresh that column, and bOK_Click rebuilds the screening
 * list from the checked outputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Config.Properties;
using BelneLia.Ethylene.Furnace;

namespace BelneLia.Ethylene.Config
{
    public partial class ScreenSpyroResultsDlg : Form
    {
        /// <summary>
        /// Set only by ShowDlg before InitialiseUI runs; every handler reads it, so the form is not
        /// usable through the bare constructor.
        /// </summary>
        private RegressionDataSet _regressionSet;
        /// <summary>
        /// Label text as designed, captured once so each recount replaces the number rather than
        /// appending another one.
        /// </summary>
        private string _excludedCountLabel;

        public ScreenSpyroResultsDlg()
        {
            InitializeComponent();
            ECHelpSupport.SetConfigHelpTopic(this, "Screen_Spyro_Results_Dialog_Box");
        }

        /// <summary>
        /// The snapshot is taken before InitialiseUI because InitialiseUI writes simulated limits
        /// into unchecked screening parameters; on Cancel those writes are undone by reading the
        /// snapshot back.
        /// </summary>
        public static void ShowDlg(Control parent, RegressionDataSet regressionSet)
        {
            using (var scrnDlg = new ScreenSpyroResultsDlg())
            using (var offlineStream = new MemoryStream())
            {
                // The wait cursor covers only the snapshot and grid setup, not the time the dialog
                // is open.
                using (var wc = new WaitCursor(parent))
                {
                    using (var xmlWriter = XmlWriter.Create(offlineStream))
                        regressionSet.WriteScreeningParametersToXml(xmlWriter);
                    scrnDlg._regressionSet = regressionSet;
                    scrnDlg.InitialiseUI();
                }
                if (scrnDlg.ShowDialog(parent) == DialogResult.Cancel)
                {
                    // The writer left the stream at its end, so it is rewound before the reader
                    // parses it.
                    offlineStream.Seek(0, SeekOrigin.Begin);
                    using (var xmlReader = XmlReader.Create(offlineStream))
                        regressionSet.ReadScreeningParametersFromXml(xmlReader);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // Runs on both disposing and finalizer paths, after the container has disposed its
            // components.
            if (toolTip1 != null)
            {
                toolTip1.RemoveAll();
                toolTip1 = null;
            }
            base.Dispose(disposing);
        }

        private void InitialiseUI()
        {
            clbSpyroParams.Items.Clear();
            // Items are OutputParam objects, and only keys found in the output table get one; the
            // grid's fixed columns are name, inputs and status.
            foreach (string key in FurnaceSupport.StandardFurnaceOutputs)
            {
                SpyroIOParam par = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroOutputs, key);
                if (par != null)
                {
                    var outputParam = new OutputParam(par.Key, par.UnitSet);
                    // Items start unchecked; checking them later in this method raises ItemCheck,
                    // which adds their grid columns.
                    _ = clbSpyroParams.Items.Add(outputParam, false); // outputparams aren't selected
                }
            }

            lMinUnits.Text = "";
            lMaxUnits.Text = "";
            _excludedCountLabel = lExcludedRuns.Text;

            int skippedFeedCount = 0;
            int maxOpCondCount = 0;
            int failedSimCount = 0;

            int feedCount = _regressionSet.SimulationCase.SimulationResults.Count;

            foreach (SimulationResult fc in _regressionSet.SimulationCase.SimulationResults)
            {
                int opCondCount = 1;
                string feed = fc.GetAttributeValue("feedstockName");
                // A feed with no runs still gets one row so it shows as skipped; its SpyroRun has
                // no values, so later screening shows "Run error" for it.
                if (fc.Runs.Count == 0)
                {
                    skippedFeedCount++;
                    DataGridViewRow row = dgvSpyroRuns.Rows[dgvSpyroRuns.Rows.Add()];
                    var runTag = new SpyroRun(string.Format(CultureInfo.InvariantCulture, "{0}", feed));
                    row.Tag = runTag;
                    row.Cells[0].Value = runTag.Name;
                    row.Cells[1].Value = "Feedstock skipped";
                    row.Cells[2].Value = fc.GetAttributeValue("feedstockProcessedDescription");
                    row.DefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
                }
                else

                    foreach (SimulationRun csr in fc.Runs)
                    {
                        DataGridViewRow row = dgvSpyroRuns.Rows[dgvSpyroRuns.Rows.Add()];
                        // opCondCount is post-incremented, so a feed with three runs yields names
                        // "feed : 1" to "feed : 3" and leaves opCondCount at 4.
                        var runTag = new SpyroRun(string.Format(CultureInfo.InvariantCulture, "{0} : {1}", feed, opCondCount++), csr);
                        row.Tag = runTag;
                        row.Cells[0].Value = runTag.Name;
                        row.Cells[1].Value = runTag.OpParams;
                        row.Cells[2].Value = csr.ResultTxt;
                        // Only runs not marked "Error" widen each output's simulated range, and
                        // MinValue and MaxValue follow that range as it grows.
                        if (csr.Result != "Error")
                        {
                            foreach (OutputParam param in clbSpyroParams.Items)
                            {
                                double dVal = runTag.ParamValues[param.ParameterName];
                                param.SimMinValue = param.SimMinValue < dVal ? param.SimMinValue : dVal;
                                param.MinValue = param.SimMinValue;
                                param.SimMaxValue = param.SimMaxValue > dVal ? param.SimMaxValue : dVal;
                                param.MaxValue = param.SimMaxValue;
                            }
                        }
                        else
                        {
                            // An errored run counts as failed only when it produced no values at
                            // all.
                            if (runTag.ParamValues.Count == 0)
                                failedSimCount++;
                        }
                    }
                // Stores the run count of the biggest feed; a skipped feed leaves opCondCount at 1
                // and adds 0.
                maxOpCondCount = opCondCount - 1 > maxOpCondCount ? opCondCount - 1 : maxOpCondCount;
            }

            lNoFeedstocks.Text += feedCount.ToString(CultureInfo.CurrentCulture);
            lSkippedFeeds.Text += skippedFeedCount.ToString(CultureInfo.CurrentCulture);
            lSimsPerFeed.Text += maxOpCondCount.ToString(CultureInfo.CurrentCulture);
            // Assumes every processed feed has the largest run count: 5 feeds, 1 skipped, at most
            // 3 runs each gives 12.
            lTotalSims.Text += (Convert.ToString(
                (feedCount - skippedFeedCount) * maxOpCondCount, CultureInfo.CurrentCulture));
            lFailedSims.Text += Convert.ToString(failedSimCount, CultureInfo.CurrentCulture);

            SetExcludedRunText();

            // Limits are copied from the stored screening parameter before SetItemChecked, because
            // checking fires ItemCheck and SetColumnData screens with whatever limits the item
            // holds at that moment.
            int i = 0;
            for (; i < clbSpyroParams.Items.Count; i++)
            {
                var outputParam = (OutputParam)clbSpyroParams.Items[i];
                ScreeningParameter param =
                    _regressionSet.GetScreeningParameter(outputParam.ParameterName);
                if (param != null)
                {
                    outputParam.MinChecked = param.MinChecked;
                    // A checked limit keeps the user's saved value; an unchecked one takes the
                    // simulated bound, written back into the stored parameter.
                    if (outputParam.MinChecked)
                        outputParam.MinValue = param.MinValue;
                    else
                        param.MinValue = outputParam.MinValue;
                    outputParam.MaxChecked = param.MaxChecked;
                    if (outputParam.MaxChecked)
                        outputParam.MaxValue = param.MaxValue;
                    else
                        param.MaxValue = outputParam.MaxValue;
                    clbSpyroParams.SetItemChecked(i, true);
                    // The first output that has a stored screening parameter becomes the selection
                    // shown in the limit panel.
                    if (clbSpyroParams.SelectedItem == null)
                        clbSpyroParams.SelectedIndex = i;
                }
            }
            // If nothing is checked, select the first item.
            if (clbSpyroParams.SelectedItem == null)
                clbSpyroParams.SelectedIndex = 0;
        }

        /// <summary>
        /// Status text is rebuilt from the cell tags each time, so it overwrites the run's own
        /// result text for every row with values.
        /// </summary>
        private void SetExcludedRunText()
        {
            int cnt = 0;

            foreach (DataGridViewRow row in dgvSpyroRuns.Rows)
            {
                // Rows with no values keep their status text and are never counted as excluded.
                if (((SpyroRun)row.Tag).ParamValues.Count != 0)
                {
                    row.Cells[2].Value = "OK [0]";

                    // Columns from index 3 on are the added output columns; one flagged cell is
                    // enough to exclude the row, so the scan stops there.
                    for (int i = 3; i < dgvSpyroRuns.ColumnCount; i++)
                        if (row.Cells[i].Tag != null && (bool)row.Cells[i].Tag)
                        {
                            cnt++;
                            row.Cells[2].Value = "User excluded result [-6010]";
                            break;
                        }
                }
            }

            lExcludedRuns.Text = _excludedCountLabel +
                Convert.ToString(cnt, CultureInfo.CurrentCulture);
        }

        private void clbSpyroParams_SelectedIndexChanged(object sender, EventArgs e) => SetMinMaxDisplay();

        /// <summary>
        /// Limits are stored in internal units and shown in the unit set's display units with five
        /// significant digits, so 1234.567 shows as "1234.6".
        /// </summary>
        private void SetMinMaxDisplay()
        {
            var param = (OutputParam)clbSpyroParams.SelectedItem;
            // Setting Checked here does not raise the Click handlers, so showing a parameter does
            // not change its limits.
            tbMinimumValue.Enabled = cbMinimumValue.Checked = param.MinChecked;
            tbMaximumValue.Enabled = cbMaximumValue.Checked = param.MaxChecked;
            if (param.UnitSet != null)
            {
                tbMinimumValue.Text = string.Format(CultureInfo.CurrentCulture, "{0:G5}", param.UnitSet.Display.External(param.MinValue));
                lMinUnits.Text = param.UnitSet.Display.ExternalUnit;
                tbMaximumValue.Text = string.Format(CultureInfo.CurrentCulture, "{0:G5}", param.UnitSet.Display.External(param.MaxValue));
                lMaxUnits.Text = param.UnitSet.Display.ExternalUnit;
            }
            else
            {
                tbMinimumValue.Text = string.Format(CultureInfo.CurrentCulture, "{0:G5}", param.MinValue);
                lMinUnits.Text = string.Empty;
                tbMaximumValue.Text = string.Format(CultureInfo.CurrentCulture, "{0:G5}", param.MaxValue);
                lMaxUnits.Text = string.Empty;
            }
        }

        private OutputParam GetSelectedParam() => (OutputParam)clbSpyroParams.SelectedItem;

        /// <summary>
        /// CurrentValue is the state before the change, so Unchecked means the item is being
        /// checked and needs a column.
        /// </summary>
        private void clbSpyroParams_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            var param = (OutputParam)clbSpyroParams.Items[e.Index];
            if (e.CurrentValue == CheckState.Unchecked) // change to checked later
            {
                var col = new DataGridViewTextBoxColumn
                {
                    HeaderText = param.ParameterName,
                    Tag = param
                };
                // The new column's index is stored on the item so SetColumnData and later removals
                // can find it.
                int columnIdx = dgvSpyroRuns.Columns.Add(col);
                param.ColumnIndex = columnIdx;
                SetColumnData(param);
            }
            else
            {
                var col = dgvSpyroRuns.Columns[param.ColumnIndex];
                // Removing a column shifts the later ones left, so each later item's index drops
                // by one to stay in step with the grid.
                foreach (OutputParam p in clbSpyroParams.Items)
                    if (p.ColumnIndex > param.ColumnIndex)
                        p.ColumnIndex--;
                param.ColumnIndex = -1;
                dgvSpyroRuns.Columns.Remove(col);
                SetExcludedRunText();
            }
        }

        /// <summary>
        /// Index -1 means the output has no column, so nothing is screened.
        /// </summary>
        private void SetColumnData(OutputParam param)
        {
            int colIndex = param.ColumnIndex;
            if (colIndex == -1) return;
            foreach (DataGridViewRow row in dgvSpyroRuns.Rows)
            {
                row.Cells[colIndex].ReadOnly = true;
                var run = (SpyroRun)row.Tag;
                if (run.ParamValues.Count == 0)
                {
                    row.Cells[colIndex].Value = "Run error";
                    row.Cells[colIndex].Style.BackColor = Color.LightGoldenrodYellow;
                }
                else
                {
                    // Limits are compared in internal units, and the value is converted to display
                    // units only for the text.
                    double dVal = run.ParamValues[param.ParameterName];
                    // The low test comes first, so a value below an active minimum is marked Low
                    // even if a maximum is also exceeded.
                    if (param.MinChecked && dVal < param.MinValue)
                    {
                        dVal = param.UnitSet?.Display.External(dVal) ?? dVal;
                        row.Cells[colIndex].Value = string.Format(CultureInfo.CurrentCulture, "Low : {0:G5}", dVal);
                        row.Cells[colIndex].Style.BackColor = Color.LightSteelBlue;
                        // The cell tag marks the row as excluded for SetExcludedRunText; the OK
                        // branch clears it to false.
                        row.Cells[colIndex].Tag = true;
                    }
                    else if (param.MaxChecked && dVal > param.MaxValue)
                    {
                        dVal = param.UnitSet?.Display.External(dVal) ?? dVal;
                        row.Cells[colIndex].Value = string.Format(CultureInfo.CurrentCulture, "High : {0:G5}", dVal);
                        row.Cells[colIndex].Style.BackColor = Color.SandyBrown;
                        row.Cells[colIndex].Tag = true;
                    }
                    else
                    {
                        dVal = param.UnitSet?.Display.External(dVal) ?? dVal;
                        row.Cells[colIndex].Value = string.Format(CultureInfo.CurrentCulture, "OK : {0:G5}", dVal);
                        row.Cells[colIndex].Style.BackColor = row.DefaultCellStyle.BackColor;
                        row.Cells[colIndex].Tag = false;
                    }
                }
            }
            // The exclusion count is redone after every column refresh, since one changed limit
            // can move rows in or out.
            SetExcludedRunText();
        }

        /// <summary>
        /// A CheckBox toggles Checked before it raises Click, so Checked already holds the new
        /// state here.
        /// </summary>
        private void cbMinimumValue_Click(object sender, EventArgs e)
        {
            OutputParam param = GetSelectedParam();
            param.MinChecked = cbMinimumValue.Checked;
            SetMinMaxDisplay();
            SetColumnData(param);
        }

        private void cbMaximumValue_Click(object sender, EventArgs e)
        {
            OutputParam param = GetSelectedParam();
            param.MaxChecked = cbMaximumValue.Checked;
            SetMinMaxDisplay();
            SetColumnData(param);
        }

        private void tbMinimumValue_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps focus in the box until the text parses, so Validated never sees bad
            // text.
            if (!double.TryParse(tbMinimumValue.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out _))
            {
                e.Cancel = true;
                errorProvider1.SetError(tbMinimumValue, Resources.InvalidValue);
            }
        }

        private void tbMinimumValue_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbMinimumValue, "");
            // Parse here uses the NumberStyles.Any of the validation, so text accepted above
            // parses here.
            double dVal = double.Parse(tbMinimumValue.Text, NumberStyles.Any, CultureInfo.CurrentCulture);
            OutputParam param = GetSelectedParam();
            // Typed text is in display units; it is converted back so it can be compared with
            // stored values.
            if (param.UnitSet != null)
                dVal = param.UnitSet.Display.Internal(dVal);
            param.MinValue = dVal;
            SetColumnData(param);
        }

        private void tbMaximumValue_Validating(object sender, CancelEventArgs e)
        {
            if (!double.TryParse(tbMaximumValue.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out _))
            {
                e.Cancel = true;
                errorProvider1.SetError(tbMaximumValue, Resources.InvalidValue);
            }
        }

        private void tbMaximumValue_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbMaximumValue, "");
            // Parses with the same style and culture that Validating accepted.
            double dVal = double.Parse(tbMaximumValue.Text, NumberStyles.Any, CultureInfo.CurrentCulture);
            OutputParam param = GetSelectedParam();
            if (param.UnitSet != null)
                dVal = param.UnitSet.Display.Internal(dVal);
            param.MaxValue = dVal;
            SetColumnData(param);
        }

        /// <summary>
        /// bOK has DialogResult OK, so this runs and then the dialog closes; ShowDlg then keeps the
        /// changes and skips the restore.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            // First remove current selection
            _regressionSet.ScreeningParameters.Clear();

            // Now select new checked items.
            for (int i = 0; i < clbSpyroParams.Items.Count; i++)
            {
                if (!clbSpyroParams.GetItemChecked(i))
                    continue;
                var param = (OutputParam)clbSpyroParams.Items[i];
                ScreeningParameter scrParam = _regressionSet.AddScreeningParameter(param.ParameterName);
                // Both the simulated range and the user limits are copied, along with which limits
                // are active.
                scrParam.SimMinValue = param.SimMinValue;
                scrParam.MinValue = param.MinValue;
                scrParam.MinChecked = param.MinChecked;
                scrParam.SimMaxValue = param.SimMaxValue;
                scrParam.MaxValue = param.MaxValue;
                scrParam.MaxChecked = param.MaxChecked;
            }
        }

        private void bHelp_Click(object sender, EventArgs e) =>
            ECHelpSupport.ShowConfigHelpTopic(this, "Screen_Spyro_Results_Dialog_Box");
    }
}
