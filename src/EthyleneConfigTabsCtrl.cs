/*
 * A WinForms user control that hosts six tab pages, each holding one child configuration control,
 * and passes database setup and external-function lookup on to them. InitDatabase connects a
 * separate UI database to preload furnace bank data behind a progress dialog, then hands the same
 * database to every child and closes the dialog. ExternalFunctions walks the tabs and appends the
 * functions of each BaseConfigCtrl child to the base ones. HelpTopic maps the selected tab index
 * to a help topic name. The constructor must run InitializeComponent first, because every other
 * member reads the controls it creates.
 */
namespace BelneLia.Ethylene.Config
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BelneLia.Ethylene.Database; // this is where the database classes required by the UI are found

    /// <summary>
    /// Control for displaying configuration, regression and global data tabs.
    /// </summary>
    public class EthyleneConfigTabsCtrl : BaseConfigCtrl
    {
        #region Private variables
        /// <summary>
        /// Disposed together with this control in Dispose when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tcView;
        private System.Windows.Forms.TabPage tpFurnaceTypes;
        private FurnaceTypesCtrl ftcFurnaceTypes;
        private System.Windows.Forms.TabPage tpFeedstocksTypes;
        private FeedstockTypesCtrl ftcFeedstockTypes;
        private TabPage tpGlobalSettings;
        private GlobalDetailsCtrl gdcGlobalDetails;
        private TabPage tpRegressionInputs;
        private RegressionSetsCtrl rscRegressionSets;
        private TabPage tpRegressionAnalysis;
        private CorrelationAnalysisCtrl correlationAnalysisCtrl1;
        private System.Windows.Forms.TabPage tpSimulations;
        private SimulationListCtrl slcSimulations;
        #endregion

        #region Constructor
        // Constructor.
        public EthyleneConfigTabsCtrl()
        {
            //
            // Required for Windows UserControl Form Designer support.
            //
            InitializeComponent();
        }
        #endregion

        #region Override base properties and methods
        /// <summary>
        /// Get the external functions required by the control
        /// </summary>
        public override System.ComponentModel.Component[] ExternalFunctions 
            { get 
            {
                // The base array may be null, and the result stays null only if the base and every
                // child return null.
                System.ComponentModel.Component[] funcs = base.ExternalFunctions;

                // Results keep tab order and then control order within each page, so the base
                // functions come first, followed by the children's in the order their pages were
                // added.
                foreach (TabPage tp in tcView.TabPages)
                {
                    foreach (Control ctrl in tp.Controls)
                    {
                        BaseConfigCtrl cfgCtrl = ctrl as BaseConfigCtrl;
                        if (cfgCtrl != null)
                        {
                            System.ComponentModel.Component[] childFuncs = cfgCtrl.ExternalFunctions;
                            if (childFuncs != null)
                            {
                                // We have a child control with external func(s).
                                // We need to add them to the array
                                if (funcs == null)
                                {
                                    // When nothing has been collected yet, the child's array
                                    // reference becomes the result, and a later append builds a
                                    // new array, so the child's array is never written to.
                                    funcs = childFuncs;
                                }
                                else
                                {
                                    // For example, 2 collected functions plus 3 from a child give
                                    // a new array of length 5, with the old ones at indexes 0–1
                                    // and the child's at 2–4.
                                    System.ComponentModel.Component[] allFuncs = new System.ComponentModel.Component[funcs.Length + childFuncs.Length];
                                    funcs.CopyTo(allFuncs, 0);
                                    childFuncs.CopyTo(allFuncs, funcs.Length);
                                    funcs = allFuncs;
                                }
                            }
                        }
                    }
                }
                return funcs;
            } 
        }

        /// <summary>
        /// Method allows for the setting of the database.  Derived classes can check for 
        /// valid database and modify control accordingly
        /// </summary>
        /// <param name="db"></param>
        public override void InitDatabase(OrionDatabase db)
        {
            using (new BelneLia.Common.Library.WaitCursor(this))
            {
                base.InitDatabase(db);
                // With a null or disconnected database, only the base receives it, and no child is
                // initialised and no dialog is shown.
                if (db != null && db.IsConnected)
                {
                    // The UI database connects to DBSupport.OrionDB, not to the db argument. The
                    // finally block makes sure the children are initialised and the dialog is
                    // closed even if connecting or downloading throws, and the exception still
                    // propagates afterwards.
                    try
                    {
                        // need to preload the furnace bank info so we have it in the cache
                        OrionUIDatabase uiDatabase = new OrionUIDatabase();
                        //Need to trigger the download from the viewUI parent mechanism, but since not loaded, 
                        //need it to load from the database
                        uiDatabase.Connect(DBSupport.OrionDB);
                        DBProgressDialog.ShowDBProgressDialog(this.ParentForm, Properties.Resources.DownloadingConfigurationData);
                        uiDatabase.DownloadFurnaceBanks();
                    }
                    finally
                    {
                        // The children get the database only after the furnace bank download has
                        // run, whether it succeeded or failed.
                        ftcFeedstockTypes.InitDatabase(db);
                        ftcFurnaceTypes.InitDatabase(db);
                        slcSimulations.InitDatabase(db);
                        rscRegressionSets.InitDatabase(db);
                        correlationAnalysisCtrl1.InitDatabase(db);
                        gdcGlobalDetails.InitDatabase(db);
                        DBProgressDialog.CloseProgressDialog();
                    }
                }
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Access to the main tab control
        /// </summary>
        public TabControl TabControl
        {
            // Returns the live control, so a caller that changes its selection also changes what
            // HelpTopic returns.
            get { return tcView; }
        }

        /// <summary>
        /// Help topic associated with tab
        /// </summary>
        public string HelpTopic
        {
            get
            {
                // The indexes follow the order InitializeComponent adds the pages (feedstock,
                // furnace, simulations, regression inputs, regression analysis, global settings),
                // and -1 for no selection falls to the default.
                switch (tcView.SelectedIndex) 
                {
                    case 0: return "Feedstock_Types_Tab";
                    case 1: return "Furnace_Types_Tab";
                    case 2: return "Spyro_Simulations_Tab";
                    case 3: return "Regression_Inputs_Tab";
                    case 4: return "Regression_Analysis_Tab";
                    case 5: return "Global_Settings_Tab";
                    case 6: return "Log_Tab";
                    default: return "Dialog_Boxes";
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When called with false, managed components are left alone and only the base cleanup
            // runs.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        /// <summary>
        /// Builds every child, suspends layout, adds the pages in the order HelpTopic depends on,
        /// applies the localized resources, then resumes layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EthyleneConfigTabsCtrl));
            this.tcView = new System.Windows.Forms.TabControl();
            this.tpFeedstocksTypes = new System.Windows.Forms.TabPage();
            this.ftcFeedstockTypes = new BelneLia.Ethylene.Config.FeedstockTypesCtrl();
            this.tpFurnaceTypes = new System.Windows.Forms.TabPage();
            this.ftcFurnaceTypes = new BelneLia.Ethylene.Config.FurnaceTypesCtrl();
            this.tpSimulations = new System.Windows.Forms.TabPage();
            this.tpRegressionInputs = new System.Windows.Forms.TabPage();
            this.rscRegressionSets = new BelneLia.Ethylene.Config.RegressionSetsCtrl();
            this.tpRegressionAnalysis = new System.Windows.Forms.TabPage();
            this.correlationAnalysisCtrl1 = new BelneLia.Ethylene.Config.CorrelationAnalysisCtrl();
            this.tpGlobalSettings = new System.Windows.Forms.TabPage();
            this.gdcGlobalDetails = new BelneLia.Ethylene.Config.GlobalDetailsCtrl();
            this.slcSimulations = new BelneLia.Ethylene.Config.SimulationListCtrl();
            this.tcView.SuspendLayout();
            this.tpFeedstocksTypes.SuspendLayout();
            this.tpFurnaceTypes.SuspendLayout();
            this.tpSimulations.SuspendLayout();
            this.tpRegressionInputs.SuspendLayout();
            this.tpRegressionAnalysis.SuspendLayout();
            this.tpGlobalSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcView
            // 
            this.tcView.Controls.Add(this.tpFeedstocksTypes);
            this.tcView.Controls.Add(this.tpFurnaceTypes);
            this.tcView.Controls.Add(this.tpSimulations);
            this.tcView.Controls.Add(this.tpRegressionInputs);
            this.tcView.Controls.Add(this.tpRegressionAnalysis);
            this.tcView.Controls.Add(this.tpGlobalSettings);
            resources.ApplyResources(this.tcView, "tcView");
            this.tcView.Name = "tcView";
            this.tcView.SelectedIndex = 0;
            // 
            // tpFeedstocksTypes
            // 
            this.tpFeedstocksTypes.BackColor = System.Drawing.Color.Transparent;
            this.tpFeedstocksTypes.Controls.Add(this.ftcFeedstockTypes);
            resources.ApplyResources(this.tpFeedstocksTypes, "tpFeedstocksTypes");
            this.tpFeedstocksTypes.Name = "tpFeedstocksTypes";
            // 
            // ftcFeedstockTypes
            // 
            this.ftcFeedstockTypes.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ftcFeedstockTypes, "ftcFeedstockTypes");
            this.ftcFeedstockTypes.Name = "ftcFeedstockTypes";
            // 
            // tpFurnaceTypes
            // 
            this.tpFurnaceTypes.BackColor = System.Drawing.Color.Transparent;
            this.tpFurnaceTypes.Controls.Add(this.ftcFurnaceTypes);
            resources.ApplyResources(this.tpFurnaceTypes, "tpFurnaceTypes");
            this.tpFurnaceTypes.Name = "tpFurnaceTypes";
            // 
            // ftcFurnaceTypes
            // 
            this.ftcFurnaceTypes.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ftcFurnaceTypes, "ftcFurnaceTypes");
            this.ftcFurnaceTypes.Name = "ftcFurnaceTypes";
            // 
            // tpSimulations
            // 
            this.tpSimulations.Controls.Add(this.slcSimulations);
            resources.ApplyResources(this.tpSimulations, "tpSimulations");
            this.tpSimulations.Name = "tpSimulations";
            this.tpSimulations.UseVisualStyleBackColor = true;
            // 
            // tpRegressionInputs
            // 
            this.tpRegressionInputs.Controls.Add(this.rscRegressionSets);
            resources.ApplyResources(this.tpRegressionInputs, "tpRegressionInputs");
            this.tpRegressionInputs.Name = "tpRegressionInputs";
            this.tpRegressionInputs.UseVisualStyleBackColor = true;
            // 
            // rscRegressionSets
            // 
            this.rscRegressionSets.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rscRegressionSets, "rscRegressionSets");
            this.rscRegressionSets.FurnaceType = null;
            this.rscRegressionSets.Name = "rscRegressionSets";
            // 
            // tpRegressionAnalysis
            // 
            this.tpRegressionAnalysis.Controls.Add(this.correlationAnalysisCtrl1);
            resources.ApplyResources(this.tpRegressionAnalysis, "tpRegressionAnalysis");
            this.tpRegressionAnalysis.Name = "tpRegressionAnalysis";
            this.tpRegressionAnalysis.UseVisualStyleBackColor = true;
            // 
            // correlationAnalysisCtrl1
            // 
            resources.ApplyResources(this.correlationAnalysisCtrl1, "correlationAnalysisCtrl1");
            this.correlationAnalysisCtrl1.Name = "correlationAnalysisCtrl1";
            // 
            // tpGlobalSettings
            // 
            this.tpGlobalSettings.BackColor = System.Drawing.Color.Transparent;
            this.tpGlobalSettings.Controls.Add(this.gdcGlobalDetails);
            resources.ApplyResources(this.tpGlobalSettings, "tpGlobalSettings");
            this.tpGlobalSettings.Name = "tpGlobalSettings";
            // 
            // gdcGlobalDetails
            // 
            this.gdcGlobalDetails.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.gdcGlobalDetails, "gdcGlobalDetails");
            this.gdcGlobalDetails.Name = "gdcGlobalDetails";
            // 
            // slcSimulations
            // 
            resources.ApplyResources(this.slcSimulations, "slcSimulations");
            this.slcSimulations.FurnaceType = null;
            this.slcSimulations.Name = "slcSimulations";
            // 
            // EthyleneConfigTabsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcView);
            this.Name = "EthyleneConfigTabsCtrl";
            this.tcView.ResumeLayout(false);
            this.tpFeedstocksTypes.ResumeLayout(false);
            this.tpFurnaceTypes.ResumeLayout(false);
            this.tpSimulations.ResumeLayout(false);
            this.tpRegressionInputs.ResumeLayout(false);
            this.tpRegressionAnalysis.ResumeLayout(false);
            this.tpGlobalSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    } // end class EthyleneConfigTabsCtrl
}    
