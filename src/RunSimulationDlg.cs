/*
 * Runs one simulation case inside a modal dialog: when the form is shown,
 * SpyroWrapper.DoSimulation writes its XML output into an in-memory stream and calls
 * UpdateProgressBar after each step, which refreshes the counts, progress bars and time estimate
 * and returns the abort flag that the Cancel button sets. When the run ends, its outcome decides
 * whether the XML stream is kept or discarded, and UpdateButtons derives the Close, Export and
 * Commit states from that stream and from whether a run is active. Export writes the furnace type
 * plus the results element to a file; Commit parses the results into the case and imports it into
 * the database. Closing while unsaved results exist asks for confirmation, and the static entry
 * point releases the stream after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using BelneLia.Common.Library;

using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using static BelneLia.Ethylene.Common.ECSupport;

using BelneLia.Ethylene.Config.Properties;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A dialog box that can run a simulation case and update its progress and status
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public class RunSimulationDlg : Form
    {
        /// <summary>
        /// Case being run; RunSimulationCase assigns it before ShowDialog, so it is set by the time
        /// the Shown handler starts the run.
        /// </summary>
        SimulationCase _simulationCase;
        /// <summary>
        /// Set by Cancel, returned to the simulation through UpdateProgressBar, and cleared at the
        /// start of each run.
        /// </summary>
        bool _abort;
        /// <summary>
        /// Set after a completed export or commit so FormClosing does not warn about unsaved
        /// results.
        /// </summary>
        bool _saved;

        /// <summary>
        /// XML output of the last run; null means there is nothing to export, commit or lose on
        /// close. Created lazily by SimCaseXmlStrm and released by InvalidateSimCaseXML.
        /// </summary>
        ChunkedMemoryStream _simCaseXmlStrm;

        /// <summary>
        /// Basis for both the displayed start time and the projected end time.
        /// </summary>
        DateTime _startTime;

        /// <summary>
        /// Becomes true once any progress callback reports "OK" (case-insensitive); a run counts as
        /// valid only if DoSimulation succeeds and this is true.
        /// </summary>
        bool _goodResults;

        /// <summary>
        /// Number of times each non-empty result string has been reported, shown as "result: count"
        /// lines in the results list.
        /// </summary>
        Dictionary<string, int> _simultationResults = new Dictionary<string, int>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RunSimulationDlg"/> class.
        /// </summary>
        public RunSimulationDlg()
        {
            InitializeComponent();
            // Same topic that the Help button opens.
            ECHelpSupport.SetConfigHelpTopic(this, "Running_Spyro_Simulations_Dialog_Box");
        }

        /// <summary>
        /// Runs the simulation case.
        /// </summary>
        /// <param name="parent">The parent window.</param>
        /// <param name="simulationCase">The simulation case.</param>
        public static void RunSimulationCase(IWin32Window parent, Common.SimulationCase simulationCase)
        {
            // A null case shows no dialog at all.
            if (simulationCase == null)
            {
                return;
            }

            using (var fm = new RunSimulationDlg())
            {
                fm.Text += " - " + simulationCase.FurnaceType.Name;
                fm._simulationCase = simulationCase;

                // Blocks until the dialog closes; the simulation itself is started by the Shown
                // handler, not here.
                fm.ShowDialog(parent);

                // Dispose does not release the result stream, so it is released here before the
                // using block disposes the form.
                fm.InvalidateSimCaseXML();
            }
        }

        /// <summary>
        /// Updates the buttons.
        /// </summary>
        void UpdateButtons()
        {
            // Close is enabled exactly when Cancel is not, so the dialog cannot be closed by that
            // button while a run is active.
            bClose.Enabled = !bCancel.Enabled;
            // Export needs kept results, no active run, and a case marked as a valid simulation.
            bExport.Enabled = _simCaseXmlStrm != null && bClose.Enabled && _simulationCase.IsValidSimulation;
            // Commit needs everything Export needs plus a live database connection.
            bCommit.Enabled = DBSupport.DBIsConnected && bExport.Enabled;
        }

        /// <summary>
        /// Gets the simulation results.
        /// </summary>
        /// <value>
        /// The xml output from the ethylene code.
        /// </value>
        public ChunkedMemoryStream SimCaseXmlStrm
        {
            get
            {
                // Created on first access after InvalidateSimCaseXML has set the field to null.
                if (_simCaseXmlStrm == null)
                {
                    //should be big enough
                    _simCaseXmlStrm = new ChunkedMemoryStream(4 * 1024 * 1024);
                }
                return _simCaseXmlStrm;
            }
        }

        /// <summary>
        /// Invokes the spyro simulation
        /// Checks success then invalidates the button state
        /// </summary>
        void RunSimulation()
        {
            // Drops results from any earlier run first, so a failed run leaves no stream behind.
            InvalidateSimCaseXML();

            var wSettings = new XmlWriterSettings { Indent = true, Encoding = Encoding.UTF8 };

            // Stays false if DoSimulation throws, so the finally block then marks the case as not
            // simulated.
            bool valid = false;
            _goodResults = false;
            lbSimulationResults.Items.Clear();

            try
            {
                Cursor = Cursors.WaitCursor;
                // Reading the property creates a fresh stream, because InvalidateSimCaseXML has
                // just cleared it.
                using (var wtr = XmlWriter.Create(SimCaseXmlStrm, wSettings))
                {
                    // Cancel keeps a normal cursor so it still looks clickable while the form
                    // shows the wait cursor; the UpdateButtons call that follows then disables
                    // Close, Export and Commit.
                    bCancel.Enabled = true;
                    bCancel.UseWaitCursor = false;
                    bCancel.Cursor = Cursors.Default;

                    this.UpdateButtons();

                    lSkippedFeedstocks.Visible = _simulationCase.SkipFeedstocks;
                    lSkippedFSCount.Visible = _simulationCase.SkipFeedstocks;

                    _abort = false;

                    _startTime = DateTime.Now;
                    lStartTimeValue.Text = _startTime.ToShortTimeString();
                    // DoSimulation invokes UpdateProgressBar as it progresses; a true return from
                    // that callback asks it to stop.
                    valid = SpyroWrapper.DoSimulation(DBSupport.Log, _simulationCase, wtr, UpdateProgressBar);
                    // A run that completes without a single "OK" result is still treated as
                    // failed.
                    valid = valid && _goodResults;
                }
            }
            finally
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SpyroFinished3, SpyroWrapper.LastResultMsg, SpyroWrapper.LastResultCode);
                // Both flags take the same outcome, so a failed run also clears IsValidSimulation
                // and disables Export.
                _simulationCase.IsSimulated = _simulationCase.IsValidSimulation = valid;

                DBSupport.Log.Log(MessageType.Information, msg);
                if (!valid)
                {
                    Support.MessageBoxShow(this, msg, Properties.Resources.RunRegression);
                    // Failed output is discarded, which keeps Export and Commit off and skips the
                    // unsaved-results prompt on close.
                    InvalidateSimCaseXML();
                    gbProcessingFeedstock.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SpyroFinished2, SpyroWrapper.LastResultMsg, SpyroWrapper.LastResultCode);
                }
                else
                {
                    gbProcessingFeedstock.Text = Properties.Resources.SpyroFinished1;
                }

                Cursor = Cursors.Default;
                // Cancel must be disabled before UpdateButtons so Close, and then Export and
                // Commit, can become enabled.
                bCancel.Enabled = false;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Invalidates the sim case XML.
        /// </summary>
        void InvalidateSimCaseXML()
        {
            if (_simCaseXmlStrm != null)
            {
                _simCaseXmlStrm.Dispose();
            }

            _simCaseXmlStrm = null;
            UpdateButtons();
        }

        /// <summary>
        /// Updates the progress bar.
        /// </summary>
        /// <param name="simIndex">Index of the sim.</param>
        /// <param name="simCount">The sim count.</param>
        /// <param name="feedstock">The feedstock.</param>
        /// <param name="runCount">The run count.</param>
        /// <param name="runIndex">Index of the run.</param>
        /// <param name="failCount">The fail count.</param>
        /// <param name="skippedFSCount">The skipped FS count.</param>
        /// <param name="lastResult">The last result.</param>
        /// <returns>True if the User has cancelled.</returns>
        public bool UpdateProgressBar(int simIndex, int simCount, string feedstock, int runCount, int runIndex, int failCount, int skippedFSCount, string lastResult)
        {
            // Pumps pending messages so a Cancel click is handled before the next result is
            // returned.
            Application.DoEvents();

            // A 150-character feedstock name shows as its first 100 characters plus "..."; a null
            // name shows as empty.
            var fsName = feedstock?.Length > 100 ? feedstock.Substring(0, 100) + "..." : feedstock ?? string.Empty;

            gbProcessingFeedstock.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.Processing, runIndex, runCount, fsName);

            lFailedCount.Text = failCount.ToString(CultureInfo.CurrentCulture);
            lSkippedFSCount.Text = skippedFSCount.ToString(CultureInfo.CurrentCulture);
            lLastResult.Text = lastResult;

            // Once true it stays true for the rest of the run, whatever later results are.
            _goodResults = _goodResults || string.Compare(lastResult, "OK", true, CultureInfo.InvariantCulture) == 0;

            if (!_simultationResults.ContainsKey(lastResult))
            {
                // Empty result strings are not counted or listed.
                if (!string.IsNullOrEmpty(lastResult))
                {
                    _simultationResults.Add(lastResult, 1);
                }
            }
            else
            {
                _simultationResults[lastResult]++;
            }
            // The list is rebuilt from the dictionary on every callback rather than updated in
            // place.
            lbSimulationResults.Items.Clear();
            foreach (var key in _simultationResults.Keys)
            {
                lbSimulationResults.Items.Add(string.Format(CultureInfo.CurrentCulture, "{0}: {1}", key, _simultationResults[key]));
            }

            pbRunProgress.Upper = simCount;
            // A negative index leaves the run bar unchanged and reuses its current value for the
            // label below.
            if (simIndex >= 0)
            {
                pbRunProgress.Value = simIndex;
            }
            else
            {
                simIndex = (int)pbRunProgress.Value;
            }

            lProgressCount.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SimulationRun, simIndex, simCount);

            // The overall bar spans every run; with runCount 3, simCount 10, runIndex 2 and
            // simIndex 4 its value is 14 of 30.
            pbOverallProgress.Upper = runCount * simCount;
            pbOverallProgress.Value = simIndex + simCount * (runIndex - 1);

            // Calculate the estimated end time based on the Time Currently Elapsed

            TimeSpan elapsedTime = DateTime.Now.Subtract(_startTime);
            // Scales the elapsed time by total steps over completed steps; 60 seconds at step 14
            // of 30 projects 60 * 30 / 14 ≈ 128.6 seconds, truncated to 128 below.
            double sec = elapsedTime.TotalSeconds * runCount * simCount / ((runIndex - 1) * simCount + simIndex);

            elapsedTime = new TimeSpan(0, 0, (int)sec);
            DateTime endTime = _startTime.Add(elapsedTime);

            // Remaining time is the projected end minus now, shown as zero when the projection has
            // already passed.
            sec = endTime.Subtract(DateTime.Now).TotalSeconds;
            if (sec < 0)
            {
                elapsedTime = TimeSpan.Zero;
            }
            else
            {
                elapsedTime = TimeSpan.FromSeconds((int)sec);
            }

            lEndTimeValue.Text = endTime.ToShortTimeString();
            lTimeRemainingValue.Text = elapsedTime.ToString();

            // Keeps focus on Cancel, the only button usable during a run.
            bCancel.Focus();

            // Repaints immediately and pumps messages again, because the UI thread is busy inside
            // the simulation between callbacks.
            Update();
            Application.DoEvents();

            // Handing the flag back is the only way a Cancel click reaches the simulation.
            return _abort;
        }

        /// <summary>
        /// Handles commit button
        /// </summary>
        /// <param name="sender">received from event</param>
        /// <param name="e">Event Args</param>
        void bCommit_Click(object sender, EventArgs e)
        {
            // Nothing is uploaded unless the user confirms with OK.
            if (Support.MessageBoxShow(ParentForm, Resources.CommitSimulation1, Resources.CommitSimulation2, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                var db = new OrionUIDatabase();
                using (new WaitCursor(this))
                {
                    DBProgressDialog.ShowDBProgressDialog(ParentForm, BelneLia.Ethylene.Config.Properties.Resources.SimulationUpload);

                    try
                    {
                        db.Connect(DBSupport.OrionDB);
                        // The furnace type is uploaded before the simulation set that is imported
                        // with it.
                        db.UploadFurnaceType(_simulationCase.FurnaceType);

                        // Rewinds the results, which were left at their end when the run wrote
                        // them.
                        SimCaseXmlStrm.Seek(0, SeekOrigin.Begin);
                        // Preallocating the full length lets the copy go into a single buffer
                        // instead of repeatedly growing one.
                        using (var strmCopy = new MemoryStream((int)SimCaseXmlStrm.Length))       //ensure there isn't a slow copy as the no. of available buffers expands
                        {
                            SimCaseXmlStrm.WriteTo(strmCopy);
                            strmCopy.Position = 0;
                            // Loads the run's results into the case object that ImportSimulation
                            // receives.
                            _simulationCase.ReadSimulationSetFromStream(strmCopy);
                            _simulationCase.IsValidSimulation = true;
                        }

                        DBSupport.OrionDB.ImportSimulation(_simulationCase);
                        // Set only after the import returns; if any step throws, the exception
                        // propagates and the results still count as unsaved.
                        _saved = true;
                    }
                    finally
                    {
                        // The progress dialog is closed even when the upload fails.
                        DBProgressDialog.CloseProgressDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Handles export button
        /// </summary>
        /// <param name="sender">received from event</param>
        /// <param name="e">Event Args</param>
        void bExport_Click(object sender, EventArgs e)
        {
            //Prompt the user for the name and location of the XML file
            if (sfdSimulationCase.ShowDialog(this) == DialogResult.OK)
            {
                //create an xml writer to write a single node
                var wSettings = new XmlWriterSettings
                {
                    Indent = true
                };

                // Overwrites or creates the chosen file; the writer is disposed even if writing
                // fails.
                using (var wtr = XmlWriter.Create(sfdSimulationCase.FileName, wSettings))
                {
                    // The root element wraps the furnace definition and the run results so the
                    // file holds a complete simulated case.
                    wtr.WriteStartElement("simulatedFurnaceType");
                    try
                    {
                        wtr.WriteAttributeString("validSimulation", "true");
                        _simulationCase.FurnaceType.WriteToXml(wtr);

                        // Rewinds the stream so the reader starts at the beginning of the run
                        // output.
                        SimCaseXmlStrm.Position = 0;
                        using (var rdr = XmlReader.Create(SimCaseXmlStrm))
                        {
                            // Skips to the first simulationResults element and copies that element
                            // with its whole subtree.
                            rdr.ReadToFollowing("simulationResults");
                            wtr.WriteNode(rdr, false);
                        }
                    }
                    finally
                    {
                        // Closes the root element even if the furnace type or results could not be
                        // written.
                        wtr.WriteEndElement();
                    }
                }
                // Remembers the chosen folder for later file dialogs.
                Settings.Default.SimulationFilesOpenFiles = Path.GetDirectoryName(sfdSimulationCase.FileName);
                Settings.Default.Save();
                _saved = true;
            }
        }

        /// <summary>
        /// Handles cancel button
        /// </summary>
        /// <param name="sender">received from event</param>
        /// <param name="e">Event Args</param>
        void bCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the run stops when UpdateProgressBar next returns it to the
            // simulation.
            _abort = true;
        }

        /// <summary>
        /// Handles the shown event for the run simulation dialog
        /// </summary>
        /// <param name="sender">received from event</param>
        /// <param name="e">Event Args</param>
        void RunSimulationDlg_Shown(object sender, EventArgs e)
        {
            // Starting from Shown means the form is already visible, so progress updates are
            // painted from the first callback.
            RunSimulation();
        }

        /// <summary>
        /// Handles Help button click.
        /// </summary>
        /// <param name="sender">received from event</param>
        /// <param name="e">Event Args</param>
        private void bHelp_Click(object sender, EventArgs e)
        {
            ECHelpSupport.ShowConfigHelpTopic(this, "Running_Spyro_Simulations_Dialog_Box");
        }

        /// <summary>
        /// Handles the form closing event on the run dialog
        /// </summary>
        /// <param name="sender">received from event</param>
        /// <param name="e">Event Args</param>
        private void RunSimulationDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is blocked only when kept results exist, were neither exported nor
            // committed, and the user answers No.
            e.Cancel = _simCaseXmlStrm != null && !_saved && Support.MessageBoxShow(this, Resources.CloseSimulations, Resources.CloseSimulationsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Removes every tooltip association and drops the reference so a repeated Dispose call
            // skips this step.
            if (toolTip1 != null)
            {
                toolTip1.RemoveAll();
                toolTip1 = null;
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunSimulationDlg));
            this.pProgress = new System.Windows.Forms.Panel();
            this.bHelp = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.bExport = new System.Windows.Forms.Button();
            this.bCommit = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.pSimProgress = new System.Windows.Forms.Panel();
            this.lSimuationResults = new System.Windows.Forms.Label();
            this.lbSimulationResults = new System.Windows.Forms.ListBox();
            this.pbOverallProgress = new BelneLia.Common.Library.ProgressBox();
            this.lOverallProgress = new System.Windows.Forms.Label();
            this.gbProcessingFeedstock = new System.Windows.Forms.GroupBox();
            this.pbRunProgress = new BelneLia.Common.Library.ProgressBox();
            this.lProgressCount = new System.Windows.Forms.Label();
            this.lLastResultLabel = new System.Windows.Forms.Label();
            this.lLastResult = new System.Windows.Forms.Label();
            this.lTimeRemainingValue = new System.Windows.Forms.Label();
            this.lTimeRemaining = new System.Windows.Forms.Label();
            this.lEndTimeValue = new System.Windows.Forms.Label();
            this.lStartTimeValue = new System.Windows.Forms.Label();
            this.lEndTime = new System.Windows.Forms.Label();
            this.lStartTime = new System.Windows.Forms.Label();
            this.lSkippedFSCount = new System.Windows.Forms.Label();
            this.lSkippedFeedstocks = new System.Windows.Forms.Label();
            this.lFailedCount = new System.Windows.Forms.Label();
            this.lFailCountLabel = new System.Windows.Forms.Label();
            this.sfdSimulationCase = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pProgress.SuspendLayout();
            this.pSimProgress.SuspendLayout();
            this.gbProcessingFeedstock.SuspendLayout();
            this.SuspendLayout();
            // 
            // pProgress
            // 
            this.pProgress.Controls.Add(this.bHelp);
            this.pProgress.Controls.Add(this.bClose);
            this.pProgress.Controls.Add(this.bExport);
            this.pProgress.Controls.Add(this.bCommit);
            this.pProgress.Controls.Add(this.bCancel);
            resources.ApplyResources(this.pProgress, "pProgress");
            this.pProgress.Name = "pProgress";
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
            // bClose
            // 
            resources.ApplyResources(this.bClose, "bClose");
            this.bClose.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bClose.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bClose.Name = "bClose";
            this.toolTip1.SetToolTip(this.bClose, resources.GetString("bClose.ToolTip"));
            this.bClose.UseVisualStyleBackColor = false;
            // 
            // bExport
            // 
            this.bExport.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bExport, "bExport");
            this.bExport.Name = "bExport";
            this.toolTip1.SetToolTip(this.bExport, resources.GetString("bExport.ToolTip"));
            this.bExport.UseVisualStyleBackColor = false;
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // bCommit
            // 
            this.bCommit.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bCommit, "bCommit");
            this.bCommit.Name = "bCommit";
            this.toolTip1.SetToolTip(this.bCommit, resources.GetString("bCommit.ToolTip"));
            this.bCommit.UseVisualStyleBackColor = false;
            this.bCommit.Click += new System.EventHandler(this.bCommit_Click);
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.bCancel.Name = "bCancel";
            this.toolTip1.SetToolTip(this.bCancel, resources.GetString("bCancel.ToolTip"));
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // pSimProgress
            // 
            this.pSimProgress.Controls.Add(this.lSimuationResults);
            this.pSimProgress.Controls.Add(this.lbSimulationResults);
            this.pSimProgress.Controls.Add(this.pbOverallProgress);
            this.pSimProgress.Controls.Add(this.lOverallProgress);
            this.pSimProgress.Controls.Add(this.gbProcessingFeedstock);
            this.pSimProgress.Controls.Add(this.lTimeRemainingValue);
            this.pSimProgress.Controls.Add(this.lTimeRemaining);
            this.pSimProgress.Controls.Add(this.lEndTimeValue);
            this.pSimProgress.Controls.Add(this.lStartTimeValue);
            this.pSimProgress.Controls.Add(this.lEndTime);
            this.pSimProgress.Controls.Add(this.lStartTime);
            this.pSimProgress.Controls.Add(this.lSkippedFSCount);
            this.pSimProgress.Controls.Add(this.lSkippedFeedstocks);
            this.pSimProgress.Controls.Add(this.lFailedCount);
            this.pSimProgress.Controls.Add(this.lFailCountLabel);
            resources.ApplyResources(this.pSimProgress, "pSimProgress");
            this.pSimProgress.Name = "pSimProgress";
            // 
            // lSimuationResults
            // 
            resources.ApplyResources(this.lSimuationResults, "lSimuationResults");
            this.lSimuationResults.Name = "lSimuationResults";
            // 
            // lbSimulationResults
            // 
            this.lbSimulationResults.FormattingEnabled = true;
            resources.ApplyResources(this.lbSimulationResults, "lbSimulationResults");
            this.lbSimulationResults.Name = "lbSimulationResults";
            this.lbSimulationResults.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // pbOverallProgress
            // 
            resources.ApplyResources(this.pbOverallProgress, "pbOverallProgress");
            this.pbOverallProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbOverallProgress.LineColour = System.Drawing.Color.Blue;
            this.pbOverallProgress.Name = "pbOverallProgress";
            this.pbOverallProgress.Upper = 100D;
            // 
            // lOverallProgress
            // 
            resources.ApplyResources(this.lOverallProgress, "lOverallProgress");
            this.lOverallProgress.Name = "lOverallProgress";
            // 
            // gbProcessingFeedstock
            // 
            this.gbProcessingFeedstock.Controls.Add(this.pbRunProgress);
            this.gbProcessingFeedstock.Controls.Add(this.lProgressCount);
            this.gbProcessingFeedstock.Controls.Add(this.lLastResultLabel);
            this.gbProcessingFeedstock.Controls.Add(this.lLastResult);
            resources.ApplyResources(this.gbProcessingFeedstock, "gbProcessingFeedstock");
            this.gbProcessingFeedstock.Name = "gbProcessingFeedstock";
            this.gbProcessingFeedstock.TabStop = false;
            // 
            // pbRunProgress
            // 
            resources.ApplyResources(this.pbRunProgress, "pbRunProgress");
            this.pbRunProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbRunProgress.Format = BelneLia.Common.Library.ProgressBox.ProgressBoxFormats.Remaining;
            this.pbRunProgress.LineColour = System.Drawing.Color.Blue;
            this.pbRunProgress.Name = "pbRunProgress";
            this.pbRunProgress.Upper = 100D;
            // 
            // lProgressCount
            // 
            resources.ApplyResources(this.lProgressCount, "lProgressCount");
            this.lProgressCount.Name = "lProgressCount";
            // 
            // lLastResultLabel
            // 
            resources.ApplyResources(this.lLastResultLabel, "lLastResultLabel");
            this.lLastResultLabel.Name = "lLastResultLabel";
            // 
            // lLastResult
            // 
            resources.ApplyResources(this.lLastResult, "lLastResult");
            this.lLastResult.Name = "lLastResult";
            // 
            // lTimeRemainingValue
            // 
            resources.ApplyResources(this.lTimeRemainingValue, "lTimeRemainingValue");
            this.lTimeRemainingValue.Name = "lTimeRemainingValue";
            // 
            // lTimeRemaining
            // 
            resources.ApplyResources(this.lTimeRemaining, "lTimeRemaining");
            this.lTimeRemaining.Name = "lTimeRemaining";
            // 
            // lEndTimeValue
            // 
            resources.ApplyResources(this.lEndTimeValue, "lEndTimeValue");
            this.lEndTimeValue.Name = "lEndTimeValue";
            // 
            // lStartTimeValue
            // 
            resources.ApplyResources(this.lStartTimeValue, "lStartTimeValue");
            this.lStartTimeValue.Name = "lStartTimeValue";
            // 
            // lEndTime
            // 
            resources.ApplyResources(this.lEndTime, "lEndTime");
            this.lEndTime.Name = "lEndTime";
            // 
            // lStartTime
            // 
            resources.ApplyResources(this.lStartTime, "lStartTime");
            this.lStartTime.Name = "lStartTime";
            // 
            // lSkippedFSCount
            // 
            resources.ApplyResources(this.lSkippedFSCount, "lSkippedFSCount");
            this.lSkippedFSCount.Name = "lSkippedFSCount";
            // 
            // lSkippedFeedstocks
            // 
            resources.ApplyResources(this.lSkippedFeedstocks, "lSkippedFeedstocks");
            this.lSkippedFeedstocks.Name = "lSkippedFeedstocks";
            // 
            // lFailedCount
            // 
            resources.ApplyResources(this.lFailedCount, "lFailedCount");
            this.lFailedCount.Name = "lFailedCount";
            // 
            // lFailCountLabel
            // 
            resources.ApplyResources(this.lFailCountLabel, "lFailCountLabel");
            this.lFailCountLabel.Name = "lFailCountLabel";
            // 
            // sfdSimulationCase
            // 
            this.sfdSimulationCase.DefaultExt = "SimulationResults.xml";
            resources.ApplyResources(this.sfdSimulationCase, "sfdSimulationCase");
            // 
            // RunSimulationDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pSimProgress);
            this.Controls.Add(this.pProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RunSimulationDlg";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.RunSimulationDlg_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RunSimulationDlg_FormClosing);
            this.pProgress.ResumeLayout(false);
            this.pSimProgress.ResumeLayout(false);
            this.pSimProgress.PerformLayout();
            this.gbProcessingFeedstock.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Container that owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pProgress;
        private System.Windows.Forms.Button bExport;
        private System.Windows.Forms.Button bCommit;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Panel pSimProgress;
        private System.Windows.Forms.Label lSkippedFSCount;
        private System.Windows.Forms.Label lSkippedFeedstocks;
        private System.Windows.Forms.Label lLastResult;
        private System.Windows.Forms.Label lLastResultLabel;
        private System.Windows.Forms.Label lFailedCount;
        private System.Windows.Forms.Label lFailCountLabel;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.SaveFileDialog sfdSimulationCase;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.Label lProgressCount;
        private System.Windows.Forms.Label lTimeRemainingValue;
        private System.Windows.Forms.Label lTimeRemaining;
        private System.Windows.Forms.Label lEndTimeValue;
        private System.Windows.Forms.Label lStartTimeValue;
        private System.Windows.Forms.Label lEndTime;
        private System.Windows.Forms.Label lStartTime;
        private System.Windows.Forms.GroupBox gbProcessingFeedstock;
        private System.Windows.Forms.Label lOverallProgress;
        private BelneLia.Common.Library.ProgressBox pbRunProgress;
        private BelneLia.Common.Library.ProgressBox pbOverallProgress;
        private System.Windows.Forms.Label lSimuationResults;
        private System.Windows.Forms.ListBox lbSimulationResults;
        #endregion Windows Form Designer generated code
    }
}
