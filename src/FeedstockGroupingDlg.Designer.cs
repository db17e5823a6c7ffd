namespace BelneLia.Ethylene.Config
{
    partial class FeedstockGroupingDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedstockGroupingDlg));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grouping = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.lbValue = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.bApply = new System.Windows.Forms.Button();
            this.cbOverlay = new System.Windows.Forms.CheckBox();
            this.lbNames = new System.Windows.Forms.ListBox();
            this.Graphic = new System.Windows.Forms.Panel();
            this.bHelp = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.grouping);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.lbValue);
            this.splitContainer1.Panel1.Controls.Add(this.trackBar1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.bApply);
            this.splitContainer1.Panel2.Controls.Add(this.cbOverlay);
            this.splitContainer1.Panel2.Controls.Add(this.lbNames);
            this.splitContainer1.Panel2.Controls.Add(this.Graphic);
            this.splitContainer1.Panel2.Controls.Add(this.bHelp);
            this.splitContainer1.Panel2.Controls.Add(this.bClose);
            // 
            // grouping
            // 
            resources.ApplyResources(this.grouping, "grouping");
            this.grouping.HideSelection = false;
            this.grouping.Name = "grouping";
            this.grouping.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.grouping_AfterSelect);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbValue
            // 
            resources.ApplyResources(this.lbValue, "lbValue");
            this.lbValue.Name = "lbValue";
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar1.Value = 50;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // bApply
            // 
            resources.ApplyResources(this.bApply, "bApply");
            this.bApply.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bApply.Name = "bApply";
            this.bApply.UseVisualStyleBackColor = false;
            this.bApply.Click += new System.EventHandler(this.bApply_Click);
            // 
            // cbOverlay
            // 
            resources.ApplyResources(this.cbOverlay, "cbOverlay");
            this.cbOverlay.Checked = true;
            this.cbOverlay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOverlay.Name = "cbOverlay";
            this.cbOverlay.UseVisualStyleBackColor = true;
            this.cbOverlay.CheckedChanged += new System.EventHandler(this.cbOverlay_CheckedChanged);
            // 
            // lbNames
            // 
            resources.ApplyResources(this.lbNames, "lbNames");
            this.lbNames.BackColor = System.Drawing.SystemColors.Control;
            this.lbNames.FormattingEnabled = true;
            this.lbNames.MultiColumn = true;
            this.lbNames.Name = "lbNames";
            this.lbNames.TabStop = false;
            // 
            // Graphic
            // 
            resources.ApplyResources(this.Graphic, "Graphic");
            this.Graphic.BackColor = System.Drawing.Color.White;
            this.Graphic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Graphic.Name = "Graphic";
            this.Graphic.Paint += new System.Windows.Forms.PaintEventHandler(this.Graphic_Paint);
            // 
            // bHelp
            // 
            resources.ApplyResources(this.bHelp, "bHelp");
            this.bHelp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bHelp.Name = "bHelp";
            this.bHelp.UseVisualStyleBackColor = false;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // bClose
            // 
            resources.ApplyResources(this.bClose, "bClose");
            this.bClose.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Name = "bClose";
            this.bClose.UseVisualStyleBackColor = false;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // FeedstockGroupingDlg
            // 
            this.AcceptButton = this.bClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "FeedstockGroupingDlg";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.FeedstockGroupingDlg_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView grouping;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbValue;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.ListBox lbNames;
        private System.Windows.Forms.Panel Graphic;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.CheckBox cbOverlay;
        private System.Windows.Forms.Button bApply;
    }
}
