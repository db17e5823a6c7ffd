using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Config.Properties;
using BelneLia.Ethylene.Database;

namespace BelneLia.Ethylene.Config {
    /// <summary>
    /// This class implements a configuration control for furnace types
    /// </summary>
    public partial class FurnaceTypesCtrl : BaseConfigCtrl {
        BindingList<FeedstockType> _availableFeedstockTypes = new BindingList<FeedstockType>();
        /// <summary>
        /// Constructor
        /// </summary>
        public FurnaceTypesCtrl() {
            InitializeComponent();
            InitialiseDataSources();
        }

        /// <summary>
        /// This provides access to the external utility functions on this page
        /// </summary>
        public override Component[] ExternalFunctions {
            // These are the controls exposed as the page's external utility functions.
            get { return new Component[] { bFTImport, bFTExport, bExportAll }; }
        }

        /// <summary>
        /// Open the database and pass
        /// </summary>
        /// <param name="db">the database connection</param>
        public override void InitDatabase(OrionDatabase db) {
            base.InitDatabase(db);
        }

        /// <summary>
        /// Initalise the various data and mappings to UI
        /// </summary>
        void InitialiseDataSources() {
            // The furnace type grid is bound to the shared furnace type collection, so its Current
            // item is the selected furnace type.
            dgvFurnaceTypes.DataSource = ECSupport.FurnaceTypes;
        }

        /// <summary>
        /// Get the current furnace type
        /// </summary>
        static FurnaceType CurrentFurnaceType {
            // The property is null when the shared collection has no current item. Callers check
            // for that before using it.
            get { return (FurnaceType)ECSupport.FurnaceTypes.Current; }
        }

        /// <summary>
        /// Update the UI for the current furnace type
        /// </summary>
        public void UpdateFurnaceTypeDetails() {
            // This returns early at design time so that the designer does not touch the shared
            // data.
            if (DesignMode) return;
            // Enable/disable to things based upon the current furnace type
            bool isCurrentFurnaceType = CurrentFurnaceType != null;
            if (isCurrentFurnaceType) {
                tbFurnaceType.Text = CurrentFurnaceType.Name;
                tbFurnaceTypeDesc.Text = CurrentFurnaceType.Description;
                // This compares a one-based id against the item count. With 10 items, an id of 11
                // gets the unknown-geometry warning, while an id of 10 selects index 9.
                if (cbSpyroGeomIDs.Items.Count < CurrentFurnaceType.SpyroId) {
                    epWarnings.SetError(cbSpyroGeomIDs, Resources.UnknownSyproGeometry);
                } else {
                    cbSpyroGeomIDs.SelectedIndex = CurrentFurnaceType.SpyroId - 1;
                }
                // is it valid?
                if (ECSupport.SpyroGeometryIdValid(CurrentFurnaceType.SpyroId)) {
                    epWarnings.SetError(cbSpyroGeomIDs, "");
                } else {
                    epWarnings.SetError(cbSpyroGeomIDs, Resources.InvalidSpyroGeometry);
                }
                // Setting Value raises ValueChanged, which writes the value back to the current
                // furnace type. NumericUpDown throws if the value is outside its range of 1 to
                // 200.
                nudNumberCoils.Value = CurrentFurnaceType.NumberOfCoils;
                // update the available feedstock lists
                bsProcessedFeedstockTypes.DataSource = CurrentFurnaceType.FeedstockTypes;
                cProcFeedstockType.DataPropertyName = "Name";
                // create feedstock type list that isn't attached to the furnace type
                _availableFeedstockTypes.Clear();
                foreach (FeedstockType feedType in ECSupport.FeedstockTypeList) {
                    if (!CurrentFurnaceType.FeedstockTypesContains(feedType)) _availableFeedstockTypes.Add(feedType);
                }
                bsAvailableFeedstockTypes.DataSource = _availableFeedstockTypes;
                cAvailFeedstockType.DataPropertyName = "Name";
            } else {
                bsProcessedFeedstockTypes.DataSource = null;
                bsAvailableFeedstockTypes.DataSource = null;
                tbFurnaceType.Text = "";
                tbFurnaceTypeDesc.Text = "";
                epWarnings.SetError(cbSpyroGeomIDs, "");
            }
            cbSpyroGeomIDs.Enabled = isCurrentFurnaceType;
            nudNumberCoils.Enabled = cbSpyroGeomIDs.Enabled;
            // Feedstocks are counted across all assigned feedstock types. Correlation is offered
            // only when there are at least two, for example one type with 1 feedstock plus another
            // with 2 gives 3.
            int numFeedstocks = 0;
            if (isCurrentFurnaceType) {
                foreach (var feedtype in CurrentFurnaceType.FeedstockTypes) {
                    numFeedstocks += feedtype.Feedstocks.Count;
                }
            }
            bCorrelate.Enabled = numFeedstocks > 1;
            bFTExport.Enabled = cbSpyroGeomIDs.Enabled;
            // The single-type upload needs both a database connection and a selected furnace type,
            // which bFTExport.Enabled already reflects. The upload-all button needs only the
            // connection.
            bUpdateDB.Enabled = DBSupport.DBIsConnected && bFTExport.Enabled;
            bExportAll.Enabled = ECSupport.FurnaceTypes.Count > 0;
            bUpdateDBAll.Enabled = DBSupport.DBIsConnected;

            // These states are read after rebinding, so an empty list disables the matching move
            // button.
            bAddFeedType.Enabled = bsAvailableFeedstockTypes.Current != null;
            bRemoveFeedType.Enabled = bsProcessedFeedstockTypes.Current != null;
            // Defaults can be edited only for a furnace type whose SpyroId is not 0.
            bSetDefaults.Enabled = isCurrentFurnaceType && CurrentFurnaceType.SpyroId != 0;
            // refresh display
            dgvAvailFeedstockTypes.Refresh();
            dgvProcFeedstockTypes.Refresh();
        }

