namespace BelneLia.Ethylene.Config {
    partial class FurnaceTypesCtrl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (toolTip1 != null) {
                toolTip1.RemoveAll();
                toolTip1 = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelneLia.Ethylene.Config.FurnaceTypesCtrl));
            this.scFurnaces = new System.Windows.Forms.SplitContainer();
            this.pFurnaceTypes = new System.Windows.Forms.Panel();
            this.dgvFurnaceTypes = new System.Windows.Forms.DataGridView();
            this.cFurnaceTypes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsFurnaceTypes = new System.Windows.Forms.BindingSource(this.components);
            this.gbFurnaceDetails = new System.Windows.Forms.GroupBox();
            this.gbFeedstockAllocation = new System.Windows.Forms.GroupBox();
            this.tlpFeedTypes = new System.Windows.Forms.TableLayoutPanel();
            this.bRemoveFeedType = new System.Windows.Forms.Button();
            this.bAddFeedType = new System.Windows.Forms.Button();
            this.dgvProcFeedstockTypes = new System.Windows.Forms.DataGridView();
            this.cProcFeedstockType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsProcessedFeedstockTypes = new System.Windows.Forms.BindingSource(this.components);
            this.dgvAvailFeedstockTypes = new System.Windows.Forms.DataGridView();
            this.cAvailFeedstockType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsAvailableFeedstockTypes = new System.Windows.Forms.BindingSource(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.lCorrelate = new System.Windows.Forms.Label();
            this.bCorrelate = new System.Windows.Forms.Button();
            this.gbActions = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lUpdateDB = new System.Windows.Forms.Label();
            this.lUpdateDBAll = new System.Windows.Forms.Label();
            this.bUpdateDB = new System.Windows.Forms.Button();
            this.bUpdateDBAll = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lExport = new System.Windows.Forms.Label();
            this.lExportAll = new System.Windows.Forms.Label();
            this.bFTExport = new System.Windows.Forms.Button();
            this.bExportAll = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lImport = new System.Windows.Forms.Label();
            this.bFTImport = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lType = new System.Windows.Forms.Label();
            this.bSetDefaults = new System.Windows.Forms.Button();
            this.lSpyroID = new System.Windows.Forms.Label();
            this.tbFurnaceType = new System.Windows.Forms.TextBox();
            this.lDescription = new System.Windows.Forms.Label();
            this.cbSpyroGeomIDs = new System.Windows.Forms.ComboBox();
            this.tbFurnaceTypeDesc = new System.Windows.Forms.TextBox();
            this.lNumCoils = new System.Windows.Forms.Label();
            this.nudNumberCoils = new System.Windows.Forms.NumericUpDown();
            this.ofdImportFurnaceType = new System.Windows.Forms.OpenFileDialog();
            this.sfdExportFurnaceType = new System.Windows.Forms.SaveFileDialog();
            this.fbdExportAll = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.epWarnings = new System.Windows.Forms.ErrorProvider(this.components);
            this.scFurnaces.Panel1.SuspendLayout();
            this.scFurnaces.Panel2.SuspendLayout();
            this.scFurnaces.SuspendLayout();
            this.pFurnaceTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFurnaceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFurnaceTypes)).BeginInit();
            this.gbFurnaceDetails.SuspendLayout();
            this.gbFeedstockAllocation.SuspendLayout();
            this.tlpFeedTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProcFeedstockTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsProcessedFeedstockTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailFeedstockTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsAvailableFeedstockTypes)).BeginInit();
            this.panel5.SuspendLayout();
            this.gbActions.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberCoils)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.epWarnings)).BeginInit();
            this.SuspendLayout();
            // 
            // scFurnaces
            // 
            this.scFurnaces.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.scFurnaces, "scFurnaces");
            this.scFurnaces.Name = "scFurnaces";
            // 
            // scFurnaces.Panel1
            // 
            this.scFurnaces.Panel1.Controls.Add(this.pFurnaceTypes);
            // 
            // scFurnaces.Panel2
            // 
            this.scFurnaces.Panel2.Controls.Add(this.gbFurnaceDetails);
            // 
            // pFurnaceTypes
            // 
            this.pFurnaceTypes.BackColor = System.Drawing.SystemColors.Control;
            this.pFurnaceTypes.Controls.Add(this.dgvFurnaceTypes);
            resources.ApplyResources(this.pFurnaceTypes, "pFurnaceTypes");
            this.pFurnaceTypes.Name = "pFurnaceTypes";
            // 
            // dgvFurnaceTypes
            // 
            resources.ApplyResources(this.dgvFurnaceTypes, "dgvFurnaceTypes");
            this.dgvFurnaceTypes.AutoGenerateColumns = false;
            this.dgvFurnaceTypes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvFurnaceTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFurnaceTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFurnaceTypes});
            this.dgvFurnaceTypes.DataSource = this.bsFurnaceTypes;
            this.dgvFurnaceTypes.MultiSelect = false;
            this.dgvFurnaceTypes.Name = "dgvFurnaceTypes";
            this.dgvFurnaceTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFurnaceTypes.StandardTab = true;
            this.dgvFurnaceTypes.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvFurnaceTypes_UserDeletingRow);
            this.dgvFurnaceTypes.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFurnaceTypes_CellValidated);
            this.dgvFurnaceTypes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFurnaceTypes_CellValidating);
            this.dgvFurnaceTypes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFurnaceTypes_CellEndEdit);
            this.dgvFurnaceTypes.CurrentCellChanged += new System.EventHandler(this.dgvFurnaceTypes_CurrentCellChanged);
            // 
            // cFurnaceTypes
            // 
            this.cFurnaceTypes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cFurnaceTypes.DataPropertyName = "Name";
            resources.ApplyResources(this.cFurnaceTypes, "cFurnaceTypes");
            this.cFurnaceTypes.MaxInputLength = 50;
            this.cFurnaceTypes.Name = "cFurnaceTypes";
            // 
            // gbFurnaceDetails
            // 
            this.gbFurnaceDetails.BackColor = System.Drawing.SystemColors.Control;
            this.gbFurnaceDetails.Controls.Add(this.gbFeedstockAllocation);
            this.gbFurnaceDetails.Controls.Add(this.gbActions);
            this.gbFurnaceDetails.Controls.Add(this.panel2);
            resources.ApplyResources(this.gbFurnaceDetails, "gbFurnaceDetails");
            this.gbFurnaceDetails.Name = "gbFurnaceDetails";
            this.gbFurnaceDetails.TabStop = false;
            // 
            // gbFeedstockAllocation
            // 
            this.gbFeedstockAllocation.Controls.Add(this.tlpFeedTypes);
            this.gbFeedstockAllocation.Controls.Add(this.panel5);
            resources.ApplyResources(this.gbFeedstockAllocation, "gbFeedstockAllocation");
            this.gbFeedstockAllocation.Name = "gbFeedstockAllocation";
            this.gbFeedstockAllocation.TabStop = false;
            // 
            // tlpFeedTypes
            // 
            resources.ApplyResources(this.tlpFeedTypes, "tlpFeedTypes");
            this.tlpFeedTypes.Controls.Add(this.bRemoveFeedType, 1, 1);
            this.tlpFeedTypes.Controls.Add(this.bAddFeedType, 1, 0);
            this.tlpFeedTypes.Controls.Add(this.dgvProcFeedstockTypes, 0, 0);
            this.tlpFeedTypes.Controls.Add(this.dgvAvailFeedstockTypes, 2, 0);
            this.tlpFeedTypes.Name = "tlpFeedTypes";
            // 
            // bRemoveFeedType
            // 
            resources.ApplyResources(this.bRemoveFeedType, "bRemoveFeedType");
            this.bRemoveFeedType.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bRemoveFeedType.Name = "bRemoveFeedType";
            this.toolTip1.SetToolTip(this.bRemoveFeedType, resources.GetString("bRemoveFeedType.ToolTip"));
            this.bRemoveFeedType.UseVisualStyleBackColor = false;
            this.bRemoveFeedType.Click += new System.EventHandler(this.bRemoveFeedType_Click);
            // 
            // bAddFeedType
            // 
            resources.ApplyResources(this.bAddFeedType, "bAddFeedType");
            this.bAddFeedType.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bAddFeedType.Name = "bAddFeedType";
            this.toolTip1.SetToolTip(this.bAddFeedType, resources.GetString("bAddFeedType.ToolTip"));
            this.bAddFeedType.UseVisualStyleBackColor = false;
            this.bAddFeedType.Click += new System.EventHandler(this.bAddFeedType_Click);
            // 
            // dgvProcFeedstockTypes
            // 
            this.dgvProcFeedstockTypes.AllowUserToAddRows = false;
            this.dgvProcFeedstockTypes.AllowUserToDeleteRows = false;
            this.dgvProcFeedstockTypes.AutoGenerateColumns = false;
            this.dgvProcFeedstockTypes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvProcFeedstockTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProcFeedstockTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cProcFeedstockType});
            this.dgvProcFeedstockTypes.DataSource = this.bsProcessedFeedstockTypes;
            resources.ApplyResources(this.dgvProcFeedstockTypes, "dgvProcFeedstockTypes");
            this.dgvProcFeedstockTypes.Name = "dgvProcFeedstockTypes";
            this.dgvProcFeedstockTypes.ReadOnly = true;
            this.dgvProcFeedstockTypes.RowHeadersVisible = false;
            this.tlpFeedTypes.SetRowSpan(this.dgvProcFeedstockTypes, 2);
            this.dgvProcFeedstockTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProcFeedstockTypes.StandardTab = true;
            // 
            // cProcFeedstockType
            // 
            this.cProcFeedstockType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cProcFeedstockType, "cProcFeedstockType");
            this.cProcFeedstockType.Name = "cProcFeedstockType";
            this.cProcFeedstockType.ReadOnly = true;
            // 
            // dgvAvailFeedstockTypes
            // 
            this.dgvAvailFeedstockTypes.AllowUserToAddRows = false;
            this.dgvAvailFeedstockTypes.AllowUserToDeleteRows = false;
            this.dgvAvailFeedstockTypes.AutoGenerateColumns = false;
            this.dgvAvailFeedstockTypes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvAvailFeedstockTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAvailFeedstockTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cAvailFeedstockType});
            this.dgvAvailFeedstockTypes.DataSource = this.bsAvailableFeedstockTypes;
            resources.ApplyResources(this.dgvAvailFeedstockTypes, "dgvAvailFeedstockTypes");
            this.dgvAvailFeedstockTypes.Name = "dgvAvailFeedstockTypes";
            this.dgvAvailFeedstockTypes.ReadOnly = true;
            this.dgvAvailFeedstockTypes.RowHeadersVisible = false;
            this.tlpFeedTypes.SetRowSpan(this.dgvAvailFeedstockTypes, 2);
            this.dgvAvailFeedstockTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAvailFeedstockTypes.StandardTab = true;
            // 
            // cAvailFeedstockType
            // 
            this.cAvailFeedstockType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cAvailFeedstockType, "cAvailFeedstockType");
            this.cAvailFeedstockType.Name = "cAvailFeedstockType";
            this.cAvailFeedstockType.ReadOnly = true;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.Control;
            this.panel5.Controls.Add(this.lCorrelate);
            this.panel5.Controls.Add(this.bCorrelate);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // lCorrelate
            // 
            resources.ApplyResources(this.lCorrelate, "lCorrelate");
            this.lCorrelate.Name = "lCorrelate";
            // 
            // bCorrelate
            // 
            this.bCorrelate.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bCorrelate, "bCorrelate");
            this.bCorrelate.Name = "bCorrelate";
            this.toolTip1.SetToolTip(this.bCorrelate, resources.GetString("bCorrelate.ToolTip"));
            this.bCorrelate.UseVisualStyleBackColor = false;
            this.bCorrelate.Click += new System.EventHandler(this.bCorrelate_Click);
            // 
            // gbActions
            // 
            this.gbActions.Controls.Add(this.panel4);
            this.gbActions.Controls.Add(this.panel1);
            this.gbActions.Controls.Add(this.panel3);
            resources.ApplyResources(this.gbActions, "gbActions");
            this.gbActions.Name = "gbActions";
            this.gbActions.TabStop = false;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.lUpdateDB);
            this.panel4.Controls.Add(this.lUpdateDBAll);
            this.panel4.Controls.Add(this.bUpdateDB);
            this.panel4.Controls.Add(this.bUpdateDBAll);
            this.panel4.Name = "panel4";
            // 
            // lUpdateDB
            // 
            resources.ApplyResources(this.lUpdateDB, "lUpdateDB");
            this.lUpdateDB.Name = "lUpdateDB";
            // 
            // lUpdateDBAll
            // 
            resources.ApplyResources(this.lUpdateDBAll, "lUpdateDBAll");
            this.lUpdateDBAll.Name = "lUpdateDBAll";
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
            // bUpdateDBAll
            // 
            this.bUpdateDBAll.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bUpdateDBAll, "bUpdateDBAll");
            this.bUpdateDBAll.Name = "bUpdateDBAll";
            this.toolTip1.SetToolTip(this.bUpdateDBAll, resources.GetString("bUpdateDBAll.ToolTip"));
            this.bUpdateDBAll.UseVisualStyleBackColor = false;
            this.bUpdateDBAll.Click += new System.EventHandler(this.bUpdateDBAll_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.lExport);
            this.panel1.Controls.Add(this.lExportAll);
            this.panel1.Controls.Add(this.bFTExport);
            this.panel1.Controls.Add(this.bExportAll);
            this.panel1.Name = "panel1";
            // 
            // lExport
            // 
            resources.ApplyResources(this.lExport, "lExport");
            this.lExport.Name = "lExport";
            // 
            // lExportAll
            // 
            resources.ApplyResources(this.lExportAll, "lExportAll");
            this.lExportAll.Name = "lExportAll";
            // 
            // bFTExport
            // 
            this.bFTExport.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bFTExport, "bFTExport");
            this.bFTExport.Name = "bFTExport";
            this.toolTip1.SetToolTip(this.bFTExport, resources.GetString("bFTExport.ToolTip"));
            this.bFTExport.UseVisualStyleBackColor = false;
            this.bFTExport.Click += new System.EventHandler(this.bFTExport_Click);
            // 
            // bExportAll
            // 
            this.bExportAll.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bExportAll, "bExportAll");
            this.bExportAll.Name = "bExportAll";
            this.toolTip1.SetToolTip(this.bExportAll, resources.GetString("bExportAll.ToolTip"));
            this.bExportAll.UseVisualStyleBackColor = false;
            this.bExportAll.Click += new System.EventHandler(this.bExportAll_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.lImport);
            this.panel3.Controls.Add(this.bFTImport);
            this.panel3.Name = "panel3";
            // 
            // lImport
            // 
            resources.ApplyResources(this.lImport, "lImport");
            this.lImport.Name = "lImport";
            // 
            // bFTImport
            // 
            this.bFTImport.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bFTImport, "bFTImport");
            this.bFTImport.Name = "bFTImport";
            this.toolTip1.SetToolTip(this.bFTImport, resources.GetString("bFTImport.ToolTip"));
            this.bFTImport.UseVisualStyleBackColor = false;
            this.bFTImport.Click += new System.EventHandler(this.bFTImport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lType);
            this.panel2.Controls.Add(this.bSetDefaults);
            this.panel2.Controls.Add(this.lSpyroID);
            this.panel2.Controls.Add(this.tbFurnaceType);
            this.panel2.Controls.Add(this.lDescription);
            this.panel2.Controls.Add(this.cbSpyroGeomIDs);
            this.panel2.Controls.Add(this.tbFurnaceTypeDesc);
            this.panel2.Controls.Add(this.lNumCoils);
            this.panel2.Controls.Add(this.nudNumberCoils);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lType
            // 
            resources.ApplyResources(this.lType, "lType");
            this.lType.Name = "lType";
            // 
            // bSetDefaults
            // 
            this.bSetDefaults.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bSetDefaults, "bSetDefaults");
            this.bSetDefaults.Name = "bSetDefaults";
            this.toolTip1.SetToolTip(this.bSetDefaults, resources.GetString("bSetDefaults.ToolTip"));
            this.bSetDefaults.UseVisualStyleBackColor = false;
            this.bSetDefaults.Click += new System.EventHandler(this.bSetDefaults_Click);
            // 
            // lSpyroID
            // 
            resources.ApplyResources(this.lSpyroID, "lSpyroID");
            this.lSpyroID.Name = "lSpyroID";
            // 
            // tbFurnaceType
            // 
            resources.ApplyResources(this.tbFurnaceType, "tbFurnaceType");
            this.tbFurnaceType.Name = "tbFurnaceType";
            this.tbFurnaceType.ReadOnly = true;
            this.tbFurnaceType.TabStop = false;
            // 
            // lDescription
            // 
            resources.ApplyResources(this.lDescription, "lDescription");
            this.lDescription.Name = "lDescription";
            // 
            // cbSpyroGeomIDs
            // 
            this.cbSpyroGeomIDs.DropDownWidth = 150;
            this.cbSpyroGeomIDs.FormattingEnabled = true;
            this.cbSpyroGeomIDs.Items.AddRange(new object[] {
            resources.GetString("cbSpyroGeomIDs.Items"),
            resources.GetString("cbSpyroGeomIDs.Items1"),
            resources.GetString("cbSpyroGeomIDs.Items2"),
            resources.GetString("cbSpyroGeomIDs.Items3"),
            resources.GetString("cbSpyroGeomIDs.Items4"),
            resources.GetString("cbSpyroGeomIDs.Items5"),
            resources.GetString("cbSpyroGeomIDs.Items6"),
            resources.GetString("cbSpyroGeomIDs.Items7"),
            resources.GetString("cbSpyroGeomIDs.Items8"),
            resources.GetString("cbSpyroGeomIDs.Items9")});
            resources.ApplyResources(this.cbSpyroGeomIDs, "cbSpyroGeomIDs");
            this.cbSpyroGeomIDs.Name = "cbSpyroGeomIDs";
            this.toolTip1.SetToolTip(this.cbSpyroGeomIDs, resources.GetString("cbSpyroGeomIDs.ToolTip"));
            this.cbSpyroGeomIDs.SelectedIndexChanged += new System.EventHandler(this.cbSpyroGeomIDs_SelectedIndexChanged);
            // 
            // tbFurnaceTypeDesc
            // 
            resources.ApplyResources(this.tbFurnaceTypeDesc, "tbFurnaceTypeDesc");
            this.tbFurnaceTypeDesc.Name = "tbFurnaceTypeDesc";
            this.tbFurnaceTypeDesc.TextChanged += new System.EventHandler(this.tbFurnaceTypeDesc_TextChanged);
            // 
            // lNumCoils
            // 
            resources.ApplyResources(this.lNumCoils, "lNumCoils");
            this.lNumCoils.Name = "lNumCoils";
            // 
            // nudNumberCoils
            // 
            resources.ApplyResources(this.nudNumberCoils, "nudNumberCoils");
            this.nudNumberCoils.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudNumberCoils.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberCoils.Name = "nudNumberCoils";
            this.toolTip1.SetToolTip(this.nudNumberCoils, resources.GetString("nudNumberCoils.ToolTip"));
            this.nudNumberCoils.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberCoils.ValueChanged += new System.EventHandler(this.nudNumberCoils_ValueChanged);
            // 
            // ofdImportFurnaceType
            // 
            this.ofdImportFurnaceType.DefaultExt = "furnacetype.xml";
            resources.ApplyResources(this.ofdImportFurnaceType, "ofdImportFurnaceType");
            this.ofdImportFurnaceType.Multiselect = true;
            // 
            // sfdExportFurnaceType
            // 
            this.sfdExportFurnaceType.DefaultExt = "furnacetype.xml";
            resources.ApplyResources(this.sfdExportFurnaceType, "sfdExportFurnaceType");
            // 
            // epWarnings
            // 
            this.epWarnings.ContainerControl = this;
            resources.ApplyResources(this.epWarnings, "epWarnings");
            // 
            // FurnaceTypesCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.scFurnaces);
            this.Name = "FurnaceTypesCtrl";
            this.VisibleChanged += new System.EventHandler(this.FurnaceTypesCtrl_VisibleChanged);
            this.scFurnaces.Panel1.ResumeLayout(false);
            this.scFurnaces.Panel2.ResumeLayout(false);
            this.scFurnaces.ResumeLayout(false);
            this.pFurnaceTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFurnaceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFurnaceTypes)).EndInit();
            this.gbFurnaceDetails.ResumeLayout(false);
            this.gbFeedstockAllocation.ResumeLayout(false);
            this.tlpFeedTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProcFeedstockTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsProcessedFeedstockTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailFeedstockTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsAvailableFeedstockTypes)).EndInit();
            this.panel5.ResumeLayout(false);
            this.gbActions.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberCoils)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.epWarnings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer scFurnaces;
        private System.Windows.Forms.Panel pFurnaceTypes;
        private System.Windows.Forms.DataGridView dgvFurnaceTypes;
        private System.Windows.Forms.GroupBox gbFurnaceDetails;
        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.TextBox tbFurnaceTypeDesc;
        private System.Windows.Forms.NumericUpDown nudNumberCoils;
        private System.Windows.Forms.Label lNumCoils;
        private System.Windows.Forms.GroupBox gbFeedstockAllocation;
        private System.Windows.Forms.TableLayoutPanel tlpFeedTypes;
        private System.Windows.Forms.Button bRemoveFeedType;
        private System.Windows.Forms.Button bAddFeedType;
        private System.Windows.Forms.DataGridView dgvAvailFeedstockTypes;
        private System.Windows.Forms.DataGridView dgvProcFeedstockTypes;
        private System.Windows.Forms.GroupBox gbActions;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lExport;
        private System.Windows.Forms.Button bFTExport;
        private System.Windows.Forms.Label lImport;
        private System.Windows.Forms.Button bFTImport;
        private System.Windows.Forms.Button bSetDefaults;
        private System.Windows.Forms.ComboBox cbSpyroGeomIDs;
        private System.Windows.Forms.Label lType;
        private System.Windows.Forms.TextBox tbFurnaceType;
        private System.Windows.Forms.Label lSpyroID;
        private System.Windows.Forms.BindingSource bsFurnaceTypes;        
        private System.Windows.Forms.OpenFileDialog ofdImportFurnaceType;
        private System.Windows.Forms.SaveFileDialog sfdExportFurnaceType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lExportAll;
        private System.Windows.Forms.Button bExportAll;
        private System.Windows.Forms.FolderBrowserDialog fbdExportAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lUpdateDB;
        private System.Windows.Forms.Label lUpdateDBAll;
        private System.Windows.Forms.Button bUpdateDB;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button bUpdateDBAll;
        private System.Windows.Forms.BindingSource bsProcessedFeedstockTypes;
        private System.Windows.Forms.BindingSource bsAvailableFeedstockTypes;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFurnaceTypes;
        private System.Windows.Forms.DataGridViewTextBoxColumn cProcFeedstockType;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAvailFeedstockType;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lCorrelate;
        private System.Windows.Forms.Button bCorrelate;
        private System.Windows.Forms.ErrorProvider epWarnings;
    }
}
