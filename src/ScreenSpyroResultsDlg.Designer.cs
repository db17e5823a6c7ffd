using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.Ethylene.Config
{
    public partial class ScreenSpyroResultsDlg
    {
        private IContainer components;
        private Panel panel1;
        private Button bOK;
        private Button bCancel;
        private SplitContainer splitContainer1;
        private GroupBox gbSpyroOutputs;
        private SplitContainer splitContainer2;
        private CheckedListBox clbSpyroParams;
        private ErrorProvider errorProvider1;
        private GroupBox gbSpyroRuns;
        private DataGridView dgvSpyroRuns;
        private Panel panel4;
        private CheckBox cbMinimumValue;
        private TextBox tbMinimumValue;
        private Label lMaxUnits;
        private TextBox tbMaximumValue;
        private Label lMinUnits;
        private CheckBox cbMaximumValue;
        private Label lNoFeedstocks;
        private Label lTotalSims;
        private Label lSimsPerFeed;
        private Label lExcludedRuns;
        private Label lFailedSims;
        private ToolTip toolTip1;
        private GroupBox gbStatistics;
        private Label lSkippedFeeds;
        private Button bHelp;
        private DataGridViewTextBoxColumn cRunName;
        private DataGridViewTextBoxColumn cInputs;
        private DataGridViewTextBoxColumn cStatus;

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ScreenSpyroResultsDlg));
            panel1 = new Panel();
            bHelp = new Button();
            bOK = new Button();
            bCancel = new Button();
            splitContainer1 = new SplitContainer();
            gbSpyroOutputs = new GroupBox();
            splitContainer2 = new SplitContainer();
            clbSpyroParams = new CheckedListBox();
            panel4 = new Panel();
            cbMinimumValue = new CheckBox();
            tbMinimumValue = new TextBox();
            lMaxUnits = new Label();
            tbMaximumValue = new TextBox();
            lMinUnits = new Label();
            cbMaximumValue = new CheckBox();
            gbStatistics = new GroupBox();
            lSkippedFeeds = new Label();
            lExcludedRuns = new Label();
            lNoFeedstocks = new Label();
            lFailedSims = new Label();
            lSimsPerFeed = new Label();
            lTotalSims = new Label();
            gbSpyroRuns = new GroupBox();
            dgvSpyroRuns = new DataGridView();
            cRunName = new DataGridViewTextBoxColumn();
            cInputs = new DataGridViewTextBoxColumn();
            cStatus = new DataGridViewTextBoxColumn();
            errorProvider1 = new ErrorProvider(components);
            toolTip1 = new ToolTip(components);
            panel1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            gbSpyroOutputs.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panel4.SuspendLayout();
            gbStatistics.SuspendLayout();
            gbSpyroRuns.SuspendLayout();
            ((ISupportInitialize)dgvSpyroRuns).BeginInit();
            ((ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Controls.Add(bHelp);
            panel1.Controls.Add(bOK);
            panel1.Controls.Add(bCancel);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            //
            // bHelp
            //
            resources.ApplyResources(bHelp, "bHelp");
            bHelp.BackColor = SystemColors.ButtonFace;
            bHelp.Name = "bHelp";
            bHelp.UseVisualStyleBackColor = false;
            bHelp.Click += bHelp_Click;
            //
            // bOK
            //
            resources.ApplyResources(bOK, "bOK");
            bOK.BackColor = SystemColors.ButtonFace;
            bOK.DialogResult = DialogResult.OK;
            bOK.Name = "bOK";
            bOK.UseVisualStyleBackColor = false;
            bOK.Click += bOK_Click;
            //
            // bCancel
            //
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.BackColor = SystemColors.ButtonFace;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.UseVisualStyleBackColor = false;
            //
            // splitContainer1
            //
            splitContainer1.BackColor = SystemColors.ControlDark;
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.BackColor = SystemColors.Control;
            splitContainer1.Panel1.Controls.Add(gbSpyroOutputs);
            splitContainer1.Panel1.Controls.Add(gbStatistics);
            splitContainer1.Panel2.BackColor = SystemColors.Control;
            splitContainer1.Panel2.Controls.Add(gbSpyroRuns);
            //
            // gbSpyroOutputs
            //
            gbSpyroOutputs.Controls.Add(splitContainer2);
            resources.ApplyResources(gbSpyroOutputs, "gbSpyroOutputs");
            gbSpyroOutputs.Name = "gbSpyroOutputs";
            gbSpyroOutputs.TabStop = false;
            //
            // splitContainer2
            //
            splitContainer2.BackColor = SystemColors.ControlDark;
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.BackColor = SystemColors.Control;
            splitContainer2.Panel1.Controls.Add(clbSpyroParams);
            splitContainer2.Panel2.BackColor = SystemColors.Control;
            splitContainer2.Panel2.Controls.Add(panel4);
            //
            // clbSpyroParams
            //
            resources.ApplyResources(clbSpyroParams, "clbSpyroParams");
            clbSpyroParams.FormattingEnabled = true;
            clbSpyroParams.Name = "clbSpyroParams";
            toolTip1.SetToolTip(clbSpyroParams, resources.GetString("clbSpyroParams.ToolTip"));
            clbSpyroParams.SelectedIndexChanged += clbSpyroParams_SelectedIndexChanged;
            clbSpyroParams.ItemCheck += clbSpyroParams_ItemCheck;
            //
            // panel4
            //
            panel4.Controls.Add(cbMinimumValue);
            panel4.Controls.Add(tbMinimumValue);
            panel4.Controls.Add(lMaxUnits);
            panel4.Controls.Add(tbMaximumValue);
            panel4.Controls.Add(lMinUnits);
            panel4.Controls.Add(cbMaximumValue);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            //
            // cbMinimumValue
            //
            resources.ApplyResources(cbMinimumValue, "cbMinimumValue");
            cbMinimumValue.Name = "cbMinimumValue";
            toolTip1.SetToolTip(cbMinimumValue, resources.GetString("cbMinimumValue.ToolTip"));
            cbMinimumValue.UseVisualStyleBackColor = true;
            cbMinimumValue.Click += cbMinimumValue_Click;
            //
            // tbMinimumValue
            //
            resources.ApplyResources(tbMinimumValue, "tbMinimumValue");
            tbMinimumValue.Name = "tbMinimumValue";
            toolTip1.SetToolTip(tbMinimumValue, resources.GetString("tbMinimumValue.ToolTip"));
            tbMinimumValue.Validated += tbMinimumValue_Validated;
            tbMinimumValue.Validating += tbMinimumValue_Validating;
            //
            // lMaxUnits
            //
            resources.ApplyResources(lMaxUnits, "lMaxUnits");
            lMaxUnits.Name = "lMaxUnits";
            //
            // tbMaximumValue
            //
            resources.ApplyResources(tbMaximumValue, "tbMaximumValue");
            tbMaximumValue.Name = "tbMaximumValue";
            toolTip1.SetToolTip(tbMaximumValue, resources.GetString("tbMaximumValue.ToolTip"));
            tbMaximumValue.Validated += tbMaximumValue_Validated;
            tbMaximumValue.Validating += tbMaximumValue_Validating;
            //
            // lMinUnits
            //
            resources.ApplyResources(lMinUnits, "lMinUnits");
            lMinUnits.Name = "lMinUnits";
            //
            // cbMaximumValue
            //
            resources.ApplyResources(cbMaximumValue, "cbMaximumValue");
            cbMaximumValue.Name = "cbMaximumValue";
            toolTip1.SetToolTip(cbMaximumValue, resources.GetString("cbMaximumValue.ToolTip"));
            cbMaximumValue.UseVisualStyleBackColor = true;
            cbMaximumValue.Click += cbMaximumValue_Click;
            //
            // gbStatistics
            //
            gbStatistics.Controls.Add(lSkippedFeeds);
            gbStatistics.Controls.Add(lExcludedRuns);
            gbStatistics.Controls.Add(lNoFeedstocks);
            gbStatistics.Controls.Add(lFailedSims);
            gbStatistics.Controls.Add(lSimsPerFeed);
            gbStatistics.Controls.Add(lTotalSims);
            resources.ApplyResources(gbStatistics, "gbStatistics");
            gbStatistics.Name = "gbStatistics";
            gbStatistics.TabStop = false;
            //
            // lSkippedFeeds
            //
            resources.ApplyResources(lSkippedFeeds, "lSkippedFeeds");
            lSkippedFeeds.Name = "lSkippedFeeds";
            toolTip1.SetToolTip(lSkippedFeeds, resources.GetString("lSkippedFeeds.ToolTip"));
            //
            // lExcludedRuns
            //
            resources.ApplyResources(lExcludedRuns, "lExcludedRuns");
            lExcludedRuns.Name = "lExcludedRuns";
            toolTip1.SetToolTip(lExcludedRuns, resources.GetString("lExcludedRuns.ToolTip"));
            //
            // lNoFeedstocks
            //
            resources.ApplyResources(lNoFeedstocks, "lNoFeedstocks");
            lNoFeedstocks.Name = "lNoFeedstocks";
            toolTip1.SetToolTip(lNoFeedstocks, resources.GetString("lNoFeedstocks.ToolTip"));
            //
            // lFailedSims
            //
            resources.ApplyResources(lFailedSims, "lFailedSims");
            lFailedSims.Name = "lFailedSims";
            toolTip1.SetToolTip(lFailedSims, resources.GetString("lFailedSims.ToolTip"));
            //
            // lSimsPerFeed
            //
            resources.ApplyResources(lSimsPerFeed, "lSimsPerFeed");
            lSimsPerFeed.Name = "lSimsPerFeed";
            toolTip1.SetToolTip(lSimsPerFeed, resources.GetString("lSimsPerFeed.ToolTip"));
            //
            // lTotalSims
            //
            resources.ApplyResources(lTotalSims, "lTotalSims");
            lTotalSims.Name = "lTotalSims";
            toolTip1.SetToolTip(lTotalSims, resources.GetString("lTotalSims.ToolTip"));
            //
            // gbSpyroRuns
            //
            gbSpyroRuns.Controls.Add(dgvSpyroRuns);
            resources.ApplyResources(gbSpyroRuns, "gbSpyroRuns");
            gbSpyroRuns.Name = "gbSpyroRuns";
            gbSpyroRuns.TabStop = false;
            //
            // dgvSpyroRuns
            //
            dgvSpyroRuns.AllowUserToAddRows = false;
            dgvSpyroRuns.AllowUserToDeleteRows = false;
            dgvSpyroRuns.AllowUserToResizeRows = false;
            dgvSpyroRuns.BackgroundColor = SystemColors.Control;
            dgvSpyroRuns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSpyroRuns.Columns.AddRange(new DataGridViewColumn[] { cRunName, cInputs, cStatus });
            resources.ApplyResources(dgvSpyroRuns, "dgvSpyroRuns");
            dgvSpyroRuns.MultiSelect = false;
            dgvSpyroRuns.Name = "dgvSpyroRuns";
            dgvSpyroRuns.ReadOnly = true;
            dgvSpyroRuns.RowHeadersVisible = false;
            dgvSpyroRuns.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvSpyroRuns.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //
            // cRunName
            //
            resources.ApplyResources(cRunName, "cRunName");
            cRunName.Name = "cRunName";
            cRunName.ReadOnly = true;
            //
            // cInputs
            //
            resources.ApplyResources(cInputs, "cInputs");
            cInputs.Name = "cInputs";
            cInputs.ReadOnly = true;
            //
            // cStatus
            //
            resources.ApplyResources(cStatus, "cStatus");
            cStatus.Name = "cStatus";
            cStatus.ReadOnly = true;
            //
            // errorProvider1
            //
            errorProvider1.ContainerControl = this;
            //
            // ScreenSpyroResultsDlg
            //
            AcceptButton = bOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bCancel;
            Controls.Add(splitContainer1);
            Controls.Add(panel1);
            Name = "ScreenSpyroResultsDlg";
            panel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            gbSpyroOutputs.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            gbStatistics.ResumeLayout(false);
            gbStatistics.PerformLayout();
            gbSpyroRuns.ResumeLayout(false);
            ((ISupportInitialize)dgvSpyroRuns).EndInit();
            ((ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }
    }
}