        /// <summary>
        /// Update the Spyro GeometryId Combo box to show appropriate options
        /// </summary>
        void UpdateSpyroGeomIDComboBox() {
            // The wanted index is read before the combo box is rebound, because changing
            // DataSource or Items resets the selection. SpyroId is one-based and the combo index
            // is zero-based, so id 3 maps to index 2. With no current furnace type the combo's own
            // selection is kept.
            int selectedIndex = CurrentFurnaceType != null ? CurrentFurnaceType.SpyroId - 1 : cbSpyroGeomIDs.SelectedIndex;
            string spyroType = ECSupport.SpyroType;
            // The SPSL geometry list is bound only when nothing is bound yet, so repeated calls do
            // not rebind it. The other branch runs only when a data source is still bound. It then
            // replaces the list with the fixed ids 1 to 10, so it runs once per switch away from
            // SPSL.
            if (spyroType == "SPSL") {
                if (cbSpyroGeomIDs.DataSource == null) {
                    cbSpyroGeomIDs.DataSource = ECSupport.SPSLGeometries;
                    cbSpyroGeomIDs.DisplayMember = "QualifiedFilename";
                    toolTip1.SetToolTip(cbSpyroGeomIDs, Properties.Resources.FurnaceGeomID1);
                    lSpyroID.Text = Resources.SpyroGeometryID1;
                }
            } else if (cbSpyroGeomIDs.DataSource != null) {
                cbSpyroGeomIDs.DataSource = null;
                cbSpyroGeomIDs.DisplayMember = string.Empty;
                cbSpyroGeomIDs.Items.Clear();
                // After a switch the previous index is applied again only when it is within the
                // new item count. Otherwise the combo is left without that selection.
                cbSpyroGeomIDs.Items.AddRange(new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
                toolTip1.SetToolTip(cbSpyroGeomIDs, Properties.Resources.FurnaceGeomID2);
                lSpyroID.Text = Resources.SpyroGeometryID2;
            }
            // Set Furnace Type Spyro Id to be same as index
            // This will happen when changing from SPSL to fexregeo or visa-versa
            if (selectedIndex < cbSpyroGeomIDs.Items.Count)
                cbSpyroGeomIDs.SelectedIndex = selectedIndex;
        }

        void AddProcessedFeedstockType() {
            if (CurrentFurnaceType == null) return;
            // Add all selected rows for available feedstock types to processed row
            foreach (DataGridViewRow row in dgvAvailFeedstockTypes.SelectedRows) {
                // Each selected grid row is mapped to its item by position in the binding source.
                FeedstockType feedType = (FeedstockType)bsAvailableFeedstockTypes[row.Index];
                CurrentFurnaceType.AddFeedstockType(feedType);
            }
            // This call rebuilds both lists, which moves the added types out of the available
            // grid.
            UpdateFurnaceTypeDetails();
        }

        void RemoveProcessedFeedstockType() {
            if (CurrentFurnaceType == null) return;
            // Remove all selected rows for processed feedstock type from processed row
            foreach (DataGridViewRow row in dgvProcFeedstockTypes.SelectedRows) {
                FeedstockType feedType = (FeedstockType)bsProcessedFeedstockTypes[row.Index];
                CurrentFurnaceType.RemoveFeedstockType(feedType);
            }
            UpdateFurnaceTypeDetails();
        }

        #region Event Handlers
        /// <summary>
        /// Move feedstock types from available to processed list and update details area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bAddFeedType_Click(object sender, EventArgs e) {
            AddProcessedFeedstockType();
        }

