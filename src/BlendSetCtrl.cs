/*
 * Lets the user edit the blend sets of a simulation case and generate feedstock blends for each of
 * them. Assigning SimulationCase binds the case's blend sets to the left grid, and each change of
 * selection runs SetGridData, which binds the selected set's feed types, furnace count and
 * component maxima into the controls. Edits are written straight into the current BlendSet and end
 * in SetButtons, which checks the status of the sets and enables Generate, the distribution
 * buttons and the parent form's accept button. Generate runs a BlendGenerator for each set, stores
 * the results in the set's Blends and then adds pure-primary and fill-in blends. The public
 * statics build per-component distributions keyed by feedstock name or by a 1-based number, and
 * GenerateFillInBlends maps those numbers back to feedstocks and blends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using BelneLia.Common.Library;

using BelneLia.Ethylene.Common;
using static BelneLia.Ethylene.Common.Units;
using BelneLia.Ethylene.Common.UI;
using BelneLia.Ethylene.Config.Properties;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;

namespace BelneLia.Ethylene.Config
{
    public partial class BlendSetCtrl : UserControl
    {
        /// <summary>
        /// Copied from the simulation case when it is assigned and set back to null when it is
        /// cleared; the flow validators compare against its limits and Generate uses its name in
        /// messages.
        /// </summary>
        private FurnaceType _furnaceType;
        /// <summary>
        /// Null until a case is assigned; most handlers check it before they touch the blend sets.
        /// </summary>
        private SimulationCase _simulationCase;

        public BlendSetCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter rebuilds the whole view. The generated-blend log is cleared each time, and
        /// the flow labels get the current external mass-flow unit appended even when the value is
        /// null.
        /// </summary>
        public SimulationCase SimulationCase
        {
            get { return _simulationCase; }
            set
            {
                _simulationCase = value;
                // The field is assigned above before any control is reset, so handlers raised by
                // those resets, such as nudNumberOfFurnaces_ValueChanged, already see the new
                // case.
                lbGeneratedBlends.Items.Clear();
                // Only a non-null case binds blend sets and fills the grids; a null case clears
                // the text boxes and sets the furnace count back to its minimum of 1.
                if (_simulationCase != null)
                {
                    _furnaceType = _simulationCase.FurnaceType;
                    tbFurnaceType.Text = _furnaceType.Name;
                    bsBlendSets.DataSource = _simulationCase.BlendSets;
                    SetGridData();
                }
                else
                {
                    _furnaceType = null;
                    bsBlendSets.DataSource = null;
                    tbFurnaceType.Text = "";
                    tbMinFlow.Text = "";
                    tbMaxFlow.Text = "";
                    tbMinTotalFlow.Text = "";
                    tbMaxTotalFlow.Text = "";
                    // This can raise ValueChanged, but that handler returns at once because
                    // _simulationCase is already null here.
                    nudNumberOfFurnaces.Value = 1;
                }
                // The label text is re-read from the resources each time instead of appending to
                // the current text, so repeated assignments do not keep adding the unit.
                String externalUnit = Units.MassFlowrate.Display.ExternalUnit;
                ComponentResourceManager resources = new ComponentResourceManager(typeof(BlendSetCtrl));
                lMinFurnaceFlow.Text = resources.GetString("lMinFurnaceFlow.Text") + " " + externalUnit;
                lMaxFurnaceFlow.Text = resources.GetString("lMaxFurnaceFlow.Text") + " " + externalUnit;
                lMinTotalFlow.Text = resources.GetString("lMinTotalFlow.Text") + " " + externalUnit;
                lMaxTotalFlow.Text = resources.GetString("lMaxTotalFlow.Text") + " " + externalUnit;
                // Runs on both paths, so with no case every action button ends up disabled.
                SetButtons();
            }
        }

        /// <summary>
        /// Shows per-furnace and total flow bounds in display units for the current set. The totals
        /// are the per-furnace flow times NumberOfFurnaces, worked out in internal units before
        /// conversion; for example, a minimum of 10 with 3 furnaces shows 30 in the same unit. With
        /// no current set, only the two total boxes are cleared.
        /// </summary>
        private void SetTotalFlows()
        {
            BlendSet blendSet = (BlendSet)bsBlendSets.Current;
            if (blendSet != null)
            {
                // N2 shows two decimals, and this is the precision the 0.005 snapping tolerance in
                // the flow validators is based on.
                tbMinFlow.Text = Units.MassFlowrate.Display.External(blendSet.MinFlow).ToString("N2", CultureInfo.CurrentCulture);
                tbMaxFlow.Text = Units.MassFlowrate.Display.External(blendSet.MaxFlow).ToString("N2", CultureInfo.CurrentCulture);
                tbMinTotalFlow.Text = Units.MassFlowrate.Display.External(blendSet.MinFlow * blendSet.NumberOfFurnaces).ToString("N2", CultureInfo.CurrentCulture);
                tbMaxTotalFlow.Text = Units.MassFlowrate.Display.External(blendSet.MaxFlow * blendSet.NumberOfFurnaces).ToString("N2", CultureInfo.CurrentCulture);
            }
            else
            {
                tbMinTotalFlow.Text = "";
                tbMaxTotalFlow.Text = "";
            }
        }

        /// <summary>
        /// Binds the controls to the set that is current in the left grid. The feed-type binding
        /// also acts as the "a set is selected" flag: the furnace count, the flow boxes, SetButtons
        /// and the distribution buttons all test bsBlendSet.DataSource.
        /// </summary>
        private void SetGridData()
        {
            // All three checks are needed because the binding source can exist with no rows, and
            // Current is null then.
            if (_simulationCase == null || bsBlendSets.DataSource == null || bsBlendSets.Current == null)
            {
                bsBlendSet.DataSource = null;
            }
            else
            {
                BlendSet blendSet = (BlendSet)bsBlendSets.Current;
                bsBlendSet.DataSource = blendSet.BlendSetFeedTypes;
                // NumericUpDown only takes values from its Minimum to its Maximum (1 to 20 here),
                // so a set with a count outside that range makes this assignment throw. If the
                // value changes, ValueChanged writes it back to the same set.
                nudNumberOfFurnaces.Value = (decimal)blendSet.NumberOfFurnaces;
                bsComponentMaxima.DataSource = blendSet.ComponentMaxima.Composition;
            }
            // The furnace count and the flow boxes are disabled together whenever no set is
            // selected, so their handlers do not run without a current BlendSet.
            nudNumberOfFurnaces.Enabled = bsBlendSet.DataSource != null;
            tbMinFlow.Enabled = nudNumberOfFurnaces.Enabled;
            tbMaxFlow.Enabled = nudNumberOfFurnaces.Enabled;
            SetTotalFlows();
            SetButtons();
        }

        /// <summary>
        /// Works out which actions are allowed and shows why through the error provider. Generate
        /// needs a case, a selected set and at least one set. The distribution buttons also need
        /// the current set to hold blends. The parent form's accept button follows the distribution
        /// buttons and can then be turned off by a set whose status is NoBlendsGenerated.
        /// </summary>
        private void SetButtons()
        {
            // Earlier errors are cleared first, so a message stays only while the loop below finds
            // the same problem again.
            errorProvider1.SetIconAlignment(bGenerate, ErrorIconAlignment.MiddleLeft);
            errorProvider1.SetError(bGenerate, "");
            bGenerate.Enabled = _simulationCase != null && bsBlendSet.DataSource != null && bsBlendSets.Count > 0;
            // The cast is only reached when the feed-type binding is set, and SetGridData sets it
            // only when a current set exists.
            bComponentDistribution.Enabled = _simulationCase != null && bsBlendSet.DataSource != null &&
                ((BlendSet)bsBlendSets.Current).Blends.Blends.Count > 0;
            bOverallDistribution.Enabled = bComponentDistribution.Enabled;
            Button acceptButton = null;
            // The accept button is only handled when this control sits directly on a Form; when it
            // is nested in another container, only the control's own buttons are updated.
            if (this.Parent is Form)
            {
                acceptButton = (Button)((Form)this.Parent).AcceptButton;
                if (acceptButton != null)
                {
                    acceptButton.Enabled = bComponentDistribution.Enabled;
                    errorProvider1.SetError(acceptButton, "");
                }
            }
            if (_simulationCase != null)
            {
                foreach (BlendSet blendSet in _simulationCase.BlendSets)
                {
                    // Once one set has disabled Generate, the loop stops, so only the first
                    // offending set is named. NoBlendsGenerated does not disable Generate, so
                    // checking goes on past it.
                    if (!bGenerate.Enabled)
                    {
                        break;
                    }
                    // The set that is current while the grid's new-row placeholder is selected is
                    // skipped, so the row being entered there does not block Generate.
                    if (blendSet != (BlendSet)bsBlendSets.Current || dgvBlendSets.SelectedRows.Count <= 0 ||
                        dgvBlendSets.SelectedRows[0].Index != dgvBlendSets.NewRowIndex)
                    {
                        switch (blendSet.Status)
                        {
                            case BlendSet.BlendSetStatus.BadName:
                                errorProvider1.SetError(bGenerate, string.Format(CultureInfo.CurrentCulture, Resources.InvalidBlendSetName, blendSet.Name));
                                bGenerate.Enabled = false;
                                break;

                            case BlendSet.BlendSetStatus.NoBlends:
                                errorProvider1.SetError(bGenerate, string.Format(CultureInfo.CurrentCulture, Resources.NoBlends, blendSet.Name));
                                bGenerate.Enabled = false;
                                break;

                            case BlendSet.BlendSetStatus.MinOutOfRange:
                                errorProvider1.SetError(bGenerate, string.Format(CultureInfo.CurrentCulture, Resources.BlendMinOutOfRange, blendSet.Name));
                                bGenerate.Enabled = false;
                                break;

                            case BlendSet.BlendSetStatus.MaxOutOfRange:
                                errorProvider1.SetError(bGenerate, string.Format(CultureInfo.CurrentCulture, Resources.BlendMaxOutOfRange, blendSet.Name));
                                bGenerate.Enabled = false;
                                break;

                            // This status only blocks accepting the dialog, not generating. If
                            // several sets have it, the message names the last one the loop
                            // reaches.
                            case BlendSet.BlendSetStatus.NoBlendsGenerated:
                                if (acceptButton != null)
                                {
                                    errorProvider1.SetIconAlignment(acceptButton, ErrorIconAlignment.MiddleLeft);
                                    errorProvider1.SetError(acceptButton, string.Format(CultureInfo.CurrentCulture, Resources.NoGeneratedBlends, blendSet.Name));
                                    acceptButton.Enabled = false;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            if (acceptButton != null)
            {
                // The accept button stays enabled only when the distribution buttons are enabled,
                // no set lacks generated blends, and Generate is still enabled after the status
                // checks.
                acceptButton.Enabled &= bGenerate.Enabled;
            }
        }

        /// <summary>
        /// Writes the new count straight into the current set. Because the totals depend on it,
        /// both total boxes and the feed-type grid are redrawn.
        /// </summary>
        private void nudNumberOfFurnaces_ValueChanged(object sender, EventArgs e)
        {
            if (_simulationCase != null)
            {
                BlendSet blendSet = (BlendSet)bsBlendSets.Current;
                if (blendSet != null)
                {
                    blendSet.NumberOfFurnaces = (int)nudNumberOfFurnaces.Value;
                    SetTotalFlows();
                    // Refresh repaints the feed-type grid so its bound values are drawn again
                    // after the set has changed.
                    dgvBlendSet.Refresh();
                    SetButtons();
                }
            }
        }

        private void dgvBlendSets_SelectionChanged(object sender, EventArgs e)
        {
            SetGridData();
        }

        /// <summary>
        /// The row the user just started is the binding source's current item, so it is handed to
        /// the case to be initialised before its feed types are bound.
        /// </summary>
        private void dgvBlendSets_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            BlendSet blendSet = (BlendSet)bsBlendSets.Current;
            _simulationCase.InitialiseBlendSet(blendSet);
            SetGridData();
        }

        /// <summary>
        /// Regenerates the blends of every set in the case, not only the selected one, and writes a
        /// log to the list box and to DBSupport. For each set it clears the old blends, runs the
        /// generator, adds pure primaries, then adds fill-in blends. A message box warns when no
        /// set ends up with any blend.
        /// </summary>
        private void bGenerate_Click(object sender, EventArgs e)
        {
            int totalCount = 0;
            lbGeneratedBlends.Items.Clear();
            lbGeneratedBlends.Refresh();
            // WaitCursor is tied to the parent form for the whole loop and is disposed at the end
            // of the using block.
            using (new WaitCursor(this.ParentForm))
            {
                foreach (BlendSet blendSet in _simulationCase.BlendSets)
                {
                    FeedstockBlends blends = blendSet.Blends;
                    // Old blends are removed before generating, so a set that now produces nothing
                    // is left empty and SetButtons flags it as NoBlendsGenerated.
                    blends.Clear();
                    BlendGenerator blendGenerator = new BlendGenerator(DBSupport.Log);
                    ComponentDistributions compositions = new ComponentDistributions();
                    ComponentDistribution distribution;
                    List<BlendSetFeedType> basePrimaries = new List<BlendSetFeedType>();
                    foreach (BlendSetFeedType blendSetFeedType in blendSet.BlendSetFeedTypes)
                    {
                        FeedstockType feedstockType = blendSetFeedType.FeedType;
                        // A feed type with no feedstocks only logs a warning and adds no min/max
                        // rules, so the generator gets no rule for it.
                        if (feedstockType.Feedstocks.Count == 0)
                        {
                            String text = string.Format(CultureInfo.CurrentCulture, Resources.BlendFeedstockTypeNoFeedstocks, feedstockType.Name);
                            lbGeneratedBlends.Items.Add(text);
                            DBSupport.AddWarningMsg(text);
                        }
                        else
                        {
                            // A feed type counts as a base primary when it may make up at least
                            // 95% of the blend and the other types' minimums together need no more
                            // than 5%. For example, a maximum of 0.97 with other minimums 0.02 and
                            // 0.01 (sum 0.03) qualifies, so its feedstocks can stand alone as
                            // blends.
                            if (blendSetFeedType.MaxEffectiveFraction >= 0.95)
                            {
                                double sumOtherMinFractions = 0;
                                foreach (BlendSetFeedType other in blendSet.BlendSetFeedTypes)
                                {
                                    if (other != blendSetFeedType)
                                    {
                                        sumOtherMinFractions += other.MinEffectiveFraction;
                                    }
                                }
                                if (sumOtherMinFractions <= 0.05)
                                {
                                    basePrimaries.Add(blendSetFeedType);
                                }
                            }
                            foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                            {
                                // A feedstock is dropped only when removing ignored components and
                                // skipping feedstocks are both on and its ignored percentage is
                                // above the threshold; in every other case it is kept.
                                if (!_simulationCase.RemoveIgnoredComponents || !_simulationCase.SkipFeedstocks ||
                                    feedstock.FullAnalysis.PercentIgnored <= _simulationCase.SkipThreshold)
                                {
                                    foreach (ComponentEntry compEntry in feedstock.FullAnalysis.Composition)
                                    {
                                        if (compositions.ContainsKey(compEntry.Component))
                                        {
                                            distribution = compositions[compEntry.Component];
                                        }
                                        else
                                        {
                                            distribution = new ComponentDistribution();
                                        }
                                        distribution.Add(feedstock.Name, compEntry.ComponentFraction);
                                        // Storing the distribution back is what adds a newly
                                        // created one to the map; for an existing one it only
                                        // stores the same entry again.
                                        compositions[compEntry.Component] = distribution;
                                    }
                                    // The generator can only apply feed-type rules to feedstocks
                                    // registered here with their type's name.
                                    blendGenerator.FeedstockFeedtypes.Add(feedstock.Name, feedstockType.Name);
                                }
                            }
                            // Each feed type with feedstocks adds exactly one minimum rule and one
                            // maximum rule, using the effective fractions from its row in the
                            // grid.
                            blendGenerator.Rules.Add(new BlendGeneratorFeedTypeMinimumRule(feedstockType.Name, blendSetFeedType.MinEffectiveFraction));
                            blendGenerator.Rules.Add(new BlendGeneratorFeedTypeMaximumRule(feedstockType.Name, blendSetFeedType.MaxEffectiveFraction));
                        }
                    }
                    foreach (ComponentEntry entry in blendSet.ComponentMaxima.Composition)
                    {
                        // A component maximum of 100 means no limit and adds no rule; this is also
                        // the value the maxima grid falls back to for bad entries.
                        if (entry.ComponentFraction < 100)
                        {
                            blendGenerator.Rules.Add(new BlendGeneratorComponentMaximumRule(entry.Component, entry.ComponentFraction));
                        }
                    }
                    blendGenerator.SetComponentDistributions(compositions);
                    Blends generatedBlends = blendGenerator.GenerateBlends(false);
                    // The running blend index is shared by generated, primary and fill-in blends,
                    // so they are stored one after another in that order.
                    int index = 0;
                    if (generatedBlends.Count > 0)
                    {
                        String text;
                        text = string.Format(CultureInfo.CurrentCulture, Resources.BlendsGenerated, _furnaceType.Name, blendSet.Name);
                        DBSupport.AddDebugMsg(text);
                        lbGeneratedBlends.Items.Add(text);
                        foreach (Blend blend in generatedBlends)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("    ");
                            foreach (String feedstock in blend.Keys)
                            {
                                sb.Append(feedstock + "=" + blend[feedstock].ToString("G4", CultureInfo.CurrentCulture) + " ");
                                // Each feedstock of a generated blend is written into the same
                                // column index of the set's blend table, tagged as Generated.
                                blends.SetBlendValue(feedstock, index, blend[feedstock], BlendSource.Generated);
                            }
                            text = sb.ToString();
                            DBSupport.AddDebugMsg(text);
                            lbGeneratedBlends.Items.Add(text);
                            index++;
                        }
                        // Base primaries are added only when the generator produced something, and
                        // only for feedstocks that no generated blend already uses on their own.
                        foreach (BlendSetFeedType blendType in basePrimaries)
                        {
                            foreach (SRFeedstock feedstock in blendType.FeedType.Feedstocks)
                            {
                                bool found = false;
                                foreach (Blend blend in generatedBlends)
                                {
                                    // A one-entry blend for this feedstock is already a pure
                                    // primary, so adding it again would only duplicate it.
                                    if (blend.Count == 1 && blend.ContainsKey(feedstock.Name))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    // A fraction of 1 for a single feedstock describes a blend
                                    // made only of that feedstock.
                                    blends.SetBlendValue(feedstock.Name, index, 1, BlendSource.BasicPrimary);
                                    text = "    Primary: " + feedstock.Name;
                                    DBSupport.AddDebugMsg(text);
                                    lbGeneratedBlends.Items.Add(text);
                                    index++;
                                }
                            }
                        }
                        // Distributions are rebuilt from the stored blends alone, with primaries
                        // left out and numeric keys. That is why the fill-in step is given a
                        // feedstock count of 0: every key there stands for a blend.
                        compositions = GetComponentCompositions(false, _furnaceType, _simulationCase, blends, true);
                        GenerateFillInBlends(blends, 0, compositions, _furnaceType, _simulationCase);
                    }
                    else
                    {
                        String text = string.Format(CultureInfo.CurrentCulture, Resources.NoBlendsGenerated, _furnaceType.Name, blendSet.Name);
                        DBSupport.AddWarningMsg(text);
                        lbGeneratedBlends.Items.Add(text);
                    }
                    // This counts the set's stored blends after primaries and fill-ins, so a set
                    // with only fill-in blends still counts toward the total.
                    totalCount += blendSet.Blends.Blends.Count;
                }
            }
            // The warning shows once, after all sets have been processed.
            if (totalCount == 0)
            {
                Support.MessageBoxShow(this, Resources.NoBlendsWarning, Resources.NoBlendsCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            SetButtons();
        }

        /// <summary>
        /// Builds, for each component, the fractions it has in each source. Sources are the primary
        /// feedstocks (unless ignorePrimaryFeedstocks is set), then the blends. With useNames the
        /// keys are readable names; otherwise they are 1-based numbers, with primaries first in
        /// FeedstockTypes order. For example, 3 kept primaries and 2 summary-assay blends give keys
        /// "1" to "3" and then "4" and "5".
        /// </summary>
        public static ComponentDistributions GetComponentCompositions(bool useNames, FurnaceType furnaceType,
            SimulationCase simulationCase, FeedstockBlends feedstockBlends, bool ignorePrimaryFeedstocks)
        {
            ComponentDistributions result = new ComponentDistributions();
            ComponentDistribution distribution;
            String feedstockName;
            // namesCount is shared by both sections, so blend numbers continue after the
            // primaries; when primaries are ignored it starts the blends at 1.
            int namesCount = 0;
            // The primary feedstocks use the same skip filter and the same order as
            // GetFeedstockBy1Index, which is what lets that method turn a number back into a
            // feedstock.
            if (!ignorePrimaryFeedstocks)
            {
                foreach (FeedstockType feedstockType in furnaceType.FeedstockTypes)
                {
                    foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                    {
                        if (!simulationCase.RemoveIgnoredComponents || !simulationCase.SkipFeedstocks ||
                            feedstock.FullAnalysis.PercentIgnored <= simulationCase.SkipThreshold)
                        {
                            namesCount++;
                            foreach (ComponentEntry compEntry in feedstock.FullAnalysis.Composition)
                            {
                                if (result.ContainsKey(compEntry.Component))
                                {
                                    distribution = result[compEntry.Component];
                                }
                                else
                                {
                                    distribution = new ComponentDistribution();
                                }
                                if (useNames)
                                {
                                    feedstockName = feedstock.Name;
                                }
                                else
                                {
                                    // InvariantCulture keeps the key digits in a form that
                                    // int.Parse with InvariantCulture in GenerateFillInBlends can
                                    // read back.
                                    feedstockName = namesCount.ToString(CultureInfo.InvariantCulture);
                                }
                                distribution.Add(feedstockName, compEntry.ComponentFraction);
                                result[compEntry.Component] = distribution;
                            }
                        }
                    }
                }
            }
            if (feedstockBlends.Blends.Count > 0)
            {
                // In summary-assay mode each blend becomes one blended feedstock made from the
                // table's feedstock names and that blend's fractions.
                if (feedstockBlends.BlendModel == BlendModel.SummaryAssay)
                {
                    for (int i = 0; i < feedstockBlends.Blends.Count; i++)
                    {
                        List<double> fractions = feedstockBlends.Blends[i];
                        SRFeedstock blendedFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(feedstockBlends.FeedstockNames, fractions, furnaceType);
                        // The counter goes up before the null check, so a blend that cannot be
                        // created still uses up its number and later keys still match their blend
                        // positions.
                        namesCount++;
                        if (blendedFeedstock != null)
                        {
                            foreach (ComponentEntry compEntry in blendedFeedstock.FullAnalysis.Composition)
                            {
                                if (result.ContainsKey(compEntry.Component))
                                {
                                    distribution = result[compEntry.Component];
                                }
                                else
                                {
                                    distribution = new ComponentDistribution();
                                }
                                if (useNames)
                                {
                                    feedstockName = feedstockBlends.BlendSources[i] + ": " + blendedFeedstock.Name;
                                }
                                else
                                {
                                    feedstockName = namesCount.ToString(CultureInfo.InvariantCulture);
                                }
                                distribution.Add(feedstockName, compEntry.ComponentFraction);
                                result[compEntry.Component] = distribution;
                            }
                        }
                    }
                }
                else
                {
                    // In this branch each primary feedstock is blended with every blend. The pairs
                    // of one blend share its key, so key n still names blend n-1 after the primaries.
                    foreach (FeedstockType feedstockType in furnaceType.FeedstockTypes)
                    {
                        foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                        {
                            for (int i = 0; i < feedstockBlends.Blends.Count; i++)
                            {
                                List<double> fractions = feedstockBlends.Blends[i];
                                SRFeedstock blendedFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(feedstock,
                                    feedstockBlends.FeedstockNames, fractions, furnaceType);
                                if (blendedFeedstock != null)
                                {
                                    foreach (ComponentEntry compEntry in blendedFeedstock.FullAnalysis.Composition)
                                    {
                                        if (result.ContainsKey(compEntry.Component))
                                        {
                                            distribution = result[compEntry.Component];
                                        }
                                        else
                                        {
                                            distribution = new ComponentDistribution();
                                        }
                                        if (useNames)
                                        {
                                            feedstockName = feedstockBlends.BlendSources[i] + ": " + blendedFeedstock.Name;
                                        }
                                        else
                                        {
                                            feedstockName = (namesCount + i + 1).ToString(CultureInfo.CurrentCulture);
                                        }
                                        distribution.Add(feedstockName, compEntry.ComponentFraction);
                                        result[compEntry.Component] = distribution;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the index-th kept primary feedstock, counting from 1, with the same order and
        /// skip filter as the primary section of GetComponentCompositions, or null when there are
        /// fewer feedstocks. Index 0 and negative numbers also give null.
        /// </summary>
        private static SRFeedstock GetFeedstockBy1Index(int index, FurnaceType furnaceType, SimulationCase simulationCase)
        {
            int namesCount = 0;
            foreach (FeedstockType feedstockType in furnaceType.FeedstockTypes)
            {
                foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                {
                    if (!simulationCase.RemoveIgnoredComponents || !simulationCase.SkipFeedstocks ||
                        feedstock.FullAnalysis.PercentIgnored <= simulationCase.SkipThreshold)
                    {
                        namesCount++;
                        if (namesCount == index)
                        {
                            return feedstock;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Asks ComponentDistributionControl for recommended pairs of sources and adds one new
        /// blend for each pair. A numeric key up to feedstockCount is read as a primary feedstock;
        /// a larger key k is read as blend k - feedstockCount - 1. The keys must use the numbering
        /// of GetComponentCompositions with useNames false.
        /// </summary>
        public static void GenerateFillInBlends(FeedstockBlends feedstockBlends, int feedstockCount,
            ComponentDistributions data, FurnaceType furnaceType, SimulationCase simulationCase)
        {
            List<String> indices = new List<string>();
            List<String> other = new List<string>();
            using (ComponentDistributionControl distributionControl = new ComponentDistributionControl())
            {
                distributionControl.SetDistributions(data);
                // The two lists are filled in parallel: entry i of indices is paired with entry i
                // of other, and both hold numeric keys as strings.
                distributionControl.FindRecommendedBlends(indices, other, simulationCase.FillInLimit);
                // New blends start after the existing ones, so pair i is stored at blend position
                // blendIndex + i.
                int blendIndex = feedstockBlends.Blends.Count;
                for (int i = 0; i < indices.Count; i++)
                {
                    int index = int.Parse(indices[i], CultureInfo.InvariantCulture);
                    int otherIndex = int.Parse(other[i], CultureInfo.InvariantCulture);
                    Dictionary<String, double> fractions = new Dictionary<string, double>();
                    // Three cases follow: both sources primary, one primary and one blend, or both
                    // blends.
                    if (index <= feedstockCount)
                    {
                        SRFeedstock feedstockIndex = GetFeedstockBy1Index(index, furnaceType, simulationCase);
                        if (otherIndex <= feedstockCount)
                        {
                            SRFeedstock feedstockOther = GetFeedstockBy1Index(otherIndex, furnaceType, simulationCase);
                            // Two primaries are mixed 1:1.
                            fractions.Add(feedstockIndex.Name, 1);
                            fractions.Add(feedstockOther.Name, 1);
                        }
                        else
                        {
                            // A primary and a blend are mixed with equal weight: the blend's
                            // fractions are copied and the primary's entry is raised by the
                            // blend's total. For example, blend A=0.6, B=0.4 (total 1) with
                            // primary A gives A=1.6 and B=0.4.
                            double total = 0;
                            for (int j = 0; j < feedstockBlends.FeedstockNames.Count; j++)
                            {
                                double value = feedstockBlends.Blends[otherIndex - feedstockCount - 1][j];
                                fractions[feedstockBlends.FeedstockNames[j]] = value;
                                total += value;
                            }
                            fractions[feedstockIndex.Name] += total;
                        }
                    }
                    else if (otherIndex <= feedstockCount)
                    {
                        SRFeedstock feedStockOther = GetFeedstockBy1Index(otherIndex, furnaceType, simulationCase);
                        double total = 0;
                        for (int j = 0; j < feedstockBlends.FeedstockNames.Count; j++)
                        {
                            // This is the same mix with the roles swapped: here the blend is the
                            // first key of the pair and the primary is the second.
                            double value = feedstockBlends.Blends[index - feedstockCount - 1][j];
                            fractions[feedstockBlends.FeedstockNames[j]] = value;
                            total += value;
                        }
                        fractions[feedStockOther.Name] += total;
                    }
                    else
                    {
                        // The two totals let both blends count equally whatever scale their
                        // fractions are stored in.
                        double totalIndex = 0;
                        double totalOther = 0;
                        for (int j = 0; j < feedstockBlends.FeedstockNames.Count; j++)
                        {
                            totalIndex += feedstockBlends.Blends[index - feedstockCount - 1][j];
                            totalOther += feedstockBlends.Blends[otherIndex - feedstockCount - 1][j];
                        }
                        for (int j = 0; j < feedstockBlends.FeedstockNames.Count; j++)
                        {
                            double valueIndex = feedstockBlends.Blends[index - feedstockCount - 1][j];
                            double valueOther = feedstockBlends.Blends[otherIndex - feedstockCount - 1][j];
                            // Each blend is weighted by the other's total, and the result is
                            // divided by the smaller total. For example, blend 1 A=1 (total 1) and
                            // blend 2 A=0.5, B=0.5 (total 1) give A=(1·1+0.5·1)/1=1.5 and
                            // B=(0·1+0.5·1)/1=0.5.
                            double value = (valueIndex * totalOther + valueOther * totalIndex) / Math.Min(totalIndex, totalOther);
                            // Only feedstocks with a positive share are added, so a new blend does
                            // not list feedstocks that neither parent uses.
                            if (value > 0)
                            {
                                fractions.Add(feedstockBlends.FeedstockNames[j], value);
                            }
                        }
                    }
                    // Every share is stored as BasicFillIn at the new blend's position, so it can
                    // be told apart from generated and primary blends.
                    foreach (String feedstockName in fractions.Keys)
                    {
                        feedstockBlends.SetBlendValue(feedstockName, blendIndex + i, fractions[feedstockName], BlendSource.BasicFillIn);
                    }
                }
            }
        }

        /// <summary>
        /// A changed flow or percentage can change a set's status, so the buttons and error
        /// messages are checked again after each cell edit.
        /// </summary>
        private void dgvBlendSet_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            SetButtons();
        }

        private void bComponentDistribution_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(this))
            {
                BlendSet blendSet = (BlendSet)bsBlendSets.Current;
                // Only the current set's blends are included (primaries ignored), with names as
                // keys so the dialog can label each source.
                ComponentDistributions compDist = GetComponentCompositions(true, _furnaceType, _simulationCase, blendSet.Blends, true);
                ComponentDistributionDlg.Display(this.ParentForm, compDist, blendSet.Name);
            }
        }

        /// <summary>
        /// Parses the per-furnace minimum in display units, converts it to internal units and
        /// checks it against the furnace type's limits. Cancelling keeps the focus in the box until
        /// a valid number is typed. Only a value that passes is stored in the current set and shown
        /// again in the totals.
        /// </summary>
        private void tbMinFlow_Validating(object sender, CancelEventArgs e)
        {
            double flow;
            if (Double.TryParse(tbMinFlow.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out flow))
            {
                // The comparisons below are done in internal units, so the tolerance is converted
                // as well; 0.005 is half of the last digit the N2 display shows.
                flow = Units.MassFlowrate.Display.Internal(flow);
                // snap values within a small tolerance of min or max to that limit
                double tolerance = Units.MassFlowrate.Display.Internal(0.005);
                // This lets a limit that was shown rounded to two decimals be typed back as shown
                // without being rejected as just outside the range.
                if (Math.Abs(flow - _furnaceType.MinFlowrate) < tolerance)
                {
                    flow = _furnaceType.MinFlowrate;
                }
                else if (Math.Abs(flow - _furnaceType.MaxFlowrate) < tolerance)
                {
                    flow = _furnaceType.MaxFlowrate;
                }
                // After snapping, anything still outside the furnace type's range is rejected and
                // the current set is left unchanged.
                if (flow < _furnaceType.MinFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(tbMinFlow, Resources.ValueMustBeGTMin);
                }
                else if (flow > _furnaceType.MaxFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(tbMinFlow, Resources.ValueMustBeLTMax);
                }
                else
                {
                    // Clearing the error before storing removes any icon left from an earlier
                    // failed attempt.
                    errorProvider1.SetError(tbMinFlow, "");
                    ((BlendSet)bsBlendSets.Current).MinFlow = flow;
                    SetTotalFlows();
                    dgvBlendSet.Refresh();
                    SetButtons();
                }
            }
            else
            {
                e.Cancel = true;
                errorProvider1.SetError(tbMinFlow, Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// Does the same as tbMinFlow_Validating for the per-furnace maximum: parse, convert, snap
        /// to a limit within tolerance, check the range, then store it in the current set and
        /// refresh.
        /// </summary>
        private void tbMaxFlow_Validating(object sender, CancelEventArgs e)
        {
            double flow;
            if (Double.TryParse(tbMaxFlow.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out flow))
            {
                // Tolerance and snapping work as in the minimum box: a typed value within 0.005
                // display units of a limit is replaced by that limit.
                flow = Units.MassFlowrate.Display.Internal(flow);
                // snap values within a small tolerance of min or max to that limit
                double tolerance = Units.MassFlowrate.Display.Internal(0.005);
                if (Math.Abs(flow - _furnaceType.MinFlowrate) < tolerance)
                {
                    flow = _furnaceType.MinFlowrate;
                }
                else if (Math.Abs(flow - _furnaceType.MaxFlowrate) < tolerance)
                {
                    flow = _furnaceType.MaxFlowrate;
                }
                if (flow < _furnaceType.MinFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(tbMaxFlow, Resources.ValueMustBeGTMin);
                }
                else if (flow > _furnaceType.MaxFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(tbMaxFlow, Resources.ValueMustBeLTMax);
                }
                else
                {
                    errorProvider1.SetError(tbMaxFlow, "");
                    ((BlendSet)bsBlendSets.Current).MaxFlow = flow;
                    SetTotalFlows();
                    dgvBlendSet.Refresh();
                    SetButtons();
                }
            }
            else
            {
                e.Cancel = true;
                errorProvider1.SetError(tbMaxFlow, Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// Collects the blended compositions of every set that has blends, plus all primary
        /// feedstocks, and opens them in a window that is not modal and is owned by this control.
        /// Each set becomes an active group; the primaries form one inactive group.
        /// </summary>
        private void bOverallDistribution_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(this))
            {
                BlendSets blendSets = new BlendSets();
                foreach (BlendSet blendSet in _simulationCase.BlendSets)
                {
                    FeedstockBlends generated = blendSet.Blends;
                    // Sets without stored blends are left out instead of being shown as empty
                    // groups.
                    if (generated.Blends.Count > 0)
                    {
                        Blends blends = new Blends();
                        blends.Name = blendSet.Name;
                        blends.IsActive = true;
                        for (int i = 0; i < generated.Blends.Count; i++)
                        {
                            SRFeedstock blendedFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(generated.FeedstockNames, generated.Blends[i], _furnaceType);
                            // Blends whose blended feedstock comes back null are skipped; the loop
                            // index still matches BlendSources, so each shown blend keeps its own
                            // source.
                            if (blendedFeedstock != null)
                            {
                                Blend blend = new Blend();
                                blend.Name = blendedFeedstock.Name;
                                blend.Source = generated.BlendSources[i];
                                foreach (ComponentEntry ce in blendedFeedstock.FullAnalysis.Composition)
                                {
                                    blend.Add(ce.Component, ce.ComponentFraction);
                                }
                                blends.Add(blend);
                            }
                        }
                        blendSets.Add(blends);
                    }
                }
                // Unlike generation, this group lists every feedstock of the furnace type, without
                // the skip filter.
                Blends other = new Blends();
                other.Name = "Primary feedstocks";
                other.IsActive = false;
                foreach (FeedstockType feedstockType in _furnaceType.FeedstockTypes)
                {
                    foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                    {
                        Blend blend = new Blend();
                        blend.Name = feedstock.Name;
                        blend.Source = BlendSource.BasicPrimary;
                        foreach (ComponentEntry ce in feedstock.FullAnalysis.Composition)
                        {
                            blend.Add(ce.Component, ce.ComponentFraction);
                        }
                        other.Add(blend);
                    }
                }
                blendSets.Add(other);
                BlendSetVisualise form = new BlendSetVisualise();
                form.BlendSets = blendSets;
                form.Show(this);
            }
        }

        /// <summary>
        /// Ctrl+C with no other modifier copies every line of the log, one per line, whatever is
        /// selected.
        /// </summary>
        private void lbGeneratedBlends_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.C)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Object o in lbGeneratedBlends.Items)
                {
                    sb.AppendLine(o.ToString());
                }
                Clipboard.SetText(sb.ToString());
            }
        }

        /// <summary>
        /// Toggles the component-maxima grid, which is shown as a drop-down below its button. Its
        /// height reaches just below the feed-type grid.
        /// </summary>
        private void bComponentMaxima_Click(object sender, EventArgs e)
        {
            if (dgvComponentMaxima.Visible)
            {
                dgvComponentMaxima.Visible = false;
            }
            else
            {
                // position the grid right under the button
                dgvComponentMaxima.Top = bComponentMaxima.Bottom;
                dgvComponentMaxima.Left = bComponentMaxima.Left;
                dgvComponentMaxima.Height = dgvBlendSet.Bottom - dgvComponentMaxima.Top + 2;
                dgvComponentMaxima.Width = bComponentMaxima.Width + 19;
                dgvComponentMaxima.Visible = true;
                dgvComponentMaxima.Focus();
                // Capturing the mouse sends clicks outside the grid to its MouseDown handler,
                // which can then close it.
                dgvComponentMaxima.Capture = true;
            }
        }

        /// <summary>
        /// Losing focus hides the drop-down and releases the capture together.
        /// </summary>
        private void dgvComponentMaxima_Leave(object sender, EventArgs e)
        {
            dgvComponentMaxima.Capture = dgvComponentMaxima.Visible = false;
        }

        /// <summary>
        /// Under capture, click coordinates are relative to the grid, so values below zero or
        /// beyond its size are outside it. Moving focus to the button then raises Leave, which
        /// hides the grid.
        /// </summary>
        private void dgvComponentMaxima_MouseDown(object sender, MouseEventArgs e)
        {
            // clicking outside of the dgv should hide it
            if (e.Location.X < 0 || e.Location.X > dgvComponentMaxima.Width || e.Location.Y < 0 || e.Location.Y > dgvComponentMaxima.Height)
            {
                dgvComponentMaxima.Capture = false;
                bComponentMaxima.Focus();
            }
        }

        /// <summary>
        /// While the drop-down is showing, capture is taken again so that a later outside click
        /// still reaches MouseDown.
        /// </summary>
        private void dgvComponentMaxima_MouseLeave(object sender, EventArgs e)
        {
            dgvComponentMaxima.Capture = dgvComponentMaxima.Visible;
        }

        /// <summary>
        /// Column 1 is the editable maxima column; an entry that does not parse in the current
        /// culture cancels validation and keeps the cell in edit mode.
        /// </summary>
        private void dgvComponentMaxima_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                double entry;
                e.Cancel = !Double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out entry);
            }
        }

        /// <summary>
        /// Runs after a value has passed parsing and has been committed to the bound composition
        /// entry.
        /// </summary>
        private void dgvComponentMaxima_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 0) // column 0 is read-only
            {
                // 0 <= entered value <= 100
                double maxima = (dgvComponentMaxima[e.ColumnIndex, e.RowIndex].Value == null) ? 
                    -1 : Convert.ToDouble(dgvComponentMaxima[e.ColumnIndex, e.RowIndex].Value, CultureInfo.CurrentCulture);
                // An empty cell is read as -1 and so falls into this branch too. For example, 120
                // or an empty cell becomes 100, which Generate treats as no limit for that
                // component.
                if (maxima < 0 || maxima > 100)
                {
                    // reset values outside [0;100] to 100
                    dgvComponentMaxima[e.ColumnIndex, e.RowIndex].Value = (double)100;
                }
            }
        }
    }
}
