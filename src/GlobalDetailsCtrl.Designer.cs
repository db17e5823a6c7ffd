namespace BelneLia.Ethylene.Config
{
    partial class GlobalDetailsCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (toolTip1 != null)
            {
                toolTip1.RemoveAll();
                toolTip1 = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalDetailsCtrl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bSpyroBrowse = new System.Windows.Forms.Button();
            this.cbSpyroIsDouble = new System.Windows.Forms.CheckBox();
            this.tbSpyroEntryName = new System.Windows.Forms.TextBox();
            this.lSpyroEntryName = new System.Windows.Forms.Label();
            this.tbSpyroDllName = new System.Windows.Forms.TextBox();
            this.lSpyroDllName = new System.Windows.Forms.Label();
            this.lSpyroVer = new System.Windows.Forms.Label();
            this.cbSpyroVersion = new System.Windows.Forms.ComboBox();
            this.bUomSystemUpdateDB = new System.Windows.Forms.Button();
            this.lDescription = new System.Windows.Forms.Label();
            this.lUomDescription = new System.Windows.Forms.Label();
            this.lUomSystem = new System.Windows.Forms.Label();
            this.cbUomSystem = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bKTIGeomDatBrowse = new System.Windows.Forms.Button();
            this.bLicenceBrowse = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ofdSpyroDll = new System.Windows.Forms.OpenFileDialog();
            this.tcGlobalSettings = new System.Windows.Forms.TabControl();
            this.tpSpyro = new System.Windows.Forms.TabPage();
            this.gbSPSLGeometries = new System.Windows.Forms.GroupBox();
            this.dgvSPSLFiles = new System.Windows.Forms.DataGridView();
            this.bSPSLUpdateDB = new System.Windows.Forms.Button();
            this.bsSPSLFiles = new System.Windows.Forms.BindingSource(this.components);
            this.cbSpyroType = new System.Windows.Forms.ComboBox();
            this.lSpyroType = new System.Windows.Forms.Label();
            this.lCaseWarning = new System.Windows.Forms.Label();
            this.lGeomFilePath = new System.Windows.Forms.Label();
            this.tbKtiGeomName = new System.Windows.Forms.TextBox();
            this.lPyrotecIniFolder = new System.Windows.Forms.Label();
            this.tbLicenceName = new System.Windows.Forms.TextBox();
            this.tpUOM = new System.Windows.Forms.TabPage();
            this.tpLumping = new System.Windows.Forms.TabPage();
            this.fbdGeomPath = new System.Windows.Forms.FolderBrowserDialog();
            this.clcComponentLumping = new ComponentLumpingCtrl();
            this.cFilename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cInDatabase = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cOnDisk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tcGlobalSettings.SuspendLayout();
            this.tpSpyro.SuspendLayout();
            this.gbSPSLGeometries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSPSLFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSPSLFiles)).BeginInit();
            this.tpUOM.SuspendLayout();
            this.tpLumping.SuspendLayout();
            this.SuspendLayout();
            // 
            // bSpyroBrowse
            // 
            resources.ApplyResources(this.bSpyroBrowse, "bSpyroBrowse");
            this.bSpyroBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bSpyroBrowse.Name = "bSpyroBrowse";
            this.toolTip1.SetToolTip(this.bSpyroBrowse, resources.GetString("bSpyroBrowse.ToolTip"));
            this.bSpyroBrowse.UseVisualStyleBackColor = false;
            this.bSpyroBrowse.Click += new System.EventHandler(this.bSpyroBrowse_Click);
            // 
            // cbSpyroIsDouble
            // 
            resources.ApplyResources(this.cbSpyroIsDouble, "cbSpyroIsDouble");
            this.cbSpyroIsDouble.Name = "cbSpyroIsDouble";
            this.cbSpyroIsDouble.UseVisualStyleBackColor = true;
            this.cbSpyroIsDouble.Click += new System.EventHandler(this.cbSpyroIsDouble_Click);
            // 
            // tbSpyroEntryName
            // 
            resources.ApplyResources(this.tbSpyroEntryName, "tbSpyroEntryName");
            this.tbSpyroEntryName.Name = "tbSpyroEntryName";
            this.toolTip1.SetToolTip(this.tbSpyroEntryName, resources.GetString("tbSpyroEntryName.ToolTip"));
            this.tbSpyroEntryName.Validated += new System.EventHandler(this.tbSpyroEntryName_Validated);
            this.tbSpyroEntryName.Validating += new System.ComponentModel.CancelEventHandler(this.tbSpyroEntryName_Validating);
            // 
            // lSpyroEntryName
            // 
            resources.ApplyResources(this.lSpyroEntryName, "lSpyroEntryName");
            this.lSpyroEntryName.Name = "lSpyroEntryName";
            // 
            // tbSpyroDllName
            // 
            resources.ApplyResources(this.tbSpyroDllName, "tbSpyroDllName");
            this.tbSpyroDllName.Name = "tbSpyroDllName";
            this.tbSpyroDllName.ReadOnly = true;
            this.tbSpyroDllName.TabStop = false;
            this.tbSpyroDllName.MouseEnter += new System.EventHandler(this.tbSpyroDllName_MouseEnter);
            // 
            // lSpyroDllName
            // 
            resources.ApplyResources(this.lSpyroDllName, "lSpyroDllName");
            this.lSpyroDllName.Name = "lSpyroDllName";
            // 
            // lSpyroVer
            // 
            resources.ApplyResources(this.lSpyroVer, "lSpyroVer");
            this.lSpyroVer.Name = "lSpyroVer";
            // 
            // cbSpyroVersion
            // 
            this.cbSpyroVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpyroVersion.FormattingEnabled = true;
            this.cbSpyroVersion.Items.AddRange(new object[] {
            resources.GetString("cbSpyroVersion.Items"),
            resources.GetString("cbSpyroVersion.Items1"),
            resources.GetString("cbSpyroVersion.Items2")});
            resources.ApplyResources(this.cbSpyroVersion, "cbSpyroVersion");
            this.cbSpyroVersion.Name = "cbSpyroVersion";
            this.cbSpyroVersion.SelectedIndexChanged += new System.EventHandler(this.cbSpyroVersion_SelectedIndexChanged);
            // 
            // bUomSystemUpdateDB
            // 
            this.bUomSystemUpdateDB.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bUomSystemUpdateDB, "bUomSystemUpdateDB");
            this.bUomSystemUpdateDB.Name = "bUomSystemUpdateDB";
            this.toolTip1.SetToolTip(this.bUomSystemUpdateDB, resources.GetString("bUomSystemUpdateDB.ToolTip"));
            this.bUomSystemUpdateDB.UseVisualStyleBackColor = false;
            this.bUomSystemUpdateDB.Click += new System.EventHandler(this.bUomSystemUpdateDB_Click);
            // 
            // lDescription
            // 
            resources.ApplyResources(this.lDescription, "lDescription");
            this.lDescription.Name = "lDescription";
            // 
            // lUomDescription
            // 
            resources.ApplyResources(this.lUomDescription, "lUomDescription");
            this.lUomDescription.Name = "lUomDescription";
            // 
            // lUomSystem
            // 
            resources.ApplyResources(this.lUomSystem, "lUomSystem");
            this.lUomSystem.Name = "lUomSystem";
            // 
            // cbUomSystem
            // 
            this.cbUomSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUomSystem.FormattingEnabled = true;
            this.cbUomSystem.Items.AddRange(new object[] {
            resources.GetString("cbUomSystem.Items"),
            resources.GetString("cbUomSystem.Items1"),
            resources.GetString("cbUomSystem.Items2")});
            resources.ApplyResources(this.cbUomSystem, "cbUomSystem");
            this.cbUomSystem.Name = "cbUomSystem";
            this.cbUomSystem.SelectedIndexChanged += new System.EventHandler(this.cbUomSystem_SelectedIndexChanged);
            // 
            // bKTIGeomDatBrowse
            // 
            resources.ApplyResources(this.bKTIGeomDatBrowse, "bKTIGeomDatBrowse");
            this.bKTIGeomDatBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bKTIGeomDatBrowse.Name = "bKTIGeomDatBrowse";
            this.toolTip1.SetToolTip(this.bKTIGeomDatBrowse, resources.GetString("bKTIGeomDatBrowse.ToolTip"));
            this.bKTIGeomDatBrowse.UseVisualStyleBackColor = false;
            this.bKTIGeomDatBrowse.Click += new System.EventHandler(this.bKTIGeomDatBrowse_Click);
            // 
            // bLicenceBrowse
            // 
            resources.ApplyResources(this.bLicenceBrowse, "bLicenceBrowse");
            this.bLicenceBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bLicenceBrowse.Name = "bLicenceBrowse";
            this.toolTip1.SetToolTip(this.bLicenceBrowse, resources.GetString("bLicenceBrowse.ToolTip"));
            this.bLicenceBrowse.UseVisualStyleBackColor = false;
            this.bLicenceBrowse.Click += new System.EventHandler(this.bLicenceBrowse_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ofdSpyroDll
            // 
            this.ofdSpyroDll.DefaultExt = "dll";
            resources.ApplyResources(this.ofdSpyroDll, "ofdSpyroDll");
            // 
            // tcGlobalSettings
            // 
            resources.ApplyResources(this.tcGlobalSettings, "tcGlobalSettings");
            this.tcGlobalSettings.Controls.Add(this.tpSpyro);
            this.tcGlobalSettings.Controls.Add(this.tpUOM);
            this.tcGlobalSettings.Controls.Add(this.tpLumping);
            this.tcGlobalSettings.Name = "tcGlobalSettings";
            this.tcGlobalSettings.SelectedIndex = 0;
            // 
            // tpSpyro
            // 
            this.tpSpyro.BackColor = System.Drawing.SystemColors.Control;
            this.tpSpyro.Controls.Add(this.gbSPSLGeometries);
            this.tpSpyro.Controls.Add(this.cbSpyroType);
            this.tpSpyro.Controls.Add(this.lSpyroType);
            this.tpSpyro.Controls.Add(this.lCaseWarning);
            this.tpSpyro.Controls.Add(this.bLicenceBrowse);
            this.tpSpyro.Controls.Add(this.bKTIGeomDatBrowse);
            this.tpSpyro.Controls.Add(this.lGeomFilePath);
            this.tpSpyro.Controls.Add(this.tbKtiGeomName);
            this.tpSpyro.Controls.Add(this.lPyrotecIniFolder);
            this.tpSpyro.Controls.Add(this.tbLicenceName);
            this.tpSpyro.Controls.Add(this.bSpyroBrowse);
            this.tpSpyro.Controls.Add(this.cbSpyroVersion);
            this.tpSpyro.Controls.Add(this.cbSpyroIsDouble);
            this.tpSpyro.Controls.Add(this.lSpyroVer);
            this.tpSpyro.Controls.Add(this.tbSpyroEntryName);
            this.tpSpyro.Controls.Add(this.lSpyroDllName);
            this.tpSpyro.Controls.Add(this.lSpyroEntryName);
            this.tpSpyro.Controls.Add(this.tbSpyroDllName);
            resources.ApplyResources(this.tpSpyro, "tpSpyro");
            this.tpSpyro.Name = "tpSpyro";
            // 
            // gbSPSLGeometries
            // 
            resources.ApplyResources(this.gbSPSLGeometries, "gbSPSLGeometries");
            this.gbSPSLGeometries.Controls.Add(this.dgvSPSLFiles);
            this.gbSPSLGeometries.Controls.Add(this.bSPSLUpdateDB);
            this.gbSPSLGeometries.Name = "gbSPSLGeometries";
            this.gbSPSLGeometries.TabStop = false;
            // 
            // dgvSPSLFiles
            // 
            this.dgvSPSLFiles.AllowUserToAddRows = false;
            this.dgvSPSLFiles.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dgvSPSLFiles, "dgvSPSLFiles");
            this.dgvSPSLFiles.AutoGenerateColumns = false;
            this.dgvSPSLFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvSPSLFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSPSLFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFilename,
            this.cInDatabase,
            this.cOnDisk});
            this.dgvSPSLFiles.DataSource = this.bsSPSLFiles;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSPSLFiles.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSPSLFiles.MultiSelect = false;
            this.dgvSPSLFiles.Name = "dgvSPSLFiles";
            this.dgvSPSLFiles.ReadOnly = true;
            this.dgvSPSLFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // bSPSLUpdateDB
            // 
            this.bSPSLUpdateDB.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bSPSLUpdateDB, "bSPSLUpdateDB");
            this.bSPSLUpdateDB.Name = "bSPSLUpdateDB";
            this.bSPSLUpdateDB.UseVisualStyleBackColor = false;
            this.bSPSLUpdateDB.Click += new System.EventHandler(this.bSPSLUpdateDB_Click);
            // 
            // cbSpyroType
            // 
            this.cbSpyroType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpyroType.FormattingEnabled = true;
            this.cbSpyroType.Items.AddRange(new object[] {
            resources.GetString("cbSpyroType.Items"),
            resources.GetString("cbSpyroType.Items1")});
            resources.ApplyResources(this.cbSpyroType, "cbSpyroType");
            this.cbSpyroType.Name = "cbSpyroType";
            this.cbSpyroType.SelectionChangeCommitted += new System.EventHandler(this.cbSpyroType_SelectionChangeCommitted);
            // 
            // lSpyroType
            // 
            resources.ApplyResources(this.lSpyroType, "lSpyroType");
            this.lSpyroType.Name = "lSpyroType";
            // 
            // lCaseWarning
            // 
            resources.ApplyResources(this.lCaseWarning, "lCaseWarning");
            this.lCaseWarning.Name = "lCaseWarning";
            // 
            // lGeomFilePath
            // 
            resources.ApplyResources(this.lGeomFilePath, "lGeomFilePath");
            this.lGeomFilePath.Name = "lGeomFilePath";
            // 
            // tbKtiGeomName
            // 
            resources.ApplyResources(this.tbKtiGeomName, "tbKtiGeomName");
            this.tbKtiGeomName.Name = "tbKtiGeomName";
            this.tbKtiGeomName.ReadOnly = true;
            this.tbKtiGeomName.TabStop = false;
            this.tbKtiGeomName.MouseEnter += new System.EventHandler(this.tbKtiGeomName_MouseEnter);
            // 
            // lPyrotecIniFolder
            // 
            resources.ApplyResources(this.lPyrotecIniFolder, "lPyrotecIniFolder");
            this.lPyrotecIniFolder.Name = "lPyrotecIniFolder";
            // 
            // tbLicenceName
            // 
            resources.ApplyResources(this.tbLicenceName, "tbLicenceName");
            this.tbLicenceName.Name = "tbLicenceName";
            this.tbLicenceName.ReadOnly = true;
            this.tbLicenceName.TabStop = false;
            // 
            // tpUOM
            // 
            this.tpUOM.BackColor = System.Drawing.SystemColors.Control;
            this.tpUOM.Controls.Add(this.bUomSystemUpdateDB);
            this.tpUOM.Controls.Add(this.lDescription);
            this.tpUOM.Controls.Add(this.cbUomSystem);
            this.tpUOM.Controls.Add(this.lUomDescription);
            this.tpUOM.Controls.Add(this.lUomSystem);
            resources.ApplyResources(this.tpUOM, "tpUOM");
            this.tpUOM.Name = "tpUOM";
            // 
            // tpLumping
            // 
            this.tpLumping.BackColor = System.Drawing.SystemColors.Control;
            this.tpLumping.Controls.Add(this.clcComponentLumping);
            resources.ApplyResources(this.tpLumping, "tpLumping");
            this.tpLumping.Name = "tpLumping";
            // 
            // fbdGeomPath
            // 
            this.fbdGeomPath.ShowNewFolderButton = false;
            // 
            // clcComponentLumping
            // 
            resources.ApplyResources(this.clcComponentLumping, "clcComponentLumping");
            this.clcComponentLumping.Name = "clcComponentLumping";
            // 
            // cFilename
            // 
            this.cFilename.DataPropertyName = "Filename";
            resources.ApplyResources(this.cFilename, "cFilename");
            this.cFilename.Name = "cFilename";
            this.cFilename.ReadOnly = true;
            // 
            // cInDatabase
            // 
            this.cInDatabase.DataPropertyName = "InDatabase";
            this.cInDatabase.FalseValue = "";
            this.cInDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.cInDatabase, "cInDatabase");
            this.cInDatabase.IndeterminateValue = "";
            this.cInDatabase.Name = "cInDatabase";
            this.cInDatabase.ReadOnly = true;
            // 
            // cOnDisk
            // 
            this.cOnDisk.DataPropertyName = "OnDisk";
            this.cOnDisk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.cOnDisk, "cOnDisk");
            this.cOnDisk.Name = "cOnDisk";
            this.cOnDisk.ReadOnly = true;
            // 
            // GlobalDetailsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tcGlobalSettings);
            this.Name = "GlobalDetailsCtrl";
            this.VisibleChanged += new System.EventHandler(this.GlobalDetailsCtrl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tcGlobalSettings.ResumeLayout(false);
            this.tpSpyro.ResumeLayout(false);
            this.tpSpyro.PerformLayout();
            this.gbSPSLGeometries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSPSLFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSPSLFiles)).EndInit();
            this.tpUOM.ResumeLayout(false);
            this.tpUOM.PerformLayout();
            this.tpLumping.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lSpyroVer;
        private System.Windows.Forms.ComboBox cbSpyroVersion;
        private ComponentLumpingCtrl clcComponentLumping;
        private System.Windows.Forms.Label lUomSystem;
        private System.Windows.Forms.ComboBox cbUomSystem;
        private System.Windows.Forms.Label lUomDescription;
        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.Button bUomSystemUpdateDB;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox tbSpyroEntryName;
        private System.Windows.Forms.Label lSpyroEntryName;
        private System.Windows.Forms.TextBox tbSpyroDllName;
        private System.Windows.Forms.Label lSpyroDllName;
        private System.Windows.Forms.Button bSpyroBrowse;
        private System.Windows.Forms.CheckBox cbSpyroIsDouble;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.OpenFileDialog ofdSpyroDll;
        private System.Windows.Forms.TabControl tcGlobalSettings;
        private System.Windows.Forms.TabPage tpSpyro;
        private System.Windows.Forms.TabPage tpUOM;
        private System.Windows.Forms.TabPage tpLumping;
        private System.Windows.Forms.Label lGeomFilePath;
        private System.Windows.Forms.TextBox tbKtiGeomName;
        private System.Windows.Forms.Label lPyrotecIniFolder;
        private System.Windows.Forms.TextBox tbLicenceName;
        private System.Windows.Forms.Button bLicenceBrowse;
        private System.Windows.Forms.Button bKTIGeomDatBrowse;
        private System.Windows.Forms.Label lCaseWarning;
        private System.Windows.Forms.ComboBox cbSpyroType;
        private System.Windows.Forms.Label lSpyroType;
        private System.Windows.Forms.FolderBrowserDialog fbdGeomPath;
        private System.Windows.Forms.DataGridView dgvSPSLFiles;
        private System.Windows.Forms.Button bSPSLUpdateDB;
        private System.Windows.Forms.BindingSource bsSPSLFiles;
        private System.Windows.Forms.GroupBox gbSPSLGeometries;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFilename;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cInDatabase;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cOnDisk;
    }
}
