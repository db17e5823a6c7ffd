namespace BelneLia.Ethylene.Config
{
    partial class FurnaceBanksCtrl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            if (this.toolTip1 != null)
            {
                this.toolTip1.RemoveAll();
                this.toolTip1 = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FurnaceBanksCtrl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.scHeadersStreams = new System.Windows.Forms.SplitContainer();
            this.gbFeedHeders = new System.Windows.Forms.GroupBox();
            this.dgvFeedHeaders = new System.Windows.Forms.DataGridView();
            this.cFeedHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFHDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsFBFeedHeaders = new System.Windows.Forms.BindingSource(this.components);
            this.gbFeedstreams = new System.Windows.Forms.GroupBox();
            this.dgvFeedstreams = new System.Windows.Forms.DataGridView();
            this.cFeedstream = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFeedstreamType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cDefaultHeader = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cFSDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsFBFeedstreams = new System.Windows.Forms.BindingSource(this.components);
            this.scFurnaceBanks = new System.Windows.Forms.SplitContainer();
            this.dgvFurnaceBanks = new System.Windows.Forms.DataGridView();
            this.cFurnaceBankName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsFurnaceBanks = new System.Windows.Forms.BindingSource(this.components);
            this.gbFurnaceBlockDetails = new System.Windows.Forms.GroupBox();
            this.tcFurnaceBankDetails = new System.Windows.Forms.TabControl();
            this.tpFurnacesStreams = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.gbFurnaces = new System.Windows.Forms.GroupBox();
            this.bEditFurnace = new System.Windows.Forms.Button();
            this.bDeleteFurnace = new System.Windows.Forms.Button();
            this.bAddFurnaceToBank = new System.Windows.Forms.Button();
            this.dgvFurnaces = new System.Windows.Forms.DataGridView();
            this.cFurnaceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFurnaceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFurnaceDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsFurnaces = new System.Windows.Forms.BindingSource(this.components);
            this.tpLineups = new System.Windows.Forms.TabPage();
            this.gbLineUps = new System.Windows.Forms.GroupBox();
            this.dgvLineups = new System.Windows.Forms.DataGridView();
            this.cFBLineupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFBLineupDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsLineups = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.bCopy = new System.Windows.Forms.Button();
            this.bEditLineUp = new System.Windows.Forms.Button();
            this.bDeleteLineUp = new System.Windows.Forms.Button();
            this.bAddLineUp = new System.Windows.Forms.Button();
            this.tpFurnaceHeaderConnections = new System.Windows.Forms.TabPage();
            this.gbFurnaceHeaderConnections = new System.Windows.Forms.GroupBox();
            this.dgvConnections = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bShowLastConstraints = new System.Windows.Forms.Button();
            this.bReport = new System.Windows.Forms.Button();
            this.lName = new System.Windows.Forms.Label();
            this.tbFurnaceBlockName = new System.Windows.Forms.TextBox();
            this.lDescription = new System.Windows.Forms.Label();
            this.tbFBDescription = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDefaultRegressionSet = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cFurnaceEquvalence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFeedHeaderTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.scHeadersStreams.Panel1.SuspendLayout();
            this.scHeadersStreams.Panel2.SuspendLayout();
            this.scHeadersStreams.SuspendLayout();
            this.gbFeedHeders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFeedHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFBFeedHeaders)).BeginInit();
            this.gbFeedstreams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFeedstreams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFBFeedstreams)).BeginInit();
            this.scFurnaceBanks.Panel1.SuspendLayout();
            this.scFurnaceBanks.Panel2.SuspendLayout();
            this.scFurnaceBanks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFurnaceBanks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFurnaceBanks)).BeginInit();
            this.gbFurnaceBlockDetails.SuspendLayout();
            this.tcFurnaceBankDetails.SuspendLayout();
            this.tpFurnacesStreams.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.gbFurnaces.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFurnaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFurnaces)).BeginInit();
            this.tpLineups.SuspendLayout();
            this.gbLineUps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLineups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsLineups)).BeginInit();
            this.panel1.SuspendLayout();
            this.tpFurnaceHeaderConnections.SuspendLayout();
            this.gbFurnaceHeaderConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnections)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // scHeadersStreams
            // 
            resources.ApplyResources(this.scHeadersStreams, "scHeadersStreams");
            this.scHeadersStreams.Name = "scHeadersStreams";
            this.scHeadersStreams.Panel1.Controls.Add(this.gbFeedHeders);
            resources.ApplyResources(this.scHeadersStreams.Panel1, "scHeadersStreams.Panel1");
            this.scHeadersStreams.Panel2.Controls.Add(this.gbFeedstreams);
            resources.ApplyResources(this.scHeadersStreams.Panel2, "scHeadersStreams.Panel2");
            // 
            // gbFeedHeders
            // 
            this.gbFeedHeders.Controls.Add(this.dgvFeedHeaders);
            resources.ApplyResources(this.gbFeedHeders, "gbFeedHeders");
            this.gbFeedHeders.Name = "gbFeedHeders";
            this.gbFeedHeders.TabStop = false;
            // 
            // dgvFeedHeaders
            // 
            this.dgvFeedHeaders.AutoGenerateColumns = false;
            this.dgvFeedHeaders.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvFeedHeaders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFeedHeaders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFeedHeader,
            this.cFHDescription});
            this.dgvFeedHeaders.DataSource = this.bsFBFeedHeaders;
            resources.ApplyResources(this.dgvFeedHeaders, "dgvFeedHeaders");
            this.dgvFeedHeaders.Name = "dgvFeedHeaders";
            this.dgvFeedHeaders.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvFeedHeaders_UserDeletingRow);
            this.dgvFeedHeaders.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvFeedHeaders_CellBeginEdit);
            this.dgvFeedHeaders.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvFeedHeaders_UserAddedRow);
            this.dgvFeedHeaders.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFeedHeaders_CellValidated);
            this.dgvFeedHeaders.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFeedHeaders_CellValidating);
            this.dgvFeedHeaders.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFeedHeaders_CellEndEdit);
            this.dgvFeedHeaders.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvFeedHeaders_DataBindingComplete);
            // 
            // cFeedHeader
            // 
            resources.ApplyResources(this.cFeedHeader, "cFeedHeader");
            this.cFeedHeader.MaxInputLength = 32;
            this.cFeedHeader.Name = "cFeedHeader";
            this.cFeedHeader.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cFHDescription
            // 
            this.cFHDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cFHDescription, "cFHDescription");
            this.cFHDescription.Name = "cFHDescription";
            this.cFHDescription.ReadOnly = true;
            this.cFHDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // gbFeedstreams
            // 
            this.gbFeedstreams.BackColor = System.Drawing.SystemColors.Control;
            this.gbFeedstreams.Controls.Add(this.dgvFeedstreams);
            resources.ApplyResources(this.gbFeedstreams, "gbFeedstreams");
            this.gbFeedstreams.Name = "gbFeedstreams";
            this.gbFeedstreams.TabStop = false;
            // 
            // dgvFeedstreams
            // 
            this.dgvFeedstreams.AutoGenerateColumns = false;
            this.dgvFeedstreams.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvFeedstreams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFeedstreams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFeedstream,
            this.cFeedstreamType,
            this.cDefaultHeader,
            this.cFSDescription});
            this.dgvFeedstreams.DataSource = this.bsFBFeedstreams;
            resources.ApplyResources(this.dgvFeedstreams, "dgvFeedstreams");
            this.dgvFeedstreams.MultiSelect = false;
            this.dgvFeedstreams.Name = "dgvFeedstreams";
            this.dgvFeedstreams.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvFeedstreams_UserDeletingRow);
            this.dgvFeedstreams.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvFeedstreams_CellBeginEdit);
            this.dgvFeedstreams.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvFeedstreams_UserAddedRow);
            this.dgvFeedstreams.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFeedstreams_CellValidated);
            this.dgvFeedstreams.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFeedstreams_CellValidating);
            this.dgvFeedstreams.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFeedstreams_CellEndEdit);
            this.dgvFeedstreams.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvFeedstreams_DataBindingComplete);
            // 
            // cFeedstream
            // 
            this.cFeedstream.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cFeedstream.Frozen = true;
            resources.ApplyResources(this.cFeedstream, "cFeedstream");
            this.cFeedstream.MaxInputLength = 32;
            this.cFeedstream.Name = "cFeedstream";
            // 
            // cFeedstreamType
            // 
            this.cFeedstreamType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            resources.ApplyResources(this.cFeedstreamType, "cFeedstreamType");
            this.cFeedstreamType.Name = "cFeedstreamType";
            this.cFeedstreamType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cFeedstreamType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cDefaultHeader
            // 
            resources.ApplyResources(this.cDefaultHeader, "cDefaultHeader");
            this.cDefaultHeader.Name = "cDefaultHeader";
            // 
            // cFSDescription
            // 
            this.cFSDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cFSDescription, "cFSDescription");
            this.cFSDescription.MaxInputLength = 255;
            this.cFSDescription.Name = "cFSDescription";
            this.cFSDescription.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cFSDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // scFurnaceBanks
            // 
            this.scFurnaceBanks.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.scFurnaceBanks, "scFurnaceBanks");
            this.scFurnaceBanks.Name = "scFurnaceBanks";
            this.scFurnaceBanks.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.scFurnaceBanks.Panel1.Controls.Add(this.dgvFurnaceBanks);
            this.scFurnaceBanks.Panel2.Controls.Add(this.gbFurnaceBlockDetails);
            // 
            // dgvFurnaceBanks
            // 
            this.dgvFurnaceBanks.AllowUserToAddRows = false;
            this.dgvFurnaceBanks.AllowUserToDeleteRows = false;
            this.dgvFurnaceBanks.AutoGenerateColumns = false;
            this.dgvFurnaceBanks.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvFurnaceBanks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFurnaceBanks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFurnaceBankName});
            this.dgvFurnaceBanks.DataSource = this.bsFurnaceBanks;
            resources.ApplyResources(this.dgvFurnaceBanks, "dgvFurnaceBanks");
            this.dgvFurnaceBanks.MultiSelect = false;
            this.dgvFurnaceBanks.Name = "dgvFurnaceBanks";
            this.dgvFurnaceBanks.ReadOnly = true;
            this.dgvFurnaceBanks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFurnaceBanks.StandardTab = true;
            this.dgvFurnaceBanks.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFurnaceBanks_CellValidated);
            this.dgvFurnaceBanks.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFurnaceBanks_CellValidating);
            this.dgvFurnaceBanks.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFurnaceBanks_CellEndEdit);
            this.dgvFurnaceBanks.CurrentCellChanged += new System.EventHandler(this.dgvFurnaceBanks_CurrentCellChanged);
            // 
            // cFurnaceBankName
            // 
            this.cFurnaceBankName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cFurnaceBankName, "cFurnaceBankName");
            this.cFurnaceBankName.MaxInputLength = 32;
            this.cFurnaceBankName.Name = "cFurnaceBankName";
            this.cFurnaceBankName.ReadOnly = true;
            // 
            // gbFurnaceBlockDetails
            // 
            this.gbFurnaceBlockDetails.BackColor = System.Drawing.SystemColors.Control;
            this.gbFurnaceBlockDetails.Controls.Add(this.tcFurnaceBankDetails);
            this.gbFurnaceBlockDetails.Controls.Add(this.panel2);
            resources.ApplyResources(this.gbFurnaceBlockDetails, "gbFurnaceBlockDetails");
            this.gbFurnaceBlockDetails.Name = "gbFurnaceBlockDetails";
            this.gbFurnaceBlockDetails.TabStop = false;
            // 
            // tcFurnaceBankDetails
            // 
            this.tcFurnaceBankDetails.Controls.Add(this.tpFurnacesStreams);
            this.tcFurnaceBankDetails.Controls.Add(this.tpLineups);
            this.tcFurnaceBankDetails.Controls.Add(this.tpFurnaceHeaderConnections);
            resources.ApplyResources(this.tcFurnaceBankDetails, "tcFurnaceBankDetails");
            this.tcFurnaceBankDetails.Name = "tcFurnaceBankDetails";
            this.tcFurnaceBankDetails.SelectedIndex = 0;
            // 
            // tpFurnacesStreams
            // 
            this.tpFurnacesStreams.BackColor = System.Drawing.SystemColors.Control;
            this.tpFurnacesStreams.Controls.Add(this.splitContainer3);
            resources.ApplyResources(this.tpFurnacesStreams, "tpFurnacesStreams");
            this.tpFurnacesStreams.Name = "tpFurnacesStreams";
            // 
            // splitContainer3
            // 
            this.splitContainer3.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer3.Panel1.Controls.Add(this.gbFurnaces);
            this.splitContainer3.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer3.Panel2.Controls.Add(this.scHeadersStreams);
            // 
            // gbFurnaces
            // 
            this.gbFurnaces.Controls.Add(this.bEditFurnace);
            this.gbFurnaces.Controls.Add(this.bDeleteFurnace);
            this.gbFurnaces.Controls.Add(this.bAddFurnaceToBank);
            this.gbFurnaces.Controls.Add(this.dgvFurnaces);
            resources.ApplyResources(this.gbFurnaces, "gbFurnaces");
            this.gbFurnaces.Name = "gbFurnaces";
            this.gbFurnaces.TabStop = false;
            // 
            // bEditFurnace
            // 
            resources.ApplyResources(this.bEditFurnace, "bEditFurnace");
            this.bEditFurnace.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bEditFurnace.Name = "bEditFurnace";
            this.toolTip1.SetToolTip(this.bEditFurnace, resources.GetString("bEditFurnace.ToolTip"));
            this.bEditFurnace.UseVisualStyleBackColor = false;
            this.bEditFurnace.Click += new System.EventHandler(this.bEditFurnace_Click);
            // 
            // bDeleteFurnace
            // 
            resources.ApplyResources(this.bDeleteFurnace, "bDeleteFurnace");
            this.bDeleteFurnace.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bDeleteFurnace.Name = "bDeleteFurnace";
            this.toolTip1.SetToolTip(this.bDeleteFurnace, resources.GetString("bDeleteFurnace.ToolTip"));
            this.bDeleteFurnace.UseVisualStyleBackColor = false;
            this.bDeleteFurnace.Click += new System.EventHandler(this.bDeleteFurnace_Click);
            // 
            // bAddFurnaceToBank
            // 
            resources.ApplyResources(this.bAddFurnaceToBank, "bAddFurnaceToBank");
            this.bAddFurnaceToBank.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bAddFurnaceToBank.Name = "bAddFurnaceToBank";
            this.toolTip1.SetToolTip(this.bAddFurnaceToBank, resources.GetString("bAddFurnaceToBank.ToolTip"));
            this.bAddFurnaceToBank.UseVisualStyleBackColor = false;
            this.bAddFurnaceToBank.Click += new System.EventHandler(this.bAddFurnaceToBank_Click);
            // 
            // dgvFurnaces
            // 
            this.dgvFurnaces.AllowUserToAddRows = false;
            this.dgvFurnaces.AllowUserToDeleteRows = false;
            this.dgvFurnaces.AllowUserToResizeColumns = false;
            resources.ApplyResources(this.dgvFurnaces, "dgvFurnaces");
            this.dgvFurnaces.AutoGenerateColumns = false;
            this.dgvFurnaces.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvFurnaces.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFurnaces.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFurnaceName,
            this.cFurnaceType,
            this.cFurnaceDescription});
            this.dgvFurnaces.DataSource = this.bsFurnaces;
            this.dgvFurnaces.MultiSelect = false;
            this.dgvFurnaces.Name = "dgvFurnaces";
            this.dgvFurnaces.ReadOnly = true;
            this.dgvFurnaces.RowHeadersVisible = false;
            this.dgvFurnaces.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFurnaces.StandardTab = true;
            // 
            // cFurnaceName
            // 
            resources.ApplyResources(this.cFurnaceName, "cFurnaceName");
            this.cFurnaceName.MaxInputLength = 32;
            this.cFurnaceName.Name = "cFurnaceName";
            this.cFurnaceName.ReadOnly = true;
            // 
            // cFurnaceType
            // 
            resources.ApplyResources(this.cFurnaceType, "cFurnaceType");
            this.cFurnaceType.Name = "cFurnaceType";
            this.cFurnaceType.ReadOnly = true;
            // 
            // cFurnaceDescription
            // 
            this.cFurnaceDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cFurnaceDescription, "cFurnaceDescription");
            this.cFurnaceDescription.MaxInputLength = 512;
            this.cFurnaceDescription.Name = "cFurnaceDescription";
            this.cFurnaceDescription.ReadOnly = true;
            // 
            // tpLineups
            // 
            this.tpLineups.BackColor = System.Drawing.SystemColors.Control;
            this.tpLineups.Controls.Add(this.gbLineUps);
            resources.ApplyResources(this.tpLineups, "tpLineups");
            this.tpLineups.Name = "tpLineups";
            // 
            // gbLineUps
            // 
            this.gbLineUps.BackColor = System.Drawing.SystemColors.Control;
            this.gbLineUps.Controls.Add(this.dgvLineups);
            this.gbLineUps.Controls.Add(this.panel1);
            resources.ApplyResources(this.gbLineUps, "gbLineUps");
            this.gbLineUps.Name = "gbLineUps";
            this.gbLineUps.TabStop = false;
            // 
            // dgvLineups
            // 
            this.dgvLineups.AllowUserToAddRows = false;
            this.dgvLineups.AllowUserToDeleteRows = false;
            this.dgvLineups.AutoGenerateColumns = false;
            this.dgvLineups.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvLineups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLineups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFBLineupName,
            this.cFBLineupDescription});
            this.dgvLineups.DataSource = this.bsLineups;
            resources.ApplyResources(this.dgvLineups, "dgvLineups");
            this.dgvLineups.MultiSelect = false;
            this.dgvLineups.Name = "dgvLineups";
            this.dgvLineups.RowHeadersVisible = false;
            this.dgvLineups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLineups.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLineups_CellContentClick);
            this.dgvLineups.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLineups_CellContentClick);
            // 
            // cFBLineupName
            // 
            this.cFBLineupName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.cFBLineupName, "cFBLineupName");
            this.cFBLineupName.Name = "cFBLineupName";
            this.cFBLineupName.ReadOnly = true;
            // 
            // cFBLineupDescription
            // 
            this.cFBLineupDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.cFBLineupDescription, "cFBLineupDescription");
            this.cFBLineupDescription.Name = "cFBLineupDescription";
            this.cFBLineupDescription.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bCopy);
            this.panel1.Controls.Add(this.bEditLineUp);
            this.panel1.Controls.Add(this.bDeleteLineUp);
            this.panel1.Controls.Add(this.bAddLineUp);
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
            // bEditLineUp
            // 
            resources.ApplyResources(this.bEditLineUp, "bEditLineUp");
            this.bEditLineUp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bEditLineUp.Name = "bEditLineUp";
            this.toolTip1.SetToolTip(this.bEditLineUp, resources.GetString("bEditLineUp.ToolTip"));
            this.bEditLineUp.UseVisualStyleBackColor = false;
            this.bEditLineUp.Click += new System.EventHandler(this.bEditLineUp_Click);
            // 
            // bDeleteLineUp
            // 
            resources.ApplyResources(this.bDeleteLineUp, "bDeleteLineUp");
            this.bDeleteLineUp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bDeleteLineUp.Name = "bDeleteLineUp";
            this.toolTip1.SetToolTip(this.bDeleteLineUp, resources.GetString("bDeleteLineUp.ToolTip"));
            this.bDeleteLineUp.UseVisualStyleBackColor = false;
            this.bDeleteLineUp.Click += new System.EventHandler(this.bDeleteLineUp_Click);
            // 
            // bAddLineUp
            // 
            resources.ApplyResources(this.bAddLineUp, "bAddLineUp");
            this.bAddLineUp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bAddLineUp.Name = "bAddLineUp";
            this.toolTip1.SetToolTip(this.bAddLineUp, resources.GetString("bAddLineUp.ToolTip"));
            this.bAddLineUp.UseVisualStyleBackColor = false;
            this.bAddLineUp.Click += new System.EventHandler(this.bAddLineUp_Click);
            // 
            // tpFurnaceHeaderConnections
            // 
            this.tpFurnaceHeaderConnections.Controls.Add(this.gbFurnaceHeaderConnections);
            resources.ApplyResources(this.tpFurnaceHeaderConnections, "tpFurnaceHeaderConnections");
            this.tpFurnaceHeaderConnections.Name = "tpFurnaceHeaderConnections";
            this.tpFurnaceHeaderConnections.UseVisualStyleBackColor = true;
            this.tpFurnaceHeaderConnections.Validating += new System.ComponentModel.CancelEventHandler(this.tpFurnaceHeaderConnections_Validating);
            this.tpFurnaceHeaderConnections.Leave += new System.EventHandler(this.tpFurnaceHeaderConnections_Leave);
            this.tpFurnaceHeaderConnections.Enter += new System.EventHandler(this.tpFurnaceHeaderConnections_Enter);
            // 
            // gbFurnaceHeaderConnections
            // 
            this.gbFurnaceHeaderConnections.Controls.Add(this.dgvConnections);
            resources.ApplyResources(this.gbFurnaceHeaderConnections, "gbFurnaceHeaderConnections");
            this.gbFurnaceHeaderConnections.Name = "gbFurnaceHeaderConnections";
            this.gbFurnaceHeaderConnections.TabStop = false;
            // 
            // dgvConnections
            // 
            this.dgvConnections.AllowUserToAddRows = false;
            this.dgvConnections.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dgvConnections.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvConnections.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvConnections.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnections.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.cDefaultRegressionSet,
            this.cFurnaceEquvalence,
            this.cFeedHeaderTemplate});
            resources.ApplyResources(this.dgvConnections, "dgvConnections");
            this.dgvConnections.MultiSelect = false;
            this.dgvConnections.Name = "dgvConnections";
            this.dgvConnections.RowHeadersVisible = false;
            this.dgvConnections.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvConnections.StandardTab = true;
            this.dgvConnections.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvConnections_CellBeginEdit);
            this.dgvConnections.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvConnections_CellFormatting);
            this.dgvConnections.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvConnections_CellValidating);
            this.dgvConnections.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConnections_CellEndEdit);
            this.dgvConnections.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvConnections_EditingControlShowing);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bShowLastConstraints);
            this.panel2.Controls.Add(this.bReport);
            this.panel2.Controls.Add(this.lName);
            this.panel2.Controls.Add(this.tbFurnaceBlockName);
            this.panel2.Controls.Add(this.lDescription);
            this.panel2.Controls.Add(this.tbFBDescription);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // bShowLastConstraints
            // 
            resources.ApplyResources(this.bShowLastConstraints, "bShowLastConstraints");
            this.bShowLastConstraints.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bShowLastConstraints.Name = "bShowLastConstraints";
            this.toolTip1.SetToolTip(this.bShowLastConstraints, resources.GetString("bShowLastConstraints.ToolTip"));
            this.bShowLastConstraints.UseVisualStyleBackColor = false;
            this.bShowLastConstraints.Click += new System.EventHandler(this.bShowLastConstraints_Click);
            // 
            // bReport
            // 
            resources.ApplyResources(this.bReport, "bReport");
            this.bReport.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bReport.Name = "bReport";
            this.toolTip1.SetToolTip(this.bReport, resources.GetString("bReport.ToolTip"));
            this.bReport.UseVisualStyleBackColor = false;
            this.bReport.Click += new System.EventHandler(this.bReport_Click);
            // 
            // lName
            // 
            resources.ApplyResources(this.lName, "lName");
            this.lName.Name = "lName";
            // 
            // tbFurnaceBlockName
            // 
            resources.ApplyResources(this.tbFurnaceBlockName, "tbFurnaceBlockName");
            this.tbFurnaceBlockName.Name = "tbFurnaceBlockName";
            this.tbFurnaceBlockName.ReadOnly = true;
            this.tbFurnaceBlockName.TabStop = false;
            this.tbFurnaceBlockName.TextChanged += new System.EventHandler(this.tbFurnaceBlockName_TextChanged);
            // 
            // lDescription
            // 
            resources.ApplyResources(this.lDescription, "lDescription");
            this.lDescription.Name = "lDescription";
            // 
            // tbFBDescription
            // 
            resources.ApplyResources(this.tbFBDescription, "tbFBDescription");
            this.tbFBDescription.Name = "tbFBDescription";
            this.tbFBDescription.TextChanged += new System.EventHandler(this.tbFBDescription_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cDefaultRegressionSet
            // 
            this.cDefaultRegressionSet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.cDefaultRegressionSet, "cDefaultRegressionSet");
            this.cDefaultRegressionSet.Name = "cDefaultRegressionSet";
            // 
            // cFurnaceEquvalence
            // 
            resources.ApplyResources(this.cFurnaceEquvalence, "cFurnaceEquvalence");
            this.cFurnaceEquvalence.Name = "cFurnaceEquvalence";
            // 
            // cFeedHeaderTemplate
            // 
            this.cFeedHeaderTemplate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.cFeedHeaderTemplate.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.cFeedHeaderTemplate, "cFeedHeaderTemplate");
            this.cFeedHeaderTemplate.Name = "cFeedHeaderTemplate";
            this.cFeedHeaderTemplate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FurnaceBanksCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.scFurnaceBanks);
            this.Name = "FurnaceBanksCtrl";
            this.VisibleChanged += new System.EventHandler(this.FurnaceBanksCtrl_VisibleChanged);
            this.scHeadersStreams.Panel1.ResumeLayout(false);
            this.scHeadersStreams.Panel2.ResumeLayout(false);
            this.scHeadersStreams.ResumeLayout(false);
            this.gbFeedHeders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFeedHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFBFeedHeaders)).EndInit();
            this.gbFeedstreams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFeedstreams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFBFeedstreams)).EndInit();
            this.scFurnaceBanks.Panel1.ResumeLayout(false);
            this.scFurnaceBanks.Panel2.ResumeLayout(false);
            this.scFurnaceBanks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFurnaceBanks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFurnaceBanks)).EndInit();
            this.gbFurnaceBlockDetails.ResumeLayout(false);
            this.tcFurnaceBankDetails.ResumeLayout(false);
            this.tpFurnacesStreams.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.gbFurnaces.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFurnaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFurnaces)).EndInit();
            this.tpLineups.ResumeLayout(false);
            this.gbLineUps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLineups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsLineups)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tpFurnaceHeaderConnections.ResumeLayout(false);
            this.gbFurnaceHeaderConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnections)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer scFurnaceBanks;
        private System.Windows.Forms.DataGridView dgvFurnaceBanks;
        private System.Windows.Forms.GroupBox gbFurnaceBlockDetails;
        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.TextBox tbFBDescription;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox gbFurnaces;
        private System.Windows.Forms.Button bEditFurnace;
        private System.Windows.Forms.Button bDeleteFurnace;
        private System.Windows.Forms.Button bAddFurnaceToBank;
        private System.Windows.Forms.DataGridView dgvFurnaces;
        private System.Windows.Forms.GroupBox gbFeedstreams;
        private System.Windows.Forms.DataGridView dgvFeedstreams;
        private System.Windows.Forms.GroupBox gbLineUps;
        private System.Windows.Forms.DataGridView dgvLineups;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bCopy;
        private System.Windows.Forms.Button bEditLineUp;
        private System.Windows.Forms.Button bDeleteLineUp;
        private System.Windows.Forms.Button bAddLineUp;
        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.TextBox tbFurnaceBlockName;
        private System.Windows.Forms.BindingSource bsLineups;
        private System.Windows.Forms.BindingSource bsFurnaces;
        private System.Windows.Forms.BindingSource bsFBFeedstreams;
        private System.Windows.Forms.BindingSource bsFurnaceBanks;
        private System.Windows.Forms.TabControl tcFurnaceBankDetails;
        private System.Windows.Forms.TabPage tpFurnacesStreams;
        private System.Windows.Forms.TabPage tpLineups;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFurnaceBankName;
        private System.Windows.Forms.Button bReport;
        private System.Windows.Forms.Button bShowLastConstraints;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFBLineupName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFBLineupDescription;
        private System.Windows.Forms.SplitContainer scHeadersStreams;
        private System.Windows.Forms.GroupBox gbFeedHeders;
        private System.Windows.Forms.DataGridView dgvFeedHeaders;
        private System.Windows.Forms.BindingSource bsFBFeedHeaders;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFurnaceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFurnaceType;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFurnaceDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFeedHeader;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFHDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFeedstream;
        private System.Windows.Forms.DataGridViewComboBoxColumn cFeedstreamType;
        private System.Windows.Forms.DataGridViewComboBoxColumn cDefaultHeader;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFSDescription;
        private System.Windows.Forms.TabPage tpFurnaceHeaderConnections;
        private System.Windows.Forms.GroupBox gbFurnaceHeaderConnections;
        private System.Windows.Forms.DataGridView dgvConnections;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn cDefaultRegressionSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFurnaceEquvalence;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFeedHeaderTemplate;
    }
}
