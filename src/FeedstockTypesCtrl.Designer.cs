using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BelneLia.Ethylene.Config
{
    public class FeedstockTypesCtrl : BaseConfigCtrl
    {
        private IContainer components;
        private SplitContainer scFeedTypes;
        private Panel pFeedstockTypes;
        private DataGridView dgvFeedstockTypes;
        private GroupBox gbFeedstockTypeDetails;
        private Label lDescription;
        private TextBox tbFeedTypeDesc;
        private Button bEditFeedstock;
        private Button bDeleteFeedstock;
        private Button bAddFeedstock;
        private DataGridView dgvFeedstocks;
        private GroupBox gbFurnaceAllocation;
        private Button bRemoveFurnaceType;
        private Button bAddFurnaceType;
        private DataGridView dgvAvailFurnTypes;
        private Label lType;
        private TextBox tbFeedstockType;
        private BindingSource bsFeedstockTypes;
        private BindingSource bsFeedstocks;
        private BindingSource bsProcFurnaceTypes;
        private BindingSource bsAvailFurnaceTypes;
        private BindingList<FurnaceType> _availableFurnaceTypes = new BindingList<FurnaceType>();
        private OpenFileDialog ofdLoadFeeds;
        private SaveFileDialog sfdSaveFeedstocks;
        private Panel panel2;
        private GroupBox gbActions;
        private Panel panel1;
        private Label lExport;
        private Label lExportAll;
        private Button bFTExport;
        private Button bExportAll;
        private Panel panel3;
        private Label lImport;
        private Button bFTImport;
        private FolderBrowserDialog fbdExportAll;
        private TabControl tcFeedstockTypes;
        private TabPage tpFeedstocks;
        private TabPage tpAllocation;
        private ToolTip toolTip1;
        private TableLayoutPanel tlpFurnaceAllocation;
        private DataGridViewTextBoxColumn cFeedstockName;
        private DataGridViewTextBoxColumn cFeedstockDescription;
        private DataGridViewTextBoxColumn cFeedstockTypes;
        private Panel panel4;
        private Label lUpdateDB;
        private Label lUpdateDBAll;
        private Button bUpdateDB;
        private Button bUpdateDBAll;
        private DataGridView dgvProcFurnTypes;
        private DataGridViewTextBoxColumn cProcFurnType;
        private DataGridViewTextBoxColumn cAvailFurnType;
        private Button bCorrelateAll;
        private Panel panel5;
        private Label lCorrelateAll;
        private Button bCorrelate;
        private Label lCorrelate;

        public FeedstockTypesCtrl()
        {
            InitializeComponent();
            InitialiseDataSources();
            UpdateFeedstockTypeDetails();
        }

        public override Component[] ExternalFunctions
        {
            get { return new Component[] { bFTImport, bFTExport, bExportAll }; }
        }

        public override void InitDatabase(OrionDatabase db)
        {
            base.InitDatabase(db);
            UpdateFeedstockTypeDetails();
        }
        void InitialiseDataSources()
        {
            bsFeedstockTypes.DataSource = ECSupport.FeedstockTypeList;
            cFeedstockTypes.DataPropertyName = "Name";
            cFeedstockName.DataPropertyName = "Name";
            cFeedstockDescription.DataPropertyName = "Description";
        }
        FeedstockType CurrentFeedstockType
        {
            get
            {
                if (dgvFeedstockTypes.CurrentRow == null || dgvFeedstockTypes.CurrentRow.Index == dgvFeedstockTypes.NewRowIndex)
                    return null;
                else
                    return (FeedstockType)bsFeedstockTypes.Current;
            }
        }
        public void UpdateFeedstockTypeDetails()
        {
            if (CurrentFeedstockType != null)
            {
                tbFeedstockType.Text = CurrentFeedstockType.Name;
                tbFeedTypeDesc.Text = CurrentFeedstockType.Description;
                tbFeedTypeDesc.Enabled = true;
                bsFeedstocks.DataSource = CurrentFeedstockType.Feedstocks;
                bsProcFurnaceTypes.DataSource = CurrentFeedstockType.FurnaceTypes;
                dgvProcFurnTypes.DataSource = bsProcFurnaceTypes;
                dgvProcFurnTypes.Columns.Clear();
                cProcFurnType.DataPropertyName = "Name";
                dgvProcFurnTypes.Columns.Add(cProcFurnType);

                _availableFurnaceTypes.Clear();
                BindingList<BelneLia.Ethylene.Common.FurnaceType> ftList = CurrentFeedstockType.FurnaceTypes;
                foreach (BelneLia.Ethylene.Common.FurnaceType ft in ECSupport.FurnaceTypeList)
                {
                    if (!ftList.Contains(ft))
                        _availableFurnaceTypes.Add(ft);
                }
                bsAvailFurnaceTypes.DataSource = _availableFurnaceTypes;
                dgvAvailFurnTypes.DataSource = bsAvailFurnaceTypes;
                dgvAvailFurnTypes.Columns.Clear();
                cAvailFurnType.DataPropertyName = "Name";
                dgvAvailFurnTypes.Columns.Add(cAvailFurnType);
            }
            else
            {
                tbFeedstockType.Text = "";
                tbFeedTypeDesc.Text = "";
                tbFeedTypeDesc.Enabled = false;
                bsFeedstocks.DataSource = null;
                bsProcFurnaceTypes.DataSource = null;
                bsAvailFurnaceTypes.DataSource = null;
            }
            bAddFeedstock.Enabled = CurrentFeedstockType != null;
            bEditFeedstock.Enabled = (bsFeedstocks.DataSource != null && bsFeedstocks.Count > 0);
            bDeleteFeedstock.Enabled = bEditFeedstock.Enabled;
            bAddFurnaceType.Enabled = bsAvailFurnaceTypes.Current != null;
            bRemoveFurnaceType.Enabled = bsProcFurnaceTypes.Current != null;
            bCorrelate.Enabled = CurrentFeedstockType != null && CurrentFeedstockType.Feedstocks.Count > 1;

            int feedstockCount = 0;
            foreach (FeedstockType ft in ECSupport.FeedstockTypeList)
                feedstockCount += ft.Feedstocks.Count;
            bCorrelateAll.Enabled = feedstockCount > 1;

            bFTExport.Enabled = bAddFeedstock.Enabled && bsFeedstockTypes.Count > 0;
            bUpdateDB.Enabled = DBSupport.DBIsConnected && bFTExport.Enabled;
            bExportAll.Enabled = bFTExport.Enabled;
            bUpdateDBAll.Enabled = DBSupport.DBIsConnected;
            dgvProcFurnTypes.Refresh();
            dgvAvailFurnTypes.Refresh();
        }
        private void AddProcessingFurnaceType()
        {
            if (CurrentFeedstockType != null)
            {
                foreach (DataGridViewRow row in dgvAvailFurnTypes.SelectedRows)
                {
                    FurnaceType ft = (FurnaceType)bsAvailFurnaceTypes[row.Index];
                    CurrentFeedstockType.AddFurnaceType(ft);
                }
                UpdateFeedstockTypeDetails();
            }
        }
        private void RemoveProcessingFurnaceType()
        {
            if (CurrentFeedstockType != null)
            {
                foreach (DataGridViewRow row in dgvProcFurnTypes.SelectedRows)
                {
                    FurnaceType ft = (FurnaceType)bsProcFurnaceTypes[row.Index];
                    ft.RemoveFeedstockType(CurrentFeedstockType);
                }
                UpdateFeedstockTypeDetails();
            }
        }
        private void bAddFeedstock_Click(object sender, EventArgs e)
        {
            SRFeedstock newFeed = new SRFeedstock();
            newFeed.Type = CurrentFeedstockType;
            if (!EditFeedstock(newFeed))
                CurrentFeedstockType.RemoveFeedstock(newFeed); // Remove from type if it was not edited
        }

        private void bEditFeedstock_Click(object sender, EventArgs e)
        {
            SRFeedstock fdStk = (SRFeedstock)bsFeedstocks.Current;
            EditFeedstock(fdStk);
        }

        private bool EditFeedstock(SRFeedstock feedstock)
        {
            if (feedstock == null)
                return false;

            bool bFeedStockUpdated = feedstock.EditFeedstock(this, DBSupport.Log);
            if (bFeedStockUpdated)
            {
                dgvFeedstocks.Refresh();
                UpdateFeedstockTypeDetails();
            }
            return bFeedStockUpdated;
        }
        private void bDeleteFeedstock_Click(object sender, EventArgs e)
        {
            if (bsFeedstocks.Current != null)
                ((SRFeedstock)bsFeedstocks.Current).Type = null;
            dgvFeedstocks.Refresh();
            UpdateFeedstockTypeDetails();
        }

        private void bAddFurnaceType_Click(object sender, EventArgs e)
        {
            AddProcessingFurnaceType();
        }

        private void bRemoveFurnaceType_Click(object sender, EventArgs e)
        {
            RemoveProcessingFurnaceType();
        }

        private void bFTImport_Click(object sender, EventArgs e)
        {
            ofdLoadFeeds.InitialDirectory = BelneLia.Ethylene.Config.Properties.Settings.Default.FeedstockTypeFilesOpenFiles;
            if (string.IsNullOrEmpty(ofdLoadFeeds.InitialDirectory))
                ofdLoadFeeds.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (ofdLoadFeeds.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string fileName in ofdLoadFeeds.FileNames)
                {
                    using (XmlReader reader = XmlReader.Create(fileName))
                    {
                        ECSupport.ReadFeedstocks(reader, false, null);
                    }
                    if (ECSupport.FeedstockTypeList.Count > 0)
                    {
                        ECSupport.FeedstockTypeList[ECSupport.FeedstockTypeList.Count-1].FileName = fileName;
                        DBSupport.AddInfoMsg(string.Format(System.Globalization.CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.ImportedFeedstock,
                            ECSupport.FeedstockTypeList[ECSupport.FeedstockTypeList.Count - 1].Name, fileName));
                    }
                }
                BelneLia.Ethylene.Config.Properties.Settings.Default.FeedstockTypeFilesOpenFiles = System.IO.Path.GetDirectoryName(ofdLoadFeeds.FileName);
                BelneLia.Ethylene.Config.Properties.Settings.Default.Save();

                // Refresh feedstock type details in case the currentFeedstockType has been updated
                UpdateFeedstockTypeDetails();
                dgvFeedstockTypes.Refresh();
            }
        }

        private void bFTExport_Click(object sender, EventArgs e)
        {
            sfdSaveFeedstocks.InitialDirectory = BelneLia.Ethylene.Config.Properties.Settings.Default.FeedstockTypeFilesOpenFiles;
            if (string.IsNullOrEmpty(sfdSaveFeedstocks.InitialDirectory))
                sfdSaveFeedstocks.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            sfdSaveFeedstocks.FileName = CurrentFeedstockType.FileName != null ? 
                CurrentFeedstockType.FileName : Support.TokeniseText(CurrentFeedstockType.Name) + ".FeedstockType.Xml";

            if (sfdSaveFeedstocks.ShowDialog(this) == DialogResult.OK)
            {
                CurrentFeedstockType.FileName = sfdSaveFeedstocks.FileName;
                XmlWriterSettings xmlWriteSet = new XmlWriterSettings();
                xmlWriteSet.Indent = true;
                using (XmlWriter wr = XmlWriter.Create(sfdSaveFeedstocks.FileName, xmlWriteSet))
                {
                    CurrentFeedstockType.WriteToXml(wr);
                    wr.Close();
                }
                DBSupport.AddInfoMsg(string.Format(System.Globalization.CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.ExportedFeedstock, CurrentFeedstockType.Name, CurrentFeedstockType.FileName));
                BelneLia.Ethylene.Config.Properties.Settings.Default.FeedstockTypeFilesOpenFiles = System.IO.Path.GetDirectoryName(sfdSaveFeedstocks.FileName);
                BelneLia.Ethylene.Config.Properties.Settings.Default.Save();
            }
        }

        private void bExportAll_Click(object sender, EventArgs e)
        {
            fbdExportAll.SelectedPath = BelneLia.Ethylene.Config.Properties.Settings.Default.FeedstockTypeFilesOpenFiles;
            if (string.IsNullOrEmpty(fbdExportAll.SelectedPath))
                fbdExportAll.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            if (fbdExportAll.ShowDialog(this) == DialogResult.OK)
            {
                XmlWriterSettings xmlWriteSet = new XmlWriterSettings();
                xmlWriteSet.Indent = true;
                ReplaceFileResult replaceResult = ReplaceFileResult.No;
                string sFullFileName;
                foreach (FeedstockType ft in ECSupport.FeedstockTypeList)
                {
                    sFullFileName = Path.Combine(fbdExportAll.SelectedPath, Support.TokeniseText(ft.Name) + ".FeedstockType.Xml");
                    if (File.Exists(sFullFileName))
                    {
                        if (replaceResult != ReplaceFileResult.YesAll && replaceResult != ReplaceFileResult.NoAll)
                            replaceResult = ReplaceFileDlg.Display(this.ParentForm, sFullFileName, true);
                    }
                    if (!File.Exists(sFullFileName) || replaceResult == ReplaceFileResult.Yes || replaceResult == ReplaceFileResult.YesAll)
                    {
                        ft.FileName = sFullFileName;
                        using (XmlWriter wr = XmlWriter.Create(sFullFileName, xmlWriteSet))
                        {
                            ft.WriteToXml(wr);
                            wr.Close();
                        }
                        DBSupport.AddInfoMsg(string.Format(System.Globalization.CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.ExportedFeedstock, ft.Name, ft.FileName));
                        BelneLia.Ethylene.Config.Properties.Settings.Default.FeedstockTypeFilesOpenFiles = fbdExportAll.SelectedPath;
                        BelneLia.Ethylene.Config.Properties.Settings.Default.Save();
                    }
                }
            }
        }

        private void dgvFeedstockTypes_CurrentCellChanged(object sender, EventArgs e)
        {
            UpdateFeedstockTypeDetails();
        }

        private void dgvFeedstockTypes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            UpdateFeedstockTypeDetails();
        }

        private void tbFeedTypeDesc_TextChanged(object sender, EventArgs e)
        {
            if (CurrentFeedstockType != null)
                CurrentFeedstockType.Description = tbFeedTypeDesc.Text;
        }
        private void dgvFeedstockTypes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dgvFeedstockTypes.CurrentRow.IsNewRow || CurrentFeedstockType.IsValidName(e.FormattedValue.ToString()))
                dgvFeedstockTypes.CurrentRow.ErrorText = "";
            else
            {
                e.Cancel = true;
                dgvFeedstockTypes.CurrentRow.ErrorText = BelneLia.Ethylene.Config.Properties.Resources.FeedTypeNameUnique;
            }
        }

        private void dgvFeedstockTypes_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            dgvFeedstockTypes.CurrentRow.ErrorText = "";
        }
        private void FeedstockTypesCtrl_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                UpdateFeedstockTypeDetails();
        }

        private void gbFurnaceAllocation_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                UpdateFeedstockTypeDetails();
        }

        private void bUpdateDB_Click(object sender, EventArgs e)
        {
            if (CurrentFeedstockType == null)
                return;
            if (Support.MessageBoxShow(ParentForm, BelneLia.Ethylene.Config.Properties.Resources.UploadFeedTypes, BelneLia.Ethylene.Config.Properties.Resources.ConfirmDatabaseUpload, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            OrionUIDatabase uiDB = new OrionUIDatabase();
            try
            {
                uiDB.Connect(DBSupport.OrionDB);
                DBProgressDialog.ShowDBProgressDialog(ParentForm, BelneLia.Ethylene.Config.Properties.Resources.DBFeedTypeUpdate);
                uiDB.UploadFeedstockType(CurrentFeedstockType);
            }
            finally
            {
                DBProgressDialog.CloseProgressDialog();
            }
        }

        private void bUpdateDBAll_Click(object sender, EventArgs e)
        {
            if (Support.MessageBoxShow(ParentForm, BelneLia.Ethylene.Config.Properties.Resources.UploadFeedTypesAll, BelneLia.Ethylene.Config.Properties.Resources.ConfirmDatabaseUpload, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            OrionUIDatabase uiDB = new OrionUIDatabase();
            try
            {
                uiDB.Connect(DBSupport.OrionDB);
                DBProgressDialog.ShowDBProgressDialog(ParentForm, BelneLia.Ethylene.Config.Properties.Resources.DBAllFeedTypeUpdate);
                uiDB.UploadFeedstockTypes();
            }
            finally
            {
                DBProgressDialog.CloseProgressDialog();
            }
        }

        private void dgvFeedstockTypes_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Clean up any references to Feedstock Type being deleted
            if (e.Row.Index < bsFeedstockTypes.Count)
            {
                FeedstockType fdType = (FeedstockType)bsFeedstockTypes[e.Row.Index];
                foreach (FurnaceType ft in ECSupport.FurnaceTypeList)
                {
                    ft.RemoveFeedstockType(fdType);
                }
            }
        }
        private void dgvFeedstockTypes_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            UpdateFeedstockTypeDetails();
        }

        private void bCorrelate_Click(object sender, EventArgs e)
        {
            if (CurrentFeedstockType == null)
                return;
            FeedstockCorrelation.ReducedFeedstocks reducedFeedstocks = new FeedstockCorrelation.ReducedFeedstocks();
            FeedstockCorrelation.ReducedCompositionNamesCollection compositionNames;

            foreach (SRFeedstock fdStk in CurrentFeedstockType.Feedstocks)
            {
                FeedstockCorrelation.ReducedComposition distComps = new FeedstockCorrelation.ReducedComposition();
                foreach(double dVal in fdStk.ComponentGroups.Values)
                    distComps.Add(dVal);

                reducedFeedstocks.Add(fdStk.Name, distComps);
            }
            compositionNames = new FeedstockCorrelation.ReducedCompositionNamesCollection();
            foreach (string sVal in Enum.GetNames(typeof(ComponentType)))
                compositionNames.Add(sVal);
            FeedstockCorrelation.CorrelateDialog(ParentForm, reducedFeedstocks, compositionNames);
        }

        private void bCorrelateAll_Click(object sender, EventArgs e)
        {
            FeedstockCorrelation.ReducedFeedstocks reducedFeedstocks = new FeedstockCorrelation.ReducedFeedstocks();
            FeedstockCorrelation.ReducedCompositionNamesCollection compositionNames;
            foreach (FeedstockType ft in ECSupport.FeedstockTypeList)
            {
                foreach (SRFeedstock fdStk in ft.Feedstocks)
                {
                    FeedstockCorrelation.ReducedComposition distComps = new FeedstockCorrelation.ReducedComposition();
                    foreach (double dVal in fdStk.ComponentGroups.Values)
                        distComps.Add(dVal);

                    reducedFeedstocks.Add(fdStk.Name, distComps);
                }
            }

            compositionNames = new FeedstockCorrelation.ReducedCompositionNamesCollection();
            foreach (string sVal in Enum.GetNames(typeof(ComponentType)))
                compositionNames.Add(sVal);
            FeedstockCorrelation.CorrelateDialog(ParentForm, reducedFeedstocks, compositionNames);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FeedstockTypesCtrl));
            DataGridViewCellStyle typesHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle typesCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle typesRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle feedsHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle feedsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle feedsRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle procHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle procCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle procRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle availHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle availCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle availRowHeaderStyle = new DataGridViewCellStyle();
            scFeedTypes = new SplitContainer();
            pFeedstockTypes = new Panel();
            dgvFeedstockTypes = new DataGridView();
            cFeedstockTypes = new DataGridViewTextBoxColumn();
            bsFeedstockTypes = new BindingSource(components);
            gbFeedstockTypeDetails = new GroupBox();
            tcFeedstockTypes = new TabControl();
            tpFeedstocks = new TabPage();
            bEditFeedstock = new Button();
            bDeleteFeedstock = new Button();
            dgvFeedstocks = new DataGridView();
            cFeedstockName = new DataGridViewTextBoxColumn();
            cFeedstockDescription = new DataGridViewTextBoxColumn();
            bsFeedstocks = new BindingSource(components);
            bAddFeedstock = new Button();
            tpAllocation = new TabPage();
            gbFurnaceAllocation = new GroupBox();
            tlpFurnaceAllocation = new TableLayoutPanel();
            bRemoveFurnaceType = new Button();
            bAddFurnaceType = new Button();
            dgvProcFurnTypes = new DataGridView();
            cProcFurnType = new DataGridViewTextBoxColumn();
            dgvAvailFurnTypes = new DataGridView();
            cAvailFurnType = new DataGridViewTextBoxColumn();
            panel2 = new Panel();
            lType = new Label();
            tbFeedstockType = new TextBox();
            lDescription = new Label();
            tbFeedTypeDesc = new TextBox();
            gbActions = new GroupBox();
            panel5 = new Panel();
            lCorrelate = new Label();
            lCorrelateAll = new Label();
            bCorrelateAll = new Button();
            bCorrelate = new Button();
            panel4 = new Panel();
            lUpdateDB = new Label();
            lUpdateDBAll = new Label();
            bUpdateDB = new Button();
            bUpdateDBAll = new Button();
            panel1 = new Panel();
            lExport = new Label();
            lExportAll = new Label();
            bFTExport = new Button();
            bExportAll = new Button();
            panel3 = new Panel();
            lImport = new Label();
            bFTImport = new Button();
            bsProcFurnaceTypes = new BindingSource(components);
            bsAvailFurnaceTypes = new BindingSource(components);
            ofdLoadFeeds = new OpenFileDialog();
            sfdSaveFeedstocks = new SaveFileDialog();
            fbdExportAll = new FolderBrowserDialog();
            toolTip1 = new ToolTip(components);
            scFeedTypes.Panel1.SuspendLayout();
            scFeedTypes.Panel2.SuspendLayout();
            scFeedTypes.SuspendLayout();
            pFeedstockTypes.SuspendLayout();
            ((ISupportInitialize)dgvFeedstockTypes).BeginInit();
            ((ISupportInitialize)bsFeedstockTypes).BeginInit();
            gbFeedstockTypeDetails.SuspendLayout();
            tcFeedstockTypes.SuspendLayout();
            tpFeedstocks.SuspendLayout();
            ((ISupportInitialize)dgvFeedstocks).BeginInit();
            ((ISupportInitialize)bsFeedstocks).BeginInit();
            tpAllocation.SuspendLayout();
            gbFurnaceAllocation.SuspendLayout();
            tlpFurnaceAllocation.SuspendLayout();
            ((ISupportInitialize)dgvProcFurnTypes).BeginInit();
            ((ISupportInitialize)dgvAvailFurnTypes).BeginInit();
            panel2.SuspendLayout();
            gbActions.SuspendLayout();
            panel5.SuspendLayout();
            panel4.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)bsProcFurnaceTypes).BeginInit();
            ((ISupportInitialize)bsAvailFurnaceTypes).BeginInit();
            SuspendLayout();
            // 
            // scFeedTypes
            // 
            scFeedTypes.BackColor = SystemColors.ControlDark;
            resources.ApplyResources(scFeedTypes, "scFeedTypes");
            scFeedTypes.Name = "scFeedTypes";
            scFeedTypes.Panel1.Controls.Add(pFeedstockTypes);
            scFeedTypes.Panel2.BackColor = SystemColors.Control;
            scFeedTypes.Panel2.Controls.Add(gbFeedstockTypeDetails);
            // 
            // pFeedstockTypes
            // 
            pFeedstockTypes.BackColor = SystemColors.Control;
            pFeedstockTypes.Controls.Add(dgvFeedstockTypes);
            resources.ApplyResources(pFeedstockTypes, "pFeedstockTypes");
            pFeedstockTypes.Name = "pFeedstockTypes";
            // 
            // dgvFeedstockTypes
            // 
            dgvFeedstockTypes.AllowUserToResizeColumns = false;
            resources.ApplyResources(dgvFeedstockTypes, "dgvFeedstockTypes");
            dgvFeedstockTypes.AutoGenerateColumns = false;
            dgvFeedstockTypes.BackgroundColor = SystemColors.Control;
            typesHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            typesHeaderStyle.BackColor = SystemColors.Control;
            typesHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            typesHeaderStyle.ForeColor = SystemColors.WindowText;
            typesHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            typesHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            typesHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvFeedstockTypes.ColumnHeadersDefaultCellStyle = typesHeaderStyle;
            dgvFeedstockTypes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvFeedstockTypes.Columns.AddRange(new DataGridViewColumn[] { cFeedstockTypes });
            dgvFeedstockTypes.DataSource = bsFeedstockTypes;
            typesCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            typesCellStyle.BackColor = SystemColors.Window;
            typesCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            typesCellStyle.ForeColor = SystemColors.ControlText;
            typesCellStyle.SelectionBackColor = SystemColors.Highlight;
            typesCellStyle.SelectionForeColor = SystemColors.HighlightText;
            typesCellStyle.WrapMode = DataGridViewTriState.False;
            dgvFeedstockTypes.DefaultCellStyle = typesCellStyle;
            dgvFeedstockTypes.Name = "dgvFeedstockTypes";
            typesRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            typesRowHeaderStyle.BackColor = SystemColors.Control;
            typesRowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            typesRowHeaderStyle.ForeColor = SystemColors.WindowText;
            typesRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            typesRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            typesRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvFeedstockTypes.RowHeadersDefaultCellStyle = typesRowHeaderStyle;
            dgvFeedstockTypes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFeedstockTypes.StandardTab = true;
            dgvFeedstockTypes.UserAddedRow += new DataGridViewRowEventHandler(dgvFeedstockTypes_UserAddedRow);
            dgvFeedstockTypes.UserDeletingRow += new DataGridViewRowCancelEventHandler(dgvFeedstockTypes_UserDeletingRow);
            dgvFeedstockTypes.CellValidated += new DataGridViewCellEventHandler(dgvFeedstockTypes_CellValidated);
            dgvFeedstockTypes.CellValidating += new DataGridViewCellValidatingEventHandler(dgvFeedstockTypes_CellValidating);
            dgvFeedstockTypes.CellEndEdit += new DataGridViewCellEventHandler(dgvFeedstockTypes_CellEndEdit);
            dgvFeedstockTypes.CurrentCellChanged += new EventHandler(dgvFeedstockTypes_CurrentCellChanged);
            // 
            // cFeedstockTypes
            // 
            cFeedstockTypes.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(cFeedstockTypes, "cFeedstockTypes");
            cFeedstockTypes.MaxInputLength = 50;
            cFeedstockTypes.Name = "cFeedstockTypes";
            // 
            // gbFeedstockTypeDetails
            // 
            gbFeedstockTypeDetails.BackColor = SystemColors.Control;
            gbFeedstockTypeDetails.Controls.Add(tcFeedstockTypes);
            gbFeedstockTypeDetails.Controls.Add(panel2);
            gbFeedstockTypeDetails.Controls.Add(gbActions);
            resources.ApplyResources(gbFeedstockTypeDetails, "gbFeedstockTypeDetails");
            gbFeedstockTypeDetails.Name = "gbFeedstockTypeDetails";
            gbFeedstockTypeDetails.TabStop = false;
            // 
            // tcFeedstockTypes
            // 
            resources.ApplyResources(tcFeedstockTypes, "tcFeedstockTypes");
            tcFeedstockTypes.Controls.Add(tpFeedstocks);
            tcFeedstockTypes.Controls.Add(tpAllocation);
            tcFeedstockTypes.Name = "tcFeedstockTypes";
            tcFeedstockTypes.SelectedIndex = 0;
            // 
            // tpFeedstocks
            // 
            tpFeedstocks.BackColor = SystemColors.Control;
            tpFeedstocks.Controls.Add(bEditFeedstock);
            tpFeedstocks.Controls.Add(bDeleteFeedstock);
            tpFeedstocks.Controls.Add(dgvFeedstocks);
            tpFeedstocks.Controls.Add(bAddFeedstock);
            resources.ApplyResources(tpFeedstocks, "tpFeedstocks");
            tpFeedstocks.Name = "tpFeedstocks";
            // 
            // bEditFeedstock
            // 
            resources.ApplyResources(bEditFeedstock, "bEditFeedstock");
            bEditFeedstock.BackColor = SystemColors.ButtonFace;
            bEditFeedstock.Name = "bEditFeedstock";
            bEditFeedstock.UseVisualStyleBackColor = false;
            bEditFeedstock.Click += new EventHandler(bEditFeedstock_Click);
            // 
            // bDeleteFeedstock
            // 
            resources.ApplyResources(bDeleteFeedstock, "bDeleteFeedstock");
            bDeleteFeedstock.BackColor = SystemColors.ButtonFace;
            bDeleteFeedstock.Name = "bDeleteFeedstock";
            bDeleteFeedstock.UseVisualStyleBackColor = false;
            bDeleteFeedstock.Click += new EventHandler(bDeleteFeedstock_Click);
            // 
            // dgvFeedstocks
            // 
            dgvFeedstocks.AllowUserToAddRows = false;
            dgvFeedstocks.AllowUserToDeleteRows = false;
            resources.ApplyResources(dgvFeedstocks, "dgvFeedstocks");
            dgvFeedstocks.AutoGenerateColumns = false;
            dgvFeedstocks.BackgroundColor = SystemColors.Control;
            feedsHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            feedsHeaderStyle.BackColor = SystemColors.Control;
            feedsHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            feedsHeaderStyle.ForeColor = SystemColors.WindowText;
            feedsHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            feedsHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            feedsHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvFeedstocks.ColumnHeadersDefaultCellStyle = feedsHeaderStyle;
            dgvFeedstocks.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvFeedstocks.Columns.AddRange(new DataGridViewColumn[] { cFeedstockName, cFeedstockDescription });
            dgvFeedstocks.DataSource = bsFeedstocks;
            feedsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            feedsCellStyle.BackColor = SystemColors.Window;
            feedsCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            feedsCellStyle.ForeColor = SystemColors.ControlText;
            feedsCellStyle.SelectionBackColor = SystemColors.Highlight;
            feedsCellStyle.SelectionForeColor = SystemColors.HighlightText;
            feedsCellStyle.WrapMode = DataGridViewTriState.False;
            dgvFeedstocks.DefaultCellStyle = feedsCellStyle;
            dgvFeedstocks.MultiSelect = false;
            dgvFeedstocks.Name = "dgvFeedstocks";
            dgvFeedstocks.ReadOnly = true;
            feedsRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            feedsRowHeaderStyle.BackColor = SystemColors.Control;
            feedsRowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            feedsRowHeaderStyle.ForeColor = SystemColors.WindowText;
            feedsRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            feedsRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            feedsRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvFeedstocks.RowHeadersDefaultCellStyle = feedsRowHeaderStyle;
            dgvFeedstocks.RowHeadersVisible = false;
            dgvFeedstocks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFeedstocks.StandardTab = true;
            // 
            // cFeedstockName
            // 
            cFeedstockName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(cFeedstockName, "cFeedstockName");
            cFeedstockName.Name = "cFeedstockName";
            cFeedstockName.ReadOnly = true;
            cFeedstockName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // cFeedstockDescription
            // 
            cFeedstockDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(cFeedstockDescription, "cFeedstockDescription");
            cFeedstockDescription.Name = "cFeedstockDescription";
            cFeedstockDescription.ReadOnly = true;
            // 
            // bAddFeedstock
            // 
            resources.ApplyResources(bAddFeedstock, "bAddFeedstock");
            bAddFeedstock.BackColor = SystemColors.ButtonFace;
            bAddFeedstock.Name = "bAddFeedstock";
            bAddFeedstock.UseVisualStyleBackColor = false;
            bAddFeedstock.Click += new EventHandler(bAddFeedstock_Click);
            // 
            // tpAllocation
            // 
            tpAllocation.BackColor = SystemColors.Control;
            tpAllocation.Controls.Add(gbFurnaceAllocation);
            resources.ApplyResources(tpAllocation, "tpAllocation");
            tpAllocation.Name = "tpAllocation";
            // 
            // gbFurnaceAllocation
            // 
            gbFurnaceAllocation.BackColor = Color.Transparent;
            gbFurnaceAllocation.Controls.Add(tlpFurnaceAllocation);
            resources.ApplyResources(gbFurnaceAllocation, "gbFurnaceAllocation");
            gbFurnaceAllocation.Name = "gbFurnaceAllocation";
            gbFurnaceAllocation.TabStop = false;
            gbFurnaceAllocation.VisibleChanged += new EventHandler(gbFurnaceAllocation_VisibleChanged);
            // 
            // tlpFurnaceAllocation
            // 
            resources.ApplyResources(tlpFurnaceAllocation, "tlpFurnaceAllocation");
            tlpFurnaceAllocation.Controls.Add(bRemoveFurnaceType, 1, 1);
            tlpFurnaceAllocation.Controls.Add(bAddFurnaceType, 1, 0);
            tlpFurnaceAllocation.Controls.Add(dgvProcFurnTypes, 0, 0);
            tlpFurnaceAllocation.Controls.Add(dgvAvailFurnTypes, 2, 0);
            tlpFurnaceAllocation.Name = "tlpFurnaceAllocation";
            // 
            // bRemoveFurnaceType
            // 
            resources.ApplyResources(bRemoveFurnaceType, "bRemoveFurnaceType");
            bRemoveFurnaceType.BackColor = SystemColors.ButtonFace;
            bRemoveFurnaceType.Name = "bRemoveFurnaceType";
            bRemoveFurnaceType.UseVisualStyleBackColor = false;
            bRemoveFurnaceType.Click += new EventHandler(bRemoveFurnaceType_Click);
            // 
            // bAddFurnaceType
            // 
            resources.ApplyResources(bAddFurnaceType, "bAddFurnaceType");
            bAddFurnaceType.BackColor = SystemColors.ButtonFace;
            bAddFurnaceType.Name = "bAddFurnaceType";
            bAddFurnaceType.UseVisualStyleBackColor = false;
            bAddFurnaceType.Click += new EventHandler(bAddFurnaceType_Click);
            // 
            // dgvProcFurnTypes
            // 
            dgvProcFurnTypes.AllowUserToAddRows = false;
            dgvProcFurnTypes.AllowUserToDeleteRows = false;
            dgvProcFurnTypes.BackgroundColor = SystemColors.Control;
            procHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            procHeaderStyle.BackColor = SystemColors.Control;
            procHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            procHeaderStyle.ForeColor = SystemColors.WindowText;
            procHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            procHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            procHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvProcFurnTypes.ColumnHeadersDefaultCellStyle = procHeaderStyle;
            dgvProcFurnTypes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvProcFurnTypes.Columns.AddRange(new DataGridViewColumn[] { cProcFurnType });
            procCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            procCellStyle.BackColor = SystemColors.Window;
            procCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            procCellStyle.ForeColor = SystemColors.ControlText;
            procCellStyle.SelectionBackColor = SystemColors.Highlight;
            procCellStyle.SelectionForeColor = SystemColors.HighlightText;
            procCellStyle.WrapMode = DataGridViewTriState.False;
            dgvProcFurnTypes.DefaultCellStyle = procCellStyle;
            resources.ApplyResources(dgvProcFurnTypes, "dgvProcFurnTypes");
            dgvProcFurnTypes.Name = "dgvProcFurnTypes";
            dgvProcFurnTypes.ReadOnly = true;
            procRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            procRowHeaderStyle.BackColor = SystemColors.Control;
            procRowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            procRowHeaderStyle.ForeColor = SystemColors.WindowText;
            procRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            procRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            procRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvProcFurnTypes.RowHeadersDefaultCellStyle = procRowHeaderStyle;
            dgvProcFurnTypes.RowHeadersVisible = false;
            tlpFurnaceAllocation.SetRowSpan(dgvProcFurnTypes, 2);
            dgvProcFurnTypes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvProcFurnTypes.StandardTab = true;
            // 
            // cProcFurnType
            // 
            cProcFurnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(cProcFurnType, "cProcFurnType");
            cProcFurnType.Name = "cProcFurnType";
            cProcFurnType.ReadOnly = true;
            // 
            // dgvAvailFurnTypes
            // 
            dgvAvailFurnTypes.AllowUserToAddRows = false;
            dgvAvailFurnTypes.AllowUserToDeleteRows = false;
            dgvAvailFurnTypes.BackgroundColor = SystemColors.Control;
            availHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            availHeaderStyle.BackColor = SystemColors.Control;
            availHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            availHeaderStyle.ForeColor = SystemColors.WindowText;
            availHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            availHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            availHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvAvailFurnTypes.ColumnHeadersDefaultCellStyle = availHeaderStyle;
            dgvAvailFurnTypes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAvailFurnTypes.Columns.AddRange(new DataGridViewColumn[] { cAvailFurnType });
            availCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            availCellStyle.BackColor = SystemColors.Window;
            availCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            availCellStyle.ForeColor = SystemColors.ControlText;
            availCellStyle.SelectionBackColor = SystemColors.Highlight;
            availCellStyle.SelectionForeColor = SystemColors.HighlightText;
            availCellStyle.WrapMode = DataGridViewTriState.False;
            dgvAvailFurnTypes.DefaultCellStyle = availCellStyle;
            resources.ApplyResources(dgvAvailFurnTypes, "dgvAvailFurnTypes");
            dgvAvailFurnTypes.Name = "dgvAvailFurnTypes";
            dgvAvailFurnTypes.ReadOnly = true;
            availRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            availRowHeaderStyle.BackColor = SystemColors.Control;
            availRowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            availRowHeaderStyle.ForeColor = SystemColors.WindowText;
            availRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            availRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            availRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvAvailFurnTypes.RowHeadersDefaultCellStyle = availRowHeaderStyle;
            dgvAvailFurnTypes.RowHeadersVisible = false;
            tlpFurnaceAllocation.SetRowSpan(dgvAvailFurnTypes, 2);
            dgvAvailFurnTypes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvAvailFurnTypes.StandardTab = true;
            // 
            // cAvailFurnType
            // 
            cAvailFurnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(cAvailFurnType, "cAvailFurnType");
            cAvailFurnType.Name = "cAvailFurnType";
            cAvailFurnType.ReadOnly = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(lType);
            panel2.Controls.Add(tbFeedstockType);
            panel2.Controls.Add(lDescription);
            panel2.Controls.Add(tbFeedTypeDesc);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // lType
            // 
            resources.ApplyResources(lType, "lType");
            lType.Name = "lType";
            // 
            // tbFeedstockType
            // 
            resources.ApplyResources(tbFeedstockType, "tbFeedstockType");
            tbFeedstockType.Name = "tbFeedstockType";
            tbFeedstockType.ReadOnly = true;
            tbFeedstockType.TabStop = false;
            // 
            // lDescription
            // 
            resources.ApplyResources(lDescription, "lDescription");
            lDescription.Name = "lDescription";
            // 
            // tbFeedTypeDesc
            // 
            resources.ApplyResources(tbFeedTypeDesc, "tbFeedTypeDesc");
            tbFeedTypeDesc.Name = "tbFeedTypeDesc";
            tbFeedTypeDesc.TextChanged += new EventHandler(tbFeedTypeDesc_TextChanged);
            // 
            // gbActions
            // 
            gbActions.Controls.Add(panel5);
            gbActions.Controls.Add(panel4);
            gbActions.Controls.Add(panel1);
            gbActions.Controls.Add(panel3);
            resources.ApplyResources(gbActions, "gbActions");
            gbActions.Name = "gbActions";
            gbActions.TabStop = false;
            // 
            // panel5
            // 
            resources.ApplyResources(panel5, "panel5");
            panel5.BackColor = Color.Transparent;
            panel5.Controls.Add(lCorrelate);
            panel5.Controls.Add(lCorrelateAll);
            panel5.Controls.Add(bCorrelateAll);
            panel5.Controls.Add(bCorrelate);
            panel5.Name = "panel5";
            // 
            // lCorrelate
            // 
            resources.ApplyResources(lCorrelate, "lCorrelate");
            lCorrelate.Name = "lCorrelate";
            // 
            // lCorrelateAll
            // 
            resources.ApplyResources(lCorrelateAll, "lCorrelateAll");
            lCorrelateAll.Name = "lCorrelateAll";
            // 
            // bCorrelateAll
            // 
            bCorrelateAll.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bCorrelateAll, "bCorrelateAll");
            bCorrelateAll.Name = "bCorrelateAll";
            toolTip1.SetToolTip(bCorrelateAll, resources.GetString("bCorrelateAll.ToolTip"));
            bCorrelateAll.UseVisualStyleBackColor = false;
            bCorrelateAll.Click += new EventHandler(bCorrelateAll_Click);
            // 
            // bCorrelate
            // 
            bCorrelate.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bCorrelate, "bCorrelate");
            bCorrelate.Name = "bCorrelate";
            toolTip1.SetToolTip(bCorrelate, resources.GetString("bCorrelate.ToolTip"));
            bCorrelate.UseVisualStyleBackColor = false;
            bCorrelate.Click += new EventHandler(bCorrelate_Click);
            // 
            // panel4
            // 
            resources.ApplyResources(panel4, "panel4");
            panel4.BackColor = Color.Transparent;
            panel4.Controls.Add(lUpdateDB);
            panel4.Controls.Add(lUpdateDBAll);
            panel4.Controls.Add(bUpdateDB);
            panel4.Controls.Add(bUpdateDBAll);
            panel4.Name = "panel4";
            // 
            // lUpdateDB
            // 
            resources.ApplyResources(lUpdateDB, "lUpdateDB");
            lUpdateDB.Name = "lUpdateDB";
            // 
            // lUpdateDBAll
            // 
            resources.ApplyResources(lUpdateDBAll, "lUpdateDBAll");
            lUpdateDBAll.Name = "lUpdateDBAll";
            // 
            // bUpdateDB
            // 
            bUpdateDB.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bUpdateDB, "bUpdateDB");
            bUpdateDB.Name = "bUpdateDB";
            toolTip1.SetToolTip(bUpdateDB, resources.GetString("bUpdateDB.ToolTip"));
            bUpdateDB.UseVisualStyleBackColor = false;
            bUpdateDB.Click += new EventHandler(bUpdateDB_Click);
            // 
            // bUpdateDBAll
            // 
            bUpdateDBAll.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bUpdateDBAll, "bUpdateDBAll");
            bUpdateDBAll.Name = "bUpdateDBAll";
            toolTip1.SetToolTip(bUpdateDBAll, resources.GetString("bUpdateDBAll.ToolTip"));
            bUpdateDBAll.UseVisualStyleBackColor = false;
            bUpdateDBAll.Click += new EventHandler(bUpdateDBAll_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(lExport);
            panel1.Controls.Add(lExportAll);
            panel1.Controls.Add(bFTExport);
            panel1.Controls.Add(bExportAll);
            panel1.Name = "panel1";
            // 
            // lExport
            // 
            resources.ApplyResources(lExport, "lExport");
            lExport.Name = "lExport";
            // 
            // lExportAll
            // 
            resources.ApplyResources(lExportAll, "lExportAll");
            lExportAll.Name = "lExportAll";
            // 
            // bFTExport
            // 
            bFTExport.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bFTExport, "bFTExport");
            bFTExport.Name = "bFTExport";
            toolTip1.SetToolTip(bFTExport, resources.GetString("bFTExport.ToolTip"));
            bFTExport.UseVisualStyleBackColor = false;
            bFTExport.Click += new EventHandler(bFTExport_Click);
            // 
            // bExportAll
            // 
            bExportAll.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bExportAll, "bExportAll");
            bExportAll.Name = "bExportAll";
            toolTip1.SetToolTip(bExportAll, resources.GetString("bExportAll.ToolTip"));
            bExportAll.UseVisualStyleBackColor = false;
            bExportAll.Click += new EventHandler(bExportAll_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.BackColor = Color.Transparent;
            panel3.Controls.Add(lImport);
            panel3.Controls.Add(bFTImport);
            panel3.Name = "panel3";
            // 
            // lImport
            // 
            resources.ApplyResources(lImport, "lImport");
            lImport.Name = "lImport";
            // 
            // bFTImport
            // 
            bFTImport.BackColor = SystemColors.ButtonFace;
            resources.ApplyResources(bFTImport, "bFTImport");
            bFTImport.Name = "bFTImport";
            toolTip1.SetToolTip(bFTImport, resources.GetString("bFTImport.ToolTip"));
            bFTImport.UseVisualStyleBackColor = false;
            bFTImport.Click += new EventHandler(bFTImport_Click);
            // 
            // ofdLoadFeeds
            // 
            ofdLoadFeeds.DefaultExt = "feedstocks";
            resources.ApplyResources(ofdLoadFeeds, "ofdLoadFeeds");
            ofdLoadFeeds.Multiselect = true;
            // 
            // sfdSaveFeedstocks
            // 
            sfdSaveFeedstocks.DefaultExt = "FeedstockType.Xml";
            resources.ApplyResources(sfdSaveFeedstocks, "sfdSaveFeedstocks");
            // 
            // FeedstockTypesCtrl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(scFeedTypes);
            Name = "FeedstockTypesCtrl";
            VisibleChanged += new EventHandler(FeedstockTypesCtrl_VisibleChanged);
            scFeedTypes.Panel1.ResumeLayout(false);
            scFeedTypes.Panel2.ResumeLayout(false);
            scFeedTypes.ResumeLayout(false);
            pFeedstockTypes.ResumeLayout(false);
            ((ISupportInitialize)dgvFeedstockTypes).EndInit();
            ((ISupportInitialize)bsFeedstockTypes).EndInit();
            gbFeedstockTypeDetails.ResumeLayout(false);
            tcFeedstockTypes.ResumeLayout(false);
            tpFeedstocks.ResumeLayout(false);
            ((ISupportInitialize)dgvFeedstocks).EndInit();
            ((ISupportInitialize)bsFeedstocks).EndInit();
            tpAllocation.ResumeLayout(false);
            gbFurnaceAllocation.ResumeLayout(false);
            tlpFurnaceAllocation.ResumeLayout(false);
            ((ISupportInitialize)dgvProcFurnTypes).EndInit();
            ((ISupportInitialize)dgvAvailFurnTypes).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            gbActions.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            ((ISupportInitialize)bsProcFurnaceTypes).EndInit();
            ((ISupportInitialize)bsAvailFurnaceTypes).EndInit();
            ResumeLayout(false);
        }
    }
}
