/*
 * Shows the regression sets stored in the database as a two-level tree of furnace types and their
 * sets, and runs reports, plots, sensitivity views, quality checks, export, import and
 * recalculation on the selected set. UpdateFromDB rebuilds the tree when the control becomes
 * visible, when a database is set while visible, and after an import or update. Node Tags carry
 * database ids: the furnace type id at level 0 and the regression set id at level 1. UpdateButtons
 * enables the set actions only for a level-1 node, so those handlers read SelectedNode, its Tag
 * and its Parent without checks. Long database work runs under the shared DBProgressDialog, which
 * each path closes in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Config.Properties;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using BelneLia.ProcessTools.Rules;

namespace BelneLia.Ethylene.Config
{
	/// <summary>
	/// Configuration page hosted through BaseConfigCtrl; the host supplies the database through
	/// InitDatabase and picks up the import button through ExternalFunctions.
	/// </summary>
	public class CorrelationAnalysisCtrl : BaseConfigCtrl
	{
		#region Constructor
		public CorrelationAnalysisCtrl()
		{
			InitializeComponent();
			// Import stores into the shared database, so it is offered only while that is connected.
			bImportXml.Enabled = DBSupport.DBIsConnected;
		}
		#endregion

		#region Fields

		/// <summary>
		/// Full path of the converter executable beside the application, or empty when it is
		/// absent; set once in the Load handler.
		/// </summary>
		private string _converterFileName;
		/// <summary>
		/// Replaced by DBSupport.OrionDB on every UpdateFromDB call. The set handlers use it
		/// without a null check, and they can be reached only after UpdateFromDB has filled the
		/// tree from a connected database.
		/// </summary>
		private OrionDatabase _database = null;
		#endregion

		#region Properties

		/// <summary>
		///		Get any extra components that should be added to the 
		///		user control design surface.
		/// </summary>
		public override Component[] ExternalFunctions
		{
			// The button is created in InitializeComponent, so this can be read as soon as the
			// constructor has run.
			get { return new Component[] {bImportXml}; }
		}
		#endregion

		#region Protected methods
		public override void InitDatabase(OrionDatabase db)
		{
			base.InitDatabase(db);
			// Import stores into this database even before the tree is first loaded.
			_database = db;
			bImportXml.Enabled = db != null && db.IsConnected;

			// A hidden page is not loaded here; the VisibleChanged handler loads it when it is
			// shown.
			if (Visible)
			{
				UpdateFromDB();
			}
		}
		#endregion

		private void CorrelationAnalysisCtrl_Load(object sender, EventArgs e)
		{
			// Runs once when the control loads.
			_converterFileName=Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"LanmeTiaMPSConverter.exe");
			// When the converter is absent, its button is disabled, so the click handler never
			// starts a process with an empty path.
			if (!File.Exists(_converterFileName))
			{
				_converterFileName=string.Empty;
				convertForPimsButton.Enabled=false;
			}
		}

		#region Private methods
		/// <summary>
		/// Clears the tree and, if the database is connected, adds one node per furnace type that
		/// ECSupport also knows. Under each, it adds one child per regression set that has
		/// regressions and resolves in that furnace type. A disconnected database leaves the tree
		/// empty.
		/// </summary>
		private void UpdateFromDB()
		{
			treeView.Nodes.Clear();
			// Uses the shared connection rather than the one passed to InitDatabase.
			_database = DBSupport.OrionDB;
			if (_database != null  && _database.IsConnected)
			{
				DBProgressDialog.ShowDBProgressDialog(ParentForm,Resources.UpdatingRegressionData);
				try
				{
					FurnaceType furnaceType; 
					RegressionDataSet regression;
					List<string> furnaceTypeNames=_database.GetFurnaceTypeNames();
					if(furnaceTypeNames!= null)
					{
						foreach(string furnaceTypeName in furnaceTypeNames)
						{
								// One progress step per furnace type.
								DBProgressDialog.IncrementProgressDialog(string.Format(CultureInfo.CurrentCulture,Resources.ReadingRegressions,furnaceTypeName));
								int furnaceTypeId = (_database.GetFurnaceTypeIdFromName(furnaceTypeName)).Value;
								furnaceType= ECSupport.GetFurnaceTypeByDBSeq(furnaceTypeId);
								// A furnace type present in the database but unknown to ECSupport
								// is skipped together with all of its sets.
								if (furnaceType!=null)
								{
									TreeNode furnaceTypeNode=new TreeNode(furnaceType.Name);
									// bExport and bSensitivity unbox this id from the parent node
									// with an (int) cast.
									furnaceTypeNode.Tag=furnaceTypeId;
									furnaceTypeNode.ToolTipText=furnaceType.Description;
									treeView.Nodes.Add(furnaceTypeNode);
									List<string> regressionSetNames=_database.GetRegressionSetNames(furnaceTypeId);
									if(regressionSetNames!=null)
									{
										foreach(string regressionSetName in regressionSetNames)
										{
											int? regressionSetId = (_database.GetRegressionSetIdFromName(furnaceTypeId,regressionSetName)).Value;
											// Sets without regressions get no node, so they can
											// never be selected.
											if(_database.RegressionSetHasRegressions(regressionSetId))
											{
												regression=furnaceType.GetRegressionSetBySeq(regressionSetId);
												//CO18-0111--Added a check for null to avoid the exception.
												if (regression!=null)
												{
													TreeNode regressionSetNode=new TreeNode(regression.Name);
													regressionSetNode.ToolTipText=regression.Description;
													// A non-null int? is boxed as a plain int, so the
													// (int) casts in the handlers succeed on this Tag.
													regressionSetNode.Tag=regressionSetId;
													furnaceTypeNode.Nodes.Add(regressionSetNode);
												}
											}
										}
									}
							}
						}
					}
					treeView.ExpandAll();
					if(treeView.Nodes.Count>0)
					{
						// Scrolls the tree back to its first furnace type after the rebuild.
						treeView.Nodes[0].EnsureVisible();
					}
				}
				finally
				{
					// The buttons are refreshed and the dialog closed even when a database read
					// throws.
					UpdateButtons();
					DBProgressDialog.CloseProgressDialog();
				}

			}
		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			UpdateButtons();
		}
		private void UpdateButtons()
		{
			// Furnace-type nodes (level 0) and an empty selection disable all seven set actions.
			bool valid=(treeView.SelectedNode!=null) && (treeView.SelectedNode.Level==1);
			bSummary.Enabled=valid;
			bDetails.Enabled=valid;
			bPlot.Enabled=valid;
			bSensitivity.Enabled=valid;
			bExport.Enabled=valid;
			bCheck.Enabled=valid;
			bUpdate.Enabled=valid;
		}
		/// <summary>
		/// Exports the selected set as XML into a stream and renders it with the
		/// correlationSummaryReport definition. The window title is "FurnaceType / Set".
		/// </summary>
		private void bSummary_Click(object sender, EventArgs e)
		{
			using(new WaitCursor(this))
			{

				XsltArgumentList xslArgs=new XsltArgumentList();
				// Registers XsltFunctions under this namespace so the report stylesheet can call
				// its methods.
				xslArgs.AddExtensionObject("http://www.belnelia.com/ethylene/config",new XsltFunctions());

				using(Stream report=_database.ExportRegression((int)treeView.SelectedNode.Tag))
				{
					// Rewinds so the transform reads the exported XML from its start, whatever
					// position the export left it at.
					report.Position=0;
					XmlDocument defn=RegressionBuilder.Config("correlationSummaryReport");
					ReportViewer.TransformShow(treeView.SelectedNode.Parent.Text+" / "+treeView.SelectedNode.Text,report,defn,xslArgs);
					ECHelpSupport.SetConfigHelpTopic(ReportViewer.GetReport(),"Correlation_Summary_Report");
				}
			}
		}

		/// <summary>
		/// Same flow as bSummary_Click, but it uses the correlationDetailReport definition and its
		/// own help topic.
		/// </summary>
		private void bDetails_Click(object sender, EventArgs e)
		{
			using(new WaitCursor(this))
			{
				
				XsltArgumentList xslArgs=new XsltArgumentList();
				xslArgs.AddExtensionObject("http://www.belnelia.com/ethylene/config",new XsltFunctions());

				using(Stream report=_database.ExportRegression((int)treeView.SelectedNode.Tag))
				{
					report.Position=0;
					XmlDocument defn=RegressionBuilder.Config("correlationDetailReport");
					ReportViewer.TransformShow(treeView.SelectedNode.Parent.Text+" / "+treeView.SelectedNode.Text,report,defn,xslArgs);
					ECHelpSupport.SetConfigHelpTopic(ReportViewer.GetReport(),"Correlation_Details_Report");
				}
			}
		}


		/// <summary>
		/// The form is created first but shown only after the progress dialog closes and the cursor
		/// is restored. Each early return leaves it unshown.
		/// </summary>
		private void bPlot_Click(object sender, EventArgs e)
		{
			CorrelationPlotForm frm=new CorrelationPlotForm();

			using(new WaitCursor(this))
			{
				try
				{
					int regressionSetId;
					DBProgressDialog.ShowDBProgressDialog(ParentForm,Resources.RetrievingRegressionData);
					DBProgressDialog.IncrementProgressDialog(string.Format(CultureInfo.CurrentCulture,Resources.ReadingRegressions,treeView.SelectedNode.Text));
					regressionSetId = (int)treeView.SelectedNode.Tag;
					RegressionSetStatus status=_database.GetRegressionSetStatus(regressionSetId);
					// For out-of-date regressions or simulations, the user may continue or stop.
					// An index error and a set with no regressions always stop with a warning.
					switch(status)
					{
						case RegressionSetStatus.RegressionOutOfDate:
							if(DialogResult.No==Support.MessageBoxShow(ParentForm,Resources.RegSetUpdated,Resources.RegSetStatus,MessageBoxButtons.YesNo,MessageBoxIcon.Warning))
							{
								return;
							}
							break;
						case RegressionSetStatus.SimulationsOutOfDate:
							if(DialogResult.No==Support.MessageBoxShow(ParentForm,Resources.RegSetOutOfDate,Resources.RegSetStatus,MessageBoxButtons.YesNo,MessageBoxIcon.Warning))
							{
								return;
							}
							break;
						case RegressionSetStatus.IndexError:
							Support.MessageBoxShow(ParentForm,Resources.RegSetSeqError,Resources.RegSetStatus,MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return;
						case RegressionSetStatus.NoRegressions:
							Support.MessageBoxShow(ParentForm,Resources.RegSetNew,Resources.RegSetStatus,MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return;
						default:
							break;
					}

					CorrelationFormulaSet regression=_database.GetCorrelationSet(regressionSetId);
					if(regression==null)
					{
						Support.MessageBoxShow(this,Resources.CorrelationsAvailable2,Resources.CorrelationsAvailable1);
						return;
					}

					// ReadSimulationData fills this list, which is passed to the form together
					// with the matching rows of plotData.
					List<FurnaceSimulationInfo> furnaceSimIds=new List<FurnaceSimulationInfo>();
					frm.Text=string.Format(CultureInfo.CurrentCulture,Resources.Caption,treeView.SelectedNode.Parent.Text,treeView.SelectedNode.Text);
					frm.SetCorrelations(regression);
					DBProgressDialog.IncrementProgressDialog(Resources.ReadingSimulations);
					double[,] plotData=_database.ReadSimulationData(regressionSetId,regression.Inputs,regression.Outputs,furnaceSimIds);
					frm.SetRawData(furnaceSimIds,plotData,treeView.SelectedNode.Text);
					frm.Log=_database.Log;
				}
				finally
				{
					DBProgressDialog.CloseProgressDialog();
				}
			}
			frm.Show();
		}
		/// <summary>
		/// The suggested name is "FurnaceType-Set", with each part passed through SafeFileName.
		/// </summary>
		private void bExport_Click(object sender, EventArgs e)
		{
			saveSet.InitialDirectory=DBSupport.WorkingFolder(string.Empty);
			saveSet.FileName=Support.SafeFileName(treeView.SelectedNode.Parent.Text)+"-"+Support.SafeFileName(treeView.SelectedNode.Text);
			if (saveSet.ShowDialog(this) == DialogResult.OK)
			{
				using(new WaitCursor(this))
				{
					string unitName=null;
					// unitName stays null when the configured furnace type cannot be found, and
					// the export is still written.
					FurnaceType furnaceType=ECSupport.GetFurnaceTypeByDBSeq((int)treeView.SelectedNode.Parent.Tag);
					if (furnaceType!=null)
					{
						unitName=furnaceType.GetRegressionSetBySeq((int) treeView.SelectedNode.Tag).ControlFunction.UnitSet.Id;
					}
					_database.ExportRegression((int)treeView.SelectedNode.Tag,treeView.SelectedNode.Parent.Text,treeView.SelectedNode.Text,unitName,saveSet.FileName);
					_database.Log.Log(MessageType.Information, string.Format(CultureInfo.CurrentCulture, Resources.RegressionSetExport, treeView.SelectedNode.Parent.Text, treeView.SelectedNode.Text, saveSet.FileName));
				}
			}
		}

		private void bImportXml_Click(object sender, EventArgs e)
		{
			openRegressionSets.InitialDirectory = DBSupport.WorkingFolder(string.Empty);
			// The import must be confirmed before any files are picked; the open dialog allows
			// several files at once.
			if (Support.MessageBoxShow(this,Resources.ImportRegressionSet,Resources.ConfirmImport,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.OK)
			{
				if (openRegressionSets.ShowDialog(this) == DialogResult.OK)
				{
					List<string> fileNames=new List<string>();
					fileNames.AddRange(openRegressionSets.FileNames);
					if(!_database.ImportRegression(fileNames))
					{
						Support.MessageBoxShow(this,Resources.RegSetImportFail,Resources.ImportFail,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
					// The tree is reloaded whether or not the import reported success.
					UpdateFromDB();
				}
			}
		}

		private void CorrelationAnalysisCtrl_VisibleChanged(object sender, EventArgs e)
		{
			// Reloading on every show picks up sets added or changed elsewhere since the page was
			// last visible.
			if (Visible)
			{
				UpdateFromDB();
			}
		}
		#endregion

		/// <summary>
		/// Works from the configured RegressionDataSet rather than from database reads, so no
		/// progress dialog is shown. A furnace type or set that cannot be resolved simply opens
		/// nothing.
		/// </summary>
		private void bSensitivity_Click(object sender, EventArgs e)
		{
			CorrelationSensitivityPlotForm frm = new CorrelationSensitivityPlotForm();
			int furnaceTypeId;
			int regressionSetId;
			furnaceTypeId = (int)treeView.SelectedNode.Parent.Tag;
			FurnaceType furnaceType=ECSupport.GetFurnaceTypeByDBSeq(furnaceTypeId);
			if (furnaceType == null)
			{
				return;
			}
			regressionSetId = (int)treeView.SelectedNode.Tag;
			RegressionDataSet regression= furnaceType.GetRegressionSetBySeq(regressionSetId);
			if (regression!=null)
			{

				frm.SetRegression(regression);
				frm.SetFurnaceType(furnaceType);
				// Keeps the caption text before its first '-' and appends both names, for example
				// "Plot - Old" becomes "Plot - A - B".
				frm.Text = frm.Text.Split('-')[0].Trim()+" - "+furnaceType.Name+" - "+regression.Name;
				frm.Show(); 
			}
			return;

		}

		/// <summary>
		/// Collects advice from the coefficient check and the sensitivity auto-check into one
		/// collection, then shows it in a review form.
		/// </summary>
		private void bCheck_Click(object sender, EventArgs e)
		{
			AdviceAnswerCollection adviceAnswers=new AdviceAnswerCollection();
			using(DBProgressDialog progress=DBProgressDialog.ShowDBProgressDialog(this,Resources.RegressionCheck))
			{
				try
				{
					progress.CanCancel=true;
					using(new WaitCursor(this))
					{
						FurnaceType furnaceType=ECSupport.GetFurnaceTypeByName(treeView.SelectedNode.Parent.Text);
                        // Finds the configured set whose DBSeq matches the node's id and stops at
                        // the first match. If none matches, the review form opens empty.
                        foreach (RegressionDataSet regSet in furnaceType.RegressionSets)
						{
							if (regSet.DBSeq==(int)treeView.SelectedNode.Tag)
							{
									progress.IncrementProgress(string.Format(CultureInfo.CurrentCulture,Resources.RegressionSet,treeView.SelectedNode.Text));
                                CheckRegressionCorrelations(adviceAnswers, regSet);
                                // The sensitivity form is never shown; it is used only to run
                                // AutoCheck and is disposed straight after.
                                using (CorrelationSensitivityPlotForm sensitivityDialog = new CorrelationSensitivityPlotForm())
                                {
                                    sensitivityDialog.SetRegression(regSet);
                                    sensitivityDialog.SetFurnaceType(furnaceType);
                                    sensitivityDialog.AutoCheck(adviceAnswers, progress);
                                }

                                break;
							}
						}
					}
					progress.IncrementProgress("Building display.");
					AdviceReviewForm form=new AdviceReviewForm();
					form.LoadAnswers(adviceAnswers);
					form.Show(this);
				}
				finally
				{
					DBProgressDialog.CloseProgressDialog();
				}
			}
		}

        /// <summary>
        /// Rebuilds a formula set from the set's stored correlation XML against the standard
        /// furnace inputs and outputs, and flags each output whose coefficient falls below 0.95.
        /// </summary>
        private void CheckRegressionCorrelations(AdviceAnswerCollection answers, RegressionDataSet regression)
        {
            CorrelationFormulaSet crmSet =  new CorrelationFormulaSet(FurnaceSupport.StandardFurnaceInputs,FurnaceSupport.StandardFurnaceOutputs);
            crmSet.ReadRegressionSet(regression.CorrelationsXml, false);
            foreach (string output in crmSet.Outputs)
            {
                double correlationCoef = crmSet.Correlation(output).CorrelationCoefficient;
                if (correlationCoef < 0.95)
                {
                    // Score is min(1, (1 - r) * 5), with level Severe below 0.8, High below 0.9
                    // and Warning otherwise. For example, 0.92 gives 0.4 Warning, 0.85 gives 0.75
                    // High, and 0.7 gives 1.5 capped to 1, Severe.
                    answers.Add(Math.Min(1,(1-correlationCoef)*5),
                        ((correlationCoef < 0.8 ? Resources.Severe : (correlationCoef<0.9 ? Resources.High : Resources.Warning))),
                        "Bad correlation coefficient",
                        null,
                        new string[] {
                        string.Format(CultureInfo.CurrentCulture, Resources.RegressionSet, regression.Name),
                        "Correlation: " + output,
                        "R^2: " + correlationCoef.ToString("G4", CultureInfo.CurrentCulture) });
                }
            }
        }


		private void convertForPimsButton_Click(object sender, EventArgs e)
		{
			// Quotes the working folder so a path with spaces reaches the converter as one
			// argument.
			System.Diagnostics.Process.Start(_converterFileName,"\""+DBSupport.WorkingFolder(string.Empty)+"\"");
		}

        /// <summary>
        /// Recalculates the normalisation statistics for the selected set and stores them back,
        /// then rebuilds the tree.
        /// </summary>
        private void bUpdate_Click(object sender, EventArgs e)
        {
            int regressionSetId = (int)treeView.SelectedNode.Tag;
            DBProgressDialog.ShowDBProgressDialog(ParentForm, Resources.UpdatingRegressionData);
            try
            {
                DBProgressDialog.IncrementProgressDialog(String.Format(CultureInfo.CurrentCulture, Resources.ReadingRegressions, treeView.SelectedNode.Text));
                // Read before the simulations because GenerateNormalisationStatistics is given
                // this document, which is then imported back into the database.
                XmlDocument outputDoc = _database.GetCorrelationXmlDocument(regressionSetId);

                DBProgressDialog.IncrementProgressDialog(Resources.ReadingSimulations);
                XPathNavigator navigator = _database.ReadSimulationXml(regressionSetId);

                DBProgressDialog.IncrementProgressDialog(Resources.Recalculating);
                RegressionBuilder.GenerateNormalisationStatistics(navigator, outputDoc);

                DBProgressDialog.IncrementProgressDialog(Resources.UpdatingRegressionData);
                _database.ImportRegression(outputDoc.CreateNavigator());
                UpdateFromDB();
            }
            finally
            {
                DBProgressDialog.CloseProgressDialog();
            }

        }

		#region Component Designer generated code

		/// <summary>
		/// Owns toolTip1 and is disposed with the control.
		/// </summary>
		private IContainer components;
		private Button bExport;
		private Button bPlot;
		private ToolTip toolTip1;
		private Button bDetails;
		private SaveFileDialog saveSet;
		private Button bSummary;
		private TreeView treeView;
		private GroupBox gbCorrelationAnalysis;
		private SplitContainer splitContainer1;
		private GroupBox gbActions;
		private Panel panel3;
		private Label lImport;
		private Button bImportXml;
		private Panel panel5;
		private Label lExport;
		private Panel panel2;
		private Label lGenFullReport;
		private Panel panel4;
		private Label lPlot;
		private Panel panel1;
		private Label lGenSumReport;
		private OpenFileDialog openRegressionSets;
		private Panel panel6;
		private Label label1;
		private Button bSensitivity;
		private Panel panel7;
		private Label label2;
		private Button bCheck;
		private Button convertForPimsButton;
		private Label label3;
		private Panel panel8;
		private Label label4;
		private Button bUpdate;

		/// <summary>
		///		Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The tooltips are cleared and the reference dropped whether or not disposing is true.
			if (toolTip1 != null)
			{
				toolTip1.RemoveAll();
				toolTip1 = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and wires every click, AfterSelect, VisibleChanged and Load handler
		/// used above. saveSet uses the multi-dotted default extension "regression.xml", and
		/// bExport_Click overrides its InitialDirectory on every export.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CorrelationAnalysisCtrl));
			bExport = new Button();
			bPlot = new Button();
			bDetails = new Button();
			saveSet = new SaveFileDialog();
			bSummary = new Button();
			treeView = new TreeView();
			toolTip1 = new ToolTip(components);
			bImportXml = new Button();
			bSensitivity = new Button();
			bCheck = new Button();
			convertForPimsButton = new Button();
			bUpdate = new Button();
			gbCorrelationAnalysis = new GroupBox();
			splitContainer1 = new SplitContainer();
			gbActions = new GroupBox();
			panel3 = new Panel();
			lImport = new Label();
			panel5 = new Panel();
			label3 = new Label();
			lExport = new Label();
			panel6 = new Panel();
			label1 = new Label();
			panel4 = new Panel();
			lPlot = new Label();
			panel2 = new Panel();
			lGenFullReport = new Label();
			panel1 = new Panel();
			lGenSumReport = new Label();
			panel7 = new Panel();
			label2 = new Label();
			panel8 = new Panel();
			label4 = new Label();
			openRegressionSets = new OpenFileDialog();
			gbCorrelationAnalysis.SuspendLayout();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			gbActions.SuspendLayout();
			panel3.SuspendLayout();
			panel5.SuspendLayout();
			panel6.SuspendLayout();
			panel4.SuspendLayout();
			panel2.SuspendLayout();
			panel1.SuspendLayout();
			panel7.SuspendLayout();
			panel8.SuspendLayout();
			SuspendLayout();
			// 
			// bExport
			// 
			bExport.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bExport, "bExport");
			bExport.Name = "bExport";
			toolTip1.SetToolTip(bExport, resources.GetString("bExport.ToolTip"));
			bExport.UseVisualStyleBackColor = false;
			bExport.Click += new EventHandler(bExport_Click);
			// 
			// bPlot
			// 
			bPlot.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bPlot, "bPlot");
			bPlot.Name = "bPlot";
			toolTip1.SetToolTip(bPlot, resources.GetString("bPlot.ToolTip"));
			bPlot.UseVisualStyleBackColor = false;
			bPlot.Click += new EventHandler(bPlot_Click);
			// 
			// bDetails
			// 
			bDetails.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bDetails, "bDetails");
			bDetails.Name = "bDetails";
			toolTip1.SetToolTip(bDetails, resources.GetString("bDetails.ToolTip"));
			bDetails.UseVisualStyleBackColor = false;
			bDetails.Click += new EventHandler(bDetails_Click);
			// 
			// saveSet
			// 
			saveSet.DefaultExt = "regression.xml";
			resources.ApplyResources(saveSet, "saveSet");
			saveSet.InitialDirectory = Settings.Default.regressionExportDirectory;
			saveSet.SupportMultiDottedExtensions = true;
			// 
			// bSummary
			// 
			bSummary.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bSummary, "bSummary");
			bSummary.Name = "bSummary";
			toolTip1.SetToolTip(bSummary, resources.GetString("bSummary.ToolTip"));
			bSummary.UseVisualStyleBackColor = false;
			bSummary.Click += new EventHandler(bSummary_Click);
			// 
			// treeView
			// 
			resources.ApplyResources(treeView, "treeView");
			treeView.HideSelection = false;
			treeView.Name = "treeView";
			treeView.ShowNodeToolTips = true;
			toolTip1.SetToolTip(treeView, resources.GetString("treeView.ToolTip"));
			treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
			// 
			// bImportXml
			// 
			bImportXml.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bImportXml, "bImportXml");
			bImportXml.Name = "bImportXml";
			toolTip1.SetToolTip(bImportXml, resources.GetString("bImportXml.ToolTip"));
			bImportXml.UseVisualStyleBackColor = false;
			bImportXml.Click += new EventHandler(bImportXml_Click);
			// 
			// bSensitivity
			// 
			bSensitivity.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bSensitivity, "bSensitivity");
			bSensitivity.Name = "bSensitivity";
			toolTip1.SetToolTip(bSensitivity, resources.GetString("bSensitivity.ToolTip"));
			bSensitivity.UseVisualStyleBackColor = false;
			bSensitivity.Click += new EventHandler(bSensitivity_Click);
			// 
			// bCheck
			// 
			bCheck.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bCheck, "bCheck");
			bCheck.Name = "bCheck";
			toolTip1.SetToolTip(bCheck, resources.GetString("bCheck.ToolTip"));
			bCheck.UseVisualStyleBackColor = false;
			bCheck.Click += new EventHandler(bCheck_Click);
			// 
			// convertForPimsButton
			// 
			convertForPimsButton.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(convertForPimsButton, "convertForPimsButton");
			convertForPimsButton.Name = "convertForPimsButton";
			toolTip1.SetToolTip(convertForPimsButton, resources.GetString("convertForPimsButton.ToolTip"));
			convertForPimsButton.UseVisualStyleBackColor = false;
			convertForPimsButton.Click += new EventHandler(convertForPimsButton_Click);
			// 
			// bUpdate
			// 
			bUpdate.BackColor = SystemColors.ButtonFace;
			resources.ApplyResources(bUpdate, "bUpdate");
			bUpdate.Name = "bUpdate";
			toolTip1.SetToolTip(bUpdate, resources.GetString("bUpdate.ToolTip"));
			bUpdate.UseVisualStyleBackColor = false;
			bUpdate.Click += new EventHandler(bUpdate_Click);
			// 
			// gbCorrelationAnalysis
			// 
			gbCorrelationAnalysis.BackColor = SystemColors.Control;
			gbCorrelationAnalysis.Controls.Add(splitContainer1);
			resources.ApplyResources(gbCorrelationAnalysis, "gbCorrelationAnalysis");
			gbCorrelationAnalysis.Name = "gbCorrelationAnalysis";
			gbCorrelationAnalysis.TabStop = false;
			// 
			// splitContainer1
			// 
			splitContainer1.BackColor = SystemColors.ControlDark;
			resources.ApplyResources(splitContainer1, "splitContainer1");
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(treeView);
			splitContainer1.Panel2.Controls.Add(gbActions);
			// 
			// gbActions
			// 
			gbActions.BackColor = SystemColors.Control;
			gbActions.Controls.Add(panel3);
			gbActions.Controls.Add(panel5);
			gbActions.Controls.Add(panel6);
			gbActions.Controls.Add(panel4);
			gbActions.Controls.Add(panel2);
			gbActions.Controls.Add(panel1);
			gbActions.Controls.Add(panel7);
			gbActions.Controls.Add(panel8);
			resources.ApplyResources(gbActions, "gbActions");
			gbActions.Name = "gbActions";
			gbActions.TabStop = false;
			// 
			// panel3
			// 
			panel3.BackColor = SystemColors.Control;
			panel3.Controls.Add(lImport);
			panel3.Controls.Add(bImportXml);
			resources.ApplyResources(panel3, "panel3");
			panel3.Name = "panel3";
			// 
			// lImport
			// 
			resources.ApplyResources(lImport, "lImport");
			lImport.Name = "lImport";
			// 
			// panel5
			// 
			panel5.BackColor = SystemColors.Control;
			panel5.Controls.Add(convertForPimsButton);
			panel5.Controls.Add(label3);
			panel5.Controls.Add(lExport);
			panel5.Controls.Add(bExport);
			resources.ApplyResources(panel5, "panel5");
			panel5.Name = "panel5";
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// lExport
			// 
			resources.ApplyResources(lExport, "lExport");
			lExport.Name = "lExport";
			// 
			// panel6
			// 
			panel6.BackColor = SystemColors.Control;
			panel6.Controls.Add(label1);
			panel6.Controls.Add(bSensitivity);
			resources.ApplyResources(panel6, "panel6");
			panel6.Name = "panel6";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// panel4
			// 
			panel4.BackColor = SystemColors.Control;
			panel4.Controls.Add(lPlot);
			panel4.Controls.Add(bPlot);
			resources.ApplyResources(panel4, "panel4");
			panel4.Name = "panel4";
			// 
			// lPlot
			// 
			resources.ApplyResources(lPlot, "lPlot");
			lPlot.Name = "lPlot";
			// 
			// panel2
			// 
			panel2.BackColor = SystemColors.Control;
			panel2.Controls.Add(lGenFullReport);
			panel2.Controls.Add(bDetails);
			resources.ApplyResources(panel2, "panel2");
			panel2.Name = "panel2";
			// 
			// lGenFullReport
			// 
			resources.ApplyResources(lGenFullReport, "lGenFullReport");
			lGenFullReport.Name = "lGenFullReport";
			// 
			// panel1
			// 
			panel1.BackColor = SystemColors.Control;
			panel1.Controls.Add(lGenSumReport);
			panel1.Controls.Add(bSummary);
			resources.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			// 
			// lGenSumReport
			// 
			resources.ApplyResources(lGenSumReport, "lGenSumReport");
			lGenSumReport.Name = "lGenSumReport";
			// 
			// panel7
			// 
			panel7.BackColor = SystemColors.Control;
			panel7.Controls.Add(label2);
			panel7.Controls.Add(bCheck);
			resources.ApplyResources(panel7, "panel7");
			panel7.Name = "panel7";
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// panel8
			// 
			panel8.BackColor = SystemColors.Control;
			panel8.Controls.Add(label4);
			panel8.Controls.Add(bUpdate);
			resources.ApplyResources(panel8, "panel8");
			panel8.Name = "panel8";
			// 
			// label4
			// 
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			// 
			// openRegressionSets
			// 
			resources.ApplyResources(openRegressionSets, "openRegressionSets");
			openRegressionSets.Multiselect = true;
			// 
			// CorrelationAnalysisCtrl
			// 
			resources.ApplyResources(this, "$this");
			Controls.Add(gbCorrelationAnalysis);
			Name = "CorrelationAnalysisCtrl";
			VisibleChanged += new EventHandler(CorrelationAnalysisCtrl_VisibleChanged);
			Load += new EventHandler(CorrelationAnalysisCtrl_Load);
			gbCorrelationAnalysis.ResumeLayout(false);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.ResumeLayout(false);
			gbActions.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel5.ResumeLayout(false);
			panel6.ResumeLayout(false);
			panel4.ResumeLayout(false);
			panel2.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel7.ResumeLayout(false);
			panel8.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
