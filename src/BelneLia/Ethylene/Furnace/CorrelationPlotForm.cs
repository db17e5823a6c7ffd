/*
 * Shows a window that plots correlation results against simulated furnace results for the runs and
 * outputs the user picks. SetCorrelations fills the output list. SetRawData reads the correlation
 * set, so it must come after SetCorrelations; it stores the data matrix and builds a checkable
 * tree of runs split into regressed and unregressed groups. On Plot, PrepareFits evaluates every
 * run through the correlation set once and caches the fitted, normalised and total-composition
 * arrays, and plot_Click then draws one scatter line per checked output over the checked tree
 * leaves. Tree leaf tags, run numbers on the x axis and the point-track tooltip all share one run
 * index into _simulations and the columns of _data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using BelneLia.Common.Library;
using BelneLia.ProcessTools.Plotter;
using BelneLia.Ethylene;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Furnace;

namespace BelneLia.Ethylene.Furnace
{
	public class CorrelationPlotForm : Form
	{
		CorrelationFormulaSet _correlations;
		/// <summary>
		/// Rows hold the correlation inputs followed by the simulated outputs, one column per run:
		/// with 3 inputs, simulated output j of run i sits at [3 + j, i].
		/// </summary>
		double[,] _data;
		/// <summary>
		/// Correlated output values indexed [output, run] in the order of _correlations.Outputs;
		/// PrepareFits fills this once.
		/// </summary>
		double[,] _fitted;
		/// <summary>
		/// Same shape as _fitted, holding the correlation set's NormalisedValues for each run;
		/// plotted instead of _fitted while checkBoxNormalised is checked.
		/// </summary>
		double[,] _normalised;
		/// <summary>
		/// Per-run sum of the correlated outputs that name a component in ComponentList.SpyroList;
		/// the Total composition line compares it against 100.
		/// </summary>
		double[] _totalComposition;
		/// <summary>
		/// Run list; SetRawData reads Item(0) as the furnace type name, Item(1) as the feed type,
		/// Item(2) as the feed and Item(3) as the run name.
		/// </summary>
		List<FurnaceSimulationInfo> _simulations;
		PlotSupport _plot;
        string _regressionSetName;
        IMessage _log;
        PlotterCallBacks _callbacks;
        #region Control objects
        private System.ComponentModel.IContainer components;
        private TreeView simulations;
        private Label labelSimulations;
        private Button close;
        private Button plot;
        private CheckedListBox outputs;
        private Label labelOutputs;
        private Button allOrNone;
        private AxPlotContainer plotContainer;
        private GroupBox gbStyle;
        private RadioButton rbValue;
        private Label labelFraction;
        private Label labelDifference;
        private Label labelValue;
        private RadioButton rbFraction;
        private RadioButton rbDifference;
        private Label labelRatio;
        private RadioButton rbRatio;
        private GroupBox gbAxis;
        private RadioButton rbXRun;
        private RadioButton rbXValue;
        private GroupBox gbLabel;
        private RadioButton rbRun;
        private RadioButton rbSymbol;
        private ToolTip toolTip1;
        private Button bHelp;
        private CheckBox checkBoxNormalised;
        private BelneLia.Common.Library.ProgressBox progressBox;
        #endregion
        /// <summary>
        /// Turns off load and save on the plot container and wraps the new PlotSupport in a
        /// PlotterCallBacks object that sends point tracking to PlotterPointTrackCallBack; _plot
        /// must exist before the callbacks object that takes it.
        /// </summary>
        public CorrelationPlotForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            Ethylene.Common.ECHelpSupport.SetConfigHelpTopic(this, "Actual_vs_Correlated_Plot");
            this.plotContainer.AllowLoad = false;
            this.plotContainer.AllowSave = false;
			this.plotContainer.PlotControl.AutoFramePosition = false;
			_plot = new PlotSupport(plotContainer);
            _callbacks = new PlotterCallBacks(_plot);
            _callbacks.OnPointTrackCallBack = new PlotterPointTrackCallBack(PlotterPointTrackCallBack);
            this.plotContainer.PlotControl.PointTrackCallback = _callbacks;
        }

        /// <summary>
        /// Builds the hover text for a tracked point, showing both axis titles and values to five
        /// significant digits. On the run x axis, dX is the 1-based run number, so it is truncated
        /// and reduced by one to index _simulations (dX 3.7 gives seq 2), and the x part shows that
        /// run's Item(2) string instead. Positions outside the run list keep the numeric text.
        /// </summary>
        public void PlotterPointTrackCallBack(PlotterGraph graph, EPAxisID fixedAxisId, Int32 iX, Int32 iY,
            ref double dX, ref double dY, ref double dZ, TrackStatus status, ref String text)
        {
            text = String.Format( CultureInfo.CurrentCulture, "{0} = {1:G5}, {2} = {3:G5}", 
                _plot.GetSelectedGraph().GetAxisTitle(EPAxisID.PAI_X_1), dX,
                _plot.GetSelectedGraph().GetAxisTitle(EPAxisID.PAI_Y_1), dY);
            if (rbXValue.Checked) return;
            int seq = (int)dX - 1;

            if (seq < 0 || seq >= _simulations.Count) return;
            text = String.Format(CultureInfo.CurrentCulture, "{0} = {1}, {2} = {3:G5}",
                _plot.GetSelectedGraph().GetAxisTitle(EPAxisID.PAI_X_1), _simulations[seq].Item(2),
                _plot.GetSelectedGraph().GetAxisTitle(EPAxisID.PAI_Y_1), dY);
        }

        /// <summary>
        /// Adds each output that has a correlation, in StandardFurnaceOutputs order, then the two
        /// derived entries. plot_Click and allOrNone_Click rely on Total composition and H:C Ratio
        /// being the last two items.
        /// </summary>
        public void SetCorrelations( CorrelationFormulaSet set )
        {
            _correlations = set;
            foreach( String name in FurnaceSupport.StandardFurnaceOutputs )
            {
                if( _correlations.Correlation( name ) != null )
                    outputs.Items.Add( name );
            }
            outputs.Items.Add( "Total composition" );
            outputs.Items.Add( "H:C Ratio" );
        }

        /// <summary>
        /// Stores the run list and data, then builds the tree: furnace type root, Regressed and
        /// Unregressed groups, feed type, feed, and one checkable leaf per run tagged with its run
        /// index. Building stops early when the run list or regression set name is missing, or when
        /// the furnace type or regression set is not found.
        /// </summary>
        public void SetRawData( List<FurnaceSimulationInfo> simulationInfos, double[,] data, String regressionSetName )
        {
            _data = data;
            _simulations = simulationInfos;
            _regressionSetName = regressionSetName;

            if (_simulations == null || String.IsNullOrEmpty(_regressionSetName)) return;

            // BeginUpdate stops repainting while many nodes are added; the finally block runs
            // EndUpdate on the early returns too.
            simulations.BeginUpdate();
            try
            {
                // The furnace type is taken from the first run and used for all runs.
                String furnaceTypeName = _simulations[0].Item(0);
                FurnaceType furnaceType = ECSupport.GetFurnaceTypeByName(furnaceTypeName);
                if (furnaceType == null) return;
                RegressionDataSet dataset = furnaceType.GetRegressionSetByName(_regressionSetName);
                if (dataset == null) return;

                TreeNode root = simulations.Nodes.Add(furnaceTypeName);
                TreeNode usedRoot = new TreeNode("Regressed");
                TreeNode unusedRoot = new TreeNode("Unregressed");
                TreeNode feedTypeNode, unusedFeedTypeNode, feedNode, propertyNode;
                TreeNode[] nodes;
                TreeNodeCollection usedRootNodes = usedRoot.Nodes;
                TreeNodeCollection unusedRootNodes = unusedRoot.Nodes;

                for( int i=0; i<_simulations.Count; i++ )
                {
                    String feedType = _simulations[i].Item(1);
                    // Feed type nodes are found by a prefixed Name, so Regressed and Unregressed
                    // each keep their own node. A new node joins its group only when a feed is
                    // first added under it, so a feed type with no runs in a group does not show
                    // there.
                    nodes = usedRootNodes.Find( "used" + feedType, false );
                    if (nodes == null || nodes.Length == 0)
                    {
                        feedTypeNode = new TreeNode(feedType);
                        feedTypeNode.Name = "used" + feedType;
                    }
                    else feedTypeNode = nodes[0];

                    nodes = unusedRootNodes.Find("unused" + feedType, false);
                    if (nodes == null || nodes.Length == 0)
                    {
                        unusedFeedTypeNode = new TreeNode(feedType);
                        unusedFeedTypeNode.Name = "unused" + feedType;
                    }
                    else unusedFeedTypeNode = nodes[0];

                    FeedTypeInputWeight feedTypeInputWeight = dataset.GetFeedstockTypeWeight( feedType );
                    // Runs whose feed type has no weight entry in the regression set are left out
                    // of the tree.
                    if( feedTypeInputWeight == null ) continue;

                    String feed = _simulations[i].Item(2);
                    FeedstockInputWeight fitw = feedTypeInputWeight.GetFeedstockWeight(feed);
                    // A feed counts as regressed only if it has a weight entry with a positive
                    // total weight.
                    bool includedFeed = fitw != null && fitw.TotalWeight > 0 ;
                    if (includedFeed)
                    {
                        // Screening moves the run to Unregressed if any output with a screening
                        // parameter breaks an enabled limit. For example, MinChecked with MinValue
                        // 20 and a simulated value of 18 fails. The loop stops at the first
                        // failure.
                        for (int j = 0; j < _correlations.Outputs.Count; j++)
                        {
                            String key = _correlations.Outputs[j];
                            if (dataset.ScreeningParameters.ContainsKey(key))
                            {
                                ScreeningParameter sp = dataset.ScreeningParameters[key];
                                double value = _data[_correlations.Inputs.Count + j, i];
                                if ((sp.MinChecked && sp.MinValue > value) || (sp.MaxChecked && sp.MaxValue < value))
                                {
                                    includedFeed = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (includedFeed)
                    {
                        nodes = feedTypeNode.Nodes.Find("used" + feed, false);
                        if (nodes != null && nodes.Length != 0) feedNode = nodes[0];
                        else
                        {
                            feedNode = new TreeNode(feed);
                            feedNode.Name = "used" + feed;
                            feedTypeNode.Nodes.Add(feedNode);
                            if (!usedRootNodes.Contains(feedTypeNode))
                            {
                                usedRootNodes.Add(feedTypeNode);
                                feedTypeNode.Expand();
                            }
                        }
                    }
                    else
                    {
                        nodes = unusedFeedTypeNode.Nodes.Find("unused" + feed, false);
                        if (nodes != null && nodes.Length != 0) feedNode = nodes[0];
                        else
                        {
                            feedNode = new TreeNode(feed);
                            feedNode.Name = "unused" + feed;
                            unusedFeedTypeNode.Nodes.Add(feedNode);
                            if (!unusedRootNodes.Contains(unusedFeedTypeNode))
                            {
                                unusedRootNodes.Add(unusedFeedTypeNode);
                            }
                        }
                    }

                    String runName = _simulations[i].Item(3);
                    // The key joins the run index and run name, so repeated run names under one
                    // feed stay separate. Tag holds the index that AddSelectedNodes returns and
                    // that selects the column of _data.
                    propertyNode = feedNode.Nodes.Add( i.ToString(CultureInfo.InvariantCulture) + runName, runName );
                    propertyNode.Tag = i;
                }

                // Each group is attached only if it received a node; Regressed is expanded and
                // Unregressed is left collapsed.
                if (usedRoot.Nodes.Count > 0)
                {
                    root.Nodes.Add(usedRoot);
                    usedRoot.Expand();
                }
                if (unusedRoot.Nodes.Count > 0) root.Nodes.Add(unusedRoot);

                // Numbering runs once all nodes exist prefixes each leaf with its 1-based index,
                // matching the run numbers used for x values and point labels in plot_Click.
                NumberLeaves(simulations.Nodes);
                root.Expand();
                root.EnsureVisible();
            }
            finally
            {
                simulations.EndUpdate();
            }
        }

        public IMessage Log
        {
            get { return _log; }
            set { _log = value; }
        }

        /// <summary>
        /// Recurses into every node that has children and prefixes the leaves that carry a run
        /// index; for example, Tag 4 with text "Base" becomes "5 Base". A second call would add a
        /// second prefix.
        /// </summary>
        void NumberLeaves( TreeNodeCollection nodes )
        {
            if (nodes != null)
            {
                foreach( TreeNode node in nodes )
                {
                    if (node.Nodes != null && node.Nodes.Count > 0) NumberLeaves(node.Nodes);
                    else if (node.Tag != null)
                        node.Text = ((int)node.Tag+1).ToString( CultureInfo.CurrentCulture ) + " " + node.Text;
                }
            }
        }

        /// <summary>
        /// Evaluates the correlation set for every run and caches the results; later calls return
        /// at once, so the cache reflects the data present at the first plot. For each run, the
        /// input and simulated output columns of _data are copied out and passed to SetData and
        /// SetSimulatedOutputData. OutputData(j) and NormalisedValues are then read back per
        /// output.
        /// </summary>
        void PrepareFits()
        {
            if (_fitted != null)
                return;
            _fitted = new double[_correlations.Outputs.Count, _simulations.Count];
            _normalised = new double[_correlations.Outputs.Count, _simulations.Count];
            _totalComposition = new double[_simulations.Count];
			double[] inputs = new double[_correlations.Inputs.Count];
			double[] outputs = new double[_correlations.Outputs.Count];
			
            this.progressBox.Upper = _simulations.Count;
            progressBox.Visible = true;
            try
            {
                for (int i = 0; i < _simulations.Count; i++)
                {
                    // Every 200 runs the progress is updated and window messages are pumped, so
                    // the window keeps responding during long evaluations.
                    if (i % 200 == 0)
                    {
                        progressBox.Value = (double)i;
                        Application.DoEvents();
                    }
                    _totalComposition[i] = 0;
                    for (int j = 0; j < inputs.Length; j++)
                        inputs[j] = _data[j, i];
                    for (int j = 0; j < outputs.Length; j++)
                        outputs[j] = _data[j + inputs.Length, i];

                    _correlations.SetData(inputs);
                    _correlations.SetSimulatedOutputData(outputs);
                    double[] fits = _correlations.NormalisedValues();
                    for (int j = 0; j < _correlations.Outputs.Count; j++)
                    {
                        double value = _correlations.OutputData(j);
                        _fitted[j, i] = value;
                        _normalised[j, i] = fits[j];
                        if (ComponentList.SpyroList.GetComponentByName(_correlations.Outputs[j]) != null)
                            _totalComposition[i] += value;
                    }
                }
            }
            finally
            {
                // The progress box is hidden even if an evaluation throws.
                progressBox.Visible = false;
            }
        }
        private void close_Click(object sender, EventArgs e)
        {
            _plot.Clear();
            Close();
        }
        /// <summary>
        /// With nothing checked, checks every item except the last one, H:C Ratio; with anything
        /// checked, unchecks all items.
        /// </summary>
        private void allOrNone_Click(object sender, EventArgs e)
        {
            if (outputs.CheckedItems.Count == 0)
            {
                for (int i = 0; i < outputs.Items.Count-1; i++)
                    outputs.SetItemChecked(i,true);
            }
            else
            {
                for (int i = 0; i < outputs.Items.Count; i++)
                    outputs.SetItemChecked(i,false);
            }
        }
        /// <summary>
        /// Returns the Tag indices of checked leaves in tree order, grouped as the tree shows them
        /// rather than sorted by run index.
        /// </summary>
        List<int> SelectedRuns()
        {
            List<int> runs = new List<int>();
            AddSelectedNodes( runs, simulations.Nodes );
            return runs;
        }
        private enum Style
        {
            Value,
            Difference,
            Fraction,
            Ratio
        }
        /// <summary>
        /// Only leaves are collected: a checked branch adds nothing itself, and a checked leaf
        /// without a Tag is skipped.
        /// </summary>
        void AddSelectedNodes( List<int> list, TreeNodeCollection nodes )
        {
            foreach( TreeNode node in nodes )
            {
                if (node.Nodes != null && node.Nodes.Count > 0) AddSelectedNodes(list, node.Nodes);
                else if (node.Checked && node.Tag != null) list.Add((int)node.Tag);
            }
        }
        /// <summary>
        /// Draws one scatter line for each checked output that has a correlation, or is a derived
        /// entry, over the runs checked in the tree. x is either the simulated value or the run
        /// number, and y is chosen by the Style radio buttons. Failures while computing H:C ratios
        /// are collected and shown in one warning after plotting.
        /// </summary>
        private void plot_Click(object sender, EventArgs e)
		{
            PlotterGraph graph;
            PlotterLine line;
            Style style;
            bool hadErrors = false;
			bool hasErrors = false;
			List<String> errorOutputs = new List<string>();

            //The plot is potentially two lines, so we set an hourglass
            if (WaitCursor.IsWaiting()) return;
            WaitCursor.BeginWait();
			
            // The finally block calls EndWait even if plotting throws; the DoEvents calls here and
            // in PrepareFits can deliver clicks while the wait is active.
            try
            {
                System.Windows.Forms.Application.DoEvents();
                // The radio buttons are tested in order, so Ratio is the fallback when none of the
                // first three is checked.
                if (rbValue.Checked) style = Style.Value;
                else if (rbDifference.Checked) style = Style.Difference;
                else if (rbFraction.Checked) style = Style.Fraction;
                else style = Style.Ratio;
                _plot.Clear();

                bool findRatio = false;
                for (int i = 0; i < outputs.CheckedIndices.Count; i++)
                {
                     // If "H:C Ratio" is checked anywhere in the list, findRatio is set once for
                     // the whole plot, before any line is drawn; only the H:C Ratio line is
                     // computed from it.
                     findRatio = outputs.CheckedItems[i].ToString() == "H:C Ratio";
                    if (findRatio)
                    {
                        break;
                    }
                }

                // All lines for this click go onto one new scatter graph, drawn after the previous
                // plot is cleared.
                graph = _plot.NewGraph( 0f, 1.0f, 0f, 1.0f, PlotStyle.PS_SCATTER_XY, null, TitlePos.TITLEPOS_Centre, AnnotatePos.ANNPOS_Middle, true );

                // min and max cover both x and y of every point plotted so far across all outputs,
                // so the diagonal and the value axes share one square range.
                double? min = null;
                double? max = null;
                PrepareFits();
                foreach (int index in outputs.CheckedIndices)
                {
                    hasErrors = false; 
                    // i is the output's position in the correlation set; the two derived entries
                    // take their values from the branches below instead.
                    int i = _correlations.Outputs.IndexOf(outputs.Items[index].ToString());
                    string unit = string.Empty; 
                    UnitConverter units = null;
					bool totalComposition = outputs.Items[index].ToString() == "Total composition";
                    double[,] values = (this.checkBoxNormalised.Checked) ? _normalised : _fitted;
                    double firstValue = double.NaN;
					double secondValue = double.NaN;
					if (totalComposition || findRatio || _correlations.Correlation(i) != null)   
                    {
                        line = graph.NewLine();

                        // Composition outputs are labelled in wt%. Other outputs take the external
                        // unit of their SpyroOutputs entry, unless that is the unity unit or has
                        // no name.
                        if (totalComposition)
                        {
                            unit = " (wt%)";
                        }
                        else if (FurnaceSupport.CompositionNames.Contains(outputs.Items[index].ToString()))
                        {
                            unit = " (wt%)";
                        }
                        else
                        {
                            SpyroIOParam sip = ECSupport.GetSpyroIOEntryByKey(
                                ECSupport.SpyroOutputs, outputs.Items[index].ToString());
                            if (sip != null)
                            {
                                units = sip.UnitSet.Display;
                                if (units != null && units != Ethylene.Common.Units.Unity.Display && !String.IsNullOrEmpty(units.ExternalUnit))
                                    unit = " (" + units.ExternalUnit + ")";
                            }
                        }

                        // Falling back to the unity converter means every output has a converter
                        // for the External calls below.
                        if (units == null) units = Ethylene.Common.Units.Unity.Display;
                        line.SetLineOptions( LineType.LT_POINT, FillStyle.FS_SOLID, outputs.Items[index].ToString() + unit );
                        line.LineStyle = LineStyle.LS_SOLID;
                        // Without symbol labelling, points have no symbol and carry their run
                        // number as text instead.
                        if (!rbSymbol.Checked) line.SymbolType = SymbolType.SC_NULLSYMBOL;

						foreach( int run in SelectedRuns() )
						{
							double x;
							double y = 0;

                            // Total composition compares the summed correlated components against
                            // 100; a sum of 99.2 gives a Difference of -0.8 and a Ratio of 0.992.
                            if (totalComposition)
                            {
                                firstValue = _totalComposition[run];
                                secondValue = 100.0;
                            }
                            // For each run, the H:C ratio loads correlated and simulated fractions
                            // into two FullCharacterisation objects, normalises both and reads
                            // their HydrogenCarbonRatio.
                            if (findRatio && outputs.Items[index].ToString() == "H:C Ratio")
                            {
                                FullCharacterisation correlatedComposition = new FullCharacterisation();
                                FullCharacterisation simulatedComposition = new FullCharacterisation();
                                // Skips the last two list items, Total composition and H:C Ratio.
                                // Outputs unknown to FullCharacterisation are ignored, and
                                // arithmetic failures mark this output for the error report.
                                for (int j = 0; j < outputs.Items.Count - 2; j++)
                                {
                                    try
                                    {
                                        String outputName = outputs.Items[j].ToString();
                                        int k = _correlations.Outputs.IndexOf(outputName);
                                        ComponentEntry ce;
                                        ce = correlatedComposition.GetComponentByName(outputName);
                                        if ( ce != null)
                                        {
                                          ce.ComponentFraction = values[k, run];
                                        }
                                        ce = simulatedComposition.GetComponentByName(outputName);
                                        if ( ce != null )
                                        {
                                            ce.ComponentFraction = _data[k + _correlations.Inputs.Count, run];
                                        }
                                    }
                                    catch (ArithmeticException) { hasErrors = true; }
                                }
                                correlatedComposition.Normalise(false);
                                simulatedComposition.Normalise(false);
                                firstValue = correlatedComposition.HydrogenCarbonRatio;
                                secondValue = simulatedComposition.HydrogenCarbonRatio;
                            }
                            else if (!totalComposition)
                            {
                                // Plain outputs plot the cached correlated value, normalised or
                                // not, against the simulated value at row i plus the input count.
                                firstValue = values[i, run];
                                secondValue = _data[i + _correlations.Inputs.Count, run];
                            }
                            // x is the simulated value in display units, or the 1-based run number
                            // that NumberLeaves shows in the tree.
                            if (rbXValue.Checked) x = units.External( secondValue );
                            else x = run + 1;               
                            if (!Double.IsInfinity(firstValue) && !Double.IsNaN(firstValue))
                            {
                                // The default case covers Value. Fraction and Ratio skip the point
                                // when the simulated value is 0. For example, correlated 10.5
                                // against simulated 10 gives Fraction 0.05 and Ratio 1.05, both
                                // unitless, while Value and Difference are converted to display
                                // units.
                                switch (style)
                                {
                                    default: y = units.External(firstValue); break;
                                    case Style.Fraction:
                                        if (secondValue == 0) continue;
                                        y = (firstValue - secondValue) / secondValue; 
                                        break;
                                    case Style.Difference: y = units.External(firstValue - secondValue); break;
                                    case Style.Ratio:
                                        if (secondValue == 0) continue;
                                        y = firstValue / secondValue; 
                                        break;
                                }
                            }

							if(rbSymbol.Checked) line.Point( x, y );
							else line.Point( x, y, (run+1).ToString( CultureInfo.CurrentCulture ) );
							
							// Both limits start from the first point's x and then take the smaller
							// or larger of x and y.
							if( !min.HasValue ) min = x;
							min = Math.Min( min.Value, Math.Min( x, y ) );
							if( !max.HasValue ) max = x;
							max = Math.Max( max.Value, Math.Max( x, y ) );
						}
						
                        // hasErrors is reset at the start of each output, so only outputs whose
                        // own evaluation failed are listed.
                        if (hasErrors)
                        {
                            hadErrors = true;
                            errorOutputs.Add(outputs.Items[index].ToString());
                        }
						
                        // Draw the diagonal
                        if (style == Style.Value && min.HasValue && max.HasValue && rbXValue.Checked)
                        {
                            line = graph.NewLine();
                            line.SetLineOptions( LineType.LT_POINT, FillStyle.FS_SOLID, null );
                            line.LineStyle = LineStyle.LS_PARTIAL;
                            line.SymbolType = SymbolType.SC_NULLSYMBOL;
                            line.Point( min.Value, min.Value );
                            line.Point( max.Value, max.Value );
                        }
						
                        // Only the Value style with the value x axis uses the shared min and max
                        // as equal X and Y ranges; every other case passes 0 and 0 as limits.
                        if( rbXValue.Checked )
						{
                            if (rbValue.Checked && min.HasValue && max.HasValue)
                            {
                                graph.Axis(PlotAxis.X1, min.Value, max.Value, AxisType.AT_LINEAR, false, true,
                                    Color.Black, "Spyro simulated value", null, null);
                                graph.Axis(PlotAxis.Y1, min.Value, max.Value, AxisType.AT_LINEAR, false, true,
                                    Color.Black, style.ToString(), null, null);
                            }
                            else
                            {
                                graph.Axis(PlotAxis.X1, 0, 0, AxisType.AT_LINEAR, false, true,
                                    Color.Black, "Spyro simulated value", null, null);
                                graph.Axis(PlotAxis.Y1, 0, 0, AxisType.AT_LINEAR, false, true,
                                    Color.Black, style.ToString(), null, null);
                            }
						}
						else
						{
                            graph.Axis(PlotAxis.X1, 0, 0, AxisType.AT_LINEAR, false, true,
                                Color.Black, "Spyro simulation number", null, null);
                            graph.Axis(PlotAxis.Y1, 0, 0, AxisType.AT_LINEAR, false, true,
                                Color.Black, style.ToString(), null, null);
						}
                        _plot.Refresh();
                    }
                }
            }
            finally
            {
                WaitCursor.EndWait();
            }

            // The warning appears after the cursor is restored. It lists the failed outputs four
            // to a line, separated by tabs, so five names give one line of four and one line of
            // one.
            if (hadErrors)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Errors occurred in evaluating the following outputs:\r\n\n");
                for (int i = 0; i < errorOutputs.Count; i += 4)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (i + j >= errorOutputs.Count) break;
                        builder.Append(errorOutputs[i + j] + "\t");
                    }
                    builder.Append("\r\n");
                }
                Support.MessageBoxShow(this, builder.ToString(), "Correlation evaluation errors",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copies a node's check state to its direct children. Setting each child's Checked raises
        /// AfterCheck again, so the change spreads through the whole subtree.
        /// </summary>
        static void SetCheck(TreeNode node)
        {
            if (node.Nodes != null)
                foreach (TreeNode child in node.Nodes)
                    child.Checked = node.Checked;
        }

        private void simulations_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SetCheck(e.Node);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            Ethylene.Common.ECHelpSupport.ShowConfigHelpTopic(this, "Actual_vs_Correlated_Plot");
        }

        private void outputs_ItemCheck(object sender, ItemCheckEventArgs e)
        {

        }
		
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            // The tooltip's entries are removed and the field is cleared only when disposing, so
            // the finalizer path does not touch the managed tooltip.
            if (disposing && toolTip1 != null)
            {
                toolTip1.RemoveAll();
                toolTip1 = null;
            }
            base.Dispose(disposing);
        }
		
        /// <summary>
        /// Designer layout: resources supply positions and texts, and handlers are wired here.
        /// rbValue, rbXValue, rbSymbol and checkBoxNormalised start checked, so the first plot
        /// shows normalised correlated values against simulated values, with symbols and a
        /// diagonal. Plot is the Enter button and Close is the Escape button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorrelationPlotForm));
            this.simulations = new System.Windows.Forms.TreeView();
            this.labelSimulations = new System.Windows.Forms.Label();
            this.close = new System.Windows.Forms.Button();
            this.plot = new System.Windows.Forms.Button();
            this.outputs = new System.Windows.Forms.CheckedListBox();
            this.labelOutputs = new System.Windows.Forms.Label();
            this.allOrNone = new System.Windows.Forms.Button();
            this.plotContainer = new BelneLia.ProcessTools.Plotter.AxPlotContainer();
            this.gbStyle = new System.Windows.Forms.GroupBox();
            this.checkBoxNormalised = new System.Windows.Forms.CheckBox();
            this.labelRatio = new System.Windows.Forms.Label();
            this.rbRatio = new System.Windows.Forms.RadioButton();
            this.labelFraction = new System.Windows.Forms.Label();
            this.labelDifference = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.rbFraction = new System.Windows.Forms.RadioButton();
            this.rbDifference = new System.Windows.Forms.RadioButton();
            this.rbValue = new System.Windows.Forms.RadioButton();
            this.gbAxis = new System.Windows.Forms.GroupBox();
            this.rbXRun = new System.Windows.Forms.RadioButton();
            this.rbXValue = new System.Windows.Forms.RadioButton();
            this.gbLabel = new System.Windows.Forms.GroupBox();
            this.rbRun = new System.Windows.Forms.RadioButton();
            this.rbSymbol = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bHelp = new System.Windows.Forms.Button();
            this.progressBox = new BelneLia.Common.Library.ProgressBox();
            ((System.ComponentModel.ISupportInitialize)(this.plotContainer)).BeginInit();
            this.gbStyle.SuspendLayout();
            this.gbAxis.SuspendLayout();
            this.gbLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // simulations
            // 
            resources.ApplyResources(this.simulations, "simulations");
            this.simulations.CheckBoxes = true;
            this.simulations.Name = "simulations";
            this.simulations.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.simulations_AfterCheck);
            // 
            // labelSimulations
            // 
            resources.ApplyResources(this.labelSimulations, "labelSimulations");
            this.labelSimulations.Name = "labelSimulations";
            // 
            // close
            // 
            resources.ApplyResources(this.close, "close");
            this.close.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.close.Name = "close";
            this.toolTip1.SetToolTip(this.close, resources.GetString("close.ToolTip"));
            this.close.UseVisualStyleBackColor = false;
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // plot
            // 
            resources.ApplyResources(this.plot, "plot");
            this.plot.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.plot.Name = "plot";
            this.toolTip1.SetToolTip(this.plot, resources.GetString("plot.ToolTip"));
            this.plot.UseVisualStyleBackColor = false;
            this.plot.Click += new System.EventHandler(this.plot_Click);
            // 
            // outputs
            // 
            resources.ApplyResources(this.outputs, "outputs");
            this.outputs.CheckOnClick = true;
            this.outputs.FormattingEnabled = true;
            this.outputs.Name = "outputs";
            this.outputs.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.outputs_ItemCheck);
            // 
            // labelOutputs
            // 
            resources.ApplyResources(this.labelOutputs, "labelOutputs");
            this.labelOutputs.Name = "labelOutputs";
            // 
            // allOrNone
            // 
            resources.ApplyResources(this.allOrNone, "allOrNone");
            this.allOrNone.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.allOrNone.Name = "allOrNone";
            this.toolTip1.SetToolTip(this.allOrNone, resources.GetString("allOrNone.ToolTip"));
            this.allOrNone.UseVisualStyleBackColor = false;
            this.allOrNone.Click += new System.EventHandler(this.allOrNone_Click);
            // 
            // plotContainer
            // 
            resources.ApplyResources(this.plotContainer, "plotContainer");
            this.plotContainer.Name = "plotContainer";
            this.plotContainer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("plotContainer.OcxState")));
            // 
            // gbStyle
            // 
            resources.ApplyResources(this.gbStyle, "gbStyle");
            this.gbStyle.Controls.Add(this.checkBoxNormalised);
            this.gbStyle.Controls.Add(this.labelRatio);
            this.gbStyle.Controls.Add(this.rbRatio);
            this.gbStyle.Controls.Add(this.labelFraction);
            this.gbStyle.Controls.Add(this.labelDifference);
            this.gbStyle.Controls.Add(this.labelValue);
            this.gbStyle.Controls.Add(this.rbFraction);
            this.gbStyle.Controls.Add(this.rbDifference);
            this.gbStyle.Controls.Add(this.rbValue);
            this.gbStyle.Name = "gbStyle";
            this.gbStyle.TabStop = false;
            this.toolTip1.SetToolTip(this.gbStyle, resources.GetString("gbStyle.ToolTip"));
            // 
            // checkBoxNormalised
            // 
            resources.ApplyResources(this.checkBoxNormalised, "checkBoxNormalised");
            this.checkBoxNormalised.Checked = true;
            this.checkBoxNormalised.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNormalised.Name = "checkBoxNormalised";
            this.checkBoxNormalised.UseVisualStyleBackColor = true;
            // 
            // labelRatio
            // 
            resources.ApplyResources(this.labelRatio, "labelRatio");
            this.labelRatio.Name = "labelRatio";
            // 
            // rbRatio
            // 
            resources.ApplyResources(this.rbRatio, "rbRatio");
            this.rbRatio.Name = "rbRatio";
            this.rbRatio.UseVisualStyleBackColor = true;
            // 
            // labelFraction
            // 
            resources.ApplyResources(this.labelFraction, "labelFraction");
            this.labelFraction.Name = "labelFraction";
            // 
            // labelDifference
            // 
            resources.ApplyResources(this.labelDifference, "labelDifference");
            this.labelDifference.Name = "labelDifference";
            // 
            // labelValue
            // 
            resources.ApplyResources(this.labelValue, "labelValue");
            this.labelValue.Name = "labelValue";
            // 
            // rbFraction
            // 
            resources.ApplyResources(this.rbFraction, "rbFraction");
            this.rbFraction.Name = "rbFraction";
            this.rbFraction.UseVisualStyleBackColor = true;
            // 
            // rbDifference
            // 
            resources.ApplyResources(this.rbDifference, "rbDifference");
            this.rbDifference.Name = "rbDifference";
            this.rbDifference.UseVisualStyleBackColor = true;
            // 
            // rbValue
            // 
            resources.ApplyResources(this.rbValue, "rbValue");
            this.rbValue.Checked = true;
            this.rbValue.Name = "rbValue";
            this.rbValue.TabStop = true;
            this.rbValue.UseVisualStyleBackColor = true;
            // 
            // gbAxis
            // 
            resources.ApplyResources(this.gbAxis, "gbAxis");
            this.gbAxis.Controls.Add(this.rbXRun);
            this.gbAxis.Controls.Add(this.rbXValue);
            this.gbAxis.Name = "gbAxis";
            this.gbAxis.TabStop = false;
            this.toolTip1.SetToolTip(this.gbAxis, resources.GetString("gbAxis.ToolTip"));
            // 
            // rbXRun
            // 
            resources.ApplyResources(this.rbXRun, "rbXRun");
            this.rbXRun.Name = "rbXRun";
            this.rbXRun.TabStop = true;
            this.rbXRun.UseVisualStyleBackColor = true;
            // 
            // rbXValue
            // 
            resources.ApplyResources(this.rbXValue, "rbXValue");
            this.rbXValue.Checked = true;
            this.rbXValue.Name = "rbXValue";
            this.rbXValue.TabStop = true;
            this.rbXValue.UseVisualStyleBackColor = true;
            // 
            // gbLabel
            // 
            resources.ApplyResources(this.gbLabel, "gbLabel");
            this.gbLabel.Controls.Add(this.rbRun);
            this.gbLabel.Controls.Add(this.rbSymbol);
            this.gbLabel.Name = "gbLabel";
            this.gbLabel.TabStop = false;
            this.toolTip1.SetToolTip(this.gbLabel, resources.GetString("gbLabel.ToolTip"));
            // 
            // rbRun
            // 
            resources.ApplyResources(this.rbRun, "rbRun");
            this.rbRun.Name = "rbRun";
            this.rbRun.TabStop = true;
            this.rbRun.UseVisualStyleBackColor = true;
            // 
            // rbSymbol
            // 
            resources.ApplyResources(this.rbSymbol, "rbSymbol");
            this.rbSymbol.Checked = true;
            this.rbSymbol.Name = "rbSymbol";
            this.rbSymbol.TabStop = true;
            this.rbSymbol.UseVisualStyleBackColor = true;
            // 
            // bHelp
            // 
            resources.ApplyResources(this.bHelp, "bHelp");
            this.bHelp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bHelp.Name = "bHelp";
            this.bHelp.UseVisualStyleBackColor = false;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // progressBox
            // 
            resources.ApplyResources(this.progressBox, "progressBox");
            this.progressBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBox.LineColour = System.Drawing.Color.Blue;
            this.progressBox.Name = "progressBox";
            this.progressBox.Prefix = "Calculating case";
            // 
            // CorrelationPlotForm
            // 
            this.AcceptButton = this.plot;
            this.CancelButton = this.close;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.progressBox);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.gbLabel);
            this.Controls.Add(this.gbAxis);
            this.Controls.Add(this.gbStyle);
            this.Controls.Add(this.plotContainer);
            this.Controls.Add(this.allOrNone);
            this.Controls.Add(this.labelOutputs);
            this.Controls.Add(this.outputs);
            this.Controls.Add(this.plot);
            this.Controls.Add(this.close);
            this.Controls.Add(this.labelSimulations);
            this.Controls.Add(this.simulations);
            this.Name = "CorrelationPlotForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.plotContainer)).EndInit();
            this.gbStyle.ResumeLayout(false);
            this.gbStyle.PerformLayout();
            this.gbAxis.ResumeLayout(false);
            this.gbAxis.PerformLayout();
            this.gbLabel.ResumeLayout(false);
            this.gbLabel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
