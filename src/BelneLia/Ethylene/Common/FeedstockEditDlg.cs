/*
 * Edits one feedstock in a modal dialog whose two panels, the PINA analysis and the full analysis
 * grid, sit at the same place, with the characterisation combo choosing which is visible. The
 * constructor builds the controls, then fills them from the feedstock. Text is formatted and
 * parsed with the current culture, and boiling points are shown in display temperature units. The
 * grid total is recomputed into a scratch analysis after each cell edit and after Normalise. The
 * feedstock is changed only in bOK_Click, once every check passes, by copying fresh analyses into
 * it; Cancel or a failed check leaves it as it was.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The feedstock editor: name, characterisation type, the PINA analysis (fractions, specific
    /// gravity, distillation curve in display temperature units) and the full analysis (wt% per
    /// component). The feedstock is changed only on OK, after the values are checked.
    /// </summary>
    public class FeedstockEditDlg : Form
    {
        /// <summary>
        /// The boiling-point loops index this array by position up to
        /// PinaCharacterisation.BoilingPointCount, and bOK_Click passes exactly eight points, so
        /// the count and these eight labels must agree.
        /// </summary>
        private static readonly string[] BoilingPointLabels = { "IBP", "10 %", "30 %", "50 %", "70 %", "90 %", "95 %", "FBP" };

        private readonly SRFeedstock _feedstock;
        private readonly TextBox tbName = new TextBox();
        private readonly ComboBox cbCharacterisation = new ComboBox();
        private readonly Panel pPina = new Panel();
        private readonly Panel pFull = new Panel();
        private readonly TextBox tbDensity = new TextBox();
        private readonly TextBox[] tbPina = new TextBox[4];
        private readonly TextBox[] tbBoilingPoints = new TextBox[PinaCharacterisation.BoilingPointCount];
        private readonly DataGridView dgvComposition = new DataGridView();
        private readonly Label lTotal = new Label();
        private readonly Button bNormalise = new Button();
        private readonly Button bOK = new Button();
        private readonly Button bCancel = new Button();

        /// <summary>
        /// Creates the editor of a feedstock, filled with its values.
        /// </summary>
        public FeedstockEditDlg(SRFeedstock feedstock)
        {
            _feedstock = feedstock;
            // The controls must exist before SetUIData writes into them and sets the combo index,
            // which shows the right panel.
            InitializeComponent();
            SetUIData();
        }

        /// <summary>
        /// Tab indexes and positions are set by hand, with no designer file. pPina and pFull
        /// overlap exactly, so the layout only works while one of them is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Feedstock";
            ClientSize = new Size(520, 520);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            AddLabel(this, "Name:", 12, 15);
            tbName.Location = new Point(130, 12);
            tbName.Size = new Size(378, 20);
            tbName.TabIndex = 0;
            Controls.Add(tbName);

            AddLabel(this, "Characterisation:", 12, 44);
            cbCharacterisation.DropDownStyle = ComboBoxStyle.DropDownList;
            cbCharacterisation.Items.AddRange(new object[] { "PINA", "Full analysis" });
            cbCharacterisation.Location = new Point(130, 41);
            cbCharacterisation.Size = new Size(160, 21);
            cbCharacterisation.TabIndex = 1;
            cbCharacterisation.SelectedIndexChanged += cbCharacterisation_SelectedIndexChanged;
            Controls.Add(cbCharacterisation);

            // PINA panel
            pPina.Location = new Point(12, 72);
            pPina.Size = new Size(496, 400);
            pPina.TabIndex = 2;
            string[] pinaLabels = { "n-Paraffins, wt%:", "Iso-paraffins, wt%:", "Naphthenes, wt%:", "Aromatics, wt%:" };
            for (int i = 0; i < tbPina.Length; i++)
            {
                AddLabel(pPina, pinaLabels[i], 0, 3 + 28 * i);
                tbPina[i] = AddTextBox(pPina, 118, 28 * i, i);
            }
            AddLabel(pPina, "Specific gravity:", 0, 3 + 28 * 4);
            tbDensity.Location = new Point(118, 28 * 4);
            tbDensity.Size = new Size(100, 20);
            tbDensity.TabIndex = 4;
            pPina.Controls.Add(tbDensity);
            string unit = Units.Temperature.Display.ExternalUnit;
            for (int i = 0; i < tbBoilingPoints.Length; i++)
            {
                AddLabel(pPina, "ASTM " + BoilingPointLabels[i] + ", " + unit + ":", 250, 3 + 28 * i);
                tbBoilingPoints[i] = AddTextBox(pPina, 380, 28 * i, 5 + i);
            }
            Controls.Add(pPina);

            // Full analysis panel
            pFull.Location = new Point(12, 72);
            pFull.Size = new Size(496, 400);
            pFull.TabIndex = 3;
            dgvComposition.Location = new Point(0, 0);
            dgvComposition.Size = new Size(496, 364);
            dgvComposition.AllowUserToAddRows = false;
            dgvComposition.AllowUserToDeleteRows = false;
            dgvComposition.RowHeadersVisible = false;
            dgvComposition.TabIndex = 0;
            dgvComposition.Columns.Add("cComponent", "Component");
            dgvComposition.Columns.Add("cDescription", "Description");
            dgvComposition.Columns.Add("cFraction", "wt%");
            dgvComposition.Columns[0].ReadOnly = true;
            dgvComposition.Columns[1].ReadOnly = true;
            dgvComposition.Columns[1].Width = 220;
            dgvComposition.CellEndEdit += dgvComposition_CellEndEdit;
            pFull.Controls.Add(dgvComposition);
            lTotal.Location = new Point(0, 375);
            lTotal.Size = new Size(300, 20);
            pFull.Controls.Add(lTotal);
            bNormalise.Text = "Normalise";
            bNormalise.Location = new Point(421, 370);
            bNormalise.Size = new Size(75, 23);
            bNormalise.TabIndex = 1;
            bNormalise.Click += bNormalise_Click;
            pFull.Controls.Add(bNormalise);
            Controls.Add(pFull);

            bOK.Text = "OK";
            bOK.Location = new Point(352, 485);
            bOK.Size = new Size(75, 23);
            bOK.TabIndex = 4;
            bOK.Click += bOK_Click;
            Controls.Add(bOK);
            bCancel.Text = "Cancel";
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(433, 485);
            bCancel.Size = new Size(75, 23);
            bCancel.TabIndex = 5;
            Controls.Add(bCancel);
            AcceptButton = bOK;
            CancelButton = bCancel;
            ResumeLayout(false);
            PerformLayout();
        }

        private static void AddLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Location = new Point(x, y);
            parent.Controls.Add(label);
        }

        private static TextBox AddTextBox(Control parent, int x, int y, int tabIndex)
        {
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x, y);
            textBox.Size = new Size(100, 20);
            textBox.TabIndex = tabIndex;
            parent.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Uses the same culture that TryRead and TryReadComposition parse with, so a shown value
        /// reads back unchanged.
        /// </summary>
        private static string Format(double value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Fills the controls from the feedstock.
        /// </summary>
        private void SetUIData()
        {
            tbName.Text = _feedstock.Name;
            // Any type other than Full shows PINA. The index starts at -1, so setting it always
            // raises SelectedIndexChanged and hides one panel.
            cbCharacterisation.SelectedIndex = _feedstock.CharacterisationType == CharacterisationType.Full ? 1 : 0;
            PinaCharacterisation pina = _feedstock.PinaAnalysis;
            tbPina[0].Text = Format(pina.PinaNParaffins);
            tbPina[1].Text = Format(pina.PinaIsoParaffins);
            tbPina[2].Text = Format(pina.PinaNaphthenics);
            tbPina[3].Text = Format(pina.PinaAromatics);
            tbDensity.Text = Format(pina.Density);
            UnitConverter temperature = Units.Temperature.Display;
            double[] bp = pina.BoilingPoints;
            // A stored 0.0 means the point is not given and shows as an empty box; otherwise the
            // internal value is converted to the display unit.
            for (int i = 0; i < bp.Length; i++)
                tbBoilingPoints[i].Text = bp[i] == 0.0 ? string.Empty : Format(temperature.External(bp[i]));
            dgvComposition.Rows.Clear();
            foreach (ComponentEntry entry in _feedstock.FullAnalysis.Composition)
                dgvComposition.Rows.Add(entry.Component, entry.Description, Format(entry.ComponentFraction));
            UpdateTotal();
        }

        private void cbCharacterisation_SelectedIndexChanged(object sender, EventArgs e)
        {
            pPina.Visible = cbCharacterisation.SelectedIndex == 0;
            pFull.Visible = !pPina.Visible;
        }

        private void dgvComposition_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            UpdateTotal();
        }

        /// <summary>
        /// Reads the grid into a full analysis; false when a cell is not a number.
        /// </summary>
        private bool TryReadComposition(FullCharacterisation analysis)
        {
            // Cleared first, so the analysis holds only what the grid gives now.
            analysis.Clear();
            bool ok = true;
            foreach (DataGridViewRow row in dgvComposition.Rows)
            {
                double value;
                // A cell may hold a string written by Format or one typed in, so it goes through
                // Convert.ToString before it is parsed.
                string text = Convert.ToString(row.Cells[2].Value, CultureInfo.CurrentCulture);
                // An empty cell counts as 0 wt%.
                if (string.IsNullOrEmpty(text))
                    value = 0.0;
                else if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    row.Cells[2].ErrorText = "Not a number";
                    ok = false;
                    // The loop goes on after a bad cell, so every bad cell gets its error mark and
                    // not only the first.
                    continue;
                }
                // Clears a mark left by an earlier failed read once the cell parses.
                row.Cells[2].ErrorText = string.Empty;
                analysis.SetFraction((string)row.Cells[0].Value, value);
            }
            return ok;
        }

        private void UpdateTotal()
        {
            FullCharacterisation analysis = new FullCharacterisation();
            // A scratch analysis is used, so showing the total never touches the feedstock; any
            // bad cell shows "-" in place of a partial sum.
            if (TryReadComposition(analysis))
                lTotal.Text = string.Format(CultureInfo.CurrentCulture, "Total: {0:F3} wt%", analysis.Total);
            else
                lTotal.Text = "Total: -";
        }

        private void bNormalise_Click(object sender, EventArgs e)
        {
            FullCharacterisation analysis = new FullCharacterisation();
            // With a bad cell nothing is changed; the cells keep their error marks as feedback.
            if (!TryReadComposition(analysis))
                return;
            analysis.Normalise(false);
            foreach (DataGridViewRow row in dgvComposition.Rows)
                row.Cells[2].Value = Format(analysis.GetComponentByName((string)row.Cells[0].Value).ComponentFraction);
            UpdateTotal();
        }

        private static bool TryRead(TextBox textBox, out double value)
        {
            // Blank or whitespace-only text reads as 0 and counts as valid, the same as an unset
            // value.
            if (textBox.Text.Trim().Length == 0)
            {
                value = 0.0;
                return true;
            }
            return double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>
        /// Checks the values; when they hold, stores them in the feedstock and closes with OK.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            string error = null;
            if (!_feedstock.IsValidName(tbName.Text.Trim()))
                error = "The feedstock name must be given and differ from every other feedstock's name.";

            PinaCharacterisation pina = new PinaCharacterisation();
            double[] values = new double[5];
            // Each check runs only while error is still null, so just the first problem is
            // reported.
            for (int i = 0; i < 4 && error == null; i++)
            {
                if (!TryRead(tbPina[i], out values[i]))
                    error = "A PINA fraction is not a number.";
            }
            if (error == null && !TryRead(tbDensity, out values[4]))
                error = "The specific gravity is not a number.";
            double[] bp = new double[PinaCharacterisation.BoilingPointCount];
            UnitConverter temperature = Units.Temperature.Display;
            for (int i = 0; i < bp.Length && error == null; i++)
            {
                if (!TryRead(tbBoilingPoints[i], out bp[i]))
                    error = "A boiling point is not a number.";
                else if (tbBoilingPoints[i].Text.Trim().Length > 0)
                    bp[i] = temperature.Internal(bp[i]);
            }
            pina.SetComposition(values[0], values[1], values[2], values[3]);
            pina.Density = values[4];
            pina.SetBoilingPoints(bp[0], bp[1], bp[2], bp[3], bp[4], bp[5], bp[6], bp[7]);

            FullCharacterisation full = new FullCharacterisation();
            // The grid is read even when PINA is chosen, so a bad cell blocks OK in both modes,
            // and both analyses are stored.
            if (error == null && !TryReadComposition(full))
                error = "A component fraction is not a number.";

            bool isFull = cbCharacterisation.SelectedIndex == 1;
            // Only the chosen characterisation has to be valid.
            if (error == null && !isFull && !pina.IsValid)
                error = "The PINA analysis needs fractions adding up to 100 wt%, a positive specific gravity and rising IBP, 50 % and FBP points.";
            if (error == null && isFull && !full.IsValid)
                error = "The component fractions must not be negative and must add up to 100 wt% (use Normalise).";

            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Trimmed in the same way as the text passed to IsValidName.
            _feedstock.Name = tbName.Text.Trim();
            _feedstock.CharacterisationType = isFull ? CharacterisationType.Full : CharacterisationType.Pina;
            _feedstock.PinaAnalysis.CopyFrom(pina);
            _feedstock.FullAnalysis.CopyFrom(full);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
