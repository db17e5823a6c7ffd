namespace BelneLia.Ethylene.Config
{
   partial class PerturbPINA
   {
      /// <summary>Required designer variable.</summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.GroupBox gbSettings;
      private System.Windows.Forms.Label lBaseFeedtype;
      private System.Windows.Forms.ComboBox cbFeedType;
      private System.Windows.Forms.Button bRun;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label lPINAPerturbation;
      private System.Windows.Forms.Label lSGPerturbation;
      private System.Windows.Forms.Label lBPPerturbation;
      private System.Windows.Forms.NumericUpDown nudSGPerturbation;
      private System.Windows.Forms.NumericUpDown nudPINAPerturbation;
      private System.Windows.Forms.NumericUpDown nudBPPerturbation;
      private System.Windows.Forms.Button bClose;
      private System.Windows.Forms.Label lProgress;
      private System.Windows.Forms.GroupBox gbTranslate;
      private System.Windows.Forms.Label lFilename;
      private System.Windows.Forms.Label lTranslate;
      private System.Windows.Forms.Button bTranslate;
      private System.Windows.Forms.Button bBrowse;
      private System.Windows.Forms.TextBox tbFilename;
      private System.Windows.Forms.OpenFileDialog openFileDialog1;
      private System.Windows.Forms.CheckBox cbSeparateFiles;

      /// <summary>Clean up any resources being used.</summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
      private void InitializeComponent()
      {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerturbPINA));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lProgress = new System.Windows.Forms.Label();
            this.bClose = new System.Windows.Forms.Button();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.bRun = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lPINAPerturbation = new System.Windows.Forms.Label();
            this.lSGPerturbation = new System.Windows.Forms.Label();
            this.lBPPerturbation = new System.Windows.Forms.Label();
            this.nudSGPerturbation = new System.Windows.Forms.NumericUpDown();
            this.nudPINAPerturbation = new System.Windows.Forms.NumericUpDown();
            this.nudBPPerturbation = new System.Windows.Forms.NumericUpDown();
            this.lBaseFeedtype = new System.Windows.Forms.Label();
            this.cbFeedType = new System.Windows.Forms.ComboBox();
            this.gbTranslate = new System.Windows.Forms.GroupBox();
            this.lFilename = new System.Windows.Forms.Label();
            this.tbFilename = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.bBrowse = new System.Windows.Forms.Button();
            this.bTranslate = new System.Windows.Forms.Button();
            this.lTranslate = new System.Windows.Forms.Label();
            this.cbSeparateFiles = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSGPerturbation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPINAPerturbation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBPPerturbation)).BeginInit();
            this.gbTranslate.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lProgress
            // 
            resources.ApplyResources(this.lProgress, "lProgress");
            this.lProgress.Name = "lProgress";
            // 
            // bClose
            // 
            resources.ApplyResources(this.bClose, "bClose");
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bClose.Name = "bClose";
            this.bClose.UseVisualStyleBackColor = true;
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.lProgress);
            this.gbSettings.Controls.Add(this.bRun);
            this.gbSettings.Controls.Add(this.label4);
            this.gbSettings.Controls.Add(this.label3);
            this.gbSettings.Controls.Add(this.label1);
            this.gbSettings.Controls.Add(this.lPINAPerturbation);
            this.gbSettings.Controls.Add(this.lSGPerturbation);
            this.gbSettings.Controls.Add(this.lBPPerturbation);
            this.gbSettings.Controls.Add(this.nudSGPerturbation);
            this.gbSettings.Controls.Add(this.nudPINAPerturbation);
            this.gbSettings.Controls.Add(this.nudBPPerturbation);
            this.gbSettings.Controls.Add(this.lBaseFeedtype);
            this.gbSettings.Controls.Add(this.cbFeedType);
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            // 
            // bRun
            // 
            resources.ApplyResources(this.bRun, "bRun");
            this.bRun.Name = "bRun";
            this.bRun.UseVisualStyleBackColor = true;
            this.bRun.Click += new System.EventHandler(this.bRun_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lPINAPerturbation
            // 
            resources.ApplyResources(this.lPINAPerturbation, "lPINAPerturbation");
            this.lPINAPerturbation.Name = "lPINAPerturbation";
            // 
            // lSGPerturbation
            // 
            resources.ApplyResources(this.lSGPerturbation, "lSGPerturbation");
            this.lSGPerturbation.Name = "lSGPerturbation";
            // 
            // lBPPerturbation
            // 
            resources.ApplyResources(this.lBPPerturbation, "lBPPerturbation");
            this.lBPPerturbation.Name = "lBPPerturbation";
            // 
            // nudSGPerturbation
            // 
            this.nudSGPerturbation.DecimalPlaces = 1;
            this.nudSGPerturbation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudSGPerturbation, "nudSGPerturbation");
            this.nudSGPerturbation.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudSGPerturbation.Name = "nudSGPerturbation";
            this.nudSGPerturbation.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // nudPINAPerturbation
            // 
            this.nudPINAPerturbation.DecimalPlaces = 1;
            this.nudPINAPerturbation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudPINAPerturbation, "nudPINAPerturbation");
            this.nudPINAPerturbation.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudPINAPerturbation.Name = "nudPINAPerturbation";
            this.nudPINAPerturbation.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // nudBPPerturbation
            // 
            this.nudBPPerturbation.DecimalPlaces = 1;
            this.nudBPPerturbation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudBPPerturbation, "nudBPPerturbation");
            this.nudBPPerturbation.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBPPerturbation.Name = "nudBPPerturbation";
            this.nudBPPerturbation.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // lBaseFeedtype
            // 
            resources.ApplyResources(this.lBaseFeedtype, "lBaseFeedtype");
            this.lBaseFeedtype.Name = "lBaseFeedtype";
            // 
            // cbFeedType
            // 
            this.cbFeedType.FormattingEnabled = true;
            resources.ApplyResources(this.cbFeedType, "cbFeedType");
            this.cbFeedType.Name = "cbFeedType";
            // 
            // gbTranslate
            // 
            this.gbTranslate.Controls.Add(this.cbSeparateFiles);
            this.gbTranslate.Controls.Add(this.lTranslate);
            this.gbTranslate.Controls.Add(this.bTranslate);
            this.gbTranslate.Controls.Add(this.bBrowse);
            this.gbTranslate.Controls.Add(this.tbFilename);
            this.gbTranslate.Controls.Add(this.lFilename);
            resources.ApplyResources(this.gbTranslate, "gbTranslate");
            this.gbTranslate.Name = "gbTranslate";
            this.gbTranslate.TabStop = false;
            // 
            // lFilename
            // 
            resources.ApplyResources(this.lFilename, "lFilename");
            this.lFilename.Name = "lFilename";
            // 
            // tbFilename
            // 
            resources.ApplyResources(this.tbFilename, "tbFilename");
            this.tbFilename.Name = "tbFilename";
            this.tbFilename.ReadOnly = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "txt";
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            this.openFileDialog1.Multiselect = true;
            // 
            // bBrowse
            // 
            resources.ApplyResources(this.bBrowse, "bBrowse");
            this.bBrowse.Name = "bBrowse";
            this.bBrowse.UseVisualStyleBackColor = true;
            this.bBrowse.Click += new System.EventHandler(this.bBrowse_Click);
            // 
            // bTranslate
            // 
            resources.ApplyResources(this.bTranslate, "bTranslate");
            this.bTranslate.Name = "bTranslate";
            this.bTranslate.UseVisualStyleBackColor = true;
            this.bTranslate.Click += new System.EventHandler(this.bTranslate_Click);
            // 
            // lTranslate
            // 
            resources.ApplyResources(this.lTranslate, "lTranslate");
            this.lTranslate.Name = "lTranslate";
            // 
            // cbSeparateFiles
            // 
            resources.ApplyResources(this.cbSeparateFiles, "cbSeparateFiles");
            this.cbSeparateFiles.Name = "cbSeparateFiles";
            this.cbSeparateFiles.UseVisualStyleBackColor = true;
            // 
            // PerturbPINA
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbTranslate);
            this.Controls.Add(this.gbSettings);
            this.Controls.Add(this.panel1);
            this.Name = "PerturbPINA";
            this.panel1.ResumeLayout(false);
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSGPerturbation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPINAPerturbation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBPPerturbation)).EndInit();
            this.gbTranslate.ResumeLayout(false);
            this.gbTranslate.PerformLayout();
            this.ResumeLayout(false);

      }
   }
}