        /// <summary>
        /// Move feedstock types from processed to available list and update details area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bRemoveFeedType_Click(object sender, EventArgs e) {
            RemoveProcessedFeedstockType();
        }

        /// <summary>
        ///  A new furnace type has been selected. Update the UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFurnaceTypes_CurrentCellChanged(object sender, EventArgs e) {
            UpdateFurnaceTypeDetails();
        }

        /// <summary>
        /// The SpyroGeom ID has changed. Update the current furnace type to have a new SpyroGeomID.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbSpyroGeomIDs_SelectedIndexChanged(object sender, EventArgs e) {
            if (cbSpyroGeomIDs.SelectedIndex >= 0 && CurrentFurnaceType != null) {
                // The zero-based combo index is stored as a one-based id. Negative indexes,
                // meaning no selection, are ignored.
                CurrentFurnaceType.SpyroId = cbSpyroGeomIDs.SelectedIndex + 1;
                UpdateFurnaceTypeDetails();
            }
        }

        /// <summary>
        /// The name of the furnace's has changed. Update the UI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFurnaceTypes_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            UpdateFurnaceTypeDetails();
        }

        /// <summary>
        ///  Update the number of coils
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nudNumberCoils_ValueChanged(object sender, EventArgs e) {
            CurrentFurnaceType.NumberOfCoils = (int)nudNumberCoils.Value;
        }

        /// <summary>
        /// Update the furnace defaults
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bSetDefaults_Click(object sender, EventArgs e) {
            FurnaceDefaultsDlg.ShowDialog(ParentForm, CurrentFurnaceType);
        }

        /// <summary>
        /// Update the description
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbFurnaceTypeDesc_TextChanged(object sender, EventArgs e) {
            if (CurrentFurnaceType != null)
                CurrentFurnaceType.Description = tbFurnaceTypeDesc.Text;
        }

        /// <summary>
        /// Check for uniqueness of fired furnace names
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFurnaceTypes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            if (dgvFurnaceTypes.IsCurrentCellInEditMode) {
                // New rows don't give errors for validation, just when the value is committed
                if (!dgvFurnaceTypes.CurrentRow.IsNewRow && !CurrentFurnaceType.IsValidName(e.FormattedValue.ToString())) {
                    e.Cancel = true; // focus will remain in validated cell
                    dgvFurnaceTypes.CurrentRow.ErrorText = "Furnace type name must be unique.";
                    return;
                }
            }
            // This clears the row error whenever validation passes or the cell was not being
            // edited.
            dgvFurnaceTypes.CurrentRow.ErrorText = "";
        }

        private void dgvFurnaceTypes_CellValidated(object sender, DataGridViewCellEventArgs e) {
            dgvFurnaceTypes.CurrentRow.ErrorText = "";
        }

        private void bFTImport_Click(object sender, EventArgs e) {
            // Start in the last used directory and, if none is set, in the default one
            ofdImportFurnaceType.InitialDirectory = Settings.Default.FurnaceTypeFilesOpenFiles;
            if (string.IsNullOrEmpty(ofdImportFurnaceType.InitialDirectory)) {
                ofdImportFurnaceType.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            if (ofdImportFurnaceType.ShowDialog(this) == DialogResult.OK) {
                // Several files may be chosen, and each is read in turn. Its file name is recorded
                // on the furnace type so that a later single export offers the same path.
                foreach (string filename in ofdImportFurnaceType.FileNames) {
                    using (XmlReader r = XmlReader.Create(filename)) {
                        FurnaceType furnaceType = FurnaceType.ReadFromXml(r);
                        furnaceType.FileName = filename;
                        DBSupport.AddInfoMsg(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Properties.Resources.ImportedFurnaceType, furnaceType.Name, furnaceType.FileName));
                    }
                }
                UpdateFurnaceTypeDetails();
                // FileName is the first selected file, and its folder becomes the start folder for
                // the next dialog.
                Settings.Default.FurnaceTypeFilesOpenFiles = System.IO.Path.GetDirectoryName(ofdImportFurnaceType.FileName);
                Settings.Default.Save();
            }
        }

        private void bFTExport_Click(object sender, EventArgs e) {
            // Start in the last used directory and, if none is set, in the default one
            sfdExportFurnaceType.InitialDirectory = Settings.Default.FurnaceTypeFilesOpenFiles;
            if (string.IsNullOrEmpty(sfdExportFurnaceType.InitialDirectory)) {
                sfdExportFurnaceType.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            // A file name recorded from an earlier import or export takes precedence. Otherwise
            // the tokenised type name is used with the .FurnaceType.Xml suffix.
            sfdExportFurnaceType.FileName = CurrentFurnaceType.FileName ?? Support.TokeniseText(CurrentFurnaceType.Name) + ".FurnaceType.Xml";
            if (sfdExportFurnaceType.ShowDialog(this) == DialogResult.OK) {
                // The chosen path is stored before writing, so later exports default to it.
                CurrentFurnaceType.FileName = sfdExportFurnaceType.FileName;
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter w = XmlWriter.Create(CurrentFurnaceType.FileName, settings)) {
                    CurrentFurnaceType.WriteToXml(w);
                    w.Close();
                }
                DBSupport.AddInfoMsg(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Properties.Resources.ExportedFurnaceType, CurrentFurnaceType.Name, CurrentFurnaceType.FileName));
                UpdateFurnaceTypeDetails();
                // Save the working directory into the settings
                Settings.Default.FurnaceTypeFilesOpenFiles = System.IO.Path.GetDirectoryName(sfdExportFurnaceType.FileName);
                Settings.Default.Save();
            }
        }

        private void bExportAll_Click(object sender, EventArgs e) {
            // Start in the last used directory and, if none is set, in the default one
            fbdExportAll.SelectedPath = Settings.Default.FurnaceTypeFilesOpenFiles;
            if (string.IsNullOrEmpty(fbdExportAll.SelectedPath)) {
                fbdExportAll.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            if (fbdExportAll.ShowDialog(this) == DialogResult.OK) {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // set up replace file dialogue
                ReplaceFileResult choice = ReplaceFileResult.AskForEach;
                foreach (FurnaceType ftype in ECSupport.FurnaceTypeList) {
                    // File names come from the tokenised type name. Two types that tokenise to the
                    // same text target the same file, and the second one hits the existing-file
                    // prompt.
                    string filename = System.IO.Path.Combine(fbdExportAll.SelectedPath, Support.TokeniseText(ftype.Name) + ".FurnaceType.Xml");
                    if (System.IO.File.Exists(filename) && choice != ReplaceFileResult.ReplaceAll &&
                             choice != ReplaceFileResult.IgnoreAll) {
                        choice = ReplaceFileDlg.Display(ParentForm, filename, true);
                    }
                    // process the result
                    if (!System.IO.File.Exists(filename) || choice == ReplaceFileResult.Replace || choice == ReplaceFileResult.ReplaceAll) {
                        ftype.FileName = filename;
                        using (XmlWriter w = XmlWriter.Create(filename, settings)) {
                            ftype.WriteToXml(w);
                            w.Close();
                        }
                        DBSupport.AddInfoMsg(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Properties.Resources.ExportedFurnaceType, ftype.Name, ftype.FileName));
                    }
                }
                UpdateFurnaceTypeDetails();
                // Save the working directory into the settings
                Settings.Default.FurnaceTypeFilesOpenFiles = fbdExportAll.SelectedPath;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// When the the display is shown update the display to show it at its most accurate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FurnaceTypesCtrl_VisibleChanged(object sender, EventArgs e) {
            // The geometry choices and details are rebuilt each time the control becomes visible.
            // The combo box must be updated first so that the details update selects from the
            // right item list.
            if (Visible) {
                UpdateSpyroGeomIDComboBox();
                UpdateFurnaceTypeDetails();
            }
        }

        /// <summary>
        /// Upload the current furnace type to the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bUpdateDB_Click(object sender, EventArgs e) {
            if (CurrentFurnaceType == null) return;
            if (Support.MessageBoxShow(ParentForm, Resources.UploadFurnaceTypes, Resources.ConfirmDatabaseUpload,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                // The finally block closes the progress dialog even when connecting or uploading
                // throws.
                OrionUIDatabase odb = new OrionUIDatabase();
                try {
                    DBProgressDialog.ShowDBProgressDialog(ParentForm, Resources.DBFurnaceTypeUpdate);
                    odb.Connect(DBSupport.OrionDB);
                    odb.UploadFurnaceType(CurrentFurnaceType);
                } finally { DBProgressDialog.CloseProgressDialog(); }
            }
        }

        /// <summary>
        /// Upload all the furnace types into the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bUpdateDBAll_Click(object sender, EventArgs e) {
            if (Support.MessageBoxShow(ParentForm, Resources.UploadFurnaceTypesAll, Resources.ConfirmDatabaseUpload,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                OrionUIDatabase odb = new OrionUIDatabase();
                try {
                    DBProgressDialog.ShowDBProgressDialog(ParentForm, Resources.DBAllFurnaceTypeUpdate);
                    odb.Connect(DBSupport.OrionDB);
                    odb.UploadFurnaceTypes();
                } finally { DBProgressDialog.CloseProgressDialog(); }
            }
        }

        private void dgvFurnaceTypes_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
            if (Support.MessageBoxShow(this, Resources.DeleteFurnaceType,
                Resources.DelFurnaceTypeCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                == DialogResult.Yes) {
                if (e.Row.Index < ECSupport.FurnaceTypes.Count) {
                    FurnaceType furnaceType = (FurnaceType)ECSupport.FurnaceTypes[e.Row.Index];
                }
            } else e.Cancel = true;
        }

        /// <summary>
        /// Launch Graphical Correlation Editor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bCorrelate_Click(object sender, EventArgs e) {
            if (CurrentFurnaceType == null || CurrentFurnaceType.FeedstockTypes.Count == 0)
                return;
            // One reduced composition is built per feedstock from its component group values,
            // keyed by feedstock name across all assigned types.
            FeedstockCorrelation.ReducedFeedstocks reducedFeedstocks = new FeedstockCorrelation.ReducedFeedstocks();
            foreach (FeedstockType feedtype in CurrentFurnaceType.FeedstockTypes) {
                foreach (SRFeedstock feed in feedtype.Feedstocks) {
                    FeedstockCorrelation.ReducedComposition rcomp = new FeedstockCorrelation.ReducedComposition();
                    foreach (double comp in feed.ComponentGroups.Values) rcomp.Add(comp);
                    reducedFeedstocks.Add(feed.Name, rcomp);
                }
            }

            // Reduced composition names, one per component type
            FeedstockCorrelation.ReducedCompositionNamesCollection rcNames = new FeedstockCorrelation.ReducedCompositionNamesCollection();
            // One name is added per ComponentType member, in declaration order.
            foreach (string name in Enum.GetNames(typeof(ComponentType))) {
                rcNames.Add(name);
            }

            FeedstockCorrelation.CorrelateDialog(ParentForm, reducedFeedstocks, rcNames);
        }

        #endregion
    }
}
