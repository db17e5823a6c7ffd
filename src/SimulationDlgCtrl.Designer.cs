namespace BelneLia.Ethylene.Config
{
	partial class SimulationDlgCtrl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationDlgCtrl));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			this.sfdSimulationCase = new System.Windows.Forms.SaveFileDialog();
			this.pParameters = new System.Windows.Forms.Panel();
			this.tcSimulation = new System.Windows.Forms.TabControl();
			this.tpParameters = new System.Windows.Forms.TabPage();
			this.bEditFunction = new System.Windows.Forms.Button();
			this.dgvParameters = new System.Windows.Forms.DataGridView();
			this.cParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cNumberSteps = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cFullFactorial = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.cUserFunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsRegressionParams = new System.Windows.Forms.BindingSource(this.components);
			this.gbParameters = new System.Windows.Forms.GroupBox();
			this.cbPerturbFeedstocks = new System.Windows.Forms.CheckBox();
			this.lTUnits = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.nudIgnoreThreshold = new System.Windows.Forms.NumericUpDown();
			this.cbIgnoreFeedstocks = new System.Windows.Forms.CheckBox();
			this.cbRemoveIgnoredComponents = new System.Windows.Forms.CheckBox();
			this.nudMaxConvError = new System.Windows.Forms.NumericUpDown();
			this.lMaxConvError = new System.Windows.Forms.Label();
			this.nudRWTFactor = new System.Windows.Forms.NumericUpDown();
			this.lInitRWT = new System.Windows.Forms.Label();
			this.nudTimeout = new System.Windows.Forms.NumericUpDown();
			this.lTimeout = new System.Windows.Forms.Label();
			this.nudSteps = new System.Windows.Forms.NumericUpDown();
			this.lIntSteps = new System.Windows.Forms.Label();
			this.tbTolerance = new System.Windows.Forms.TextBox();
			this.lConvTolerance = new System.Windows.Forms.Label();
			this.tpBlends = new System.Windows.Forms.TabPage();
			this.fbcBlends = new FeedstockBlendsCtrl();
			this.tpAdvanced = new System.Windows.Forms.TabPage();
			this.dgvAdvOptions = new System.Windows.Forms.DataGridView();
			this.cAdvName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cAdvValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsAdvParams = new System.Windows.Forms.BindingSource(this.components);
			this.pAdvTop = new System.Windows.Forms.Panel();
			this.lAdvParams = new System.Windows.Forms.Label();
			this.pButtons = new System.Windows.Forms.Panel();
			this.lStatusText = new System.Windows.Forms.Label();
			this.pTop = new System.Windows.Forms.Panel();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.lDescription = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.lName = new System.Windows.Forms.Label();
			this.tbFurnaceType = new System.Windows.Forms.TextBox();
			this.lType = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.warningProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.pParameters.SuspendLayout();
			this.tcSimulation.SuspendLayout();
			this.tpParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsRegressionParams)).BeginInit();
			this.gbParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudIgnoreThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxConvError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRWTFactor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSteps)).BeginInit();
			this.tpBlends.SuspendLayout();
			this.tpAdvanced.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvAdvOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsAdvParams)).BeginInit();
			this.pAdvTop.SuspendLayout();
			this.pButtons.SuspendLayout();
			this.pTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// sfdSimulationCase
			// 
			this.sfdSimulationCase.DefaultExt = "SimulationResults.xml";
			resources.ApplyResources(this.sfdSimulationCase, "sfdSimulationCase");
			// 
			// pParameters
			// 
			this.pParameters.Controls.Add(this.tcSimulation);
			this.pParameters.Controls.Add(this.pButtons);
			resources.ApplyResources(this.pParameters, "pParameters");
			this.pParameters.Name = "pParameters";
			// 
			// tcSimulation
			// 
			this.tcSimulation.Controls.Add(this.tpParameters);
			this.tcSimulation.Controls.Add(this.tpBlends);
			this.tcSimulation.Controls.Add(this.tpAdvanced);
			resources.ApplyResources(this.tcSimulation, "tcSimulation");
			this.tcSimulation.Name = "tcSimulation";
			this.tcSimulation.SelectedIndex = 0;
			// 
			// tpParameters
			// 
			this.tpParameters.BackColor = System.Drawing.SystemColors.Control;
			this.tpParameters.Controls.Add(this.bEditFunction);
			this.tpParameters.Controls.Add(this.dgvParameters);
			this.tpParameters.Controls.Add(this.gbParameters);
			resources.ApplyResources(this.tpParameters, "tpParameters");
			this.tpParameters.Name = "tpParameters";
			// 
			// bEditFunction
			// 
			this.bEditFunction.BackColor = System.Drawing.SystemColors.ButtonFace;
			resources.ApplyResources(this.bEditFunction, "bEditFunction");
			this.bEditFunction.Name = "bEditFunction";
			this.toolTip1.SetToolTip(this.bEditFunction, resources.GetString("bEditFunction.ToolTip"));
			this.bEditFunction.UseVisualStyleBackColor = false;
			this.bEditFunction.Click += new System.EventHandler(this.bEditFunction_Click);
			// 
			// dgvParameters
			// 
			this.dgvParameters.AllowUserToAddRows = false;
			this.dgvParameters.AllowUserToDeleteRows = false;
			this.dgvParameters.AutoGenerateColumns = false;
			this.dgvParameters.BackgroundColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvParameters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.cParameter,
			this.cMinValue,
			this.cMaxValue,
			this.cNumberSteps,
			this.cFullFactorial,
			this.cUserFunction});
			this.dgvParameters.DataSource = this.bsRegressionParams;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvParameters.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.dgvParameters, "dgvParameters");
			this.dgvParameters.Name = "dgvParameters";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvParameters.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvParameters.StandardTab = true;
			this.dgvParameters.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvParameters_Scroll);
			this.dgvParameters.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParameters_CellValidated);
			this.dgvParameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvParameters_CellValidating);
			this.dgvParameters.CurrentCellChanged += new System.EventHandler(this.dgvParameters_CurrentCellChanged);
			this.dgvParameters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvParameters_KeyDown);
			// 
			// cParameter
			// 
			this.cParameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.cParameter.DataPropertyName = "Description";
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.InactiveBorder;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.cParameter.DefaultCellStyle = dataGridViewCellStyle4;
			this.cParameter.Frozen = true;
			resources.ApplyResources(this.cParameter, "cParameter");
			this.cParameter.Name = "cParameter";
			this.cParameter.ReadOnly = true;
			// 
			// cMinValue
			// 
			this.cMinValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.cMinValue.DataPropertyName = "MinDisplayValue";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.Format = "F2";
			dataGridViewCellStyle5.NullValue = null;
			this.cMinValue.DefaultCellStyle = dataGridViewCellStyle5;
			resources.ApplyResources(this.cMinValue, "cMinValue");
			this.cMinValue.Name = "cMinValue";
			// 
			// cMaxValue
			// 
			this.cMaxValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.cMaxValue.DataPropertyName = "MaxDisplayValue";
			dataGridViewCellStyle6.Format = "F2";
			dataGridViewCellStyle6.NullValue = null;
			this.cMaxValue.DefaultCellStyle = dataGridViewCellStyle6;
			resources.ApplyResources(this.cMaxValue, "cMaxValue");
			this.cMaxValue.Name = "cMaxValue";
			// 
			// cNumberSteps
			// 
			this.cNumberSteps.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.cNumberSteps.DataPropertyName = "NumberSteps";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.cNumberSteps.DefaultCellStyle = dataGridViewCellStyle7;
			resources.ApplyResources(this.cNumberSteps, "cNumberSteps");
			this.cNumberSteps.Name = "cNumberSteps";
			// 
			// cFullFactorial
			// 
			this.cFullFactorial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.cFullFactorial.DataPropertyName = "FullFactorial";
			resources.ApplyResources(this.cFullFactorial, "cFullFactorial");
			this.cFullFactorial.Name = "cFullFactorial";
			this.cFullFactorial.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.cFullFactorial.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// cUserFunction
			// 
			this.cUserFunction.DataPropertyName = "UserFunction";
			resources.ApplyResources(this.cUserFunction, "cUserFunction");
			this.cUserFunction.Name = "cUserFunction";
			this.cUserFunction.ReadOnly = true;
			// 
			// gbParameters
			// 
			this.gbParameters.Controls.Add(this.cbPerturbFeedstocks);
			this.gbParameters.Controls.Add(this.lTUnits);
			this.gbParameters.Controls.Add(this.label11);
			this.gbParameters.Controls.Add(this.nudIgnoreThreshold);
			this.gbParameters.Controls.Add(this.cbIgnoreFeedstocks);
			this.gbParameters.Controls.Add(this.cbRemoveIgnoredComponents);
			this.gbParameters.Controls.Add(this.nudMaxConvError);
			this.gbParameters.Controls.Add(this.lMaxConvError);
			this.gbParameters.Controls.Add(this.nudRWTFactor);
			this.gbParameters.Controls.Add(this.lInitRWT);
			this.gbParameters.Controls.Add(this.nudTimeout);
			this.gbParameters.Controls.Add(this.lTimeout);
			this.gbParameters.Controls.Add(this.nudSteps);
			this.gbParameters.Controls.Add(this.lIntSteps);
			this.gbParameters.Controls.Add(this.tbTolerance);
			this.gbParameters.Controls.Add(this.lConvTolerance);
			resources.ApplyResources(this.gbParameters, "gbParameters");
			this.gbParameters.Name = "gbParameters";
			this.gbParameters.TabStop = false;
			// 
			// cbPerturbFeedstocks
			// 
			resources.ApplyResources(this.cbPerturbFeedstocks, "cbPerturbFeedstocks");
			this.cbPerturbFeedstocks.Name = "cbPerturbFeedstocks";
			this.toolTip1.SetToolTip(this.cbPerturbFeedstocks, resources.GetString("cbPerturbFeedstocks.ToolTip"));
			this.cbPerturbFeedstocks.UseVisualStyleBackColor = true;
			this.cbPerturbFeedstocks.CheckedChanged += new System.EventHandler(this.cbPerturbFeedstocks_CheckedChanged);
			// 
			// lTUnits
			// 
			resources.ApplyResources(this.lTUnits, "lTUnits");
			this.lTUnits.Name = "lTUnits";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// nudIgnoreThreshold
			// 
			resources.ApplyResources(this.nudIgnoreThreshold, "nudIgnoreThreshold");
			this.nudIgnoreThreshold.Name = "nudIgnoreThreshold";
			this.toolTip1.SetToolTip(this.nudIgnoreThreshold, resources.GetString("nudIgnoreThreshold.ToolTip"));
			this.nudIgnoreThreshold.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.nudIgnoreThreshold.ValueChanged += new System.EventHandler(this.nudIgnoreThreshold_ValueChanged);
			// 
			// cbIgnoreFeedstocks
			// 
			resources.ApplyResources(this.cbIgnoreFeedstocks, "cbIgnoreFeedstocks");
			this.cbIgnoreFeedstocks.Name = "cbIgnoreFeedstocks";
			this.cbIgnoreFeedstocks.UseVisualStyleBackColor = true;
			this.cbIgnoreFeedstocks.CheckedChanged += new System.EventHandler(this.cbIgnoreFeedstocks_CheckedChanged);
			// 
			// cbRemoveIgnoredComponents
			// 
			resources.ApplyResources(this.cbRemoveIgnoredComponents, "cbRemoveIgnoredComponents");
			this.cbRemoveIgnoredComponents.Name = "cbRemoveIgnoredComponents";
			this.cbRemoveIgnoredComponents.UseVisualStyleBackColor = true;
			this.cbRemoveIgnoredComponents.CheckedChanged += new System.EventHandler(this.cbRemoveIgnoredComponents_CheckedChanged);
			// 
			// nudMaxConvError
			// 
			this.nudMaxConvError.DecimalPlaces = 1;
			this.nudMaxConvError.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			resources.ApplyResources(this.nudMaxConvError, "nudMaxConvError");
			this.nudMaxConvError.Maximum = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.nudMaxConvError.Name = "nudMaxConvError";
			this.toolTip1.SetToolTip(this.nudMaxConvError, resources.GetString("nudMaxConvError.ToolTip"));
			this.nudMaxConvError.Value = new decimal(new int[] {
			5,
			0,
			0,
			65536});
			this.nudMaxConvError.ValueChanged += new System.EventHandler(this.nudMaxConvError_ValueChanged);
			// 
			// lMaxConvError
			// 
			resources.ApplyResources(this.lMaxConvError, "lMaxConvError");
			this.lMaxConvError.Name = "lMaxConvError";
			// 
			// nudRWTFactor
			// 
			this.nudRWTFactor.Increment = new decimal(new int[] {
			25,
			0,
			0,
			0});
			resources.ApplyResources(this.nudRWTFactor, "nudRWTFactor");
			this.nudRWTFactor.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudRWTFactor.Minimum = new decimal(new int[] {
			500,
			0,
			0,
			0});
			this.nudRWTFactor.Name = "nudRWTFactor";
			this.toolTip1.SetToolTip(this.nudRWTFactor, resources.GetString("nudRWTFactor.ToolTip"));
			this.nudRWTFactor.Value = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.nudRWTFactor.ValueChanged += new System.EventHandler(this.nudRWTFactor_ValueChanged);
			// 
			// lInitRWT
			// 
			resources.ApplyResources(this.lInitRWT, "lInitRWT");
			this.lInitRWT.Name = "lInitRWT";
			// 
			// nudTimeout
			// 
			this.nudTimeout.Increment = new decimal(new int[] {
			5,
			0,
			0,
			0});
			resources.ApplyResources(this.nudTimeout, "nudTimeout");
			this.nudTimeout.Maximum = new decimal(new int[] {
			120,
			0,
			0,
			0});
			this.nudTimeout.Name = "nudTimeout";
			this.toolTip1.SetToolTip(this.nudTimeout, resources.GetString("nudTimeout.ToolTip"));
			this.nudTimeout.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.nudTimeout.ValueChanged += new System.EventHandler(this.nudTimeout_ValueChanged);
			// 
			// lTimeout
			// 
			resources.ApplyResources(this.lTimeout, "lTimeout");
			this.lTimeout.Name = "lTimeout";
			// 
			// nudSteps
			// 
			this.nudSteps.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			resources.ApplyResources(this.nudSteps, "nudSteps");
			this.nudSteps.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.nudSteps.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.nudSteps.Name = "nudSteps";
			this.toolTip1.SetToolTip(this.nudSteps, resources.GetString("nudSteps.ToolTip"));
			this.nudSteps.Value = new decimal(new int[] {
			300,
			0,
			0,
			0});
			this.nudSteps.ValueChanged += new System.EventHandler(this.nudSteps_ValueChanged);
			// 
			// lIntSteps
			// 
			resources.ApplyResources(this.lIntSteps, "lIntSteps");
			this.lIntSteps.Name = "lIntSteps";
			// 
			// tbTolerance
			// 
			resources.ApplyResources(this.tbTolerance, "tbTolerance");
			this.tbTolerance.Name = "tbTolerance";
			this.toolTip1.SetToolTip(this.tbTolerance, resources.GetString("tbTolerance.ToolTip"));
			this.tbTolerance.Validated += new System.EventHandler(this.tbTolerance_Validated);
			this.tbTolerance.Validating += new System.ComponentModel.CancelEventHandler(this.tbTolerance_Validating);
			// 
			// lConvTolerance
			// 
			resources.ApplyResources(this.lConvTolerance, "lConvTolerance");
			this.lConvTolerance.Name = "lConvTolerance";
			// 
			// tpBlends
			// 
			this.tpBlends.BackColor = System.Drawing.SystemColors.Control;
			this.tpBlends.Controls.Add(this.fbcBlends);
			resources.ApplyResources(this.tpBlends, "tpBlends");
			this.tpBlends.Name = "tpBlends";
			// 
			// fbcBlends
			// 
			this.fbcBlends.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.fbcBlends, "fbcBlends");
			this.fbcBlends.Name = "fbcBlends";
			this.fbcBlends.OnDataChanged = null;
			// 
			// tpAdvanced
			// 
			this.tpAdvanced.BackColor = System.Drawing.SystemColors.Control;
			this.tpAdvanced.Controls.Add(this.dgvAdvOptions);
			this.tpAdvanced.Controls.Add(this.pAdvTop);
			resources.ApplyResources(this.tpAdvanced, "tpAdvanced");
			this.tpAdvanced.Name = "tpAdvanced";
			// 
			// dgvAdvOptions
			// 
			this.dgvAdvOptions.AllowUserToAddRows = false;
			this.dgvAdvOptions.AllowUserToDeleteRows = false;
			this.dgvAdvOptions.AutoGenerateColumns = false;
			this.dgvAdvOptions.BackgroundColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvAdvOptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
			this.dgvAdvOptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvAdvOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.cAdvName,
			this.cDescription,
			this.cAdvValue});
			this.dgvAdvOptions.DataSource = this.bsAdvParams;
			resources.ApplyResources(this.dgvAdvOptions, "dgvAdvOptions");
			this.dgvAdvOptions.Name = "dgvAdvOptions";
			this.dgvAdvOptions.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAdvOptions_CellValidated);
			this.dgvAdvOptions.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvAdvOptions_CellValidating);
			// 
			// cAdvName
			// 
			this.cAdvName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.cAdvName.DataPropertyName = "Key";
			this.cAdvName.Frozen = true;
			resources.ApplyResources(this.cAdvName, "cAdvName");
			this.cAdvName.Name = "cAdvName";
			this.cAdvName.ReadOnly = true;
			// 
			// cDescription
			// 
			this.cDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.cDescription.DataPropertyName = "Description";
			resources.ApplyResources(this.cDescription, "cDescription");
			this.cDescription.Name = "cDescription";
			this.cDescription.ReadOnly = true;
			// 
			// cAdvValue
			// 
			this.cAdvValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.cAdvValue.DataPropertyName = "MinDisplayValue";
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle9.Format = "F2";
			this.cAdvValue.DefaultCellStyle = dataGridViewCellStyle9;
			resources.ApplyResources(this.cAdvValue, "cAdvValue");
			this.cAdvValue.Name = "cAdvValue";
			// 
			// pAdvTop
			// 
			this.pAdvTop.Controls.Add(this.lAdvParams);
			resources.ApplyResources(this.pAdvTop, "pAdvTop");
			this.pAdvTop.Name = "pAdvTop";
			// 
			// lAdvParams
			// 
			resources.ApplyResources(this.lAdvParams, "lAdvParams");
			this.lAdvParams.Name = "lAdvParams";
			// 
			// pButtons
			// 
			this.pButtons.BackColor = System.Drawing.SystemColors.Control;
			this.pButtons.Controls.Add(this.lStatusText);
			resources.ApplyResources(this.pButtons, "pButtons");
			this.pButtons.Name = "pButtons";
			// 
			// lStatusText
			// 
			resources.ApplyResources(this.lStatusText, "lStatusText");
			this.lStatusText.Name = "lStatusText";
			// 
			// pTop
			// 
			this.pTop.BackColor = System.Drawing.SystemColors.Control;
			this.pTop.Controls.Add(this.tbDescription);
			this.pTop.Controls.Add(this.lDescription);
			this.pTop.Controls.Add(this.tbName);
			this.pTop.Controls.Add(this.lName);
			this.pTop.Controls.Add(this.tbFurnaceType);
			this.pTop.Controls.Add(this.lType);
			resources.ApplyResources(this.pTop, "pTop");
			this.pTop.Name = "pTop";
			// 
			// tbDescription
			// 
			resources.ApplyResources(this.tbDescription, "tbDescription");
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Validated += new System.EventHandler(this.tbDescription_Validated);
			// 
			// lDescription
			// 
			resources.ApplyResources(this.lDescription, "lDescription");
			this.lDescription.Name = "lDescription";
			// 
			// tbName
			// 
			resources.ApplyResources(this.tbName, "tbName");
			this.tbName.Name = "tbName";
			this.tbName.Validating += new System.ComponentModel.CancelEventHandler(this.tbName_Validating);
			// 
			// lName
			// 
			resources.ApplyResources(this.lName, "lName");
			this.lName.Name = "lName";
			// 
			// tbFurnaceType
			// 
			resources.ApplyResources(this.tbFurnaceType, "tbFurnaceType");
			this.tbFurnaceType.Name = "tbFurnaceType";
			this.tbFurnaceType.ReadOnly = true;
			// 
			// lType
			// 
			resources.ApplyResources(this.lType, "lType");
			this.lType.Name = "lType";
			// 
			// warningProvider
			// 
			this.warningProvider.ContainerControl = this;
			resources.ApplyResources(this.warningProvider, "warningProvider");
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// SimulationDlgCtrl
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pParameters);
			this.Controls.Add(this.pTop);
			this.Name = "SimulationDlgCtrl";
			this.VisibleChanged += new System.EventHandler(this.SimulationDlgCtrl_VisibleChanged);
			this.Resize += new System.EventHandler(this.SimulationDlgCtrl_Resize);
			this.pParameters.ResumeLayout(false);
			this.tcSimulation.ResumeLayout(false);
			this.tpParameters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsRegressionParams)).EndInit();
			this.gbParameters.ResumeLayout(false);
			this.gbParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudIgnoreThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxConvError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRWTFactor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSteps)).EndInit();
			this.tpBlends.ResumeLayout(false);
			this.tpAdvanced.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvAdvOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsAdvParams)).EndInit();
			this.pAdvTop.ResumeLayout(false);
			this.pButtons.ResumeLayout(false);
			this.pTop.ResumeLayout(false);
			this.pTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.BindingSource bsRegressionParams;
		private System.Windows.Forms.SaveFileDialog sfdSimulationCase;
		private System.Windows.Forms.Panel pParameters;
		private System.Windows.Forms.DataGridView dgvParameters;
		private System.Windows.Forms.GroupBox gbParameters;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown nudIgnoreThreshold;
		private System.Windows.Forms.CheckBox cbIgnoreFeedstocks;
		private System.Windows.Forms.CheckBox cbRemoveIgnoredComponents;
		private System.Windows.Forms.NumericUpDown nudMaxConvError;
		private System.Windows.Forms.Label lMaxConvError;
		private System.Windows.Forms.NumericUpDown nudRWTFactor;
		private System.Windows.Forms.Label lInitRWT;
		private System.Windows.Forms.NumericUpDown nudTimeout;
		private System.Windows.Forms.Label lTimeout;
		private System.Windows.Forms.NumericUpDown nudSteps;
		private System.Windows.Forms.Label lIntSteps;
		private System.Windows.Forms.TextBox tbTolerance;
		private System.Windows.Forms.Label lConvTolerance;
		private System.Windows.Forms.Panel pButtons;
		private System.Windows.Forms.Panel pTop;
		private System.Windows.Forms.Label lType;
		private System.Windows.Forms.Button bEditFunction;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lTUnits;
		private System.Windows.Forms.TabControl tcSimulation;
		private System.Windows.Forms.TabPage tpParameters;
		private System.Windows.Forms.TabPage tpBlends;
		private FeedstockBlendsCtrl fbcBlends;
		private System.Windows.Forms.CheckBox cbPerturbFeedstocks;
		private System.Windows.Forms.ErrorProvider warningProvider;
		private System.Windows.Forms.TextBox tbFurnaceType;
		private System.Windows.Forms.Label lStatusText;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label lDescription;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label lName;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.TabPage tpAdvanced;
		private System.Windows.Forms.Panel pAdvTop;
		private System.Windows.Forms.DataGridView dgvAdvOptions;
		private System.Windows.Forms.BindingSource bsAdvParams;
		private System.Windows.Forms.Label lAdvParams;
		private System.Windows.Forms.DataGridViewTextBoxColumn cAdvName;
		private System.Windows.Forms.DataGridViewTextBoxColumn cDescription;
		private System.Windows.Forms.DataGridViewTextBoxColumn cAdvValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn cParameter;
		private System.Windows.Forms.DataGridViewTextBoxColumn cMinValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn cMaxValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn cNumberSteps;
		private System.Windows.Forms.DataGridViewCheckBoxColumn cFullFactorial;
		private System.Windows.Forms.DataGridViewTextBoxColumn cUserFunction;
	}
}
