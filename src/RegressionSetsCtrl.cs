/*
 * Provides a configuration panel that lists the regression sets of the furnace type picked in a
 * combo box and lets the user add, edit, copy, mark for delete, export, regress and upload them.
 * Picking a type goes through SetFurnaceType into the FurnaceType property, which binds the grid's
 * BindingSource to that type's regressable sets; most actions then rebind or refresh and call
 * UpdateControls to re-derive which buttons are enabled. Regression runs in three steps: ExportXml
 * writes a RegressionInput XML file for each visible, simulated set, RegressionProcessing turns
 * each into a matching regression XML, and on confirmation the weights and results are sent to the
 * database. The grid hides sets marked for delete while formatting cells, and ExportXml, the
 * delete handler and the selected-only status update read BindingSource entries by grid row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Config.Properties;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;


namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Represents a control that allows manipulation of regression sets.
    /// </summary>
    public class RegressionSetsCtrl : BaseConfigCtrl
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="RegressionSetsCtrl"/> class.
        /// </summary>
        public RegressionSetsCtrl()
        {
            // The designer call must run first, because every following line touches the dialogs
            // and the combo box it creates.
            InitializeComponent();

            // initialise the values for the dialogs
            this.ofdImportXml.InitialDirectory = Properties.Settings.Default.SimulationFilesOpenFiles;
            // The import dialog starts in the folder saved by the last successful import; when
            // that setting is empty it falls back to the user's Personal folder.
            if (string.IsNullOrEmpty(this.ofdImportXml.InitialDirectory))
            {
                this.ofdImportXml.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // The export dialog uses a separate setting, which ExportXml writes back each time the
            // user picks a folder, with the same fallback to the Personal folder.
            this.fbdExportXml.SelectedPath = Properties.Settings.Default.ProcessFilesOpenFiles;
            if (string.IsNullOrEmpty(this.fbdExportXml.SelectedPath))
            {
                this.fbdExportXml.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // Binds the combo box only; no furnace type is selected here, so the grid stays empty
            // until InitDatabase or a user selection calls SetFurnaceType.
            this.InitialiseDataSources();
        }

        #region Base class overrides

        /// <inheritdoc/>
        public override Component[] ExternalFunctions
        {
            // Hands the import and regress-files buttons to whatever reads ExternalFunctions on
            // the base type; the other actions stay inside this panel.
            get
            {
                return new Component[] { this.bImportXml, this.bRegressFiles };
            }
        }

        /// <inheritdoc/>
        public override void InitDatabase(OrionDatabase db)
        {
            // Rebinding after the base call lets the combo box pick up the furnace type list for
            // the newly supplied database.
            base.InitDatabase(db);
            this.InitialiseDataSources();
            // Selects the first type when the list has any. Setting SelectedIndex raises
            // SelectedIndexChanged only when the index actually changes, so the explicit
            // SetFurnaceType call below still updates the grid when the index was already 0, or
            // clears it when the list is empty.
            if (this.cbFurnaceTypes.Items.Count > 0)
            {
                this.cbFurnaceTypes.SelectedIndex = 0;
            }
            this.SetFurnaceType();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Checks whether the simulation has been downloaded. If it has not, download the simulation and refresh the regression set.
        /// </summary>
        /// <param name="regSet">Set that will be modified.</param>
        private void EnsureSimulationSetLoaded(RegressionDataSet regSet)
        {
            // A download is needed only when a simulation case exists but has no results yet. It
            // happens only while the panel is visible, so a hidden panel never shows the progress
            // dialog.
            if (regSet.SimulationCase != null && regSet.SimulationCase.SimulationResults == null)
            {
                if (this.Visible)
                {
                    // The finally block closes the progress dialog even if the connection or
                    // download throws, and the exception still propagates to the caller.
                    try
                    {
                        OrionUIDatabase db = new OrionUIDatabase();
                        db.Connect(DBSupport.OrionDB);
                        DBProgressDialog.ShowDBProgressDialog(this.ParentForm, Resources.DownloadingFurnaceTypeSimulations);
                        db.DownloadSimulationResults(regSet.SimulationCase);
                    }
                    finally
                    {
                        DBProgressDialog.CloseProgressDialog();
                    }
                }
            }

            // Refresh runs in every case, including when nothing was downloaded, so callers can
            // rely on the set being refreshed before they read it.
            regSet.Refresh();
        }

        /// <summary>
        /// Initialises the data sources.
        /// </summary>
        private void InitialiseDataSources()
        {
            // initialise the furnace types
            this.cbFurnaceTypes.DataSource = ECSupport.SimFurnaceTypeList;
            // Name is used for both display and value, so the combo box shows furnace type names
            // and SelectedItem still returns the FurnaceType object that SetFurnaceType casts.
            cbFurnaceTypes.DisplayMember = "Name";
            cbFurnaceTypes.ValueMember = "Name";
        }

        /// <summary>
        /// Gets or sets the furnace type.
        /// </summary>
        /// <value>
        /// The furnace type.
        /// </value>
        public FurnaceType FurnaceType
        {
            get
            {
                // Backing field _furnaceType is the single source of the current type for every
                // handler in this panel.
                return this._furnaceType;
            }
            set
            {
                // Assigning null unbinds the grid so it shows no rows; any other value binds the
                // grid to that type's regressable sets.
                this._furnaceType = value;
                if (this._furnaceType == null)
                {
                    this.bsRegressionSets.DataSource = null;
                }
                else
                {
                    this.bsRegressionSets.DataSource = this._furnaceType.RegressableRegressionSets;
                    // Column bindings are set by property name: Name, Description and Status of
                    // each RegressionDataSet. The Status text is what the CellFormatting handler
                    // matches to choose a tooltip.
                    this.cRegressionSet.DataPropertyName = "Name";
                    this.cDescription.DataPropertyName = "Description";
                    this.cDBStatus.DataPropertyName = "Status";
                }

                // Runs for both branches so button states always match the new type, or the lack
                // of one.
                this.UpdateRegressionSetGrid();
            }
        }

        /// <summary>
        /// Updates the controls.
        /// </summary>
        private void UpdateControls()
        {
            // Add needs a type with a default simulation case; without one, the add dialog would
            // have nothing to base a new set on.
            this.bAdd.Enabled = (this._furnaceType != null) && (this._furnaceType.DefaultSimulationCase != null);

            // Edit and Copy act on CurrentRegSet, so they are enabled only when exactly one row is
            // selected; Delete and Regress Selected accept any non-empty selection.
            this.bEdit.Enabled = this.dgvRegressionSets.SelectedRows.Count == 1;
            this.bCopy.Enabled = this.bEdit.Enabled;
            this.bDelete.Enabled = this.dgvRegressionSets.SelectedRows.Count > 0;

            // Rows.Count includes rows hidden because they are marked for delete, so Export and
            // Regress Now stay enabled even when every visible row has been deleted.
            this.bExportXml.Enabled = this.dgvRegressionSets.Rows.Count > 0;
            // Update DB is enabled only when the type reports unsaved regression set changes;
            // UploadWeightsToDB refreshes this state after it uploads.
            this.bUpdateDB.Enabled = this._furnaceType != null && this._furnaceType.RegressionSetsDirty;

            this.bRegressNow.Enabled = this.bExportXml.Enabled;
            this.bRegressSelected.Enabled = this.bDelete.Enabled;
        }

        /// <summary>
        /// Updates the regression set grid.
        /// </summary>
        private void UpdateRegressionSetGrid()
        {
            // Button states are recalculated before the repaint, and the repaint re-runs
            // CellFormatting, which hides rows newly marked for delete.
            this.UpdateControls();
            this.dgvRegressionSets.Refresh();
        }

        /// <summary>
        /// Gets the current regression set.
        /// </summary>
        /// <value>
        /// The current regression set.
        /// </value>
        private RegressionDataSet CurrentRegSet => this.bsRegressionSets.Current as RegressionDataSet;

        /// <summary>
        /// Shows the RS dialog.
        /// </summary>
        /// <param name="regSet">The reg set.</param>
        private void ShowRSDlg(RegressionDataSet regSet)
        {
            // Passing null for regSet means a new set is being created; any other value opens that
            // set for editing. The dialog is shown against the parent form.
            RegressionSetDlg.ShowDlg(this.ParentForm, this._furnaceType, regSet);
        }

        /// <summary>
        /// Handles the Click event of the bAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bAdd_Click(object sender, EventArgs e)
        {
            // The dialog adds the new set to the furnace type itself; this handler only rebinds
            // afterwards.
            this.ShowRSDlg(null);

            // Reassigning the data source makes the grid reload the list from the furnace type, so
            // a set added in the dialog appears as a row.
            this.bsRegressionSets.DataSource = this._furnaceType.RegressableRegressionSets;
            this.UpdateRegressionSetGrid();
        }

        /// <summary>
        /// Handles the Click event of the bEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bEdit_Click(object sender, EventArgs e)
        {
            // Simulation results are downloaded first so the edit dialog opens with them
            // available.
            this.EnsureSimulationSetLoaded(this.CurrentRegSet);
            this.ShowRSDlg(this.CurrentRegSet);

            this.UpdateRegressionSetGrid();
        }

        /// <summary>
        /// Handles the Click event of the bDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bDelete_Click(object sender, EventArgs e)
        {
            // Marking only sets a flag and removes nothing, so the selected row indices stay valid
            // across the loop; the rows disappear later when CellFormatting hides them.
            for (int i = this.dgvRegressionSets.SelectedRows.Count - 1; i >= 0; i--)
            {
                (this.bsRegressionSets[this.dgvRegressionSets.SelectedRows[i].Index] as RegressionDataSet).MarkedForDelete = true;
            }

            // Rebinding reloads the list from the furnace type so the grid reflects the marked
            // sets and their deletion state.
            this.bsRegressionSets.DataSource = this._furnaceType.RegressableRegressionSets;
            this.UpdateRegressionSetGrid();
        }

        /// <summary>
        /// Handles the Click event of the bCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bCopy_Click(object sender, EventArgs e)
        {
            // NewRegressionSet creates a set named "Copy of " plus the current name, then CopyFrom
            // copies the current set's contents into it; for a set named Base, the copy is named
            // Copy of Base.
            this._furnaceType.NewRegressionSet("Copy of " + this.CurrentRegSet.Name).CopyFrom(this.CurrentRegSet);

            this.bsRegressionSets.DataSource = this._furnaceType.RegressableRegressionSets;
            this.UpdateRegressionSetGrid();
        }

        /// <summary>
        /// Handles the Click event of the bImportXML control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bImportXML_Click(object sender, EventArgs e)
        {
            // The dialog allows multiple selection, so one click can import several simulation
            // files.
            if (this.ofdImportXml.ShowDialog() == DialogResult.OK)
            {
                // The confirmation prompt appears only when a database is connected; the &&
                // short-circuits, so uploadToDB is false without asking when there is no
                // connection.
                bool uploadToDB = DBSupport.DBIsConnected 
                    && Support.MessageBoxShow
                           (this.ParentForm, 
                            Resources.ImportSimulation, 
                            Resources.ConfirmDatabaseImport, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) 
                    == DialogResult.Yes;

                // loaded keeps the most recently read case, so after the loop it holds the last
                // file that read successfully, or null if none did.
                SimulationCase loaded = null;
                using (new WaitCursor(this))
                {
                    try
                    {
                        foreach (string fileName in this.ofdImportXml.FileNames)
                        {
                            SimulationCase read = SimulatedFurnaceType.ReadSimulationSetFromFile(fileName);
                            // A failed read leaves the earlier success in loaded; the user is
                            // warned, and the loop goes on to the next file.
                            loaded = read ?? loaded;
                            if (read == null)
                            {
                                Support.MessageBoxShow(
                                    this,
                                    Resources.ImportSimulationFail,
                                    Resources.ImportFail,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                            }

                            else if (uploadToDB)
                            {
                                // Upload happens per file: the furnace type goes first through a
                                // fresh connection, then the simulation itself, because here
                                // loaded is the case just read.
                                DBProgressDialog.ShowDBProgressDialog(this.ParentForm, Resources.ImportSimulationSets);
                                OrionUIDatabase db = new OrionUIDatabase();
                                db.Connect(DBSupport.OrionDB);
                                db.UploadFurnaceType(loaded.FurnaceType);

                                DBSupport.OrionDB.ImportSimulation(loaded);
                            }
                        }
                    }
                    finally
                    {
                        // Runs even if reading or uploading throws, but only when at least one
                        // file was read, so the combo box is refreshed and switched to the
                        // imported type.
                        if (loaded != null)
                        {
                            this.InitialiseDataSources();
                            // Selecting the imported type can raise SelectedIndexChanged; the
                            // explicit SetFurnaceType call also covers the case where that type
                            // was already selected.
                            this.cbFurnaceTypes.SelectedItem = loaded.FurnaceType;
                            this.SetFurnaceType();

                            DBProgressDialog.CloseProgressDialog();

                            // save the directory
                            Properties.Settings.Default.SimulationFilesOpenFiles = Path.GetDirectoryName(this.ofdImportXml.FileName);
                            // FileName is the first of the selected files, so its folder is saved
                            // as the starting folder for the next import.
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the bExportXml control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bExportXml_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(this))
            {
                // A null path makes ExportXml ask for a folder and write all visible rows; the
                // returned file list is not used here.
                this.ExportXml(null, false);
            }
        }

        /// <summary>
        /// Handles the Click event of the bUpdateDB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bUpdateDB_Click(object sender, EventArgs e)
        {
            // Nothing is uploaded unless the user confirms.
            if (Support.MessageBoxShow(this, Resources.CommitRegressionSet1, Resources.CommitRegressionSet2, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                using (new WaitCursor(this))
                {
                    this.UploadWeightsToDB();
                }
            }
        }

        /// <summary>
        /// Uploads the weights to database.
        /// </summary>
        private void UploadWeightsToDB()
        {
            // A new database object is created for each upload and connected to the shared
            // database settings.
            OrionUIDatabase db = new OrionUIDatabase();
            try
            {
                DBProgressDialog.ShowDBProgressDialog(this.ParentForm);
                db.Connect(DBSupport.OrionDB);
                db.UploadRegressionSets(this._furnaceType);
            }
            finally
            {
                DBProgressDialog.CloseProgressDialog();
                // Refreshing after the upload lets UpdateControls disable Update DB once the type
                // no longer reports dirty sets, and this runs even when the upload fails.
                this.UpdateRegressionSetGrid();
            }
        }

        /// <summary>
        /// Exports to XML.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="selectedOnly">if set to <c>true</c> [selected only].</param>
        /// <returns>List of files exported.</returns>
        private List<string> ExportXml(string filePath, bool selectedOnly)
        {
            // dirChosen records whether the user picked the folder interactively; this decides
            // whether existing files trigger a replace prompt.
            bool dirChosen = false;
            if (string.IsNullOrEmpty(filePath))
            {
                dirChosen = true;
                // A cancelled folder dialog returns null, so only interactive exports can return
                // null; callers that pass a path always get a list.
                if (this.fbdExportXml.ShowDialog() == DialogResult.OK)
                {
                    filePath = this.fbdExportXml.SelectedPath;
                    Properties.Settings.Default.ProcessFilesOpenFiles = this.fbdExportXml.SelectedPath;
                    Properties.Settings.Default.Save();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // A supplied path is created if missing and the folder dialog is skipped, which
                // lets the regression and check actions export without prompting.
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
            }

            using (new WaitCursor(this))
            {
                List<string> result = new List<string>();

                string fileName;
                string tokenisedFurnaceType = Support.TokeniseText(this._furnaceType.Name);
                int count = 0;
                // multipleSelected tells the replace dialog whether more than one set may be
                // exported. It counts selected rows, or every set of the type including ones
                // marked for delete.
                bool multipleSelected = selectedOnly ? this.dgvRegressionSets.SelectedRows.Count > 1 : this._furnaceType.RegressionSets.Count > 1;
                // Interactive exports start at No, so the first existing file prompts; exports to
                // a supplied path start at YesToAll and overwrite without asking.
                ReplaceFileResult replaceResult = dirChosen ? ReplaceFileResult.No : ReplaceFileResult.YesToAll;
  
                // main body
                for (int i = 0; i < this.dgvRegressionSets.RowCount; i++)
                {
                    // Rows are read by grid index, and the same index is used on the
                    // BindingSource, which relies on the grid rows and BindingSource entries being
                    // in the same order.
                    if (!selectedOnly || this.dgvRegressionSets.Rows[i].Selected)
                    {
                        // Rows hidden by CellFormatting, which are sets marked for delete, are
                        // never exported.
                        if (this.dgvRegressionSets.Rows[i].Visible)
                        {
                            RegressionDataSet regSet = this.bsRegressionSets[i] as RegressionDataSet;
                            // Sets without a simulated case are logged as warnings and skipped, so
                            // the returned list can be shorter than the number of rows processed,
                            // or empty.
                            if (regSet.SimulationCase == null || !regSet.SimulationCase.IsSimulated)
                            {
                                DBSupport.AddWarningMsg(string.Format(CultureInfo.CurrentCulture, "Regression set {0} skipped: simulation case not set or not simulated.", regSet.Name));
                            }
                            else
                            {
                                // Downloads missing simulation results before writing, because the
                                // regression inputs are written from the simulation case.
                                this.EnsureSimulationSetLoaded(regSet);

                                // The file name has the form tokenised furnace type name, a
                                // hyphen, tokenised set name, then .RegressionInput.xml, inside
                                // the target folder. RegressNow and bRegressFiles depend on that
                                // suffix to derive output names.
                                fileName = Path.Combine(filePath, tokenisedFurnaceType + '-' + Support.TokeniseText(regSet.Name) + ".RegressionInput.xml");

                                // The user is asked again for each existing file until they answer
                                // YesToAll or NoToAll; an earlier Yes or No is not carried over to
                                // the next file.
                                if (File.Exists(fileName) && replaceResult != ReplaceFileResult.YesToAll && replaceResult != ReplaceFileResult.NoToAll)
                                {
                                    replaceResult = ReplaceFileDlg.Display(this.ParentForm, fileName, multipleSelected);
                                }

                                // A file is written when it does not exist yet or the latest
                                // answer allows replacing it. After No or NoToAll, an existing
                                // file is left untouched and is not added to the result.
                                if (!File.Exists(fileName) || replaceResult == ReplaceFileResult.Yes || replaceResult == ReplaceFileResult.YesToAll)
                                {
                                    DBSupport.AddDebugMsg(string.Format(CultureInfo.CurrentCulture, Resources.SavingFile, fileName));
                                    // The simulation case's FilePath is set to the export folder
                                    // before the set writes itself out.
                                    regSet.SimulationCase.FilePath = filePath;
                                    // FileMode.Create truncates an existing file, so a replaced
                                    // file holds only the new content.
                                    using (FileStream stream = new FileStream(fileName, FileMode.Create))
                                    {
                                        XmlWriterSettings settings = new XmlWriterSettings();
                                        settings.Encoding = Encoding.UTF8;
                                        settings.Indent = true;

                                        using (XmlWriter writer = XmlWriter.Create(stream, settings))
                                        {
                                            regSet.WriteRegressionInputsToXml(writer);
                                        }
                                    }

                                    result.Add(fileName);
                                    count++;
                                }
                            }
                        }
                    }
                }

                // Only files actually written are returned, in grid row order.
                return result;
            }
        }

        /// <summary>
        /// Handles the Click event of the bRegressSelected control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bRegressSelected_Click(object sender, EventArgs e)
        {
            // Regress Selected exports and regresses only the selected visible rows.
            this.RegressNow(true);
        }

        /// <summary>
        /// Handles the Click event of the bRegressNow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bRegressNow_Click(object sender, EventArgs e)
        {
            // Regress Now exports and regresses every visible row.
            this.RegressNow(false);
        }
    
        /// <summary>
        /// Runs the regression now.
        /// </summary>
        /// <param name="selectedOnly">if set to <c>true</c> [selected only].</param>
        private void RegressNow(bool selectedOnly)
        {
            List<string> exportedFiles = new List<string>();
            List<string> regressionFileNames = new List<string>();

            // first export the reg sets to files for the regressor to read
            string path = DBSupport.WorkingFolder(Resources.RegressionPath);
            // A non-empty path means ExportXml never shows the folder dialog and never returns
            // null, and existing inputs in the working folder are overwritten.
            exportedFiles.AddRange(this.ExportXml(path, selectedOnly));

            // Nothing was written, because every set was skipped or hidden, so the method returns
            // before the start message and the regression step.
            if (exportedFiles.Count == 0)
            {
                return;
            }

            // The start message is paired with the end message in the outer finally, so every exit
            // after this point logs both.
            DBSupport.AddStartMsg(Resources.RegStart);
            try
            {
                using (new WaitCursor(this))
                {
                    // generate regression file names
                    for (int i = 0; i < exportedFiles.Count; i++)
                    {
                        // The output name replaces the case-insensitive suffix, so
                        // C:\w\A-B.RegressionInput.xml becomes A-B.regression.xml in the working
                        // folder: the 20-character suffix is cut and .regression.xml is appended.
                        // Names without the suffix keep their file name.
                        string temp = exportedFiles[i];
                        if (temp.ToLower(CultureInfo.InvariantCulture).EndsWith(".regressioninput.xml"))
                        {
                            temp = temp.Substring(0, temp.Length - ".regressioninput.xml".Length) + ".regression.xml";
                        }

                        regressionFileNames.Add(Path.Combine(path, Path.GetFileName(temp)));
                    }

                    // delete regression files if they exist
                    foreach (string file in regressionFileNames)
                    {
                        // Old output files are deleted before regression so a file left by an
                        // earlier run cannot remain in place of this run's output.
                        if (File.Exists(file))
                        {
                            DBSupport.AddDebugMsg(string.Format(CultureInfo.CurrentCulture, Resources.DeletingFile, file));
                            File.Delete(file);
                        }
                    }
                }

                // now do regression on all files
                if (RegressionProcessing.Show(this.ParentForm, exportedFiles, regressionFileNames, false, DBSupport.Log) == false && DBSupport.DBIsConnected)
                {
                    // and upload it if appropriate
                    if (Support.MessageBoxShow(this, Resources.CommitRegression1, Resources.CommitRegression2, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        using (new WaitCursor(this))
                        {
                            // update the weights
                            this.UploadWeightsToDB();

                            // import the regression results for these regression sets
                            try
                            {
                                DBProgressDialog.ShowDBProgressDialog(this.ParentForm);
                                // Statuses are set to Regressed only after ImportRegression
                                // returns without throwing; if it throws, the finally below still
                                // closes the dialog and refreshes the grid.
                                DBSupport.OrionDB.ImportRegression(regressionFileNames);
                                if (selectedOnly)
                                {
                                    // Status is set through the grid's binding source by grid
                                    // row index, as the export read it; sets skipped during
                                    // export keep their status.
                                    foreach (DataGridViewRow row in this.dgvRegressionSets.SelectedRows)
                                    {
                                        RegressionDataSet regSet = this.bsRegressionSets[row.Index] as RegressionDataSet;
                                        if (row.Visible && regSet.SimulationCase != null && regSet.SimulationCase.IsSimulated)
                                        {
                                            regSet.Status = RegressionSetStatus.Regressed;
                                        }
                                    }
                                }
                                else
                                {
                                    // When all sets were regressed, every set that was exported is
                                    // marked Regressed; sets skipped during export (marked for
                                    // delete, or not simulated) keep their status.
                                    foreach (RegressionDataSet regSet in this._furnaceType.RegressionSets)
                                    {
                                        if (!regSet.MarkedForDelete && regSet.SimulationCase != null && regSet.SimulationCase.IsSimulated)
                                        {
                                            regSet.Status = RegressionSetStatus.Regressed;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                DBProgressDialog.CloseProgressDialog();
                                this.UpdateRegressionSetGrid();
                            }
                        }
                    }
                }
            }
            finally
            {
                // Pairs with AddStartMsg above and runs on every path, including when an exception
                // escapes.
                DBSupport.AddEndMsg();
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbFurnaceTypes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cbFurnaceTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every change of the combo box selection, whether made by the user or by code, routes
            // through SetFurnaceType.
            this.SetFurnaceType();
        }

        /// <summary>
        /// Handles the VisibleChanged event of the RegressionSetsCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RegressionSetsCtrl_VisibleChanged(object sender, EventArgs e)
        {
            // Skipped in the designer, where there is no furnace type list to bind.
            if (this.Visible && !this.DesignMode)
            {
                // ensure the dirty flags are showing correctly
                int index = this.cbFurnaceTypes.SelectedIndex;
                // Clearing and reassigning the data source makes the combo box rebuild its items,
                // so item text reflecting dirty state is redrawn; the saved index restores the
                // previous selection.
                this.cbFurnaceTypes.DataSource = null;

                this.InitialiseDataSources();

                this.cbFurnaceTypes.SelectedIndex = index;
                // Rebinds the grid to the reselected type, which also refreshes the row statuses
                // and button states.
                this.SetFurnaceType();
            }
        }

        /// <summary>
        /// Sets the furnace type from the current selection.
        /// </summary>
        private void SetFurnaceType()
        {
            // SelectedItem is the FurnaceType object because the combo box is bound to the furnace
            // type list; with no selection, the grid is unbound through the null branch of the
            // FurnaceType setter.
            if (this.cbFurnaceTypes.SelectedItem != null)
            {
                this.FurnaceType = (FurnaceType)this.cbFurnaceTypes.SelectedItem;
            }
            else
            {
                this.FurnaceType = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the bRegressFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bRegressFiles_Click(object sender, EventArgs e)
        {
            List<string> files = null;
            DBSupport.AddStartMsg(Resources.RegStart);
            try
            {
                // show the process files dialog
                using (ProcessFiles dlg = new ProcessFiles())
                {
                    // files is still null here, so the dialog opens without preset files.
                    dlg.SetFiles(files);
                    // Cancelling returns at once; the finally still writes the end message that
                    // pairs with the start message above.
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    // process the files
                    files = dlg.GetFiles();

                    // generate regression file names
                    List<string> regressionFileNames = new List<string>();
                    for (int i = 0; i < files.Count; i++)
                    {
                        string temp = files[i];
                        if (temp.ToLower(CultureInfo.InvariantCulture).EndsWith(".regressioninput.xml"))
                        {
                            temp = temp.Substring(0, temp.Length - ".regressioninput.xml".Length) + ".regression.xml";
                        }

                        // Outputs go to the chosen destination under the same name rule as
                        // RegressNow: the .RegressionInput.xml suffix becomes .regression.xml.
                        regressionFileNames.Add(Path.Combine(dlg.Destination, Path.GetFileName(temp)));
                    }

                    // clear the destination folder if required
                    if (dlg.ClearFirst)
                    {
                        // With ClearFirst, every top-level file in the destination is deleted
                        // except those whose full path matches one of the chosen inputs, compared
                        // without regard to case, so inputs stored in the destination survive.
                        string[] destFiles = Directory.GetFiles(dlg.Destination, "*.*", SearchOption.TopDirectoryOnly);
                        foreach (string file in destFiles)
                        {
                            bool doDelete = true;
                            foreach (string processed in files)
                            {
                                if (string.Compare(file, processed, true, CultureInfo.InvariantCulture) == 0)
                                {
                                    doDelete = false;
                                    break;
                                }
                            }

                            if (doDelete)
                            {
                                DBSupport.AddDebugMsg(string.Format(CultureInfo.CurrentCulture, Resources.DeletingFile, file));
                                File.Delete(file);
                            }
                        }
                    }
                    else
                    {
                        // or just delete regression files if they exist
                        foreach (string file in regressionFileNames)
                        {
                            // Without ClearFirst, only output files that would be overwritten are
                            // removed, and other files in the destination are kept.
                            if (File.Exists(file))
                            {
                                DBSupport.AddDebugMsg(string.Format(CultureInfo.CurrentCulture, Resources.DeletingFile, file));
                                File.Delete(file);
                            }
                        }
                    }

                    // now do regression on all files
                    if (RegressionProcessing.Show(this.ParentForm, files, regressionFileNames, false, DBSupport.Log) == false && DBSupport.DBIsConnected)
                    {
                        // and upload it if appropriate
                        if (Support.MessageBoxShow(this, Resources.CommitRegression1, Resources.CommitRegression2, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // import regression results
                            try
                            {
                                // Only results are imported here; unlike RegressNow, no weights
                                // are uploaded and no set status is changed.
                                DBProgressDialog.ShowDBProgressDialog(this.ParentForm);
                                DBSupport.OrionDB.ImportRegression(regressionFileNames);
                            }
                            finally
                            {
                                DBProgressDialog.CloseProgressDialog();

                                // refresh the grid in case we get more regression sets from the file than currently existed
                                this.UpdateRegressionSetGrid();
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early return when the dialog is cancelled.
                DBSupport.AddEndMsg();
            }
        }

        /// <summary>
        /// Handles the CellFormatting event of the dgvRegressionSets control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridViewCellFormattingEventArgs"/> instance containing the event data.</param>
        private void dgvRegressionSets_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Reads the set by grid row index, the same mapping ExportXml relies on; a null result
            // skips the styling and goes straight to the tooltip check.
            RegressionDataSet regSet = this.bsRegressionSets[e.RowIndex] as RegressionDataSet;
            if (regSet != null)
            {
                // hide any set marked for delete, if not current
                if (regSet.MarkedForDelete)
                {
                    // A set marked for delete stays visible while it is the current row, because a
                    // DataGridView cannot hide the row that holds the current cell;
                    // SelectionChanged clears the current cell so the row can be hidden on a later
                    // pass.
                    if (this.dgvRegressionSets.CurrentCell == null || this.dgvRegressionSets.CurrentCell.RowIndex != e.RowIndex)
                    {
                        this.dgvRegressionSets.Rows[e.RowIndex].Visible = false;
                    }

                    // Returns early, so hidden rows get no italic style and no status tooltip.
                    return;
                }

                // italicise entries where simulation is not filled in
                if (regSet.SimulationCase == null || !regSet.SimulationCase.IsSimulated)
                {
                    // Italic marks sets that ExportXml would skip because they have no simulated
                    // case. A new Font is built from the cell's font for each formatted cell.
                    e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Italic);
                }
            }

            // and show tooltips
            if (e.ColumnIndex == this.cDBStatus.Index)
            {
                // Tooltips are matched on the Status text shown in the status column; any other
                // status text leaves the cell's tooltip unchanged.
                if (e.Value != null)
                {
                    DataGridViewCell cell = this.dgvRegressionSets.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (e.Value.ToString().Equals("New"))
                    {
                        cell.ToolTipText = Resources.RegSetStatusNew;
                    }
                    else if (e.Value.ToString().Equals("Updated"))
                    {
                        cell.ToolTipText = Resources.RegSetStatusUpdated;
                    }
                    else if (e.Value.ToString().Equals("OutOfDate"))
                    {
                        cell.ToolTipText = Resources.RegSetStatusOutOfDate;
                    }
                    else if (e.Value.ToString().Equals("Regressed"))
                    {
                        cell.ToolTipText = Resources.RegSetStatusRegressed;
                    }
                    else if (e.Value.ToString().Equals("Error"))
                    {
                        cell.ToolTipText = Resources.RegSetStatusError;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the dgvRegressionSets control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void dgvRegressionSets_SelectionChanged(object sender, EventArgs e)
        {
            // If the current row belongs to a set marked for delete, clearing the current cell
            // lets CellFormatting hide that row.
            RegressionDataSet regSet = this.CurrentRegSet;
            if (regSet != null && regSet.MarkedForDelete)
            {
                this.dgvRegressionSets.CurrentCell = null;
            }

            // Runs on every selection change, which keeps Edit, Copy, Delete and Regress Selected
            // in step with the number of selected rows.
            this.UpdateControls();
        }

        /// <summary>
        /// Handles the Click event of the bCheckSimulation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bCheckSimulation_Click(object sender, EventArgs e)
        {
            List<string> exportedFiles = new List<string>();

            // first export the reg sets to files for the regressor to read
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            path = Path.Combine(path, Resources.RegressionPath);

            // The progress dialog is opened as the check object is built, and the finally below
            // closes it on every path, including the early return when nothing was exported.
            using (RegressionCheck check = new RegressionCheck(Resources.SimulationCheck, DBProgressDialog.ShowDBProgressDialog(this, Resources.SimulationCheck)))
            {
                try
                {
                    check.IncrementProgress(Resources.DownloadingFurnaceTypeSimulations);
                    // Only the selected visible rows are exported; a supplied path means this call
                    // never returns null.
                    exportedFiles.AddRange(this.ExportXml(path, true));

                    if (exportedFiles.Count == 0)
                    {
                        return;
                    }

                    // Cancelling is allowed only once the simulations are checked, not while the
                    // export runs.
                    check.CanCancel = true;
                    using (new WaitCursor(this))
                    {
                        RegressionProcessing.CheckSimulations(check, exportedFiles);
                    }
                }
                finally
                {
                    DBProgressDialog.CloseProgressDialog();
                }

                // The report is built after the progress dialog has closed and is shown only when
                // Html returns a stream.
                Stream html = check.Html(DBSupport.Log);
                if (html != null)
                {
                    ReportViewer.Show(check.Title, html);
                    check.ShowDone(null);
                }
            }
        }
        #endregion

      #region Controls
      /// <summary>
      /// Cleans up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Components are disposed only on an explicit Dispose, while the tooltip is cleared on
         // every call.
         if (disposing && (components != null))
         {
            this.components.Dispose();
         }
         if (this.toolTip1 != null)
         {
            // RemoveAll drops the tooltip text from every control, and setting the field to null
            // stops a second Dispose call from clearing it again.
            this.toolTip1.RemoveAll();
            this.toolTip1 = null;
         }

         // Called last so the base control is disposed after this control's own resources.
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegressionSetsCtrl));
         this.pBottom = new System.Windows.Forms.Panel();
         this.gbActions = new System.Windows.Forms.GroupBox();
         this.panel4 = new System.Windows.Forms.Panel();
         this.label1 = new System.Windows.Forms.Label();
         this.bRegressFiles = new System.Windows.Forms.Button();
         this.panel5 = new System.Windows.Forms.Panel();
         this.lRegressSelected = new System.Windows.Forms.Label();
         this.bRegressSelected = new System.Windows.Forms.Button();
         this.lRegress = new System.Windows.Forms.Label();
         this.bRegressNow = new System.Windows.Forms.Button();
         this.panel2 = new System.Windows.Forms.Panel();
         this.lUpdateDB = new System.Windows.Forms.Label();
         this.bUpdateDB = new System.Windows.Forms.Button();
         this.lExport = new System.Windows.Forms.Label();
         this.bExportXml = new System.Windows.Forms.Button();
         this.panel3 = new System.Windows.Forms.Panel();
         this.label2 = new System.Windows.Forms.Label();
         this.bCheckSimulation = new System.Windows.Forms.Button();
         this.lImport = new System.Windows.Forms.Label();
         this.bImportXml = new System.Windows.Forms.Button();
         this.gbRegressionSets = new System.Windows.Forms.GroupBox();
         this.dgvRegressionSets = new System.Windows.Forms.DataGridView();
         this.cRegressionSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.cDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.cDBStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.bsRegressionSets = new System.Windows.Forms.BindingSource(this.components);
         this.panel1 = new System.Windows.Forms.Panel();
         this.bCopy = new System.Windows.Forms.Button();
         this.bDelete = new System.Windows.Forms.Button();
         this.bEdit = new System.Windows.Forms.Button();
         this.bAdd = new System.Windows.Forms.Button();
         this.pTop = new System.Windows.Forms.Panel();
         this.cbFurnaceTypes = new System.Windows.Forms.ComboBox();
         this.lType = new System.Windows.Forms.Label();
         this.ofdImportXml = new System.Windows.Forms.OpenFileDialog();
         this.fbdExportXml = new System.Windows.Forms.FolderBrowserDialog();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.lItalicEntries2 = new System.Windows.Forms.Label();
         this.lItalicEntries1 = new System.Windows.Forms.Label();
         this.pBottom.SuspendLayout();
         this.gbActions.SuspendLayout();
         this.panel4.SuspendLayout();
         this.panel5.SuspendLayout();
         this.panel2.SuspendLayout();
         this.panel3.SuspendLayout();
         this.gbRegressionSets.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.dgvRegressionSets)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.bsRegressionSets)).BeginInit();
         this.panel1.SuspendLayout();
         this.pTop.SuspendLayout();
         this.SuspendLayout();
         // 
         // pBottom
         // 
         this.pBottom.BackColor = System.Drawing.SystemColors.Control;
         this.pBottom.Controls.Add(this.gbActions);
         resources.ApplyResources(this.pBottom, "pBottom");
         this.pBottom.Name = "pBottom";
         // 
         // gbActions
         // 
         this.gbActions.BackColor = System.Drawing.SystemColors.Control;
         this.gbActions.Controls.Add(this.panel4);
         this.gbActions.Controls.Add(this.panel5);
         this.gbActions.Controls.Add(this.panel2);
         this.gbActions.Controls.Add(this.panel3);
         resources.ApplyResources(this.gbActions, "gbActions");
         this.gbActions.Name = "gbActions";
         this.gbActions.TabStop = false;
         // 
         // panel4
         // 
         resources.ApplyResources(this.panel4, "panel4");
         this.panel4.BackColor = System.Drawing.SystemColors.Control;
         this.panel4.Controls.Add(this.label1);
         this.panel4.Controls.Add(this.bRegressFiles);
         this.panel4.Name = "panel4";
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // bRegressFiles
         // 
         this.bRegressFiles.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bRegressFiles.DialogResult = System.Windows.Forms.DialogResult.OK;
         resources.ApplyResources(this.bRegressFiles, "bRegressFiles");
         this.bRegressFiles.Name = "bRegressFiles";
         this.toolTip1.SetToolTip(this.bRegressFiles, resources.GetString("bRegressFiles.ToolTip"));
         this.bRegressFiles.UseVisualStyleBackColor = false;
         this.bRegressFiles.Click += new System.EventHandler(this.bRegressFiles_Click);
         // 
         // panel5
         // 
         resources.ApplyResources(this.panel5, "panel5");
         this.panel5.BackColor = System.Drawing.SystemColors.Control;
         this.panel5.Controls.Add(this.lRegressSelected);
         this.panel5.Controls.Add(this.bRegressSelected);
         this.panel5.Controls.Add(this.lRegress);
         this.panel5.Controls.Add(this.bRegressNow);
         this.panel5.Name = "panel5";
         // 
         // lRegressSelected
         // 
         resources.ApplyResources(this.lRegressSelected, "lRegressSelected");
         this.lRegressSelected.Name = "lRegressSelected";
         // 
         // bRegressSelected
         // 
         this.bRegressSelected.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bRegressSelected.DialogResult = System.Windows.Forms.DialogResult.OK;
         resources.ApplyResources(this.bRegressSelected, "bRegressSelected");
         this.bRegressSelected.Name = "bRegressSelected";
         this.toolTip1.SetToolTip(this.bRegressSelected, resources.GetString("bRegressSelected.ToolTip"));
         this.bRegressSelected.UseVisualStyleBackColor = false;
         this.bRegressSelected.Click += new System.EventHandler(this.bRegressSelected_Click);
         // 
         // lRegress
         // 
         resources.ApplyResources(this.lRegress, "lRegress");
         this.lRegress.Name = "lRegress";
         // 
         // bRegressNow
         // 
         this.bRegressNow.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bRegressNow.DialogResult = System.Windows.Forms.DialogResult.OK;
         resources.ApplyResources(this.bRegressNow, "bRegressNow");
         this.bRegressNow.Name = "bRegressNow";
         this.toolTip1.SetToolTip(this.bRegressNow, resources.GetString("bRegressNow.ToolTip"));
         this.bRegressNow.UseVisualStyleBackColor = false;
         this.bRegressNow.Click += new System.EventHandler(this.bRegressNow_Click);
         // 
         // panel2
         // 
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.BackColor = System.Drawing.SystemColors.Control;
         this.panel2.Controls.Add(this.lUpdateDB);
         this.panel2.Controls.Add(this.bUpdateDB);
         this.panel2.Controls.Add(this.lExport);
         this.panel2.Controls.Add(this.bExportXml);
         this.panel2.Name = "panel2";
         // 
         // lUpdateDB
         // 
         resources.ApplyResources(this.lUpdateDB, "lUpdateDB");
         this.lUpdateDB.Name = "lUpdateDB";
         // 
         // bUpdateDB
         // 
         this.bUpdateDB.BackColor = System.Drawing.SystemColors.ButtonFace;
         resources.ApplyResources(this.bUpdateDB, "bUpdateDB");
         this.bUpdateDB.Name = "bUpdateDB";
         this.toolTip1.SetToolTip(this.bUpdateDB, resources.GetString("bUpdateDB.ToolTip"));
         this.bUpdateDB.UseVisualStyleBackColor = false;
         this.bUpdateDB.Click += new System.EventHandler(this.bUpdateDB_Click);
         // 
         // lExport
         // 
         resources.ApplyResources(this.lExport, "lExport");
         this.lExport.Name = "lExport";
         // 
         // bExportXml
         // 
         this.bExportXml.BackColor = System.Drawing.SystemColors.ButtonFace;
         resources.ApplyResources(this.bExportXml, "bExportXml");
         this.bExportXml.Name = "bExportXml";
         this.toolTip1.SetToolTip(this.bExportXml, resources.GetString("bExportXml.ToolTip"));
         this.bExportXml.UseVisualStyleBackColor = false;
         this.bExportXml.Click += new System.EventHandler(this.bExportXml_Click);
         // 
         // panel3
         // 
         resources.ApplyResources(this.panel3, "panel3");
         this.panel3.BackColor = System.Drawing.SystemColors.Control;
         this.panel3.Controls.Add(this.label2);
         this.panel3.Controls.Add(this.bCheckSimulation);
         this.panel3.Controls.Add(this.lImport);
         this.panel3.Controls.Add(this.bImportXml);
         this.panel3.Name = "panel3";
         // 
         // label2
         // 
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         // 
         // bCheckSimulation
         // 
         this.bCheckSimulation.BackColor = System.Drawing.SystemColors.ButtonFace;
         resources.ApplyResources(this.bCheckSimulation, "bCheckSimulation");
         this.bCheckSimulation.Name = "bCheckSimulation";
         this.toolTip1.SetToolTip(this.bCheckSimulation, resources.GetString("bCheckSimulation.ToolTip"));
         this.bCheckSimulation.UseVisualStyleBackColor = false;
         this.bCheckSimulation.Click += new System.EventHandler(this.bCheckSimulation_Click);
         // 
         // lImport
         // 
         resources.ApplyResources(this.lImport, "lImport");
         this.lImport.Name = "lImport";
         // 
         // bImportXml
         // 
         this.bImportXml.BackColor = System.Drawing.SystemColors.ButtonFace;
         resources.ApplyResources(this.bImportXml, "bImportXml");
         this.bImportXml.Name = "bImportXml";
         this.toolTip1.SetToolTip(this.bImportXml, resources.GetString("bImportXml.ToolTip"));
         this.bImportXml.UseVisualStyleBackColor = false;
         this.bImportXml.Click += new System.EventHandler(this.bImportXML_Click);
         // 
         // gbRegressionSets
         // 
         this.gbRegressionSets.BackColor = System.Drawing.SystemColors.Control;
         this.gbRegressionSets.Controls.Add(this.dgvRegressionSets);
         this.gbRegressionSets.Controls.Add(this.panel1);
         resources.ApplyResources(this.gbRegressionSets, "gbRegressionSets");
         this.gbRegressionSets.Name = "gbRegressionSets";
         this.gbRegressionSets.TabStop = false;
         // 
         // dgvRegressionSets
         // 
         this.dgvRegressionSets.AllowUserToAddRows = false;
         this.dgvRegressionSets.AllowUserToDeleteRows = false;
         this.dgvRegressionSets.AutoGenerateColumns = false;
         this.dgvRegressionSets.BackgroundColor = System.Drawing.SystemColors.Control;
         this.dgvRegressionSets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this.dgvRegressionSets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cRegressionSet,
            this.cDescription,
            this.cDBStatus});
         this.dgvRegressionSets.DataSource = this.bsRegressionSets;
         resources.ApplyResources(this.dgvRegressionSets, "dgvRegressionSets");
         this.dgvRegressionSets.Name = "dgvRegressionSets";
         this.dgvRegressionSets.ReadOnly = true;
         this.dgvRegressionSets.RowHeadersVisible = false;
         this.dgvRegressionSets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
         this.dgvRegressionSets.StandardTab = true;
         this.dgvRegressionSets.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvRegressionSets_CellFormatting);
         this.dgvRegressionSets.SelectionChanged += new System.EventHandler(this.dgvRegressionSets_SelectionChanged);
         // 
         // cRegressionSet
         // 
         this.cRegressionSet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
         resources.ApplyResources(this.cRegressionSet, "cRegressionSet");
         this.cRegressionSet.Name = "cRegressionSet";
         this.cRegressionSet.ReadOnly = true;
         // 
         // cDescription
         // 
         this.cDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
         resources.ApplyResources(this.cDescription, "cDescription");
         this.cDescription.Name = "cDescription";
         this.cDescription.ReadOnly = true;
         // 
         // cDBStatus
         // 
         resources.ApplyResources(this.cDBStatus, "cDBStatus");
         this.cDBStatus.Name = "cDBStatus";
         this.cDBStatus.ReadOnly = true;
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.lItalicEntries2);
         this.panel1.Controls.Add(this.lItalicEntries1);
         this.panel1.Controls.Add(this.bCopy);
         this.panel1.Controls.Add(this.bDelete);
         this.panel1.Controls.Add(this.bEdit);
         this.panel1.Controls.Add(this.bAdd);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // bCopy
         // 
         resources.ApplyResources(this.bCopy, "bCopy");
         this.bCopy.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bCopy.Name = "bCopy";
         this.toolTip1.SetToolTip(this.bCopy, resources.GetString("bCopy.ToolTip"));
         this.bCopy.UseVisualStyleBackColor = false;
         this.bCopy.Click += new System.EventHandler(this.bCopy_Click);
         // 
         // bDelete
         // 
         resources.ApplyResources(this.bDelete, "bDelete");
         this.bDelete.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bDelete.Name = "bDelete";
         this.toolTip1.SetToolTip(this.bDelete, resources.GetString("bDelete.ToolTip"));
         this.bDelete.UseVisualStyleBackColor = false;
         this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
         // 
         // bEdit
         // 
         resources.ApplyResources(this.bEdit, "bEdit");
         this.bEdit.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bEdit.Name = "bEdit";
         this.toolTip1.SetToolTip(this.bEdit, resources.GetString("bEdit.ToolTip"));
         this.bEdit.UseVisualStyleBackColor = false;
         this.bEdit.Click += new System.EventHandler(this.bEdit_Click);
         // 
         // bAdd
         // 
         resources.ApplyResources(this.bAdd, "bAdd");
         this.bAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.bAdd.Name = "bAdd";
         this.toolTip1.SetToolTip(this.bAdd, resources.GetString("bAdd.ToolTip"));
         this.bAdd.UseVisualStyleBackColor = false;
         this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
         // 
         // pTop
         // 
         this.pTop.BackColor = System.Drawing.SystemColors.Control;
         this.pTop.Controls.Add(this.cbFurnaceTypes);
         this.pTop.Controls.Add(this.lType);
         resources.ApplyResources(this.pTop, "pTop");
         this.pTop.Name = "pTop";
         // 
         // cbFurnaceTypes
         // 
         this.cbFurnaceTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cbFurnaceTypes.FormattingEnabled = true;
         resources.ApplyResources(this.cbFurnaceTypes, "cbFurnaceTypes");
         this.cbFurnaceTypes.Name = "cbFurnaceTypes";
         this.toolTip1.SetToolTip(this.cbFurnaceTypes, resources.GetString("cbFurnaceTypes.ToolTip"));
         this.cbFurnaceTypes.SelectedIndexChanged += new System.EventHandler(this.cbFurnaceTypes_SelectedIndexChanged);
         // 
         // lType
         // 
         resources.ApplyResources(this.lType, "lType");
         this.lType.Name = "lType";
         // 
         // ofdImportXml
         // 
         this.ofdImportXml.DefaultExt = "SimulationResults.Xml";
         resources.ApplyResources(this.ofdImportXml, "ofdImportXml");
         this.ofdImportXml.Multiselect = true;
         // 
         // lItalicEntries2
         // 
         resources.ApplyResources(this.lItalicEntries2, "lItalicEntries2");
         this.lItalicEntries2.Name = "lItalicEntries2";
         // 
         // lItalicEntries1
         // 
         resources.ApplyResources(this.lItalicEntries1, "lItalicEntries1");
         this.lItalicEntries1.Name = "lItalicEntries1";
         // 
         // RegressionSetsCtrl
         // 
         resources.ApplyResources(this, "$this");
         this.BackColor = System.Drawing.SystemColors.Control;
         this.Controls.Add(this.gbRegressionSets);
         this.Controls.Add(this.pBottom);
         this.Controls.Add(this.pTop);
         this.Name = "RegressionSetsCtrl";
         this.VisibleChanged += new System.EventHandler(this.RegressionSetsCtrl_VisibleChanged);
         this.pBottom.ResumeLayout(false);
         this.gbActions.ResumeLayout(false);
         this.panel4.ResumeLayout(false);
         this.panel5.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.panel3.ResumeLayout(false);
         this.gbRegressionSets.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.dgvRegressionSets)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.bsRegressionSets)).EndInit();
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.pTop.ResumeLayout(false);
         this.pTop.PerformLayout();
         this.ResumeLayout(false);

      }

        #endregion

        /// <summary>
        /// The furnace type whose sets are shown; null when nothing is selected, and every handler
        /// that calls its members relies on the button enabling in UpdateControls to avoid the null
        /// case.
        /// </summary>
        private FurnaceType _furnaceType;
      /// <summary>
      /// Owns the BindingSource and tooltip created in InitializeComponent, and is disposed with
      /// this control.
      /// </summary>
      private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pBottom;
      /// <summary>
      /// Its DialogResult is OK, so in a form shown with ShowDialog a click also sets that form's
      /// DialogResult.
      /// </summary>
      private System.Windows.Forms.Button bRegressNow;
      private System.Windows.Forms.GroupBox gbRegressionSets;
      /// <summary>
      /// Full-row, read-only selection. Its rows follow bsRegressionSets order, which the handlers
      /// use when reading sets by row index.
      /// </summary>
      private System.Windows.Forms.DataGridView dgvRegressionSets;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Button bCopy;
      private System.Windows.Forms.Button bDelete;
      private System.Windows.Forms.Button bEdit;
      private System.Windows.Forms.Button bAdd;
      private System.Windows.Forms.Panel pTop;
      private System.Windows.Forms.Label lType;
      /// <summary>
      /// Holds the button tooltips; the grid's status tooltips are set per cell during formatting
      /// instead.
      /// </summary>
      private System.Windows.Forms.ToolTip toolTip1;
      /// <summary>
      /// The grid's data source. The FurnaceType setter rebinds it to the current type's
      /// regressable sets, and its Current item is CurrentRegSet.
      /// </summary>
      private System.Windows.Forms.BindingSource bsRegressionSets;
      /// <summary>
      /// Multiselect import dialog; its InitialDirectory comes from the saved simulation-files
      /// folder.
      /// </summary>
      private System.Windows.Forms.OpenFileDialog ofdImportXml;
      /// <summary>
      /// Export folder dialog whose SelectedPath is saved back to settings after each interactive
      /// export.
      /// </summary>
      private System.Windows.Forms.FolderBrowserDialog fbdExportXml;
      /// <summary>
      /// Drop-down list bound to the furnace type list by Name; SetFurnaceType casts its
      /// SelectedItem to FurnaceType.
      /// </summary>
      private System.Windows.Forms.ComboBox cbFurnaceTypes;
      private System.Windows.Forms.GroupBox gbActions;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Label lExport;
      private System.Windows.Forms.Button bExportXml;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Label lImport;
      private System.Windows.Forms.Button bImportXml;
      private System.Windows.Forms.Panel panel5;
      private System.Windows.Forms.Label lRegress;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.Label label1;
      /// <summary>
      /// Also exposed through ExternalFunctions. Its DialogResult is OK, like the other two
      /// regression buttons.
      /// </summary>
      private System.Windows.Forms.Button bRegressFiles;
      private System.Windows.Forms.Label lUpdateDB;
      private System.Windows.Forms.Button bUpdateDB;
      private System.Windows.Forms.Label lRegressSelected;
      /// <summary>
      /// Enabled with the same rule as Delete: at least one selected row.
      /// </summary>
      private System.Windows.Forms.Button bRegressSelected;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Button bCheckSimulation;
      private System.Windows.Forms.DataGridViewTextBoxColumn cRegressionSet;
      private System.Windows.Forms.DataGridViewTextBoxColumn cDescription;
      /// <summary>
      /// Shows the set's Status text, which CellFormatting compares to choose the tooltip for that
      /// cell.
      /// </summary>
      private System.Windows.Forms.DataGridViewTextBoxColumn cDBStatus;
      private System.Windows.Forms.Label lItalicEntries2;
      private System.Windows.Forms.Label lItalicEntries1;
   }
}
