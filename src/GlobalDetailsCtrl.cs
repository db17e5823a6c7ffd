/*
 * A settings page with three tabs (the Spyro solver settings, the unit-of-measurement system and
 * component lumping) that keeps its controls in step with the shared ECSupport and Units state.
 * Each time the control becomes visible, UpdateGlobalDetails copies that state into the controls.
 * Event handlers write user edits straight back. InitDatabase loads the unit system and the SPSL
 * geometry list from database global info, and the two update buttons write them back only after
 * the user confirms. errorProvider1 flags missing or invalid paths, and one OpenFileDialog is
 * reused for the dll, licence and geometry files.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Config
{
    public partial class GlobalDetailsCtrl : BaseConfigCtrl
    {
        public GlobalDetailsCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes every control from the current global settings and resets the error markers.
        /// Assigning cbSpyroVersion.SelectedItem can raise SelectedIndexChanged, which writes the
        /// version back and rebuilds the lumping list. cbSpyroType listens only to
        /// SelectionChangeCommitted, which WinForms raises for user choices, so assigning it here
        /// has no side effect.
        /// </summary>
        public void UpdateGlobalDetails()
        {          
            cbSpyroType.SelectedItem = ECSupport.SpyroType;
            cbSpyroVersion.SelectedItem = ECSupport.SpyroVersion;
            tbSpyroDllName.Text = ECSupport.SpyroSourceDllName;
            // Empty and not-found get separate messages. An empty string passed to SetError clears
            // the marker.
            if (string.IsNullOrEmpty(tbSpyroDllName.Text))
            {
                errorProvider1.SetError(bSpyroBrowse, Properties.Resources.SpyroDLLEmptyError);
            }
            else if (!System.IO.File.Exists(ECSupport.SpyroSourceDllName))
            {
                errorProvider1.SetError(bSpyroBrowse, Properties.Resources.SpyroDllNotFound);
            }
            else
            {
                errorProvider1.SetError(bSpyroBrowse, string.Empty);
            }

            tbLicenceName.Text = ECSupport.SpyroLicenceName;
           
            tbSpyroEntryName.Text = ECSupport.SpyroEntryName;
            // Marks an empty entry point here too, so the error shows even before the text box is
            // ever validated.
            if (string.IsNullOrEmpty(tbSpyroEntryName.Text))
            {
                errorProvider1.SetError(tbSpyroEntryName, Properties.Resources.SpyroEntryPointEmpty);
            }
            else
            {
                errorProvider1.SetError(tbSpyroEntryName, string.Empty);
            }

            cbSpyroIsDouble.Checked = ECSupport.SpyroIsDouble;
            // Also shows or hides the SPSL geometry group, depending on the Spyro type.
            SetGeomPathText();

            // Setup SPSL Geometry Files Info
            bsSPSLFiles.DataSource = ECSupport.SPSLGeometries;
            // Reloads the geometry entries and flags rows whose file is not on disk.
            UpdateSPSLFilenameDataGrid();

            // Setup Unit Of Measurement system page
            lUomDescription.Text = string.Empty;
            // Cleared first so repeated visibility changes do not add the unit system keys twice.
            this.cbUomSystem.Items.Clear();
            foreach (string key in Units.Systems.Keys)
            {
                this.cbUomSystem.Items.Add(key);
            }
            // Clearing the items reset the index to -1, so a matching key changes the index and
            // the handler fills lUomDescription. If Units.System is not among the keys, nothing is
            // selected and the description stays empty.
            cbUomSystem.SelectedItem = Units.System;

            clcComponentLumping.BuildLumpingListView();
        }

        /// <summary>
        /// Runs only while the database is connected. For UomSystem, a value stored in the database
        /// replaces the local choice. If nothing is stored yet, the local choice is written to seed
        /// it.
        /// </summary>
        public override void InitDatabase(OrionDatabase db)
        {
            base.InitDatabase(db);

            if (DBSupport.DBIsConnected)
            {
                string valueField = db.GetGlobalInfo("UomSystem");
                if (!String.IsNullOrEmpty(valueField))
                {
                    Units.SelectSystem(valueField);
                }
                else
                {
                    db.SetGlobalInfo("UomSystem", Units.System);
                }

                // SPSLFilenames is held as XML text and parsed through an XPath navigator. When it
                // is absent, the geometries are initialised with null instead.
                valueField = db.GetGlobalInfo("SPSLFilenames");
                if (!String.IsNullOrEmpty(valueField))
                {
                    using (System.IO.StringReader sr = new System.IO.StringReader(valueField))
                    {
                        ECSupport.InitSPSLGeometries(new XPathDocument(sr).CreateNavigator());
                    }
                }
                else
                {
                    ECSupport.InitSPSLGeometries(null);
                }

                // Component lumping is downloaded through a separate UI database object connected
                // to the shared OrionDB.
                OrionUIDatabase uiDB = new OrionUIDatabase();
                uiDB.Connect(DBSupport.OrionDB);
                uiDB.DownloadComponentLumping();
            }
        }

        /// <summary>
        /// After the type is set, the double flag and the entry name are read back from ECSupport
        /// so the page shows the values held for the new type.
        /// </summary>
        private void cbSpyroType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ECSupport.SpyroType = cbSpyroType.SelectedItem.ToString();
            cbSpyroIsDouble.Checked = ECSupport.SpyroIsDouble;
            tbSpyroEntryName.Text = ECSupport.SpyroEntryName;
            SetGeomPathText();
        }

        /// <summary>
        /// The "SPSL" type uses a geometry folder, checks that it exists and shows the file grid.
        /// Any other type uses a single geometry file and hides the grid. Only the SPSL branch sets
        /// the browse-button error.
        /// </summary>
        private void SetGeomPathText()
        {
            switch (ECSupport.SpyroType)
            {
                case "SPSL":
                    this.lGeomFilePath.Text = Properties.Resources.SPSLGeomPathLabel;
                    this.tbKtiGeomName.Text = ECSupport.SpyroSPSLGeomPath;
                    if (String.IsNullOrEmpty(this.tbKtiGeomName.Text))
                    {
                        this.errorProvider1.SetError(this.bKTIGeomDatBrowse, Properties.Resources.FurnacePathEmpty);
                    }
                    else if (!System.IO.Directory.Exists(this.tbKtiGeomName.Text))
                    {
                        this.errorProvider1.SetError(this.bKTIGeomDatBrowse, Properties.Resources.FurnacePathNotFound);
                    }
                    else
                    {
                        this.errorProvider1.SetError(this.bKTIGeomDatBrowse, "");
                    }
                    gbSPSLGeometries.Visible = true;
                    break;
                default:
                    this.lGeomFilePath.Text = Properties.Resources.SPYSCHGeomFileLabel;
                    this.tbKtiGeomName.Text = ECSupport.SpyroKtiGeomName;
                    gbSPSLGeometries.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// The lumping list is rebuilt because it is built after the version setting changes.
        /// </summary>
        private void cbSpyroVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ECSupport.SpyroVersion = cbSpyroVersion.SelectedItem.ToString(); 
            clcComponentLumping.BuildLumpingListView();
        }

        private void GlobalDetailsCtrl_VisibleChanged(object sender, EventArgs e)
        {
            // The DesignMode check keeps the designer from reading global settings while the
            // control is being edited.
            if ((Visible) && (!DesignMode))
            {
                UpdateGlobalDetails();
            }
        }

        private void cbUomSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            Units.SelectSystem((string)cbUomSystem.SelectedItem);
            // The description is looked up by Units.System after SelectSystem, not by the raw
            // combo text.
            lUomDescription.Text = Units.Systems[Units.System];
        }

        private void bUomSystemUpdateDB_Click(object sender, EventArgs e)
        {
            // The database is written only when the user answers Yes; otherwise the choice stays
            // local.
            if (Support.MessageBoxShow
                (this, Properties.Resources.UploadUomSystem, Properties.Resources.ConfirmDatabaseUpload,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                DBSupport.OrionDB.SetGlobalInfo("UomSystem", Units.System);
            }
        }

        /// <summary>
        /// Cancelling keeps focus in the box until it is non-empty. Validated therefore runs only
        /// with text present, so this path never stores an empty entry point.
        /// </summary>
        private void tbSpyroEntryName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(tbSpyroEntryName.Text))
            {
                errorProvider1.SetError(tbSpyroEntryName, Properties.Resources.SpyroEntryPointEmpty);
                e.Cancel = true;
            }
            else
            {
                errorProvider1.SetError(tbSpyroEntryName, string.Empty);
            }
        }

        private void tbSpyroEntryName_Validated(object sender, System.EventArgs e)
        {
            ECSupport.SpyroEntryName = tbSpyroEntryName.Text;
        }

        /// <summary>
        /// Shares ofdSpyroDll among the dll, licence and geometry-file browse buttons by resetting
        /// its name, extension, filter and title on each call. It returns "" on cancel; callers
        /// then read ofdSpyroDll.FileName directly.
        /// </summary>
        private string GetFileName(string defaultFile, string extn, string filter, string title)
        {
            ofdSpyroDll.FileName = defaultFile;
            ofdSpyroDll.DefaultExt = extn;
            ofdSpyroDll.Filter = filter;
            ofdSpyroDll.Title = title;

            if (ofdSpyroDll.ShowDialog(ParentForm) == DialogResult.OK)
            {
                return ofdSpyroDll.FileName;
            }
            else
            {
                return "";
            }
        }

        private void bSpyroBrowse_Click(object sender, System.EventArgs e)
        {
            if (!String.IsNullOrEmpty(GetFileName(
                tbSpyroDllName.Text, "dll", "Dll files|*.dll", "Select Spyro dll")))
            {
                tbSpyroDllName.Text = ofdSpyroDll.FileName;
                if (string.IsNullOrEmpty(tbSpyroDllName.Text))
                {
                    errorProvider1.SetError(bSpyroBrowse, Properties.Resources.SpyroDLLEmptyError);
                    return;
                }
                else
                {
                    errorProvider1.SetError(bSpyroBrowse, string.Empty);
                }

                // The setter may throw. The error is shown and logged, and the text box keeps the
                // chosen path.
                try
                {               
                    ECSupport.SpyroSourceDllName = tbSpyroDllName.Text;
                }
                catch (Exception ex)
                {
                    string errMsg = string.Format
                        (System.Globalization.CultureInfo.CurrentCulture, "Error setting Spyro source dll: {0}", ex.Message);
                    Support.MessageBoxShow(this, errMsg, "Settings error");
                    DBSupport.AddErrorMsg(errMsg);
                }

                // Fills a blank entry point from the dll name in upper case, for example
                // "C:\run\spyro.dll" gives "SPYRO", and clears its error marker.
                if (String.IsNullOrEmpty(ECSupport.SpyroEntryName))
                {
                    ECSupport.SpyroEntryName =
                        System.IO.Path.GetFileNameWithoutExtension
                        (ECSupport.SpyroSourceDllName).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                    tbSpyroEntryName.Text = ECSupport.SpyroEntryName;
                    errorProvider1.SetError(tbSpyroEntryName, string.Empty);
                }
            }
        }

        /// <summary>
        /// CheckBox toggles Checked before raising Click, so the new state is stored. Click comes
        /// only from user action, so the assignment in UpdateGlobalDetails does not write back.
        /// </summary>
        private void cbSpyroIsDouble_Click(object sender, System.EventArgs e)
        {
            ECSupport.SpyroIsDouble = cbSpyroIsDouble.Checked;
        }

        /// <summary>
        /// The read-only box shows the full path, or a browse prompt when empty, as its tooltip.
        /// </summary>
        private void tbSpyroDllName_MouseEnter(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(tbSpyroDllName.Text))
            {
                toolTip1.SetToolTip(tbSpyroDllName, Properties.Resources.BrowseForSpyro);
            }
            else
            {
                toolTip1.SetToolTip(tbSpyroDllName, tbSpyroDllName.Text);
            }
        }

        private void tbKtiGeomName_MouseEnter(object sender, EventArgs e)
        {
            switch (ECSupport.SpyroType)
            {
                case "SPSL":
                    // Lists each SPSL geometry file on its own line beneath a header. Other types
                    // get an empty tooltip.
                    StringBuilder sb = new StringBuilder("Geometry files:");
                    foreach (string filename in ECSupport.SpyroSPSLGeometryFiles)
                    {
                        sb.Append("\n" + filename);
                    }
                    toolTip1.SetToolTip(tbKtiGeomName, sb.ToString());
                    break;
                default:
                    toolTip1.SetToolTip(tbKtiGeomName, String.Empty);
                    break;
            }
        }

        private void bLicenceBrowse_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(GetFileName(
                tbLicenceName.Text, "ini", "Ini files|*.ini|All files|*.*", "Select Spyro licence file")))
            {
                tbLicenceName.Text = ofdSpyroDll.FileName;
                ECSupport.SpyroLicenceName = tbLicenceName.Text;
            }
        }

        private void bKTIGeomDatBrowse_Click(object sender, EventArgs e)
        {
            switch (ECSupport.SpyroType)
            {
                // In SPSL mode a folder is chosen, and the geometry list is reinitialised from
                // that folder straight away.
                case "SPSL":
                    fbdGeomPath.SelectedPath = tbKtiGeomName.Text;
                    if (fbdGeomPath.ShowDialog(this) == DialogResult.OK)
                    {
                        tbKtiGeomName.Text = fbdGeomPath.SelectedPath;
                        ECSupport.SpyroSPSLGeomPath = tbKtiGeomName.Text;
                        errorProvider1.SetError(bKTIGeomDatBrowse, "");
                        ECSupport.InitSPSLGeometries();
                    }
                    break;
                default:
                    // Other types choose a single .dat geometry file; cancelling leaves the old
                    // path unchanged.
                    if (!String.IsNullOrEmpty(GetFileName(
                        tbKtiGeomName.Text, "dat", "KtiGeom.dat files|*.dat", "Select Spyro furnace geometry file")))
                    {
                        tbKtiGeomName.Text = ofdSpyroDll.FileName;
                        ECSupport.SpyroKtiGeomName = tbKtiGeomName.Text;
                    }
                    break;
            }
        }

        /// <summary>
        /// Acts only on OnDisk-column cells in data rows (header cells have index -1). A false
        /// value sets ErrorText, which the grid shows as an error icon in that cell. The cast
        /// expects the bound value to be a bool.
        /// </summary>
        private void CheckOnDiskCell(DataGridViewCell dataGridViewCell)
        {
            if ((dataGridViewCell.ColumnIndex == cOnDisk.Index) && (dataGridViewCell.RowIndex >= 0))
            {
                if (!(bool)dataGridViewCell.Value)
                {
                    dataGridViewCell.ErrorText = Properties.Resources.SPSLFileMissing;
                }
                else
                {
                    dataGridViewCell.ErrorText = "";
                }
            }
        }

        /// <summary>
        /// Reinitialises the geometry entries that the grid's binding source shows, then re-marks
        /// each row's OnDisk cell, so the error icons match the current disk state.
        /// </summary>
        private void UpdateSPSLFilenameDataGrid()
        {
            ECSupport.InitSPSLGeometries();
            foreach (DataGridViewRow dataGridViewRow in dgvSPSLFiles.Rows)
            {
                CheckOnDiskCell(dataGridViewRow.Cells[cOnDisk.Index]);
            }
        }

        /// <summary>
        /// Update the database
        /// </summary>
        private void bSPSLUpdateDB_Click(object sender, EventArgs e)
        {
            if (Support.MessageBoxShow
                (this, Properties.Resources.UploadSPSLGeometries, Properties.Resources.ConfirmDatabaseUpload,
                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Writes the geometry list as XML text under the same key that InitDatabase
                // parses, then refreshes the grid.
                DBSupport.OrionDB.SetGlobalInfo("SPSLFilenames", ECSupport.SPSLGeometriesXmlText);
                UpdateSPSLFilenameDataGrid();
            }
        }
    }
}
