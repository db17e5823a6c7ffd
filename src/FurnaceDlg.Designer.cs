namespace BelneLia.Ethylene.Config
{
    partial class FurnaceDlg
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pButtons;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Panel pFurnaceTypeName;
        private System.Windows.Forms.NumericUpDown nudNumberCoils;
        private System.Windows.Forms.Label lNumCoils;
        private System.Windows.Forms.ComboBox cbFurnaceType;
        private System.Windows.Forms.Label lType;
        private System.Windows.Forms.TextBox tbFurnaceName;
        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.TextBox tbMaxTMT;
        private System.Windows.Forms.Label lMaxTMT;
        private System.Windows.Forms.CheckBox cbIsRecycleFurnace;
        private System.Windows.Forms.Button bAdd;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TextBox tbFiringEff;
        private System.Windows.Forms.Label lEff;
        private System.Windows.Forms.TextBox tbMaxDuty;
        private System.Windows.Forms.Label lMaxDuty;
        private System.Windows.Forms.TextBox tbMinDuty;
        private System.Windows.Forms.Label lMinDuty;
        private System.Windows.Forms.Label lMaxDutyUnit;
        private System.Windows.Forms.Label lMinDutyUnit;
        private System.Windows.Forms.Label lMaxTMTUnit;
        private System.Windows.Forms.Button bHelp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FurnaceDlg));
            this.pButtons = new System.Windows.Forms.Panel();
            this.bHelp = new System.Windows.Forms.Button();
            this.bAdd = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.pFurnaceTypeName = new System.Windows.Forms.Panel();
            this.lMaxDutyUnit = new System.Windows.Forms.Label();
            this.lMinDutyUnit = new System.Windows.Forms.Label();
            this.lMaxTMTUnit = new System.Windows.Forms.Label();
            this.tbMinDuty = new System.Windows.Forms.TextBox();
            this.lMinDuty = new System.Windows.Forms.Label();
            this.tbFiringEff = new System.Windows.Forms.TextBox();
            this.lEff = new System.Windows.Forms.Label();
            this.tbMaxDuty = new System.Windows.Forms.TextBox();
            this.lMaxDuty = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lDescription = new System.Windows.Forms.Label();
            this.cbIsRecycleFurnace = new System.Windows.Forms.CheckBox();
            this.tbMaxTMT = new System.Windows.Forms.TextBox();
            this.lMaxTMT = new System.Windows.Forms.Label();
            this.nudNumberCoils = new System.Windows.Forms.NumericUpDown();
            this.lNumCoils = new System.Windows.Forms.Label();
            this.cbFurnaceType = new System.Windows.Forms.ComboBox();
            this.lType = new System.Windows.Forms.Label();
            this.tbFurnaceName = new System.Windows.Forms.TextBox();
            this.lName = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.pButtons.SuspendLayout();
            this.pFurnaceTypeName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberCoils)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // pButtons
            // 
            this.pButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pButtons.Controls.Add(this.bHelp);
            this.pButtons.Controls.Add(this.bAdd);
            this.pButtons.Controls.Add(this.bOK);
            this.pButtons.Controls.Add(this.bCancel);
            resources.ApplyResources(this.pButtons, "pButtons");
            this.pButtons.Name = "pButtons";
            // 
            // bHelp
            // 
            this.bHelp.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bHelp, "bHelp");
            this.bHelp.Name = "bHelp";
            this.toolTip1.SetToolTip(this.bHelp, resources.GetString("bHelp.ToolTip"));
            this.bHelp.UseVisualStyleBackColor = false;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // bAdd
            // 
            resources.ApplyResources(this.bAdd, "bAdd");
            this.bAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bAdd.Name = "bAdd";
            this.toolTip1.SetToolTip(this.bAdd, resources.GetString("bAdd.ToolTip"));
            this.bAdd.UseVisualStyleBackColor = false;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // bOK
            // 
            resources.ApplyResources(this.bOK, "bOK");
            this.bOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Name = "bOK";
            this.toolTip1.SetToolTip(this.bOK, resources.GetString("bOK.ToolTip"));
            this.bOK.UseVisualStyleBackColor = false;
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            this.toolTip1.SetToolTip(this.bCancel, resources.GetString("bCancel.ToolTip"));
            this.bCancel.UseVisualStyleBackColor = false;
            // 
            // pFurnaceTypeName
            // 
            this.pFurnaceTypeName.BackColor = System.Drawing.SystemColors.Control;
            this.pFurnaceTypeName.Controls.Add(this.lMaxDutyUnit);
            this.pFurnaceTypeName.Controls.Add(this.lMinDutyUnit);
            this.pFurnaceTypeName.Controls.Add(this.lMaxTMTUnit);
            this.pFurnaceTypeName.Controls.Add(this.tbMinDuty);
            this.pFurnaceTypeName.Controls.Add(this.lMinDuty);
            this.pFurnaceTypeName.Controls.Add(this.tbFiringEff);
            this.pFurnaceTypeName.Controls.Add(this.lEff);
            this.pFurnaceTypeName.Controls.Add(this.tbMaxDuty);
            this.pFurnaceTypeName.Controls.Add(this.lMaxDuty);
            this.pFurnaceTypeName.Controls.Add(this.tbDescription);
            this.pFurnaceTypeName.Controls.Add(this.lDescription);
            this.pFurnaceTypeName.Controls.Add(this.cbIsRecycleFurnace);
            this.pFurnaceTypeName.Controls.Add(this.tbMaxTMT);
            this.pFurnaceTypeName.Controls.Add(this.lMaxTMT);
            this.pFurnaceTypeName.Controls.Add(this.nudNumberCoils);
            this.pFurnaceTypeName.Controls.Add(this.lNumCoils);
            this.pFurnaceTypeName.Controls.Add(this.cbFurnaceType);
            this.pFurnaceTypeName.Controls.Add(this.lType);
            this.pFurnaceTypeName.Controls.Add(this.tbFurnaceName);
            this.pFurnaceTypeName.Controls.Add(this.lName);
            resources.ApplyResources(this.pFurnaceTypeName, "pFurnaceTypeName");
            this.pFurnaceTypeName.Name = "pFurnaceTypeName";
            // 
            // lMaxDutyUnit
            // 
            resources.ApplyResources(this.lMaxDutyUnit, "lMaxDutyUnit");
            this.lMaxDutyUnit.Name = "lMaxDutyUnit";
            // 
            // lMinDutyUnit
            // 
            resources.ApplyResources(this.lMinDutyUnit, "lMinDutyUnit");
            this.lMinDutyUnit.Name = "lMinDutyUnit";
            // 
            // lMaxTMTUnit
            // 
            resources.ApplyResources(this.lMaxTMTUnit, "lMaxTMTUnit");
            this.lMaxTMTUnit.Name = "lMaxTMTUnit";
            // 
            // tbMinDuty
            // 
            resources.ApplyResources(this.tbMinDuty, "tbMinDuty");
            this.tbMinDuty.Name = "tbMinDuty";
            this.toolTip1.SetToolTip(this.tbMinDuty, resources.GetString("tbMinDuty.ToolTip"));
            this.tbMinDuty.Validating += new System.ComponentModel.CancelEventHandler(this.tbMinDuty_Validating);
            // 
            // lMinDuty
            // 
            resources.ApplyResources(this.lMinDuty, "lMinDuty");
            this.lMinDuty.Name = "lMinDuty";
            // 
            // tbFiringEff
            // 
            resources.ApplyResources(this.tbFiringEff, "tbFiringEff");
            this.tbFiringEff.Name = "tbFiringEff";
            this.toolTip1.SetToolTip(this.tbFiringEff, resources.GetString("tbFiringEff.ToolTip"));
            this.tbFiringEff.Validating += new System.ComponentModel.CancelEventHandler(this.tbFiringEff_Validating);
            // 
            // lEff
            // 
            resources.ApplyResources(this.lEff, "lEff");
            this.lEff.Name = "lEff";
            // 
            // tbMaxDuty
            // 
            resources.ApplyResources(this.tbMaxDuty, "tbMaxDuty");
            this.tbMaxDuty.Name = "tbMaxDuty";
            this.toolTip1.SetToolTip(this.tbMaxDuty, resources.GetString("tbMaxDuty.ToolTip"));
            this.tbMaxDuty.Validating += new System.ComponentModel.CancelEventHandler(this.tbMaxDuty_Validating);
            // 
            // lMaxDuty
            // 
            resources.ApplyResources(this.lMaxDuty, "lMaxDuty");
            this.lMaxDuty.Name = "lMaxDuty";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            // 
            // lDescription
            // 
            resources.ApplyResources(this.lDescription, "lDescription");
            this.lDescription.Name = "lDescription";
            // 
            // cbIsRecycleFurnace
            // 
            resources.ApplyResources(this.cbIsRecycleFurnace, "cbIsRecycleFurnace");
            this.cbIsRecycleFurnace.Name = "cbIsRecycleFurnace";
            this.cbIsRecycleFurnace.UseVisualStyleBackColor = true;
            // 
            // tbMaxTMT
            // 
            resources.ApplyResources(this.tbMaxTMT, "tbMaxTMT");
            this.tbMaxTMT.Name = "tbMaxTMT";
            this.toolTip1.SetToolTip(this.tbMaxTMT, resources.GetString("tbMaxTMT.ToolTip"));
            this.tbMaxTMT.Validating += new System.ComponentModel.CancelEventHandler(this.tbMaxTMT_Validating);
            // 
            // lMaxTMT
            // 
            resources.ApplyResources(this.lMaxTMT, "lMaxTMT");
            this.lMaxTMT.Name = "lMaxTMT";
            // 
            // nudNumberCoils
            // 
            resources.ApplyResources(this.nudNumberCoils, "nudNumberCoils");
            this.nudNumberCoils.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudNumberCoils.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudNumberCoils.Name = "nudNumberCoils";
            this.nudNumberCoils.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lNumCoils
            // 
            resources.ApplyResources(this.lNumCoils, "lNumCoils");
            this.lNumCoils.Name = "lNumCoils";
            // 
            // cbFurnaceType
            // 
            this.cbFurnaceType.FormattingEnabled = true;
            resources.ApplyResources(this.cbFurnaceType, "cbFurnaceType");
            this.cbFurnaceType.Name = "cbFurnaceType";
            this.cbFurnaceType.SelectedIndexChanged += new System.EventHandler(this.cbFurnaceType_SelectedIndexChanged);
            // 
            // lType
            // 
            resources.ApplyResources(this.lType, "lType");
            this.lType.Name = "lType";
            // 
            // tbFurnaceName
            // 
            resources.ApplyResources(this.tbFurnaceName, "tbFurnaceName");
            this.tbFurnaceName.Name = "tbFurnaceName";
            this.tbFurnaceName.TextChanged += new System.EventHandler(this.tbFurnaceName_TextChanged);
            this.tbFurnaceName.Validating += new System.ComponentModel.CancelEventHandler(this.tbFurnaceName_Validating);
            // 
            // lName
            // 
            resources.ApplyResources(this.lName, "lName");
            this.lName.Name = "lName";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FurnaceDlg
            // 
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.pFurnaceTypeName);
            this.Controls.Add(this.pButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FurnaceDlg";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FurnaceDlg_FormClosing);
            this.pButtons.ResumeLayout(false);
            this.pFurnaceTypeName.ResumeLayout(false);
            this.pFurnaceTypeName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberCoils)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
