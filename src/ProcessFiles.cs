/*
 * Lets the user build a list of regression input files and pick a destination folder, and hands
 * both back to the caller together with the clear-first choice. Every change to the selection, the
 * list or the destination text runs UpdateControls, which enables Remove and OK. Closing with OK
 * creates the destination folder and saves it as the ProcessFilesOpenFiles user setting. The next
 * dialog uses that setting both as the starting folder for Add and as its default destination. A
 * failure while creating the folder keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Dialog that chooses regression input files to regress and the folder the regression files go to.
    /// </summary>
    public class ProcessFiles : Form
    {
        private readonly ListBox lbFiles = new ListBox();
        private readonly Button bAdd = new Button();
        private readonly Button bRemove = new Button();
        private readonly TextBox tbDestination = new TextBox();
        private readonly Button bBrowse = new Button();
        private readonly CheckBox cbClearFirst = new CheckBox();
        private readonly Button bOK = new Button();
        private readonly Button bCancel = new Button();
        /// <summary>
        /// Its InitialDirectory moves to the folder of each batch of added files, so later Add
        /// clicks in the same dialog start where the last one ended.
        /// </summary>
        private readonly OpenFileDialog ofdFiles = new OpenFileDialog();
        private readonly FolderBrowserDialog fbdDestination = new FolderBrowserDialog();

        /// <summary>
        /// Initialises a new instance of the <see cref="ProcessFiles"/> class.
        /// </summary>
        public ProcessFiles()
        {
            this.Text = "Regress Files";
            this.ClientSize = new Size(520, 330);
            this.MinimumSize = new Size(400, 260);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;

            Label lFiles = new Label { Text = "Regression input files:", Location = new Point(12, 9), AutoSize = true };
            this.lbFiles.Location = new Point(12, 28);
            this.lbFiles.Size = new Size(406, 186);
            // MultiExtended allows Shift and Ctrl selection, so SelectedIndices can hold several
            // rows for bRemove_Click.
            this.lbFiles.SelectionMode = SelectionMode.MultiExtended;
            this.lbFiles.HorizontalScrollbar = true;
            this.lbFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbFiles.TabIndex = 0;
            // This handler and the TextChanged handler of the destination box keep Remove and OK
            // in step with what is selected, listed and typed.
            this.lbFiles.SelectedIndexChanged += (s, e) => this.UpdateControls();

            this.bAdd.Text = "&Add...";
            this.bAdd.Location = new Point(433, 28);
            this.bAdd.Size = new Size(75, 23);
            this.bAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bAdd.TabIndex = 1;
            this.bAdd.Click += this.bAdd_Click;

            this.bRemove.Text = "&Remove";
            this.bRemove.Location = new Point(433, 57);
            this.bRemove.Size = new Size(75, 23);
            this.bRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bRemove.TabIndex = 2;
            this.bRemove.Click += this.bRemove_Click;

            Label lDestination = new Label { Text = "Destination folder:", Location = new Point(12, 224), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            this.tbDestination.Location = new Point(12, 243);
            this.tbDestination.Size = new Size(406, 20);
            this.tbDestination.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDestination.TabIndex = 3;
            this.tbDestination.TextChanged += (s, e) => this.UpdateControls();

            this.bBrowse.Text = "&Browse...";
            this.bBrowse.Location = new Point(433, 241);
            this.bBrowse.Size = new Size(75, 23);
            this.bBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bBrowse.TabIndex = 4;
            this.bBrowse.Click += this.bBrowse_Click;

            this.cbClearFirst.Text = "&Clear the destination folder first";
            this.cbClearFirst.Location = new Point(12, 270);
            this.cbClearFirst.Size = new Size(300, 20);
            this.cbClearFirst.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbClearFirst.TabIndex = 5;

            this.bOK.Text = "OK";
            this.bOK.Location = new Point(352, 297);
            this.bOK.Size = new Size(75, 23);
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.TabIndex = 6;
            // OK closes the form with DialogResult OK, and OnFormClosing checks that result before
            // it lets the dialog close.
            this.bOK.DialogResult = DialogResult.OK;

            this.bCancel.Text = "Cancel";
            this.bCancel.Location = new Point(433, 297);
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.TabIndex = 7;
            this.bCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.Controls.AddRange(new Control[] { lFiles, this.lbFiles, this.bAdd, this.bRemove, lDestination, this.tbDestination, this.bBrowse, this.cbClearFirst, this.bOK, this.bCancel });

            // Three filters are offered; the first, for *.RegressionInput.xml, is the one selected
            // when the open dialog appears.
            this.ofdFiles.Filter = "Regression inputs (*.RegressionInput.xml)|*.RegressionInput.xml|XML files (*.xml)|*.xml|All files (*.*)|*.*";
            this.ofdFiles.Multiselect = true;
            this.ofdFiles.Title = "Regression input files";
            // One saved folder seeds both the Add starting folder and the destination. The setting
            // defaults to an empty string, so on first use the destination is blank and OK stays
            // disabled until a file is added or a folder typed.
            this.ofdFiles.InitialDirectory = Properties.Settings.Default.ProcessFilesOpenFiles;
            this.tbDestination.Text = Properties.Settings.Default.ProcessFilesOpenFiles;
            // Assigning the text above raises TextChanged only when it differs from the empty
            // default, so the buttons are set here in every case.
            this.UpdateControls();
        }

        /// <summary>
        /// Gets the folder the regression files go to.
        /// </summary>
        public string Destination => this.tbDestination.Text.Trim();

        /// <summary>
        /// Gets whether the destination folder is emptied (but for the chosen files) before regressing.
        /// </summary>
        public bool ClearFirst => this.cbClearFirst.Checked;

        /// <summary>
        /// Sets the files listed when the dialog opens.
        /// </summary>
        /// <param name="files">The files, or null for none.</param>
        public void SetFiles(List<string> files)
        {
            // The list is replaced, not merged. Null leaves it empty, and unlike bAdd_Click no
            // duplicate check is made.
            this.lbFiles.Items.Clear();
            if (files != null)
            {
                foreach (string file in files)
                {
                    this.lbFiles.Items.Add(file);
                }
            }

            this.UpdateControls();
        }

        /// <summary>
        /// Gets the files chosen.
        /// </summary>
        /// <returns>The full paths.</returns>
        public List<string> GetFiles()
        {
            // A new list is built on each call, so changes the caller makes to it do not reach the
            // list box. The cast holds because SetFiles and bAdd_Click add only strings.
            List<string> files = new List<string>();
            foreach (object item in this.lbFiles.Items)
            {
                files.Add((string)item);
            }

            return files;
        }

        /// <inheritdoc/>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // an existing destination is needed to write the regression files
            if (this.DialogResult == DialogResult.OK)
            {
                // The folder is created before the setting is saved, so a path that cannot be
                // created is never kept for the next dialog. Directory.CreateDirectory also
                // creates missing parent folders and does nothing when the folder already exists.
                try
                {
                    Directory.CreateDirectory(this.Destination);
                    Properties.Settings.Default.ProcessFilesOpenFiles = this.Destination;
                    // Save writes the user-scoped setting so it is still there after a restart.
                    Properties.Settings.Default.Save();
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
                {
                    // Only the exception types listed above are caught and shown here; any other
                    // exception type passes on.
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Cancelling the close keeps the dialog and its entries open so the
                    // destination can be corrected.
                    e.Cancel = true;
                }
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Enables the buttons that need a selection, files or a destination.
        /// </summary>
        private void UpdateControls()
        {
            // Remove needs at least one selected row. OK needs at least one file and a destination
            // that is not blank after trimming, so a destination of only spaces keeps OK disabled.
            this.bRemove.Enabled = this.lbFiles.SelectedIndices.Count > 0;
            this.bOK.Enabled = this.lbFiles.Items.Count > 0 && this.Destination.Length > 0;
        }

        /// <summary>
        /// Adds files chosen in the open file dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void bAdd_Click(object sender, EventArgs e)
        {
            if (this.ofdFiles.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string file in this.ofdFiles.FileNames)
                {
                    // Items.Contains compares with string equality, so only a path identical to
                    // one already listed is skipped.
                    if (!this.lbFiles.Items.Contains(file))
                    {
                        this.lbFiles.Items.Add(file);
                    }
                }

                // A blank destination is filled with the folder of FileName, which is the first of
                // FileNames when several files are picked; a destination already entered is left
                // alone.
                if (this.Destination.Length == 0)
                {
                    this.tbDestination.Text = Path.GetDirectoryName(this.ofdFiles.FileName);
                }

                this.ofdFiles.InitialDirectory = Path.GetDirectoryName(this.ofdFiles.FileName);
                this.UpdateControls();
            }
        }

        /// <summary>
        /// Removes the selected files from the list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void bRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndices lists rows in ascending order, so removing from the last one down
            // keeps the lower indices valid. With rows 1 and 3 selected, row 3 goes first and row
            // 1 still names the same file; removing row 1 first would shift the old row 3 to index
            // 2.
            for (int i = this.lbFiles.SelectedIndices.Count - 1; i >= 0; i--)
            {
                this.lbFiles.Items.RemoveAt(this.lbFiles.SelectedIndices[i]);
            }

            this.UpdateControls();
        }

        /// <summary>
        /// Chooses the destination folder.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void bBrowse_Click(object sender, EventArgs e)
        {
            // The folder browser starts at the current destination. Cancelling leaves the text as
            // it was, and a chosen path updates the buttons through TextChanged.
            this.fbdDestination.SelectedPath = this.Destination;
            if (this.fbdDestination.ShowDialog(this) == DialogResult.OK)
            {
                this.tbDestination.Text = this.fbdDestination.SelectedPath;
            }
        }
    }
}
