/*
 * A WinForms user control lists the simulation cases of a chosen furnace type and lets the user
 * add, edit, copy, delete or run them, or upload the furnace type to the database. Committing a
 * combo box choice, or the control becoming visible, sets the FurnaceType property, which rebinds
 * the grid's binding source to that type's simulation cases. Each change of type, selection or
 * list contents ends in UpdateButtons, which enables the actions and shows how many simulation
 * runs the current case needs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Config
{
	public class SimulationListCtrl : BaseConfigCtrl
	{
		/// <summary>
		/// Keeps the label's designer text, taken in the constructor before UpdateButtons
		/// overwrites it; it is the prefix of the run count text and the fallback when Run is
		/// disabled.
		/// </summary>
		private string defaultlSimulateText;
		private FurnaceType _furnaceType;

		public SimulationListCtrl()
		{
			InitializeComponent();
			sfdSimulationCase.InitialDirectory = Ethylene.Config.Properties.Settings.Default.SimulationFilesOpenFiles;
            if (string.IsNullOrEmpty(sfdSimulationCase.InitialDirectory))
			{
                // Used when the saved setting is empty, so the dialog always opens somewhere real.
                sfdSimulationCase.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			defaultlSimulateText = lSimulate.Text;
			InitialiseDataSources();
		}

		public override void InitDatabase(OrionDatabase db)
		{
			base.InitDatabase(db);
			InitialiseDataSources();
		}

		private void InitialiseDataSources()
		{
			cbFurnaceType.DataSource = ECSupport.FurnaceTypes;
			cbFurnaceType.DisplayMember = "Name";
			cbFurnaceType.ValueMember = "Name";
			SetFurnaceType();
		}

		private void cbFurnaceType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			SetFurnaceType();
		}

		private void SetFurnaceType()
		{
			// SelectedItem is null when the combo list is empty; the setter below handles null by
			// clearing the grid.
			FurnaceType = (FurnaceType)cbFurnaceType.SelectedItem;
		}
		
		public FurnaceType FurnaceType 
		{
			get
			{
				return _furnaceType;
			}
			set
			{
				_furnaceType = value;
				if (_furnaceType != null)
				{
					// The grid shows the cases of whichever furnace type was last assigned,
					// because it is bound through bsSimulations.
					bsSimulations.DataSource = _furnaceType.SimulationCases;
				}
				else
				{
					bsSimulations.DataSource = null;
				}
				UpdateButtons();
			}
		}

		private void UpdateButtons()
		{
			bAdd.Enabled = _furnaceType != null;
			bEdit.Enabled = bCopy.Enabled = bDelete.Enabled = bsSimulations.Current != null;
			// When the type's Spyro configuration is invalid, Run stays off and the label explains
			// why; the count is then skipped.
			if ((_furnaceType != null) && !ECSupport.GetSpyroConfigurationIsValid(_furnaceType.SpyroId))
			{
				bRun.Enabled = false;
				lSimulate.Text = Ethylene.Config.Properties.Resources.SpyroDllNotSet;
				return;
			}

			bRun.Enabled = _furnaceType != null && _furnaceType.CanSimulate && bsSimulations.Current != null;
			if (bRun.Enabled)
			{
				//Calculate number of simulations
                SimulationCase simCase = CurrentCase;
				int whatIfSimulations = 0;
				int feedstockCount = 0;
				foreach (FeedstockType ft in _furnaceType.FeedstockTypes)
				{
					feedstockCount += ft.Feedstocks.Count;
				}
				if (!simCase.IgnorePrimaryFeedstocks)
				{
					// Example: 5 feedstocks across all feedstock types, primaries not ignored,
					// gives 5.
					whatIfSimulations = feedstockCount;
				}
				if(simCase.FeedstockBlends.BlendModel == BlendModel.FixedRatio)
				{
					whatIfSimulations += simCase.FeedstockBlends.Blends.Count;
				}
				else
				{
					// With 2 blends, fixed ratio adds 2, giving 7; otherwise 2 blends that name 2
					// feedstocks add 2 × (5 − 2) = 6, giving 11.
					whatIfSimulations += simCase.FeedstockBlends.Blends.Count * (feedstockCount - simCase.FeedstockBlends.FeedstockNames.Count);
				}
				int fullFactorialSimulations = 1;
				foreach (SimulationParam sp in simCase.SimulationParameters)
				{
					if (sp.FullFactorial)
					{
						// Each full factorial parameter is tried at NumberSteps + 1 values, so
						// parameters with 2 and 4 steps give 3 × 5 = 15 combinations.
						fullFactorialSimulations *= (sp.NumberSteps + 1);
					}
				}
				if (simCase.PerturbFeedstocks)
				{
					// Perturbing feedstocks doubles the combinations, for example 15 to 30, so the
					// total becomes 7 × 30 = 210.
					fullFactorialSimulations *= 2;
				}
				//Describe simulations
				lSimulate.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                  Ethylene.Config.Properties.Resources.Simulations, defaultlSimulateText, whatIfSimulations, 
					fullFactorialSimulations, whatIfSimulations * fullFactorialSimulations);

				// Run is disabled when the total is zero, for example when primaries are ignored
				// and there are no blends.
				bRun.Enabled = (whatIfSimulations * fullFactorialSimulations > 0);
			}
			else
			{
				lSimulate.Text = defaultlSimulateText;
			}
		}

		private void UpdateGrid()
		{
			UpdateButtons();
			// Passing false refreshes item values without rereading the list's schema, so edited
			// names and flags show in the grid.
			bsSimulations.ResetBindings(false);
			dgvSimulations.Refresh();
		}

		private SimulationCase CurrentCase
		{
			get { return bsSimulations.Current as SimulationCase; }
		}

		private void bAdd_Click(object sender, EventArgs e)
		{
			EditSimulationCase(null);
		}

		private void EditSimulationCase(SimulationCase simulationCase)
		{
			if (simulationCase == null)
			{
				// The Add path passes null, so a fresh case comes from the furnace type.
				simulationCase = _furnaceType.NewSimulationCase();
			}
			SimulationEditDlg.ShowEditDlg(ParentForm, simulationCase);
			UpdateGrid();
		}

		private void bEdit_Click(object sender, EventArgs e)
		{
			EditSimulationCase(this.CurrentCase);
		}

		private void bCopy_Click(object sender, EventArgs e)
		{
			//Clone the current simulation
			SimulationCase currentCase = CurrentCase;
			SimulationCase newCase = _furnaceType.NewSimulationCase();
			using (MemoryStream memStream = new MemoryStream())
			{
				// The writer is disposed before reading so its output is flushed to the stream.
				using (XmlWriter xw = XmlWriter.Create(memStream))
				{
					currentCase.WriteToXml(xw);
				}
				// Rewinding is required; otherwise the reader would start at the end of the
				// written XML.
				memStream.Position = 0;
				using (XmlReader xr = XmlReader.Create(memStream))
				{
					newCase.ReadFromXml(xr);
				}
				//Ensure valid Name
				newCase.Name = "Copy of " + currentCase.Name;
				int copycount = 2;
				while (!newCase.HasValidName())
				{
					// Names go "Copy of X", then "Copy (2) of X", "Copy (3) of X" and so on until
					// HasValidName accepts one.
					newCase.Name = string.Format(System.Globalization.CultureInfo.CurrentCulture, "Copy ({0}) of {1}", copycount, currentCase.Name);
					copycount++;
				}
				newCase.Description = "Copy of " + currentCase.Description;
			}
			UpdateGrid();
		}

		private void bRun_Click(object sender, EventArgs e)
		{
				//Run the simulation
				CurrentCase.FeedstockType = null; //Assume any pre-existing settings for single run are obsolete now
				RunSimulationDlg.RunSimulationCase(ParentForm, this.CurrentCase);
				UpdateGrid();
		}

		private void SimulationListCtrl_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible && !DesignMode)
			{
				// Rereads the combo selection whenever the control is shown, so the grid and
				// buttons match it.
				SetFurnaceType();
			}
		}

		private void bDelete_Click(object sender, EventArgs e)
		{
			if (_furnaceType != null)
			{
				_furnaceType.DeleteSimulationCase(this.CurrentCase);
			}
			UpdateGrid();
		}

		private void dgvSimulations_SelectionChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void bUpdateDB_Click(object sender, EventArgs e)
		{
			if (_furnaceType == null)
			{
				return;
			}
			if (Support.MessageBoxShow(ParentForm, Properties.Resources.UploadFurnaceTypes, Properties.Resources.ConfirmDatabaseUpload,
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			{
				return;
			}
			OrionUIDatabase db = new OrionUIDatabase();
			try
			{
				DBProgressDialog.ShowDBProgressDialog(ParentForm, Properties.Resources.DBFurnaceTypeUpdate);
				db.Connect(DBSupport.OrionDB);
				db.UploadFurnaceType(_furnaceType);
			}
			finally
			{
				// The progress dialog is closed even when connecting or uploading throws.
				DBProgressDialog.CloseProgressDialog();
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (toolTip1 != null)
            {
                toolTip1.RemoveAll();
                // Clears and drops the tooltip after its registrations are removed.
                toolTip1 = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer
        private IContainer components;
        private Panel pTop;
        private ComboBox cbFurnaceType;
        private Label lType;
        private DataGridView dgvSimulations;
        private GroupBox gbActions;
        private Panel pSetDefaults;
        private Label lSimulate;
        private Button bRun;
        private GroupBox gbSimulations;
        private Panel panel1;
        /// <summary>
        /// The grid's data source; its Current item is the case that Edit, Copy, Delete and Run act
        /// on.
        /// </summary>
        private BindingSource bsSimulations;
        private Button bDelete;
        private Button bEdit;
        private Button bAdd;
        private SaveFileDialog sfdSimulationCase;
        private Button bCopy;
        private DataGridViewTextBoxColumn cName;
        private DataGridViewTextBoxColumn cDescription;
        private DataGridViewCheckBoxColumn cIsSimulated;
        private DataGridViewCheckBoxColumn cIsValid;
        private Panel panel4;
        private Label lUpdateDB;
        private Button bUpdateDB;
        private ToolTip toolTip1;

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationListCtrl));
            this.pTop = new System.Windows.Forms.Panel();
            this.cbFurnaceType = new System.Windows.Forms.ComboBox();
            this.lType = new System.Windows.Forms.Label();
            this.dgvSimulations = new System.Windows.Forms.DataGridView();
            this.cName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cIsSimulated = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cIsValid = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.bsSimulations = new System.Windows.Forms.BindingSource(this.components);
            this.gbActions = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lUpdateDB = new System.Windows.Forms.Label();
            this.bUpdateDB = new System.Windows.Forms.Button();
            this.pSetDefaults = new System.Windows.Forms.Panel();
            this.lSimulate = new System.Windows.Forms.Label();
            this.bRun = new System.Windows.Forms.Button();
            this.gbSimulations = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bCopy = new System.Windows.Forms.Button();
            this.bDelete = new System.Windows.Forms.Button();
            this.bEdit = new System.Windows.Forms.Button();
            this.bAdd = new System.Windows.Forms.Button();
            this.sfdSimulationCase = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSimulations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSimulations)).BeginInit();
            this.gbActions.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pSetDefaults.SuspendLayout();
            this.gbSimulations.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.SystemColors.Control;
            this.pTop.Controls.Add(this.cbFurnaceType);
            this.pTop.Controls.Add(this.lType);
            resources.ApplyResources(this.pTop, "pTop");
            this.pTop.Name = "pTop";
            // 
            // cbFurnaceType
            // 
            this.cbFurnaceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFurnaceType.FormattingEnabled = true;
            resources.ApplyResources(this.cbFurnaceType, "cbFurnaceType");
            this.cbFurnaceType.Name = "cbFurnaceType";
            this.toolTip1.SetToolTip(this.cbFurnaceType, resources.GetString("cbFurnaceType.ToolTip"));
            this.cbFurnaceType.SelectionChangeCommitted += new System.EventHandler(this.cbFurnaceType_SelectionChangeCommitted);
            // 
            // lType
            // 
            resources.ApplyResources(this.lType, "lType");
            this.lType.Name = "lType";
            // 
            // dgvSimulations
            // 
            this.dgvSimulations.AllowUserToAddRows = false;
            this.dgvSimulations.AllowUserToDeleteRows = false;
            this.dgvSimulations.AutoGenerateColumns = false;
            this.dgvSimulations.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvSimulations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSimulations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cName,
            this.cDescription,
            this.cIsSimulated,
            this.cIsValid});
            this.dgvSimulations.DataSource = this.bsSimulations;
            resources.ApplyResources(this.dgvSimulations, "dgvSimulations");
            this.dgvSimulations.MultiSelect = false;
            this.dgvSimulations.Name = "dgvSimulations";
            this.dgvSimulations.ReadOnly = true;
            this.dgvSimulations.RowHeadersVisible = false;
            this.dgvSimulations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSimulations.SelectionChanged += new System.EventHandler(this.dgvSimulations_SelectionChanged);
            // 
            // cName
            // 
            this.cName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cName.DataPropertyName = "Name";
            resources.ApplyResources(this.cName, "cName");
            this.cName.Name = "cName";
            this.cName.ReadOnly = true;
            // 
            // cDescription
            // 
            this.cDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cDescription.DataPropertyName = "Description";
            resources.ApplyResources(this.cDescription, "cDescription");
            this.cDescription.Name = "cDescription";
            this.cDescription.ReadOnly = true;
            // 
            // cIsSimulated
            // 
            this.cIsSimulated.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.cIsSimulated.DataPropertyName = "IsSimulated";
            this.cIsSimulated.FalseValue = "False";
            resources.ApplyResources(this.cIsSimulated, "cIsSimulated");
            this.cIsSimulated.Name = "cIsSimulated";
            this.cIsSimulated.ReadOnly = true;
            this.cIsSimulated.TrueValue = "True";
            // 
            // cIsValid
            // 
            this.cIsValid.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.cIsValid.DataPropertyName = "IsValidSimulation";
            this.cIsValid.FalseValue = "False";
            resources.ApplyResources(this.cIsValid, "cIsValid");
            this.cIsValid.Name = "cIsValid";
            this.cIsValid.ReadOnly = true;
            this.cIsValid.TrueValue = "True";
            // 
            // gbActions
            // 
            this.gbActions.BackColor = System.Drawing.SystemColors.Control;
            this.gbActions.Controls.Add(this.panel4);
            this.gbActions.Controls.Add(this.pSetDefaults);
            resources.ApplyResources(this.gbActions, "gbActions");
            this.gbActions.Name = "gbActions";
            this.gbActions.TabStop = false;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.lUpdateDB);
            this.panel4.Controls.Add(this.bUpdateDB);
            this.panel4.Name = "panel4";
            // 
            // lUpdateDB
            // 
            resources.ApplyResources(this.lUpdateDB, "lUpdateDB");
            this.lUpdateDB.Name = "lUpdateDB";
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
            // pSetDefaults
            // 
            resources.ApplyResources(this.pSetDefaults, "pSetDefaults");
            this.pSetDefaults.BackColor = System.Drawing.SystemColors.Control;
            this.pSetDefaults.Controls.Add(this.lSimulate);
            this.pSetDefaults.Controls.Add(this.bRun);
            this.pSetDefaults.Name = "pSetDefaults";
            // 
            // lSimulate
            // 
            resources.ApplyResources(this.lSimulate, "lSimulate");
            this.lSimulate.Name = "lSimulate";
            // 
            // bRun
            // 
            this.bRun.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bRun, "bRun");
            this.bRun.Name = "bRun";
            this.toolTip1.SetToolTip(this.bRun, resources.GetString("bRun.ToolTip"));
            this.bRun.UseVisualStyleBackColor = false;
            this.bRun.Click += new System.EventHandler(this.bRun_Click);
            // 
            // gbSimulations
            // 
            this.gbSimulations.Controls.Add(this.dgvSimulations);
            this.gbSimulations.Controls.Add(this.panel1);
            this.gbSimulations.Controls.Add(this.gbActions);
            resources.ApplyResources(this.gbSimulations, "gbSimulations");
            this.gbSimulations.Name = "gbSimulations";
            this.gbSimulations.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bCopy);
            this.panel1.Controls.Add(this.bDelete);
            this.panel1.Controls.Add(this.bEdit);
            this.panel1.Controls.Add(this.bAdd);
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
            // bDelete
            // 
            resources.ApplyResources(this.bDelete, "bDelete");
            this.bDelete.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bDelete.Name = "bDelete";
            this.toolTip1.SetToolTip(this.bDelete, resources.GetString("bDelete.ToolTip"));
            this.bDelete.UseVisualStyleBackColor = false;
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // bEdit
            // 
            resources.ApplyResources(this.bEdit, "bEdit");
            this.bEdit.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bEdit.Name = "bEdit";
            this.toolTip1.SetToolTip(this.bEdit, resources.GetString("bEdit.ToolTip"));
            this.bEdit.UseVisualStyleBackColor = false;
            this.bEdit.Click += new System.EventHandler(this.bEdit_Click);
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
            // sfdSimulationCase
            // 
            this.sfdSimulationCase.DefaultExt = "SimulationResults.xml";
            resources.ApplyResources(this.sfdSimulationCase, "sfdSimulationCase");
            // 
            // SimulationListCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbSimulations);
            this.Controls.Add(this.pTop);
            this.Name = "SimulationListCtrl";
            this.VisibleChanged += new System.EventHandler(this.SimulationListCtrl_VisibleChanged);
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSimulations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSimulations)).EndInit();
            this.gbActions.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pSetDefaults.ResumeLayout(false);
            this.gbSimulations.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
