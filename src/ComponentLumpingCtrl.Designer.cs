namespace BelneLia.Ethylene.Config
{
    partial class ComponentLumpingCtrl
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentLumpingCtrl));
            this.cmsLumpingList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEditGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiListLump = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiListDelump = new System.Windows.Forms.ToolStripMenuItem();
            this.lvLumping = new System.Windows.Forms.ListView();
            this.cLumpName = new System.Windows.Forms.ColumnHeader();
            this.cCompName = new System.Windows.Forms.ColumnHeader();
            this.cDescription = new System.Windows.Forms.ColumnHeader();
            this.cFormula = new System.Windows.Forms.ColumnHeader();
            this.cDelumpRatio = new System.Windows.Forms.ColumnHeader();
            this.pButtons = new System.Windows.Forms.Panel();
            this.bUpdateDB = new System.Windows.Forms.Button();
            this.bExportXml = new System.Windows.Forms.Button();
            this.bImportXml = new System.Windows.Forms.Button();
            this.bDelump = new System.Windows.Forms.Button();
            this.bLump = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ofdImportLumping = new System.Windows.Forms.OpenFileDialog();
            this.sfdExportLumping = new System.Windows.Forms.SaveFileDialog();
            this.tbDelumpRatioEdit = new System.Windows.Forms.TextBox();
            this.bLumpInvalid = new System.Windows.Forms.Button();
            this.cmsLumpingList.SuspendLayout();
            this.pButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsLumpingList
            // 
            this.cmsLumpingList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditGroup,
            this.tsmiListLump,
            this.tsmiListDelump});
            this.cmsLumpingList.Name = "cmsLumpingTree";
            this.cmsLumpingList.ShowImageMargin = false;
            resources.ApplyResources(this.cmsLumpingList, "cmsLumpingList");
            this.cmsLumpingList.Opening += new System.ComponentModel.CancelEventHandler(this.cmsLumpingList_Opening);
            // 
            // tsmiEditGroup
            // 
            this.tsmiEditGroup.Name = "tsmiEditGroup";
            resources.ApplyResources(this.tsmiEditGroup, "tsmiEditGroup");
            this.tsmiEditGroup.Click += new System.EventHandler(this.tsmiEditGroup_Click);
            // 
            // tsmiListLump
            // 
            this.tsmiListLump.Name = "tsmiListLump";
            resources.ApplyResources(this.tsmiListLump, "tsmiListLump");
            this.tsmiListLump.Click += new System.EventHandler(this.tsmiListLump_Click);
            // 
            // tsmiListDelump
            // 
            this.tsmiListDelump.Name = "tsmiListDelump";
            resources.ApplyResources(this.tsmiListDelump, "tsmiListDelump");
            this.tsmiListDelump.Click += new System.EventHandler(this.tsmiListDelump_Click);
            // 
            // lvLumping
            // 
            this.lvLumping.AllowDrop = true;
            this.lvLumping.BackColor = System.Drawing.SystemColors.Control;
            this.lvLumping.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cLumpName,
            this.cCompName,
            this.cDescription,
            this.cFormula,
            this.cDelumpRatio});
            this.lvLumping.ContextMenuStrip = this.cmsLumpingList;
            resources.ApplyResources(this.lvLumping, "lvLumping");
            this.lvLumping.FullRowSelect = true;
            this.lvLumping.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvLumping.HideSelection = false;
            this.lvLumping.Name = "lvLumping";
            this.lvLumping.UseCompatibleStateImageBehavior = false;
            this.lvLumping.View = System.Windows.Forms.View.Details;
            this.lvLumping.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvLumping_MouseDoubleClick);
            this.lvLumping.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvLumping_DragEnter);
            this.lvLumping.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvLumping_DragDrop);
            this.lvLumping.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvLumping_MouseClick);
            this.lvLumping.DragOver += new System.Windows.Forms.DragEventHandler(this.lvLumping_DragOver);
            this.lvLumping.SelectedIndexChanged += new System.EventHandler(this.lvLumping_SelectedIndexChanged);
            this.lvLumping.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvLumping_ItemSelectionChanged);
            this.lvLumping.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvLumping_AfterLabelEdit);
            this.lvLumping.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvLumping_ItemDrag);
            this.lvLumping.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvLumping_BeforeLabelEdit);
            // 
            // cLumpName
            // 
            resources.ApplyResources(this.cLumpName, "cLumpName");
            // 
            // cCompName
            // 
            resources.ApplyResources(this.cCompName, "cCompName");
            // 
            // cDescription
            // 
            resources.ApplyResources(this.cDescription, "cDescription");
            // 
            // cFormula
            // 
            resources.ApplyResources(this.cFormula, "cFormula");
            // 
            // cDelumpRatio
            // 
            resources.ApplyResources(this.cDelumpRatio, "cDelumpRatio");
            // 
            // pButtons
            // 
            this.pButtons.Controls.Add(this.bLumpInvalid);
            this.pButtons.Controls.Add(this.bUpdateDB);
            this.pButtons.Controls.Add(this.bExportXml);
            this.pButtons.Controls.Add(this.bImportXml);
            this.pButtons.Controls.Add(this.bDelump);
            this.pButtons.Controls.Add(this.bLump);
            resources.ApplyResources(this.pButtons, "pButtons");
            this.pButtons.Name = "pButtons";
            // 
            // bUpdateDB
            // 
            resources.ApplyResources(this.bUpdateDB, "bUpdateDB");
            this.bUpdateDB.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bUpdateDB.Name = "bUpdateDB";
            this.toolTip1.SetToolTip(this.bUpdateDB, resources.GetString("bUpdateDB.ToolTip"));
            this.bUpdateDB.UseVisualStyleBackColor = false;
            this.bUpdateDB.Click += new System.EventHandler(this.bUpdateDB_Click);
            // 
            // bExportXml
            // 
            resources.ApplyResources(this.bExportXml, "bExportXml");
            this.bExportXml.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bExportXml.Name = "bExportXml";
            this.toolTip1.SetToolTip(this.bExportXml, resources.GetString("bExportXml.ToolTip"));
            this.bExportXml.UseVisualStyleBackColor = false;
            this.bExportXml.Click += new System.EventHandler(this.bExportXml_Click);
            // 
            // bImportXml
            // 
            resources.ApplyResources(this.bImportXml, "bImportXml");
            this.bImportXml.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bImportXml.Name = "bImportXml";
            this.toolTip1.SetToolTip(this.bImportXml, resources.GetString("bImportXml.ToolTip"));
            this.bImportXml.UseVisualStyleBackColor = false;
            this.bImportXml.Click += new System.EventHandler(this.bImportXml_Click);
            // 
            // bDelump
            // 
            this.bDelump.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bDelump, "bDelump");
            this.bDelump.Name = "bDelump";
            this.toolTip1.SetToolTip(this.bDelump, resources.GetString("bDelump.ToolTip"));
            this.bDelump.UseVisualStyleBackColor = false;
            this.bDelump.Click += new System.EventHandler(this.tsmiListDelump_Click);
            // 
            // bLump
            // 
            this.bLump.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bLump, "bLump");
            this.bLump.Name = "bLump";
            this.toolTip1.SetToolTip(this.bLump, resources.GetString("bLump.ToolTip"));
            this.bLump.UseVisualStyleBackColor = false;
            this.bLump.Click += new System.EventHandler(this.tsmiListLump_Click);
            // 
            // ofdImportLumping
            // 
            resources.ApplyResources(this.ofdImportLumping, "ofdImportLumping");
            // 
            // sfdExportLumping
            // 
            resources.ApplyResources(this.sfdExportLumping, "sfdExportLumping");
            // 
            // tbDelumpRatioEdit
            // 
            resources.ApplyResources(this.tbDelumpRatioEdit, "tbDelumpRatioEdit");
            this.tbDelumpRatioEdit.Name = "tbDelumpRatioEdit";
            this.tbDelumpRatioEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDelumpRatioEdit_KeyPress);
            this.tbDelumpRatioEdit.Validated += new System.EventHandler(this.tbDelumpRatioEdit_Validated);
            this.tbDelumpRatioEdit.Validating += new System.ComponentModel.CancelEventHandler(this.tbDelumpRatioEdit_Validating);
            // 
            // bLumpInvalid
            // 
            this.bLumpInvalid.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bLumpInvalid, "bLumpInvalid");
            this.bLumpInvalid.Name = "bLumpInvalid";
            this.toolTip1.SetToolTip(this.bLumpInvalid, resources.GetString("bLumpInvalid.ToolTip"));
            this.bLumpInvalid.UseVisualStyleBackColor = false;
            this.bLumpInvalid.Click += new System.EventHandler(this.bLumpInvalid_Click);
            // 
            // ComponentLumpingCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbDelumpRatioEdit);
            this.Controls.Add(this.lvLumping);
            this.Controls.Add(this.pButtons);
            this.Name = "ComponentLumpingCtrl";
            this.cmsLumpingList.ResumeLayout(false);
            this.pButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ContextMenuStrip cmsLumpingList;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditGroup;
        private System.Windows.Forms.ToolStripMenuItem tsmiListLump;
        private System.Windows.Forms.ToolStripMenuItem tsmiListDelump;
        private System.Windows.Forms.ListView lvLumping;
        private System.Windows.Forms.ColumnHeader cLumpName;
        private System.Windows.Forms.ColumnHeader cCompName;
        private System.Windows.Forms.ColumnHeader cDescription;
        private System.Windows.Forms.ColumnHeader cFormula;
        private System.Windows.Forms.Panel pButtons;
        private System.Windows.Forms.Button bDelump;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button bLump;
        private System.Windows.Forms.Button bUpdateDB;
        private System.Windows.Forms.Button bExportXml;
        private System.Windows.Forms.Button bImportXml;
        private System.Windows.Forms.OpenFileDialog ofdImportLumping;
        private System.Windows.Forms.SaveFileDialog sfdExportLumping;
        private System.Windows.Forms.ColumnHeader cDelumpRatio;
        private System.Windows.Forms.TextBox tbDelumpRatioEdit;
        private System.Windows.Forms.Button bLumpInvalid;
    }
}
