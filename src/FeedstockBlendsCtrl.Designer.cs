namespace BelneLia.Ethylene.Config
{
    partial class FeedstockBlendsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedstockBlendsCtrl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbBlendingModel = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lIndividualBlends = new System.Windows.Forms.Label();
            this.rbGlobalBlends = new System.Windows.Forms.RadioButton();
            this.rbIndividualBlends = new System.Windows.Forms.RadioButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbFeedstocks = new System.Windows.Forms.GroupBox();
            this.lFillInFactor = new System.Windows.Forms.Label();
            this.nudFillInFactor = new System.Windows.Forms.NumericUpDown();
            this.cbIgnorePrimaryFeedstocks = new System.Windows.Forms.CheckBox();
            this.bDefineBlendSets = new System.Windows.Forms.Button();
            this.lIgnoredFeedstocks = new System.Windows.Forms.Label();
            this.bFeedstockAnalysis = new System.Windows.Forms.Button();
            this.bAutoBlend = new System.Windows.Forms.Button();
            this.bRemove = new System.Windows.Forms.Button();
            this.bAdd = new System.Windows.Forms.Button();
            this.tvFeedstocks = new System.Windows.Forms.TreeView();
            this.gbBlendingTable = new System.Windows.Forms.GroupBox();
            this.dgvBlends = new System.Windows.Forms.DataGridView();
            this.cSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFeedstockName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.gbBlendingModel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbFeedstocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFillInFactor)).BeginInit();
            this.gbBlendingTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlends)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbBlendingModel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // gbBlendingModel
            // 
            this.gbBlendingModel.Controls.Add(this.label1);
            this.gbBlendingModel.Controls.Add(this.lIndividualBlends);
            this.gbBlendingModel.Controls.Add(this.rbGlobalBlends);
            this.gbBlendingModel.Controls.Add(this.rbIndividualBlends);
            resources.ApplyResources(this.gbBlendingModel, "gbBlendingModel");
            this.gbBlendingModel.Name = "gbBlendingModel";
            this.gbBlendingModel.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lIndividualBlends
            // 
            resources.ApplyResources(this.lIndividualBlends, "lIndividualBlends");
            this.lIndividualBlends.Name = "lIndividualBlends";
            // 
            // rbGlobalBlends
            // 
            resources.ApplyResources(this.rbGlobalBlends, "rbGlobalBlends");
            this.rbGlobalBlends.Name = "rbGlobalBlends";
            this.rbGlobalBlends.UseVisualStyleBackColor = true;
            this.rbGlobalBlends.Click += new System.EventHandler(this.BlendModelClick);
            // 
            // rbIndividualBlends
            // 
            resources.ApplyResources(this.rbIndividualBlends, "rbIndividualBlends");
            this.rbIndividualBlends.Checked = true;
            this.rbIndividualBlends.Name = "rbIndividualBlends";
            this.rbIndividualBlends.TabStop = true;
            this.rbIndividualBlends.UseVisualStyleBackColor = true;
            this.rbIndividualBlends.Click += new System.EventHandler(this.BlendModelClick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.gbFeedstocks);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.gbBlendingTable);
            // 
            // gbFeedstocks
            // 
            this.gbFeedstocks.Controls.Add(this.lFillInFactor);
            this.gbFeedstocks.Controls.Add(this.nudFillInFactor);
            this.gbFeedstocks.Controls.Add(this.cbIgnorePrimaryFeedstocks);
            this.gbFeedstocks.Controls.Add(this.bDefineBlendSets);
            this.gbFeedstocks.Controls.Add(this.lIgnoredFeedstocks);
            this.gbFeedstocks.Controls.Add(this.bFeedstockAnalysis);
            this.gbFeedstocks.Controls.Add(this.bAutoBlend);
            this.gbFeedstocks.Controls.Add(this.bRemove);
            this.gbFeedstocks.Controls.Add(this.bAdd);
            this.gbFeedstocks.Controls.Add(this.tvFeedstocks);
            resources.ApplyResources(this.gbFeedstocks, "gbFeedstocks");
            this.gbFeedstocks.Name = "gbFeedstocks";
            this.gbFeedstocks.TabStop = false;
            // 
            // lFillInFactor
            // 
            resources.ApplyResources(this.lFillInFactor, "lFillInFactor");
            this.lFillInFactor.Name = "lFillInFactor";
            // 
            // nudFillInFactor
            // 
            this.nudFillInFactor.DecimalPlaces = 2;
            this.nudFillInFactor.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            resources.ApplyResources(this.nudFillInFactor, "nudFillInFactor");
            this.nudFillInFactor.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nudFillInFactor.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.nudFillInFactor.Name = "nudFillInFactor";
            this.nudFillInFactor.Value = new decimal(new int[] {
            4,
            0,
            0,
            65536});
            this.nudFillInFactor.ValueChanged += new System.EventHandler(this.nudFillInFactor_ValueChanged);
            // 
            // cbIgnorePrimaryFeedstocks
            // 
            resources.ApplyResources(this.cbIgnorePrimaryFeedstocks, "cbIgnorePrimaryFeedstocks");
            this.cbIgnorePrimaryFeedstocks.Name = "cbIgnorePrimaryFeedstocks";
            this.toolTip1.SetToolTip(this.cbIgnorePrimaryFeedstocks, resources.GetString("cbIgnorePrimaryFeedstocks.ToolTip"));
            this.cbIgnorePrimaryFeedstocks.UseVisualStyleBackColor = true;
            this.cbIgnorePrimaryFeedstocks.Click += new System.EventHandler(this.cbIgnorePrimaryFeedstocks_Click);
            // 
            // bDefineBlendSets
            // 
            resources.ApplyResources(this.bDefineBlendSets, "bDefineBlendSets");
            this.bDefineBlendSets.Name = "bDefineBlendSets";
            this.toolTip1.SetToolTip(this.bDefineBlendSets, resources.GetString("bDefineBlendSets.ToolTip"));
            this.bDefineBlendSets.UseVisualStyleBackColor = true;
            this.bDefineBlendSets.Click += new System.EventHandler(this.bDefineBlendSets_Click);
            // 
            // lIgnoredFeedstocks
            // 
            resources.ApplyResources(this.lIgnoredFeedstocks, "lIgnoredFeedstocks");
            this.lIgnoredFeedstocks.Name = "lIgnoredFeedstocks";
            // 
            // bFeedstockAnalysis
            // 
            resources.ApplyResources(this.bFeedstockAnalysis, "bFeedstockAnalysis");
            this.bFeedstockAnalysis.Name = "bFeedstockAnalysis";
            this.toolTip1.SetToolTip(this.bFeedstockAnalysis, resources.GetString("bFeedstockAnalysis.ToolTip"));
            this.bFeedstockAnalysis.UseVisualStyleBackColor = true;
            this.bFeedstockAnalysis.Click += new System.EventHandler(this.bFeedstockAnalysis_Click);
            // 
            // bAutoBlend
            // 
            resources.ApplyResources(this.bAutoBlend, "bAutoBlend");
            this.bAutoBlend.Name = "bAutoBlend";
            this.toolTip1.SetToolTip(this.bAutoBlend, resources.GetString("bAutoBlend.ToolTip"));
            this.bAutoBlend.UseVisualStyleBackColor = true;
            this.bAutoBlend.Click += new System.EventHandler(this.bAutoBlend_Click);
            // 
            // bRemove
            // 
            resources.ApplyResources(this.bRemove, "bRemove");
            this.bRemove.Name = "bRemove";
            this.bRemove.UseVisualStyleBackColor = true;
            this.bRemove.Click += new System.EventHandler(this.bRemove_Click);
            // 
            // bAdd
            // 
            resources.ApplyResources(this.bAdd, "bAdd");
            this.bAdd.Name = "bAdd";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // tvFeedstocks
            // 
            resources.ApplyResources(this.tvFeedstocks, "tvFeedstocks");
            this.tvFeedstocks.HideSelection = false;
            this.tvFeedstocks.Name = "tvFeedstocks";
            this.tvFeedstocks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFeedstocks_AfterSelect);
            // 
            // gbBlendingTable
            // 
            this.gbBlendingTable.Controls.Add(this.dgvBlends);
            resources.ApplyResources(this.gbBlendingTable, "gbBlendingTable");
            this.gbBlendingTable.Name = "gbBlendingTable";
            this.gbBlendingTable.TabStop = false;
            // 
            // dgvBlends
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dgvBlends.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBlends.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvBlends.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBlends.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cSource,
            this.cFeedstockName});
            resources.ApplyResources(this.dgvBlends, "dgvBlends");
            this.dgvBlends.MultiSelect = false;
            this.dgvBlends.Name = "dgvBlends";
            this.dgvBlends.StandardTab = true;
            this.dgvBlends.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvBlends_UserAddedRow);
            this.dgvBlends.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBlends_CellValidated);
            this.dgvBlends.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvBlends_CellFormatting);
            this.dgvBlends.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvBlends_UserDeletedRow);
            this.dgvBlends.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvBlends_CellValidating);
            this.dgvBlends.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBlends_CellEndEdit);
            this.dgvBlends.CurrentCellChanged += new System.EventHandler(this.dgvBlends_CurrentCellChanged);
            // 
            // cSource
            // 
            resources.ApplyResources(this.cSource, "cSource");
            this.cSource.Name = "cSource";
            this.cSource.ReadOnly = true;
            this.cSource.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cSource.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cFeedstockName
            // 
            dataGridViewCellStyle2.Format = "F2";
            dataGridViewCellStyle2.NullValue = "0";
            this.cFeedstockName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.cFeedstockName, "cFeedstockName");
            this.cFeedstockName.Name = "cFeedstockName";
            this.cFeedstockName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FeedstockBlendsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "FeedstockBlendsCtrl";
            this.VisibleChanged += new System.EventHandler(this.FeedstockBlendsCtrl_VisibleChanged);
            this.Leave += new System.EventHandler(this.FeedstockBlendsCtrl_Leave);
            this.panel1.ResumeLayout(false);
            this.gbBlendingModel.ResumeLayout(false);
            this.gbBlendingModel.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gbFeedstocks.ResumeLayout(false);
            this.gbFeedstocks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFillInFactor)).EndInit();
            this.gbBlendingTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlends)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbBlendingModel;
        private System.Windows.Forms.RadioButton rbGlobalBlends;
        private System.Windows.Forms.RadioButton rbIndividualBlends;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox gbFeedstocks;
        private System.Windows.Forms.Button bAdd;
        private System.Windows.Forms.TreeView tvFeedstocks;
        private System.Windows.Forms.GroupBox gbBlendingTable;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button bRemove;
        private System.Windows.Forms.DataGridView dgvBlends;
        private System.Windows.Forms.Label lIndividualBlends;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bAutoBlend;
        private System.Windows.Forms.Button bFeedstockAnalysis;
        private System.Windows.Forms.DataGridViewTextBoxColumn cSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFeedstockName;
        private System.Windows.Forms.Label lIgnoredFeedstocks;
        private System.Windows.Forms.Button bDefineBlendSets;
        private System.Windows.Forms.CheckBox cbIgnorePrimaryFeedstocks;
        private System.Windows.Forms.Label lFillInFactor;
        private System.Windows.Forms.NumericUpDown nudFillInFactor;
    }
}
