/*
 * Edits one lump of the component lumping in a modal dialog built in code. ShowDlg fills a name
 * box, a description box and a grid with one row per child component. The OK button runs Apply,
 * which checks the name and every fraction before changing anything, so a refused entry leaves the
 * lump untouched and the dialog open. Cancel closes the dialog without calling Apply.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using BelneLia.Ethylene.Common;
using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Dialog editing a lump of the component lumping: its name, its description and the fraction of each
    /// child component.
    /// </summary>
    public static class LumpEditDlg
    {
        #region Public methods
        /// <summary>
        /// Shows the dialog for the lump; the lump is changed only when the user presses OK with valid entries.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="entry">The lump</param>
        public static void ShowDlg(IWin32Window owner, ComponentEntry entry)
        {
            // The form and its controls live only for this call; the using block disposes them
            // once ShowDialog returns, by which time the lump has or has not been changed.
            using (Form dlg = new Form())
            {
                dlg.Text = "Edit lump";
                dlg.ClientSize = new Size(440, 340);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.MinimizeBox = false;
                dlg.MaximizeBox = false;
                dlg.ShowInTaskbar = false;

                Label lName = new Label() { Text = "Name:", Location = new Point(12, 15), AutoSize = true };
                TextBox tbName = new TextBox() { Name = "tbName", Text = entry.Component, Location = new Point(100, 12), Width = 120 };
                Label lDescription = new Label() { Text = "Description:", Location = new Point(12, 44), AutoSize = true };
                TextBox tbDescription = new TextBox() { Name = "tbDescription", Text = entry.Description, Location = new Point(100, 41), Width = 328, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };

                DataGridView dgvChildren = new DataGridView();
                dgvChildren.Name = "dgvChildren";
                dgvChildren.Location = new Point(12, 72);
                dgvChildren.Size = new Size(416, 220);
                dgvChildren.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                dgvChildren.AllowUserToAddRows = false;
                dgvChildren.AllowUserToDeleteRows = false;
                dgvChildren.RowHeadersVisible = false;
                dgvChildren.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                dgvChildren.Columns.Add("cComponent", "Component");
                dgvChildren.Columns.Add("cDescription", "Description");
                dgvChildren.Columns.Add("cFraction", "Fraction");
                dgvChildren.Columns[0].ReadOnly = true;
                dgvChildren.Columns[1].ReadOnly = true;
                // Rows follow the order of entry.ChildComponents, and Apply reads row i back as
                // the fraction of child i. Fractions are written and later parsed with the current
                // culture, so 0.25 shows as 0,25 under a comma-decimal culture and reads back as
                // the same number.
                foreach (ComponentEntry child in entry.ChildComponents)
                    dgvChildren.Rows.Add(child.Component, child.Description, child.ComponentFraction.ToString(CultureInfo.CurrentCulture));

                // OK has no DialogResult of its own, so pressing it does not close the dialog; the
                // handler below sets OK only when Apply succeeds.
                Button bOK = new Button() { Name = "bOK", Text = "OK", Location = new Point(272, 304), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
                Button bCancel = new Button() { Name = "bCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(353, 304), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
                bOK.Click += delegate
                {
                    string error = Apply(entry, tbName.Text.Trim(), tbDescription.Text, dgvChildren);
                    // A null result means the lump was changed, and setting DialogResult then
                    // closes the dialog; a reason keeps the dialog open with the user's entries so
                    // they can be corrected.
                    if (error == null)
                        dlg.DialogResult = DialogResult.OK;
                    else
                        Support.MessageBoxShow(dlg, error, dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };

                dlg.Controls.AddRange(new Control[] { lName, tbName, lDescription, tbDescription, dgvChildren, bOK, bCancel });
                dlg.AcceptButton = bOK;
                dlg.CancelButton = bCancel;
                dlg.ShowDialog(owner);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Checks the entries and, when all are valid, writes them to the lump.
        /// </summary>
        /// <returns>null when applied, otherwise the reason for refusing</returns>
        private static string Apply(ComponentEntry entry, string name, string description, DataGridView dgvChildren)
        {
            // The caller has already trimmed the name. An empty name is refused before
            // ComponentList.IsValidLumpName is asked, and the lump itself is passed along with the
            // name.
            if (string.IsNullOrEmpty(name) || !ComponentList.IsValidLumpName(name, entry))
                return string.Format(CultureInfo.CurrentCulture, "\"{0}\" is not a valid lump name or is already used.", name);

            // All fractions are parsed into this array first, so a bad cell in any row leaves the
            // name, the description and every fraction of the lump as they were.
            double[] fractions = new double[entry.ChildComponents.Count];
            for (int i = 0; i < fractions.Length; i++)
            {
                string text = Convert.ToString(dgvChildren.Rows[i].Cells[2].Value, CultureInfo.CurrentCulture);
                // A cell with no value converts to an empty string, which fails to parse.
                // NumberStyles.Any also accepts exponents and group separators, so 1e-2 gives
                // 0.01. Zero passes, any negative such as -0.1 is refused, and the message names
                // the first child refused.
                if (!double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out fractions[i]) || fractions[i] < 0.0)
                    return string.Format(CultureInfo.CurrentCulture, "The fraction of {0} must be a number of at least 0.", entry.ChildComponents[i].Component);
            }

            // Reached only when every check passed.
            entry.Component = name;
            entry.Description = description;
            for (int i = 0; i < fractions.Length; i++)
                entry.ChildComponents[i].ComponentFraction = fractions[i];
            return null;
        }
        #endregion
    }
}
