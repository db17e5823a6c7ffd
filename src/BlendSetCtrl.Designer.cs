namespace BelneLia.Ethylene.Config
{
    partial class BlendSetCtrl
    {
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlendSetCtrl));
            System.Windows.Forms.DataGridViewCellStyle componentNameCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle componentMaximaCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle blendSetHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle blendSetCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle feedTypeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle effectivePercentCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pTop = new System.Windows.Forms.Panel();
            this.tbFurnaceType = new System.Windows.Forms.TextBox();
            this.lFurnaceType = new System.Windows.Forms.Label();
            this.lMaxFurnaceFlow = new System.Windows.Forms.Label();
            this.lMinFurnaceFlow = new System.Windows.Forms.Label();
            this.tbMaxFlow = new System.Windows.Forms.TextBox();
            this.tbMinFlow = new System.Windows.Forms.TextBox();
            this.lNumberOfFurnaces = new System.Windows.Forms.Label();
            this.nudNumberOfFurnaces = new System.Windows.Forms.NumericUpDown();
            this.lMaxTotalFlow = new System.Windows.Forms.Label();
            this.lMinTotalFlow = new System.Windows.Forms.Label();
            this.tbMaxTotalFlow = new System.Windows.Forms.TextBox();
            this.tbMinTotalFlow = new System.Windows.Forms.TextBox();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bGenerate = new System.Windows.Forms.Button();
            this.bComponentDistribution = new System.Windows.Forms.Button();
            this.lbGeneratedBlends = new System.Windows.Forms.ListBox();
            this.bOverallDistribution = new System.Windows.Forms.Button();
            this.pGrid = new System.Windows.Forms.Panel();
            this.gbBlendSet = new System.Windows.Forms.GroupBox();
            this.dgvComponentMaxima = new System.Windows.Forms.DataGridView();
            this.cComponentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cComponentMaxima = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsComponentMaxima = new System.Windows.Forms.BindingSource(this.components);
            this.bComponentMaxima = new System.Windows.Forms.Button();
            this.dgvBlendSet = new System.Windows.Forms.DataGridView();
            this.cFeedType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMinFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMaxFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMinPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMaxPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cEffectivePercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsBlendSet = new System.Windows.Forms.BindingSource(this.components);
            this.dgvBlendSets = new System.Windows.Forms.DataGridView();
            this.cBlendSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsBlendSets = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfFurnaces)).BeginInit();
            this.pBottom.SuspendLayout();
            this.pGrid.SuspendLayout();
            this.gbBlendSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvComponentMaxima)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsComponentMaxima)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlendSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBlendSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlendSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBlendSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.tbFurnaceType);
            this.pTop.Controls.Add(this.lFurnaceType);
            resources.ApplyResources(this.pTop, "pTop");
            this.pTop.Name = "pTop";
            // 
            // tbFurnaceType
            // 
            resources.ApplyResources(this.tbFurnaceType, "tbFurnaceType");
            this.tbFurnaceType.Name = "tbFurnaceType";
            this.tbFurnaceType.ReadOnly = true;
            // 
            // lFurnaceType
            // 
            resources.ApplyResources(this.lFurnaceType, "lFurnaceType");
            this.lFurnaceType.Name = "lFurnaceType";
            // 
            // lMaxFurnaceFlow
            // 
            resources.ApplyResources(this.lMaxFurnaceFlow, "lMaxFurnaceFlow");
            this.lMaxFurnaceFlow.Name = "lMaxFurnaceFlow";
            // 
            // lMinFurnaceFlow
            // 
            resources.ApplyResources(this.lMinFurnaceFlow, "lMinFurnaceFlow");
            this.lMinFurnaceFlow.Name = "lMinFurnaceFlow";
            // 
            // tbMaxFlow
            // 
            resources.ApplyResources(this.tbMaxFlow, "tbMaxFlow");
            this.tbMaxFlow.Name = "tbMaxFlow";
            this.tbMaxFlow.Validating += new System.ComponentModel.CancelEventHandler(this.tbMaxFlow_Validating);
            // 
            // tbMinFlow
            // 
            resources.ApplyResources(this.tbMinFlow, "tbMinFlow");
            this.tbMinFlow.Name = "tbMinFlow";
            this.tbMinFlow.Validating += new System.ComponentModel.CancelEventHandler(this.tbMinFlow_Validating);
            // 
            // lNumberOfFurnaces
            // 
            resources.ApplyResources(this.lNumberOfFurnaces, "lNumberOfFurnaces");
            this.lNumberOfFurnaces.Name = "lNumberOfFurnaces";
            // 
            // nudNumberOfFurnaces
            // 
            resources.ApplyResources(this.nudNumberOfFurnaces, "nudNumberOfFurnaces");
            this.nudNumberOfFurnaces.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudNumberOfFurnaces.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudNumberOfFurnaces.Name = "nudNumberOfFurnaces";
            this.toolTip1.SetToolTip(this.nudNumberOfFurnaces, resources.GetString("nudNumberOfFurnaces.ToolTip"));
            this.nudNumberOfFurnaces.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudNumberOfFurnaces.ValueChanged += new System.EventHandler(this.nudNumberOfFurnaces_ValueChanged);
            // 
            // lMaxTotalFlow
            // 
            resources.ApplyResources(this.lMaxTotalFlow, "lMaxTotalFlow");
            this.lMaxTotalFlow.Name = "lMaxTotalFlow";
            // 
            // lMinTotalFlow
            // 
            resources.ApplyResources(this.lMinTotalFlow, "lMinTotalFlow");
            this.lMinTotalFlow.Name = "lMinTotalFlow";
            // 
            // tbMaxTotalFlow
            // 
            resources.ApplyResources(this.tbMaxTotalFlow, "tbMaxTotalFlow");
            this.tbMaxTotalFlow.Name = "tbMaxTotalFlow";
            this.tbMaxTotalFlow.ReadOnly = true;
            // 
            // tbMinTotalFlow
            // 
            resources.ApplyResources(this.tbMinTotalFlow, "tbMinTotalFlow");
            this.tbMinTotalFlow.Name = "tbMinTotalFlow";
            this.tbMinTotalFlow.ReadOnly = true;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bGenerate);
            this.pBottom.Controls.Add(this.bComponentDistribution);
            this.pBottom.Controls.Add(this.lbGeneratedBlends);
            this.pBottom.Controls.Add(this.bOverallDistribution);
            resources.ApplyResources(this.pBottom, "pBottom");
            this.pBottom.Name = "pBottom";
            // 
            // bGenerate
            // 
            resources.ApplyResources(this.bGenerate, "bGenerate");
            this.bGenerate.Name = "bGenerate";
            this.toolTip1.SetToolTip(this.bGenerate, resources.GetString("bGenerate.ToolTip"));
            this.bGenerate.UseVisualStyleBackColor = true;
            this.bGenerate.Click += new System.EventHandler(this.bGenerate_Click);
            // 
            // bComponentDistribution
            // 
            resources.ApplyResources(this.bComponentDistribution, "bComponentDistribution");
            this.bComponentDistribution.Name = "bComponentDistribution";
            this.toolTip1.SetToolTip(this.bComponentDistribution, resources.GetString("bComponentDistribution.ToolTip"));
            this.bComponentDistribution.UseVisualStyleBackColor = true;
            this.bComponentDistribution.Click += new System.EventHandler(this.bComponentDistribution_Click);
            // 
            // lbGeneratedBlends
            // 
            resources.ApplyResources(this.lbGeneratedBlends, "lbGeneratedBlends");
            this.lbGeneratedBlends.BackColor = System.Drawing.SystemColors.Control;
            this.lbGeneratedBlends.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbGeneratedBlends.FormattingEnabled = true;
            this.lbGeneratedBlends.Name = "lbGeneratedBlends";
            this.lbGeneratedBlends.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbGeneratedBlends_KeyDown);
            // 
            // bOverallDistribution
            // 
            resources.ApplyResources(this.bOverallDistribution, "bOverallDistribution");
            this.bOverallDistribution.Name = "bOverallDistribution";
            this.toolTip1.SetToolTip(this.bOverallDistribution, resources.GetString("bOverallDistribution.ToolTip"));
            this.bOverallDistribution.UseVisualStyleBackColor = true;
            this.bOverallDistribution.Click += new System.EventHandler(this.bOverallDistribution_Click);
            // 
            // pGrid
            // 
            this.pGrid.Controls.Add(this.gbBlendSet);
            this.pGrid.Controls.Add(this.dgvBlendSets);
            resources.ApplyResources(this.pGrid, "pGrid");
            this.pGrid.Name = "pGrid";
            // 
            // gbBlendSet
            // 
            resources.ApplyResources(this.gbBlendSet, "gbBlendSet");
            this.gbBlendSet.Controls.Add(this.dgvComponentMaxima);
            this.gbBlendSet.Controls.Add(this.bComponentMaxima);
            this.gbBlendSet.Controls.Add(this.dgvBlendSet);
            this.gbBlendSet.Controls.Add(this.lMaxFurnaceFlow);
            this.gbBlendSet.Controls.Add(this.tbMaxFlow);
            this.gbBlendSet.Controls.Add(this.lMaxTotalFlow);
            this.gbBlendSet.Controls.Add(this.tbMinTotalFlow);
            this.gbBlendSet.Controls.Add(this.lMinFurnaceFlow);
            this.gbBlendSet.Controls.Add(this.tbMaxTotalFlow);
            this.gbBlendSet.Controls.Add(this.lNumberOfFurnaces);
            this.gbBlendSet.Controls.Add(this.nudNumberOfFurnaces);
            this.gbBlendSet.Controls.Add(this.lMinTotalFlow);
            this.gbBlendSet.Controls.Add(this.tbMinFlow);
            this.gbBlendSet.Name = "gbBlendSet";
            this.gbBlendSet.TabStop = false;
            // 
            // dgvComponentMaxima
            // 
            this.dgvComponentMaxima.AllowUserToAddRows = false;
            this.dgvComponentMaxima.AllowUserToDeleteRows = false;
            this.dgvComponentMaxima.AutoGenerateColumns = false;
            this.dgvComponentMaxima.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvComponentMaxima.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cComponentName,
            this.cComponentMaxima});
            this.dgvComponentMaxima.DataSource = this.bsComponentMaxima;
            resources.ApplyResources(this.dgvComponentMaxima, "dgvComponentMaxima");
            this.dgvComponentMaxima.MultiSelect = false;
            this.dgvComponentMaxima.Name = "dgvComponentMaxima";
            this.dgvComponentMaxima.RowHeadersVisible = false;
            this.dgvComponentMaxima.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvComponentMaxima_MouseDown);
            this.dgvComponentMaxima.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvComponentMaxima_CellValidated);
            this.dgvComponentMaxima.Leave += new System.EventHandler(this.dgvComponentMaxima_Leave);
            this.dgvComponentMaxima.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvComponentMaxima_CellValidating);
            this.dgvComponentMaxima.MouseLeave += new System.EventHandler(this.dgvComponentMaxima_MouseLeave);
            // 
            // cComponentName
            // 
            this.cComponentName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cComponentName.DataPropertyName = "Component";
            componentNameCellStyle.BackColor = System.Drawing.SystemColors.InactiveBorder;
            componentNameCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.cComponentName.DefaultCellStyle = componentNameCellStyle;
            resources.ApplyResources(this.cComponentName, "cComponentName");
            this.cComponentName.Name = "cComponentName";
            this.cComponentName.ReadOnly = true;
            // 
            // cComponentMaxima
            // 
            this.cComponentMaxima.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cComponentMaxima.DataPropertyName = "ComponentFraction";
            componentMaximaCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            componentMaximaCellStyle.Format = "F2";
            this.cComponentMaxima.DefaultCellStyle = componentMaximaCellStyle;
            resources.ApplyResources(this.cComponentMaxima, "cComponentMaxima");
            this.cComponentMaxima.Name = "cComponentMaxima";
            // 
            // bComponentMaxima
            // 
            resources.ApplyResources(this.bComponentMaxima, "bComponentMaxima");
            this.bComponentMaxima.Name = "bComponentMaxima";
            this.bComponentMaxima.UseVisualStyleBackColor = true;
            this.bComponentMaxima.Click += new System.EventHandler(this.bComponentMaxima_Click);
            // 
            // dgvBlendSet
            // 
            this.dgvBlendSet.AllowUserToAddRows = false;
            this.dgvBlendSet.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dgvBlendSet, "dgvBlendSet");
            this.dgvBlendSet.AutoGenerateColumns = false;
            this.dgvBlendSet.BackgroundColor = System.Drawing.SystemColors.Control;
            blendSetHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            blendSetHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
            blendSetHeaderCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            blendSetHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            blendSetHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            blendSetHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            blendSetHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBlendSet.ColumnHeadersDefaultCellStyle = blendSetHeaderCellStyle;
            this.dgvBlendSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBlendSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cFeedType,
            this.cMinFlow,
            this.cMaxFlow,
            this.cMinPercent,
            this.cMaxPercent,
            this.cEffectivePercent});
            this.dgvBlendSet.DataSource = this.bsBlendSet;
            blendSetCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            blendSetCellStyle.BackColor = System.Drawing.SystemColors.Window;
            blendSetCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            blendSetCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            blendSetCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            blendSetCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            blendSetCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBlendSet.DefaultCellStyle = blendSetCellStyle;
            this.dgvBlendSet.MultiSelect = false;
            this.dgvBlendSet.Name = "dgvBlendSet";
            this.dgvBlendSet.RowHeadersVisible = false;
            this.dgvBlendSet.StandardTab = true;
            this.dgvBlendSet.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBlendSet_CellEndEdit);
            // 
            // cFeedType
            // 
            this.cFeedType.DataPropertyName = "TypeName";
            feedTypeCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            feedTypeCellStyle.BackColor = System.Drawing.SystemColors.InactiveBorder;
            feedTypeCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.cFeedType.DefaultCellStyle = feedTypeCellStyle;
            resources.ApplyResources(this.cFeedType, "cFeedType");
            this.cFeedType.Name = "cFeedType";
            this.cFeedType.ReadOnly = true;
            // 
            // cMinFlow
            // 
            this.cMinFlow.DataPropertyName = "MinFlowText";
            resources.ApplyResources(this.cMinFlow, "cMinFlow");
            this.cMinFlow.Name = "cMinFlow";
            // 
            // cMaxFlow
            // 
            this.cMaxFlow.DataPropertyName = "MaxFlowText";
            resources.ApplyResources(this.cMaxFlow, "cMaxFlow");
            this.cMaxFlow.Name = "cMaxFlow";
            // 
            // cMinPercent
            // 
            this.cMinPercent.DataPropertyName = "MinPercentText";
            resources.ApplyResources(this.cMinPercent, "cMinPercent");
            this.cMinPercent.Name = "cMinPercent";
            // 
            // cMaxPercent
            // 
            this.cMaxPercent.DataPropertyName = "MaxPercentText";
            resources.ApplyResources(this.cMaxPercent, "cMaxPercent");
            this.cMaxPercent.Name = "cMaxPercent";
            // 
            // cEffectivePercent
            // 
            this.cEffectivePercent.DataPropertyName = "EffectivePercent";
            effectivePercentCellStyle.BackColor = System.Drawing.SystemColors.InactiveBorder;
            effectivePercentCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.cEffectivePercent.DefaultCellStyle = effectivePercentCellStyle;
            resources.ApplyResources(this.cEffectivePercent, "cEffectivePercent");
            this.cEffectivePercent.Name = "cEffectivePercent";
            this.cEffectivePercent.ReadOnly = true;
            // 
            // dgvBlendSets
            // 
            resources.ApplyResources(this.dgvBlendSets, "dgvBlendSets");
            this.dgvBlendSets.AutoGenerateColumns = false;
            this.dgvBlendSets.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvBlendSets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBlendSets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cBlendSet});
            this.dgvBlendSets.DataSource = this.bsBlendSets;
            this.dgvBlendSets.Name = "dgvBlendSets";
            this.dgvBlendSets.RowHeadersVisible = false;
            this.dgvBlendSets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.toolTip1.SetToolTip(this.dgvBlendSets, resources.GetString("dgvBlendSets.ToolTip"));
            this.dgvBlendSets.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvBlendSets_UserAddedRow);
            this.dgvBlendSets.SelectionChanged += new System.EventHandler(this.dgvBlendSets_SelectionChanged);
            // 
            // cBlendSet
            // 
            this.cBlendSet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cBlendSet.DataPropertyName = "Name";
            resources.ApplyResources(this.cBlendSet, "cBlendSet");
            this.cBlendSet.Name = "cBlendSet";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // BlendSetCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pGrid);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.pTop);
            this.Name = "BlendSetCtrl";
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfFurnaces)).EndInit();
            this.pBottom.ResumeLayout(false);
            this.pGrid.ResumeLayout(false);
            this.gbBlendSet.ResumeLayout(false);
            this.gbBlendSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvComponentMaxima)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsComponentMaxima)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlendSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBlendSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlendSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBlendSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Label lMaxFurnaceFlow;
        private System.Windows.Forms.Label lMinFurnaceFlow;
        private System.Windows.Forms.TextBox tbMaxTotalFlow;
        private System.Windows.Forms.TextBox tbMinTotalFlow;
        private System.Windows.Forms.TextBox tbMaxFlow;
        private System.Windows.Forms.TextBox tbMinFlow;
        private System.Windows.Forms.TextBox tbFurnaceType;
        private System.Windows.Forms.Label lFurnaceType;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Panel pGrid;
        private System.Windows.Forms.Label lNumberOfFurnaces;
        private System.Windows.Forms.NumericUpDown nudNumberOfFurnaces;
        private System.Windows.Forms.Label lMaxTotalFlow;
        private System.Windows.Forms.Label lMinTotalFlow;
        private System.Windows.Forms.Button bOverallDistribution;
        private System.Windows.Forms.DataGridView dgvBlendSet;
        private System.Windows.Forms.BindingSource bsBlendSet;
        private System.Windows.Forms.DataGridView dgvBlendSets;
        private System.Windows.Forms.BindingSource bsBlendSets;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.DataGridViewTextBoxColumn cBlendSet;
        private System.Windows.Forms.ListBox lbGeneratedBlends;
        private System.Windows.Forms.Button bComponentDistribution;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox gbBlendSet;
        private System.Windows.Forms.Button bGenerate;
        private System.Windows.Forms.Button bComponentMaxima;
        private System.Windows.Forms.DataGridView dgvComponentMaxima;
        private System.Windows.Forms.BindingSource bsComponentMaxima;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFeedType;
        private System.Windows.Forms.DataGridViewTextBoxColumn cMinFlow;
        private System.Windows.Forms.DataGridViewTextBoxColumn cMaxFlow;
        private System.Windows.Forms.DataGridViewTextBoxColumn cMinPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn cMaxPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn cEffectivePercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn cComponentName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cComponentMaxima;
    }
}
