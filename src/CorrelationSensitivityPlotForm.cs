/*
 * Lets a user see how each regressed correlation output responds when one input, one composition
 * component or one lumped group of components is swept across its range for a chosen feedstock,
 * with the other inputs held at their correlation midpoints. SetRegression must run first to build
 * the correlation set and fill the input and output lists; SetFurnaceType then fills the feedstock
 * tree from the same regression. Selection changes call DoPlot, which draws one graph per checked
 * feedstock, selected input and selected output, each built by Plot through the nested Info class,
 * whose Solve evaluates the correlations at a swept value. PlotSpyro overlays points from real
 * simulation runs. IsInteresting scans the same sweep for reversals and out-of-bounds outputs, and
 * this drives both the auto-pick button and AutoCheck advice.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Text;

using BelneLia.ProcessTools.Rules;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using BelneLia.Ethylene.Config.Properties;

namespace BelneLia.Ethylene.Config
{
  /// <summary>
  /// Holds one shared CorrelationFormulaSet built from the regression, and every Info instance,
  /// list entry and plot index refers to it, so its Inputs, Outputs and Lumps order must not change
  /// after SetRegression.
  /// </summary>
  public class CorrelationSensitivityPlotForm : Form
  {
    private CorrelationFormulaSet _correlations;
    private RegressionDataSet _regression;
    private ProcessTools.Plotter.PlotSupport _plot;
    /// <summary>
    /// Set while check states are changed from code, so simulations_AfterCheck ignores the
    /// AfterCheck events those changes raise instead of recursing and replotting for each node.
    /// </summary>
    private bool _inChecking = false;
    /// <summary>
    /// Set by bPick_Click while it changes selections in bulk; DoPlot returns at once while it is
    /// true, so the many selection and check events give one plot at the end rather than one each.
    /// </summary>
    private bool _noPlot = false;
    /// <summary>
    /// Display unit converters chosen by Plot for the graph just built; PlotSpyro reads them
    /// afterwards to convert its simulated points, so it must run after Plot has set them for the
    /// same graph. Null means values are plotted without unit conversion.
    /// </summary>
    private UnitConverter _xUnits;
    private UnitConverter _yUnits;
    /// <summary>
    /// Created lazily by the Function property, with callbacks that read _spyroResults.
    /// </summary>
    private Arithmetic _function;
    /// <summary>
    /// The OK run node of the latest simulation result; ArithmeticCheck reads attributes under it
    /// when the control function is evaluated.
    /// </summary>
    private XPathNavigator _spyroResults;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TreeView simulations;
    private System.Windows.Forms.Label labelSimulations;
    private System.Windows.Forms.Button close;
    private System.Windows.Forms.Label labelOutputs;
    private ProcessTools.Plotter.AxPlotContainer plotContainer;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Button bHelp;
    private System.Windows.Forms.ListBox Inputs;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListBox Outputs;
    private System.Windows.Forms.Button bClear;
    private System.Windows.Forms.Button bPick;
    private System.Windows.Forms.Button bClearInputs;
    private System.Windows.Forms.Button bClearFeeds;
    private System.Windows.Forms.Button bClearOutputs;
    private System.Windows.Forms.Label lbProblem;
    private System.Windows.Forms.Button bShowSpyro;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.PictureBox keyPictureBox;
    private System.Windows.Forms.Button keyButton;
    private System.Windows.Forms.CheckBox cbNormalise;
    #region Info class
    /// <summary>
    /// Keep track of simple reflexive variables
    /// </summary>
    private class Info
    {
      /// <summary>
      /// Simple flag
      /// </summary>
      public bool IsLump = false;
      /// <summary>
      /// Flag if varying by composition
      /// </summary>
      public bool IsCompositionVarying = false;
      /// <summary>
      /// Mid point of composition if composition
      /// </summary>
      public double MidPoint = Double.NaN;
      /// <summary>
      /// Total composition if composition
      /// </summary>
      public double CompositionSum = 0;
      /// <summary>
      /// Total composition error if composition
      /// </summary>
      public double CompositionErrorSum = 0;

      /// <summary>
      /// Index into _correlations.Inputs when a single input is swept, or into _correlations.Lumps
      /// when IsLump is set; it stays -1 only when the name matched neither.
      /// </summary>
      private int _varyIndex = -1;
      /// <summary>
      /// The index of the variable being iterated
      /// </summary>
      public int VaryIndex { get { return _varyIndex; } }
      /// <summary>
      /// Shared with the form; Solve writes the current Values into it with SetData, so the latest
      /// Solve call decides what the set holds.
      /// </summary>
      private CorrelationFormulaSet _correlations;
      private SRFeedstock _feedstock;

      /// <summary>
      /// One entry per correlation input, in the same order as _correlations.Inputs; each starts at
      /// its input's midpoint and Solve overwrites it with the swept value and the resulting
      /// composition.
      /// </summary>
      internal List<double> Values = new List<double>();
      /// <summary>
      /// Have the individual components been good
      /// </summary>
      public bool IsOk = true;
      /// <summary>
      /// Have the composition or lump been ok
      /// </summary>
      public bool IsCompositionOk = true;
      /// <summary>
      /// The minimum value of the variable being iterated
      /// </summary>
      public double VaryMin = Double.NaN;
      /// <summary>
      /// The maximum value of the variable being iterated
      /// </summary>
      public double VaryMax = Double.NaN;
      /// <summary>
      /// The minimum used in the correlation
      /// </summary>
      public double RangeMin = Double.NaN;
      /// <summary>
      /// The maximum used in the correlation
      /// </summary>
      public double RangeMax = Double.NaN;

      // General composition
      private static FullCharacterisation _fullComp = null;
      /// <summary>
      /// Release composition
      /// </summary>
      public static void Release()
      {
        // After this the next Solve creates a fresh working composition.
        _fullComp = null;
      }

      /// <summary>
      /// Fixes a value for every input and works out the sweep range for vary, which is either an
      /// input name or a lump label of the form 'Name = A+B' as built by SetRegression.
      /// </summary>
      public Info(CorrelationFormulaSet correlations, SRFeedstock feedstock, string vary, bool checking)
      {
        _correlations = correlations;
        _feedstock = feedstock;
        for (int i = 0; i < correlations.Inputs.Count; i++)
        {
          // Inputs whose bounds are the double.MinValue or double.MaxValue sentinels have no
          // usable midpoint and stay NaN; the others sit at the centre, so bounds of 800 and 900
          // give 850.
          if (correlations.Minimum[i] == double.MinValue || correlations.Maximum[i] == double.MaxValue)
            Values.Add(Double.NaN);
          else
            Values.Add(0.5 * (correlations.Minimum[i] + correlations.Maximum[i]));
        }

        // A direct match means a single input is swept; inputs at position 10 or later in the list
        // are handled as composition components.
        _varyIndex = _correlations.Inputs.IndexOf(vary);
        if (_varyIndex >= 0)
        {
          RangeMin = correlations.Minimum[_varyIndex];
          RangeMax = correlations.Maximum[_varyIndex];
          if (_varyIndex >= 10)
            IsCompositionVarying = true;
        }
        else
        {
          // With no direct match, the text before '=' in the lump label is trimmed and matched
          // against the lump names, so 'Lump1 = A+B' looks for a lump named 'Lump1'.
          string lumpName = vary.Substring(0, vary.IndexOf("=")).Trim();
          for (int i = 0; i < _correlations.Lumps.Count; i++)
          {
            if (correlations.Lumps[i].Name == lumpName)
            {
              _varyIndex = i;
              RangeMin = correlations.Lumps[_varyIndex].LumpMinimum;
              RangeMax = correlations.Lumps[_varyIndex].LumpMaximum;
              IsLump = true;
              break;
            }
          }
          // The name is neither an input nor a known lump, and callers check IsOk and skip this
          // variable.
          if (!IsLump)
            IsOk = false;
        }

        // For a component or lump, the feedstock's own fraction (the members summed, for a lump)
        // becomes MidPoint, and the sweep runs from the larger of that fraction and the
        // correlation minimum up to the correlation maximum.
        if (IsCompositionVarying || IsLump)
        {
          if (IsLump)
          {
            VaryMin = 0.0;
            // Sums the member fractions, so members at 12 and 8 wt% give a starting value of 20.
            foreach (int index in _correlations.Lumps[_varyIndex].Indices)
            {
              ComponentEntry entry = feedstock.FullAnalysis.GetComponentByName(correlations.Inputs[index]);
              VaryMin += entry.ComponentFraction;
            }
          }
          else
          {
            ComponentEntry entry = feedstock.FullAnalysis.GetComponentByName(vary);
            VaryMin = entry.ComponentFraction;
          }
          MidPoint = VaryMin;
          if (checking)
          {
            VaryMax = Math.Min(RangeMax, RangeMax);
            VaryMin = Math.Max(RangeMin, VaryMin);
            
          }
          else
          {
            VaryMax = Math.Min(RangeMax, RangeMax);
            VaryMin = Math.Max(RangeMin, VaryMin);
            
          }
        }
        else
        {
          // Other inputs sweep the whole correlation range, with MidPoint at its centre.
          VaryMin = RangeMin;
          VaryMax = RangeMax;
          MidPoint = 0.5 * (VaryMin + VaryMax);
        }
      }

      /// <summary>
      /// From the current Values, Solve the correlation for the value
      /// either normalising composition or not
      /// </summary>
      /// <param name="value">The value for the varyied variable</param>
      /// <param name="normalise">Normalise composition or not</param>
      /// <returns>All correlation outputs</returns>
      public double[] Solve(double value, bool normalise)
      {
        // Reset on every call; it ends false if any mapped component or any lump total falls
        // outside its correlation bounds at this value.
        IsCompositionOk = true;
        // A lump has no single entry to set, so its members are updated through the composition
        // below; for a component this value is later replaced by the normalised fraction.
        if (!IsLump)
          Values[_varyIndex] = value;

        // The working composition is static and shared by every Info, and it is refilled from the
        // feedstock on each call, so edits from earlier points never build up.
        if (_fullComp == null)
          _fullComp = new FullCharacterisation();
        _fullComp.CopyFrom(_feedstock.FullAnalysis);
        // can now change values to new composition or lump 
        if (IsLump || IsCompositionVarying)
        {
          // Above 100 wt% no composition exists, so every output is returned as NaN and callers
          // skip the point.
          if (value > 100)
          {
            double[] results = new double[_correlations.Outputs.Count];
            for (int j = 0; j < results.Length; j++)
              results[j] = double.NaN;
            return results;
          }

          if (IsCompositionVarying)
          {
            // When the composition sums to 100, the new fraction f is chosen so that f / (f + 100
            // − prev) equals value / 100. For example, prev 20 and value 40 give f = 40 × 80 / 60
            // ≈ 53.33, and 53.33 / 133.33 = 40%.
            ComponentEntry entry = _fullComp.GetComponentByName(_correlations.Inputs[_varyIndex]);
            double prevValue = entry.ComponentFraction;
            // At exactly 100 the scaling formula would divide by zero, so the component is made
            // the only non-zero entry.
            if (value == 100.0)
            {
              foreach (ComponentEntry component in _fullComp.Composition)
                component.ComponentFraction = 0;
              entry.ComponentFraction = value;
            }
            else
              entry.ComponentFraction = value * (100.0 - prevValue) / (100.0 - value);
          }
          else
          {
            // The current lump total, needed both for the 100 case and as the base for
            // proportional scaling.
            double totalValue = 0.0;
            CorrelationFormulaLump lump = _correlations.Lumps[_varyIndex];
            foreach (int index in lump.Indices)
            {
              ComponentEntry entry = _fullComp.GetComponentByName(_correlations.Inputs[index]);
              totalValue += entry.ComponentFraction;
            }
            // At 100 every non-member is zeroed and the members keep their fractions, or are all
            // set to 1 when the lump total was zero, so the members are the only non-zero entries.
            if (value == 100.0)
            {
              foreach (ComponentEntry entry in _fullComp.Composition)
              {
                bool found = false;
                foreach (int index in lump.Indices)
                {
                  // Compare to ignore culture issues, eg mm
                  if (entry.Component.ToUpper(CultureInfo.CurrentCulture) == _correlations.Inputs[index].ToUpper(CultureInfo.CurrentCulture))
                  {
                    found = true;
                    break;
                  }
                }
                if (!found)
                  entry.ComponentFraction = 0;
                else if (totalValue <= 0)
                  entry.ComponentFraction = 1;
              }
            }
            else if (totalValue > 0)
              foreach (int index in lump.Indices)
              {
                // Scales each member by its share of the lump so the lump total becomes f, as in
                // the single-component case. For example, total 30 and value 50 give f = 50 × 70 /
                // 50 = 70, split in the members' old proportions, and 70 / 140 = 50%.
                ComponentEntry entry = _fullComp.GetComponentByName(_correlations.Inputs[index]);
                entry.ComponentFraction = value * (100.0 - totalValue) / (100.0 - value) * (entry.ComponentFraction / totalValue);
              }
            else
              foreach (int index in lump.Indices)
              {
                // A lump with a zero total has no proportions to keep, so f is split equally
                // between its members.
                ComponentEntry entry = _fullComp.GetComponentByName(_correlations.Inputs[index]);
                entry.ComponentFraction = value * (100.0 - totalValue) / (100.0 - value) / lump.Indices.Count;
              }
          }
        }
        // After normalising, the loop copies each fraction whose component name is a correlation
        // input into Values and checks it against that input's bounds.
        _fullComp.Normalise(true);
        foreach (ComponentEntry entry in _fullComp.Composition)
        {
          int index = _correlations.Inputs.IndexOf(entry.Component);
          if (index >= 0)
          {
            double val = entry.ComponentFraction;
            Values[index] = val;
            IsCompositionOk = IsCompositionOk && _correlations.Minimum[index] <= val && _correlations.Maximum[index] >= val;
          }
        }
        // Each lump total, summed from the just-updated Values, must also lie within the lump's
        // bounds.
        foreach (CorrelationFormulaLump lump in _correlations.Lumps)
        {
          double val = 0.0;
          foreach (int index in lump.Indices)
            val += Values[index];
          IsCompositionOk = IsCompositionOk && lump.LumpMinimum <= val && lump.LumpMaximum >= val;
        }

        // HCRatio, TotalFlow and ResTime are derived rather than swept, which is why SetRegression
        // leaves them out of the input list; HCRatio is taken from the edited composition.
        int hcRatioIndex = _correlations.Inputs.IndexOf("HCRatio");
        if (hcRatioIndex >= 0)
          Values[hcRatioIndex] = _fullComp.HydrogenCarbonRatio;
        // TotalFlow is FLOWR × (1 + STEAM) and ResTime is its reciprocal, so FLOWR 2 and STEAM 0.5
        // give TotalFlow 3 and ResTime about 0.333.
        int totalFlowIndex = _correlations.Inputs.IndexOf("TotalFlow");
        if (totalFlowIndex >= 0)
        {
          double flows = Values[_correlations.Inputs.IndexOf("FLOWR")];
          double stsr = Values[_correlations.Inputs.IndexOf("STEAM")];
          Values[totalFlowIndex] = flows * (1.0 + stsr);
          if (_correlations.Inputs.IndexOf("ResTime") >= 0)
            Values[_correlations.Inputs.IndexOf("ResTime")] = 1.0 / (flows * (1.0 + stsr));
        }
        // When normalise is set, the set's NormalisedValues result is returned and its composition
        // totals are stored in CompositionSum and CompositionErrorSum. Otherwise each output is
        // read raw in Outputs order, which is the order callers index with correlationIndex.
        _correlations.SetData(Values);
        if (normalise)
          return _correlations.NormalisedValues(out CompositionSum, out CompositionErrorSum);
        else
        {
          double[] results = new double[_correlations.Outputs.Count];
          for (int j = 0; j < results.Length; j++)
            results[j] = _correlations.OutputData(j);
          return results;
        }
      }
    }
    #endregion
    #region Interest class
    /// <summary>
    /// Running statistics for one output across an IsInteresting sweep: the extremes, the previous
    /// value, the last direction of change (1 up, −1 down, 0 not yet moved) and how many times that
    /// direction reversed.
    /// </summary>
    private class Interest
    {
      internal int Inflections = 0;
      internal int LastDirection = 0;
      internal double Last = double.NaN;
      internal double Min = double.NaN;
      internal double Max = double.NaN;
    }
    #endregion
    #region Constructor & Dispose
    /// <summary>
    /// Normal default constructor.
    /// </summary>
    public CorrelationSensitivityPlotForm()
    {
      //
      // Required for Windows Form Designer support
      // 
      InitializeComponent();

      // bHelp_Click opens the same help topic name.
      ECHelpSupport.SetConfigHelpTopic(this, "Correlation_Sensitivity_Plot");

      // Loading and saving are turned off and frame placement is not automatic, so each graph's
      // position comes from the plotIndex and plotCount passed to NewGraph.
      plotContainer.AllowLoad = false;
      plotContainer.AllowSave = false;
      plotContainer.PlotControl.AutoFramePosition = false;

      _plot = new ProcessTools.Plotter.PlotSupport(plotContainer);
    }
    #endregion
    #region Set up
    /// <summary>
    /// Set up the regression and correlations etc
    /// </summary>
    /// <param name="regression">The Regression</param>
    public void SetRegression(RegressionDataSet regression)
    {
      // Must run before SetFurnaceType and any plotting, because those read _regression and
      // _correlations.
      _regression = regression;

      // Starts from the standard furnace inputs and outputs and reads the regressed formulas over
      // them; that index order is the one Values, Minimum and Maximum use everywhere else.
      _correlations = new CorrelationFormulaSet(FurnaceSupport.StandardFurnaceInputs, FurnaceSupport.StandardFurnaceOutputs);
      _correlations.ReadRegressionSet(_regression.CorrelationsXml, false);
      // Only outputs that have a regressed correlation are offered.
      foreach (string name in FurnaceSupport.StandardFurnaceOutputs)
      {
        if (_correlations.Correlation(name) != null)
          Outputs.Items.Add(name);
      }
      // An input is listed only when it is present with a real range (minimum below maximum), is
      // not a lump member and is not one of the derived values; lump members are offered through
      // their lump entry instead.
      for (int i = 0; i < _correlations.Inputs.Count; i++)
        if (_correlations.IsPresent[i] && _correlations.Minimum[i] < _correlations.Maximum[i])
        {
          bool isLump = false;
          foreach (CorrelationFormulaLump lump in _correlations.Lumps)
          {
            foreach (int j in lump.Indices)
              if (i == j)
              {
                isLump = true;
                break;
              }
          }
          // TotalFlow, HCRatio and ResTime are calculated
          if (!isLump
            && _correlations.Inputs[i].ToLower(CultureInfo.InvariantCulture) != "totalflow"
            && _correlations.Inputs[i].ToLower(CultureInfo.InvariantCulture) != "restime"
            && _correlations.Inputs[i].ToLower(CultureInfo.InvariantCulture) != "hcratio")
            Inputs.Items.Add(_correlations.Inputs[i]);
        }
      // Each lump is listed as its name, ' = ' and its member input names joined by '+', such as
      // 'L = A+B+C'; Info splits on '=' to find the lump again, and NiceName shortens long labels
      // at the '+' signs.
      if (_correlations.Lumps != null)
      {
        for (int i = 0; i < _correlations.Lumps.Count; i++)
        {
          StringBuilder text = new StringBuilder();
          for (int j = 0; j < _correlations.Lumps[i].Indices.Count; j++)
          {
            if (j == 0)
              text.Append(_correlations.Lumps[i].Name + " = ");
            else
              text.Append("+");
            text.Append(_correlations.Inputs[_correlations.Lumps[i].Indices[j]]);
          }
          Inputs.Items.Add(text.ToString());
        }
      }
    }

    /// <summary>
    /// Fill in the simulation feedstocks and configurations
    /// </summary>
    public void SetFurnaceType(FurnaceType furnaceType)
    {
      // The simulation button is enabled only when a furnace type is given and its simulation
      // configuration is valid.
      bShowSpyro.Enabled = furnaceType != null && ECSupport.GetSpyroConfigurationIsValid(furnaceType.SpyroId);
      simulations.BeginUpdate();
      try
      {
        // The tree has three levels: a Regressed or Unregressed root, a feedstock-type node, and
        // one leaf per feedstock whose Tag holds the SRFeedstock that plotting and checking use.
        TreeNode regressedCases = new TreeNode("Regressed");
        regressedCases.Expand();
        TreeNode unregressedCases = new TreeNode("Unregressed");

        foreach (FeedstockType type in furnaceType.FeedstockTypes)
        {
          TreeNode regressedNode = new TreeNode(type.Name);
          regressedNode.Expand();
          TreeNode unregressedNode = new TreeNode(type.Name);

          // A feedstock counts as regressed when its weight in the regression is above zero; types
          // with no weight entry add no leaves.
          FeedTypeInputWeight weight = _regression.GetFeedstockTypeWeight(type.Name);
          if (weight != null)
            foreach (SRFeedstock feedstock in type.Feedstocks)
            {
              TreeNode feedstockNode = new TreeNode(feedstock.Name);
              feedstockNode.Tag = feedstock;
              FeedstockInputWeight regressedWeight = weight.GetFeedstockWeight(feedstock.Name);
              if (regressedWeight != null && regressedWeight.TotalWeight > 0.0)
                regressedNode.Nodes.Add(feedstockNode);
              else
                unregressedNode.Nodes.Add(feedstockNode);
            }
          if (regressedNode.Nodes.Count > 0)
            regressedCases.Nodes.Add(regressedNode);
          if (unregressedNode.Nodes.Count > 0)
            unregressedCases.Nodes.Add(unregressedNode);
        }
        regressedCases.EnsureVisible();

        // Blends
        SimulationCase docCase = _regression.SimulationCase;
        // Blends go under a 'Blend' type node. For the Spyro6 blend model each blend list gives
        // one blended feedstock; otherwise every base feedstock of every type is blended with each
        // blend list. A null result from CreateBlendedFeedstock adds no leaf.
        if (docCase.FeedstockBlends.Blends.Count > 0)
        {
          TreeNode regressedNode = new TreeNode("Blend");
          regressedNode.Expand();
          TreeNode unregressedNode = new TreeNode("Blend");
          FeedTypeInputWeight weight = _regression.GetFeedstockTypeWeight("Blend");
          if (weight != null)
          {
            if (docCase.FeedstockBlends.BlendModel == BlendModel.Spyro6)
            {
              foreach (List<double> blend in docCase.FeedstockBlends.Blends)
              {
                SRFeedstock blendFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(docCase.FeedstockBlends.FeedstockNames, blend, furnaceType);
                if (blendFeedstock != null)
                {
                  TreeNode feedstockNode = new TreeNode(blendFeedstock.Name);
                  feedstockNode.Tag = blendFeedstock;
                  FeedstockInputWeight regressedWeight = weight.GetFeedstockWeight(blendFeedstock.Name);
                  if (regressedWeight != null && regressedWeight.TotalWeight > 0.0)
                    regressedNode.Nodes.Add(feedstockNode);
                  else
                    unregressedNode.Nodes.Add(feedstockNode);
                }
              }
            }
            else
            {
              foreach (FeedstockType type in furnaceType.FeedstockTypes)
              {
                foreach (SRFeedstock baseFeedstock in type.Feedstocks)
                {
                  foreach (List<double> blend in docCase.FeedstockBlends.Blends)
                  {
                    SRFeedstock blendFeedstock = SRSpyroWrapper.CreateBlendedFeedstock(baseFeedstock, docCase.FeedstockBlends.FeedstockNames, blend, docCase.FurnaceType);
                    if (blendFeedstock != null)
                    {
                      TreeNode feedstockNode = new TreeNode(blendFeedstock.Name);
                      feedstockNode.Tag = blendFeedstock;
                      FeedstockInputWeight regressedWeight = weight.GetFeedstockWeight(blendFeedstock.Name);
                      if (regressedWeight != null && regressedWeight.TotalWeight > 0.0)
                        regressedNode.Nodes.Add(feedstockNode);
                      else
                        unregressedNode.Nodes.Add(feedstockNode);
                    }
                  }
                }
              }
            }
          }
          if (regressedNode.Nodes.Count > 0)
            regressedCases.Nodes.Add(regressedNode);
          if (unregressedNode.Nodes.Count > 0)
            unregressedCases.Nodes.Add(unregressedNode);
        }
        // Empty groups are not added, so Nodes[0] is the Regressed root only when something was
        // regressed; bPick_Click and AutoCheck work from Nodes[0].
        if (regressedCases.Nodes.Count > 0)
          simulations.Nodes.Add(regressedCases);
        if (unregressedCases.Nodes.Count > 0)
          simulations.Nodes.Add(unregressedCases);
      }
      finally
      {
        simulations.EndUpdate();
        if (simulations.Nodes.Count > 0)
          simulations.Nodes[0].EnsureVisible();
      }
    }

    private void close_Click(object sender, System.EventArgs e)
    {
      Close();
    }
    #endregion
    #region Plotting
    /// <summary>
    /// Builds an axis title. Text longer than 60 characters is cut back at its last '+' and given '
    /// ...', over and over, until it fits or has no '+' left. A display unit other than the unity
    /// unit or an empty one is then appended in brackets.
    /// </summary>
    private static string NiceName(string text, UnitConverter units)
    {
      while (text.Length > 60)
      {
        int index = text.LastIndexOf('+');
        if (index < 0)
          break;
        text = text.Substring(0, index).Trim() + " ...";
      }
      if (units != null && units != Units.Unity.Display && !String.IsNullOrEmpty(units.ExternalUnit))
        text += string.Format(CultureInfo.CurrentCulture, " ({0})", units.ExternalUnit);
      return text;
    }

    /// <summary>
    /// One graph per output/input/feedstock combination. plotIndex and plotCount place it in the
    /// grid.
    /// </summary>
    private void Plot(string name, int correlationIndex, SRFeedstock feedstock, string vary, int plotIndex, int plotCount, bool showSpyro)
    {
      // A fresh Info fixes the other inputs at their midpoints and sets the sweep range for vary;
      // an unknown variable draws nothing.
      Info info = new Info(_correlations, feedstock, vary, false);
      string xText = vary;
      string yText = name;
      if (!info.IsOk)
        return;
      // plotIndex and plotCount place this graph within a grid of plotCount graphs.
      ProcessTools.Plotter.PlotterGraph graph = _plot.NewGraph(plotIndex, plotCount,
        ProcessTools.Plotter.PlotStyle.XYPlot, feedstock.Name,
        ProcessTools.Plotter.TitlePos.Bottom, ProcessTools.Plotter.AnnotatePos.BoundingBox, true);
      double coilMultiply = 1.0;
      double massMultiply = 1.0;
      // The X unit comes from the control function for 'control', is raw wt% for composition
      // names, and otherwise comes from the matching simulation input entry or, failing that, the
      // output entry. The result is kept in _xUnits for PlotSpyro.
      if (vary.ToLowerInvariant() == "control"
        && _regression.ControlFunction != null && _regression.ControlFunction.UnitSet != null)
        _xUnits = _regression.ControlFunction.UnitSet.Display;
      else if (FurnaceSupport.CompositionNames.Contains(vary))
      {
        xText += " (wt%)";
        _xUnits = null;
      }
      else
      {
        SpyroIOParam param = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, vary);
        if (param == null)
          param = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroOutputs, vary);
        if (param != null && param.UnitSet != null)
          _xUnits = param.UnitSet.Display;
        else
          _xUnits = null;
      }
      graph.Axis(ProcessTools.Plotter.PlotAxis.X, 0.0, 0.0,
        ProcessTools.Plotter.AxisType.True, false, true, Color.Empty,
        NiceName(xText, _xUnits), null, null);

      // Y units are chosen the same way from the output entry, with composition outputs again
      // plotted as raw wt%.
      SpyroIOParam output = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroOutputs, name);
      if (FurnaceSupport.CompositionNames.Contains(name))
      {
        yText += " (wt%)";
        _yUnits = null;
      }
      else if (output != null && output.UnitSet != null)
        _yUnits = output.UnitSet.Display;
      else
        _yUnits = null;
      graph.Axis(ProcessTools.Plotter.PlotAxis.Y, 0.0, 0.0,
        ProcessTools.Plotter.AxisType.True, false, true, Color.Empty,
        NiceName(yText, _yUnits), null, null);
      
      // Dotted curve of the in-bounds correlation values.
      ProcessTools.Plotter.PlotterLine line = graph.NewLine();
      line.SetLineOptions(ProcessTools.Plotter.LineType.Curve, ProcessTools.Plotter.FillStyle.None, null);
      line.LineStyle = ProcessTools.Plotter.LineStyle.Dot;
      line.SymbolType = ProcessTools.Plotter.SymbolType.None;
      ProcessTools.Plotter.PlotterLine outRange = null;

      // When values are converted for display, FLOWR on the X axis and TAD on the Y axis are
      // multiplied by the furnace's number of coils.
      if (vary.ToUpperInvariant() == "FLOWR")
        coilMultiply *= _regression.FurnaceType.NumberOfCoils;
      if (name.ToUpperInvariant() == "TAD")
        massMultiply *= _regression.FurnaceType.NumberOfCoils;
      // The iY bounds cover only points inside the nominal sweep range, while the lY bounds cover
      // the whole extended sweep; the boxes below are drawn from them.
      double iYMin = double.NaN;
      double iYMax = double.NaN;
      double lYMin = double.NaN;
      double lYMax = double.NaN;
      // Samples from 20% below to 20% above the sweep range in steps of 0.02 of its width, so
      // VaryMin 800 and VaryMax 900 give points from 780 to 920. The 1.21 limit lets the last step
      // at 1.2 pass despite rounding.
      for (double t = -0.2; t <= 1.21; t += 0.02)
      {
        // Truncates t to two decimals at each step, so rounding from the repeated additions does
        // not carry into later sample positions.
        t = (int)(t * 100) / 100.0;
        double value = info.VaryMin + t * (info.VaryMax - info.VaryMin);
        // Negative values, compositions above 100 wt% and NaN outputs are skipped, which leaves
        // gaps instead of plotted points.
        if (value < 0)
          continue;
        if ((info.IsCompositionVarying || info.IsLump) && value > 100)
          continue;
        double data = info.Solve(value, cbNormalise.Checked)[correlationIndex];
        if (double.IsNaN(data))
          continue;
        string tag = string.Empty;
        if (_xUnits != null)
          value = coilMultiply * _xUnits.External(value);
        if (_yUnits != null)
          data = massMultiply * _yUnits.External(data);
        // Points where a component or lump total leaves its correlation bounds go onto a separate
        // blue dash-dot line. Resetting outRange once back in bounds starts a new line for the
        // next out-of-bounds run, so separate runs are not joined across the valid part.
        if (!info.IsCompositionOk)
        {
          if (outRange == null)
          {
            outRange = graph.NewLine();
            outRange.SetLineOptions(ProcessTools.Plotter.LineType.SolidLines,
              ProcessTools.Plotter.FillStyle.None, null);
            outRange.LineStyle = ProcessTools.Plotter.LineStyle.DashedDotted;
            outRange.SymbolType = ProcessTools.Plotter.SymbolType.None;
            outRange.LineColour = Color.Blue;
          }
          outRange.Point(value, data, tag);
        }
        else
        {
          outRange = null;
          line.Point(value, data, tag);
        }
        if (double.IsNaN(lYMin) || lYMin > data)
          lYMin = data;
        if (double.IsNaN(lYMax) || lYMax < data)
          lYMax = data;

        // Only t from 0 to 1, with a small margin for rounding, counts towards the nominal-range
        // bounds.
        if (t > -0.01 && t < 1.01)
        {
          if (double.IsNaN(iYMin) || iYMin > data)
            iYMin = data;
          if (double.IsNaN(iYMax) || iYMax < data)
            iYMax = data;
        }
      }

      // The overlays need at least one in-range point; equal bounds are widened by 1 on each side
      // so the box still has height.
      if (!double.IsNaN(iYMin) && !double.IsNaN(iYMax))
      {
        if (iYMax == iYMin)
        {
          iYMax += 1.0;
          iYMin -= 1.0;
        }
        // Dark green dashed box spanning the sweep range on X and the output span seen within it
        // on Y.
        line = graph.NewLine();
        line.SetLineOptions(ProcessTools.Plotter.LineType.SolidLines,
          ProcessTools.Plotter.FillStyle.None, null);
        line.SymbolType = ProcessTools.Plotter.SymbolType.None;
        line.LineStyle = ProcessTools.Plotter.LineStyle.Dashed;
        line.LineColour = Color.DarkGreen;

        double x1;
        double x2;
        double xm;
        if (_xUnits != null)
        {
          x1 = _xUnits.External(info.VaryMin) * coilMultiply;
          x2 = _xUnits.External(info.VaryMax) * coilMultiply;
          xm = _xUnits.External(info.MidPoint) * coilMultiply;
        }
        else
        {
          x1 = coilMultiply * info.VaryMin;
          x2 = coilMultiply * info.VaryMax;
          xm = coilMultiply * info.MidPoint;
        }
        // This is when varying between min and max
        line.Point(x1, iYMin);
        line.Point(x1, iYMax);
        line.Point(x2, iYMax);
        line.Point(x2, iYMin);
        line.Point(x1, iYMin);

        // Red vertical line at MidPoint, which is the feedstock's own value for a component or
        // lump, spanning every output value seen in the extended sweep.
        line = graph.NewLine();
        line.SetLineOptions(ProcessTools.Plotter.LineType.SolidLines,
          ProcessTools.Plotter.FillStyle.None, null);
        line.SymbolType = ProcessTools.Plotter.SymbolType.None;
        line.LineColour = Color.Red;
        line.Point(xm, lYMin);
        line.Point(xm, lYMax);

        // Blue dash-dot box of the correlation's own input range and output bounds, drawn only
        // when both output bounds are defined.
        CorrelationFormula correlation = _correlations.Correlation(correlationIndex);
        if (!Double.IsNaN(correlation.Minimum) && !Double.IsNaN(correlation.Maximum))
        {
          line = graph.NewLine();
          line.SetLineOptions(ProcessTools.Plotter.LineType.SolidLines,
            ProcessTools.Plotter.FillStyle.None, null);
          line.LineStyle = ProcessTools.Plotter.LineStyle.DashDot;
          line.LineColour = Color.Blue;
          line.SymbolType = ProcessTools.Plotter.SymbolType.None;

          if (_xUnits != null)
          {
            x1 = _xUnits.External(info.RangeMin) * coilMultiply;
            x2 = _xUnits.External(info.RangeMax) * coilMultiply;
          }
          else
          {
            x1 = coilMultiply * info.RangeMin;
            x2 = coilMultiply * info.RangeMax;
          }
          // This is when varying between min and max
          double y1;
          double y2;
          if (_yUnits != null)
          {
            y1 = massMultiply * _yUnits.External(correlation.Minimum);
            y2 = massMultiply * _yUnits.External(correlation.Maximum);
          }
          else
          {
            y1 = massMultiply * correlation.Minimum;
            y2 = massMultiply * correlation.Maximum;
          }
          line.Point(x1, y1);
          line.Point(x1, y2);
          line.Point(x2, y2);
          line.Point(x2, y1);
          line.Point(x1, y1);
        }
      }
      // Simulation points are added after _xUnits and _yUnits have been set above for this graph.
      if (showSpyro)
        PlotSpyro(graph, name, info, feedstock, vary);

      _plot.Refresh();
    }

    /// <summary>
    /// Runs the simulation at 11 evenly spaced points of the sweep and plots each result as a
    /// square symbol over the correlation curve, skipping any point whose run fails.
    /// </summary>
    private void PlotSpyro(ProcessTools.Plotter.PlotterGraph graph, string name, Info info,
      SRFeedstock feedstock, string vary)
    {
      // Only the text before the first space is used as the result attribute name.
      name = name.Split(' ')[0];
      // The simulation case and feedstock are copied by writing them to XML in memory and reading
      // them back, so the edits below do not touch the regression's own case or feedstock.
      SimulationCase simCase = new SimulationCase(_regression.FurnaceType);
      // Copy the current SimulationCase which is set to use all the feedstocks
      using (new WaitCursor(this))
      {
        // So we don't change the main simcase if using unit set
        using (MemoryStream stream = new MemoryStream())
        {
          using (XmlWriter writer = XmlWriter.Create(stream))
            _regression.SimulationCase.WriteToXml(writer);
          // Rewinds the stream so the reader starts at the XML just written.
          stream.Position = 0L;
          using (XmlReader reader = XmlReader.Create(stream))
            simCase.ReadFromXml(reader);
        }
        SRFeedstock newFeedstock;
        using (MemoryStream stream = new MemoryStream())
        {
          using (XmlWriter writer = XmlWriter.Create(stream))
            feedstock.WriteToXml(writer);
          stream.Position = 0L;
          using (XmlReader reader = XmlReader.Create(stream))
            newFeedstock = SRFeedstock.ReadFromXml(reader, true);
        }
        // The copy becomes the case's current feedstock for a sensitivity run, with a conversion
        // tolerance of at most 0.005 and feedstock perturbation turned off.
        newFeedstock.Type = null;
        simCase.CaseType = CaseType.SensitivityCase;
        simCase.CurrentFeedstock = newFeedstock;
        simCase.MaximumConversionError = Math.Min(simCase.MaximumConversionError, 0.005);
        simCase.PerturbFeedstocks = false;
        SimulationParam varyParam = null;
        SimulationParam coTempParam = null;
        // Finds the swept parameter and the COTemp parameter. Every other parameter that is a
        // correlation input is pinned to the Info value, or to the centre of its own range when
        // that value is NaN, with zero steps so the run uses a single value.
        foreach (SimulationParam param in simCase.SimulationParameters)
        {
          if (param.Key.ToLowerInvariant() == vary.ToLowerInvariant())
            varyParam = param;
          if (param.Key.ToLowerInvariant() == "cotemp")
            coTempParam = param;
          else if (param != varyParam)
          {
            int i = _correlations.Inputs.IndexOf(param.Key);
            if (i >= 0)
            {
              if (!Double.IsNaN(info.Values[i]))
              {
                param.MinValue = info.Values[i];
                param.MaxValue = info.Values[i];
              }
              else
                param.MinValue = param.MaxValue = 0.5 * (param.MinValue + param.MaxValue);
              param.NumberSteps = 0;
              // FLOWR is multiplied by the number of coils for the simulation, matching the coil
              // multiplier used on the plot axis.
              if (param.Key == "FLOWR")
                param.MinValue = param.MinValue * _regression.FurnaceType.NumberOfCoils;
            }
          }
        }

        // A fresh Info supplies the sweep range and the COTemp predictions; nothing is run when
        // the variable is unknown or the range is empty.
        Info info1 = new Info(_correlations, feedstock, vary, false);
        if (!info1.IsOk || info1.VaryMax <= info1.VaryMin)
          return;
        // Square symbols with no connecting line.
        ProcessTools.Plotter.PlotterLine line = graph.NewLine();
        line.SetLineOptions(ProcessTools.Plotter.LineType.SolidLines,
          ProcessTools.Plotter.FillStyle.None, null);
        line.LineStyle = ProcessTools.Plotter.LineStyle.None;
        line.SymbolType = ProcessTools.Plotter.SymbolType.Square;

        progressBar.Visible = true;
        try
        {
          progressBar.Value = 0;
          progressBar.Maximum = 100;
          // Steps of 0.1 across VaryMin to VaryMax, updating the progress bar before each run.
          for (double step = 0; step <= 1.0; step += 0.1)
          {
            progressBar.Value = (int)(100 * step);
            progressBar.Refresh();
            double value = info1.VaryMin + step * (info1.VaryMax - info1.VaryMin);
            // COTemp for each run is taken from the correlations at the same value, and a negative
            // prediction skips the point.
            double coTempValue = info1.Solve(value, cbNormalise.Checked)[_correlations.Outputs.IndexOf("COTemp")];
            if (coTempValue < 0)
              continue;
            coTempParam.MinValue = coTempValue;
            coTempParam.MaxValue = coTempValue;
            coTempParam.NumberSteps = 0;
            // A swept simulation parameter is pinned to the value. A swept component or lump
            // instead edits the copied feedstock's composition with the same scaling as
            // Info.Solve, then normalises it.
            if (varyParam != null && varyParam != coTempParam)
            {
              varyParam.MinValue = value;
              varyParam.MaxValue = value;
              varyParam.NumberSteps = 0;
              if (varyParam.Key == "FLOWR")
                varyParam.MinValue = varyParam.MinValue * _regression.FurnaceType.NumberOfCoils;
            }
            else if (info.IsLump || info.IsCompositionVarying)
            {
              // can now change values to new composition or lump 
              newFeedstock.FullAnalysis.CopyFrom(feedstock.FullAnalysis);
              if (info.IsCompositionVarying)
              {
                ComponentEntry entry = newFeedstock.FullAnalysis.GetComponentByName(_correlations.Inputs[info.VaryIndex]);
                double previous = entry.ComponentFraction;
                entry.ComponentFraction = value * (100.0 - previous) / (100.0 - value);
              }
              else
              {
                double totalValue = 0.0;
                CorrelationFormulaLump lump = _correlations.Lumps[info.VaryIndex];
                foreach (int index in lump.Indices)
                {
                  ComponentEntry entry = newFeedstock.FullAnalysis.GetComponentByName(_correlations.Inputs[index]);
                  totalValue += entry.ComponentFraction;
                }
                if (totalValue > 0)
                  foreach (int index in lump.Indices)
                  {
                    ComponentEntry entry = newFeedstock.FullAnalysis.GetComponentByName(_correlations.Inputs[index]);
                    entry.ComponentFraction = value * (100.0 - totalValue) / (100.0 - value)
                      * (entry.ComponentFraction / totalValue);
                  }
              }
              newFeedstock.FullAnalysis.Normalise(false);
            }
            // The run writes its XML result into memory, and a false return from DoSimulation
            // skips the point.
            using (MemoryStream stream = new MemoryStream())
            {
              using (XmlWriter writer = XmlWriter.Create(stream))
              {
                if (!ECSupport.SpyroWrapper.DoSimulation(
                  DBSupport.Log, simCase, writer, null))
                  continue;
              }
              stream.Position = 0L;
              XPathDocument doc = new XPathDocument(stream);
              XPathNavigator navigator = doc.CreateNavigator();
              // Only a run whose result attribute is OK is used; otherwise the wrapper's last
              // message is shown and the point is skipped. _spyroResults keeps this node for the
              // control function callbacks.
              _spyroResults = navigator.SelectSingleNode("//spyroRun[@result=\"OK\"]");
              if (_spyroResults == null)
              {
                lbProblem.Text = ECSupport.SpyroWrapper.LastResultMsg;
                lbProblem.Visible = true;
                lbProblem.Refresh();
                continue;
              }
              lbProblem.Text = string.Empty;
              lbProblem.Visible = false;
              lbProblem.Refresh();

              // get the control variable
              if (vary.ToLowerInvariant() == "control")
              {
                // For 'control', the X value is the control function evaluated on this run's
                // results through ArithmeticCheck and ArithmeticValue, not the swept value.
                Function.Equation = _regression.ControlFunction.Equation;
                value = Function.Value;
              }
            }
            // The output is read from the first outputs attribute with the plain name and parsed
            // with the invariant culture, then converted and multiplied as in Plot.
            double data = Double.Parse(_spyroResults.SelectSingleNode("outputs/*/@" + name).Value, CultureInfo.InvariantCulture);
            if (_xUnits != null)
              value = _xUnits.External(value);
            if (varyParam != null && varyParam.Key == "FLOWR")
              value *= _regression.FurnaceType.NumberOfCoils;
            if (_yUnits != null)
              data = _yUnits.External(data);
            if (name.ToUpperInvariant() == "TAD")
              data *= _regression.FurnaceType.NumberOfCoils;
            line.Point(value, data);
          }
        }
        finally
        {
          // Clears the message and hides the progress bar however the loop ends.
          lbProblem.Text = string.Empty;
          lbProblem.Visible = false;
          progressBar.Visible = false;
        }
      }
    }

    /// <summary>
    /// Created on first use and then kept; its callbacks resolve names against the latest
    /// _spyroResults.
    /// </summary>
    internal Arithmetic Function
    {
      get
      {
        if (_function == null)
        {
          _function = new Arithmetic();
          _function.OnCheck = new Arithmetic.ArithmeticCheckDelegate(ArithmeticCheck);
          _function.OnValue = new Arithmetic.ArithmeticValueDelegate(ArithmeticValue);
        }
        return _function;
      }
    }
    /// <summary>
    /// See if we know this one
    /// </summary>
    /// <param name="callbackData"></param>
    /// <param name="name"></param>
    /// <param name="noParam"></param>
    /// <param name="checkData"></param>
    /// <returns>true if we know what to do</returns>
    public bool ArithmeticCheck(object callbackData, string name, int noParam, out object checkData)
    {
      // Only names used with zero arguments are resolved. Each is split on '_' into a category and
      // an attribute: 'Input_X' or 'Inlet_X' reads attribute X under inputs, and any other
      // category reads it under outputs.
      if (noParam == 0 && !string.IsNullOrEmpty(name))
      {
        string[] p = name.Split('_');
        string cat = p[0];
        string attributeName = p[1];
        XPathNavigator attribute;
        if (cat == "Input" || cat == "Inlet")
          attribute = _spyroResults.SelectSingleNode("inputs/*/@" + attributeName);
        else
          attribute = _spyroResults.SelectSingleNode("outputs/*/@" + attributeName);
        if (attribute != null)
        {
          checkData = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
          return true;
        }
      }
      // Unknown names report false, with -1 as their data.
      checkData = -1;
      return false;
    }

    /// <summary>
    /// Resolve function with latest inputs
    /// </summary>
    /// <param name="callbackData"></param>
    /// <param name="checkData"></param>
    /// <param name="parameters"></param>
    /// <param name="result"></param>
    /// <returns>true if eval OK</returns>
    public bool ArithmeticValue(object callbackData, object checkData, object[] parameters, out object result)
    {
      // checkData is the attribute value parsed by ArithmeticCheck; a negative value, including
      // the -1 marker, makes the evaluation fail.
      double res = (double)checkData;
      if (res >= 0)
      {
        result = res;
        return true;
      }
      result = null;
      return false;
    }
    #endregion
    #region event handlers
    #region Advice
    /// <summary>
    /// Sweeps vary at 11 points from VaryMin to VaryMax and flags each output that reverses
    /// direction, goes below -0.01 or, for composition outputs, goes above 100.01. The returned
    /// array is indexed like _correlations.Outputs, and when answers is given each finding is also
    /// recorded as advice.
    /// </summary>
    private bool[] IsInteresting(SRFeedstock feedstock, string vary, AdviceAnswerCollection answers,
      IProgressDialog progress)
    {
      // answers != null is passed as the checking flag.
      Info info = new Info(_correlations, feedstock, vary, answers != null);
      bool[] results = new bool[_correlations.Outputs.Count];
      // All flags stay false when the variable is unknown.
      if (!info.IsOk)
        return results;
      Interest[] interest = new Interest[_correlations.Outputs.Count];
      // The 1.05 limit keeps the t = 1 sample despite rounding in the repeated additions; a cancel
      // request stops the sweep early.
      for (double t = 0.0; t <= 1.05; t += 0.1)
      {
        if (progress != null && progress.Canceled)
          break;
        double value = info.VaryMin + t * (info.VaryMax - info.VaryMin);
        double[] outputs = info.Solve(value, cbNormalise.Checked);
        foreach (string name in _correlations.Outputs)
        {
          int i = _correlations.Outputs.IndexOf(name);
          Interest point = interest[i];
          double outVal = outputs[i];
          if (!double.IsNaN(outVal))
          {
            if (point == null)
            {
              point = interest[i] = new Interest();
              point.Min = point.Max = point.Last = outVal;
            }
            else
            {
              // Equal values keep the previous direction. Each change from rising to falling or
              // back counts one reversal, so 1, 2, 3, 2, 3 rises, falls (1) and rises again (2),
              // giving 2.
              if (outVal > point.Last)
              {
                if (point.LastDirection < 0)
                  point.Inflections++;
                point.LastDirection = 1;
              }
              else if (outVal < point.Last)
              {
                if (point.LastDirection > 0)
                  point.Inflections++;
                point.LastDirection = -1;
              }
              point.Last = outVal;
            }
            if (outVal < point.Min)
              point.Min = outVal;
            if (outVal > point.Max)
              point.Max = outVal;
          }
        }
      }
      for (int i = 0; i < interest.Length; i++)
      {
        string name = _correlations.Outputs[i];
        bool isComposition = FurnaceSupport.CompositionNames.IndexOf(name) >= 0;
        Interest point = interest[i];
        if (answers != null)
        {
          // The score is min(1, 0.5 × reversals): one reversal scores 0.5 and is a Warning, two
          // score 1 and are High, and more are Severe.
          if (point.Inflections > 0)
            answers.Add(Math.Min(1.0, point.Inflections * 0.5),
              point.Inflections == 1 ? Resources.Warning
                : point.Inflections == 2 ? Resources.High
                : Resources.Severe,
              "Inflection", null,
              new string[] { feedstock.Name, "Correlation: " + name,
                "Varying: " + vary,
                "Number: " + point.Inflections.ToString(CultureInfo.InvariantCulture)
                });
          // The score is 0.5 − min/100, capped at 1, so a minimum of −5 scores 0.55 and is High,
          // being below −1 but not below −10.
          if (point.Min < -0.01)
            answers.Add(Math.Min(1.0, 0.5 - point.Min / 100),
              point.Min < -10 ? Resources.Severe
              : point.Min < -1 ? Resources.High
              : point.Min < -0.1 ? Resources.Warning
              : Resources.Information,
              "Correlation negative", null,
              new string[] { feedstock.Name, "Correlation: " + name,
                "Varying: " + vary,
                "Value: " + point.Min.ToString("G4", CultureInfo.CurrentCulture)
                });
          // Only composition outputs are checked against 100; a maximum of 115 scores 0.65 and is
          // High.
          if (point.Max > 100.01 & isComposition)
            answers.Add(Math.Min(1.0, point.Max / 100 - 0.5),
              point.Max > 120 ? Resources.Severe
              : point.Max > 110 ? Resources.High
              : point.Max > 101 ? Resources.Warning
              : Resources.Information,
              "Correlation large", null,
              new string[] { feedstock.Name, "Correlation: " + name,
                "Varying: " + vary,
                "Value: " + point.Max.ToString("G4", CultureInfo.CurrentCulture)
                });
        }
        // The flag uses the same three tests whether or not advice is recorded.
        if (point.Inflections > 0 || point.Min < -0.01 || (point.Max > 100.01 & isComposition))
          results[i] = true;
        else
          results[i] = false;
      }
      return results;
    }
    #endregion

    private void bHelp_Click(object sender, System.EventArgs e)
    {
      ECHelpSupport.ShowConfigHelpTopic(this, "Correlation_Sensitivity_Plot");
    }

    /// <summary>
    /// Shared handler for list selections, tree selection and the normalise box; it never runs
    /// simulations.
    /// </summary>
    private void TryPlot(object sender, System.EventArgs e)
    {
      DoPlot(false);
    }

    private void DoPlot(bool showSpyro)
    {
      if (_noPlot)
        return;
      // The form is disabled while graphs are built, so no selection event can start a second
      // plot, and the finally block enables it again.
      this.Enabled = false;
      try
      {
        using (new WaitCursor(this))
        {
          int plotCount = 0;
          int plotIndex = 0;
          // The three loops walk the root, feedstock type and feedstock leaf levels; only checked
          // leaves count.
          foreach (TreeNode typeNode in simulations.Nodes)
            foreach (TreeNode feedstockNode in typeNode.Nodes)
              foreach (TreeNode simulationNode in feedstockNode.Nodes)
                if (simulationNode.Checked)
                  plotCount++;
          // The graph count is leaves × inputs × outputs, so 2 feedstocks, 2 inputs and 3 outputs
          // give 12 graphs, while 3 × 2 × 3 = 18 exceeds the limit of 16 and is refused.
          plotCount = plotCount * Inputs.SelectedItems.Count * Outputs.SelectedItems.Count;
          // Old graphs are cleared before the count checks, so an empty or oversized selection
          // leaves only the message.
          _plot.Clear();
          lbProblem.Visible = false;
          if (plotCount == 0)
          {
            lbProblem.Text = Resources.NoPlots;
            lbProblem.Visible = true;
            return;
          }
          if (plotCount > 16)
          {
            lbProblem.Text = Resources.TooManyPlots;
            lbProblem.Visible = true;
            return;
          }
          foreach (TreeNode typeNode in simulations.Nodes)
            foreach (TreeNode feedstockNode in typeNode.Nodes)
              foreach (TreeNode simulationNode in feedstockNode.Nodes)
                if (simulationNode.Checked)
                {
                  // Graphs are numbered in feedstock, then output, then input order, the order in
                  // which plotIndex increments.
                  SRFeedstock feedstock = simulationNode.Tag as SRFeedstock;
                  foreach (string output in Outputs.SelectedItems)
                    foreach (string input in Inputs.SelectedItems)
                      Plot(output, _correlations.Outputs.IndexOf(output),
                        feedstock, input, plotIndex++, plotCount, showSpyro);
                }
          _plot.Refresh();
        }
      }
      finally
      {
        this.Enabled = true;
      }
    }

  /// <summary>
  /// Applies a check to the node's whole branch, then walks up the tree: a parent is checked when
  /// all its children are checked, unchecked when none are, and left alone when they are mixed.
  /// Setting Checked from code raises AfterCheck again, which _inChecking ignores.
  /// </summary>
  private void simulations_AfterCheck(object sender, TreeViewEventArgs e)
  {
    if (_inChecking)
      return;
    _inChecking = true;
    try
    {
      TreeNode source = e.Node;
      SetCheckBranch(source, source.Checked);

      while (source.Parent != null)
      {
        bool allChecked = true;
        bool noneChecked = true;
        foreach (TreeNode sibling in source.Parent.Nodes)
        {
          if (sibling.Checked)
            noneChecked = false;
          else
            allChecked = false;
        }
        if (allChecked)
          source.Parent.Checked = true;
        else if (noneChecked)
          source.Parent.Checked = false;
        source = source.Parent;
      }
    }
    finally
    {
      _inChecking = false;
    }
    // Replots once, after the guard is cleared.
    TryPlot(sender, e);
  }

    /// <summary>
    /// Clearing the lists replots through their selection events; clearing the feeds does not.
    /// </summary>
    private void bClear_Click(object sender, System.EventArgs e)
    {
      Inputs.SelectedItems.Clear();
      Outputs.SelectedItems.Clear();
      bClearFeeds.PerformClick();
    }

    /// <summary>
    /// Counts leaf nodes at any depth; a null collection gives 0.
    /// </summary>
    private int CountLeaves(TreeNodeCollection nodes)
    {
      int j = 0;
      if (nodes != null)
        foreach (TreeNode node in nodes)
        {
          if (node.Nodes != null && node.Nodes.Count > 0)
            j += CountLeaves(node.Nodes);
          else
            j++;
        }
      return j;
    }

    /// <summary>
    /// Scans feedstocks, inputs and outputs with IsInteresting and selects the combinations that
    /// show a reversal or an out-of-bounds value. A dimension that already has a selection is kept
    /// as chosen; an empty one is searched in full and filled with whatever is found.
    /// </summary>
    private void bPick_Click(object sender, System.EventArgs e)
    {
      int i = 0;
      int count = 0;
      using (new WaitCursor(this))
      {
        // Plotting stays off until every selection is made, then a single TryPlot draws the
        // result.
        _noPlot = true;
        try
        {
          bool noOutputsSelected = Outputs.SelectedItems.Count == 0;
	      bool noInputsSelected = Inputs.SelectedItems.Count == 0;
	      bool noFeedsSelected = true;
	      foreach (TreeNode typeNode in simulations.Nodes)
		    foreach (TreeNode feedstockNode in typeNode.Nodes)
		      foreach (TreeNode simulationNode in feedstockNode.Nodes)
	 		    if (simulationNode.Checked)
	            {
	              noFeedsSelected = false;
	              count++;
	            }
	      // With no feedstock checked, the progress total covers all leaves.
	      if (noFeedsSelected)
            count = CountLeaves(simulations.Nodes);
          List<string> outputs = new List<string>();
          foreach (string output in noOutputsSelected ? (System.Collections.IList)Outputs.Items : Outputs.SelectedItems)
            outputs.Add(output);
          List<string> inputs = new List<string>();
          foreach (string input in noInputsSelected ? (System.Collections.IList)Inputs.Items : Inputs.SelectedItems)
            inputs.Add(input);
          count = count * outputs.Count * inputs.Count;
          progressBar.Value = 0;
          progressBar.Maximum = count;
          progressBar.Visible = true;
          try
          {
            // && binds tighter than ||, so a leaf is scanned if it is checked or, when nothing was
            // checked, if it sits under the first root.
            foreach (TreeNode typeNode in simulations.Nodes)
              foreach (TreeNode feedstockNode in typeNode.Nodes)
                foreach (TreeNode simulationNode in feedstockNode.Nodes)
                  if (noFeedsSelected && typeNode.Index == 0 || simulationNode.Checked)
                  {
                    SRFeedstock feedstock = simulationNode.Tag as SRFeedstock;
                    foreach (string input in inputs)
                    {
                      // The bar is advanced only while the count is below its maximum.
                      if (++i < count)
                        progressBar.Value = i;
                      // No advice collection is passed, so only the flags are computed.
                      bool[] results = IsInteresting(feedstock, input, null, null);
                      foreach (string output in outputs)
                      {
                        int j = _correlations.Outputs.IndexOf(output);
                        if (results[j])
                        {
                          // Only the empty dimensions are filled in; checking a node here raises
                          // AfterCheck, which may also check its parents.
                          if (noFeedsSelected)
                            simulationNode.Checked = true;
                          if (noInputsSelected)
                            Inputs.SelectedIndices.Add(Inputs.Items.IndexOf(input));
                          if (noOutputsSelected)
                            Outputs.SelectedIndices.Add(Outputs.Items.IndexOf(output));
                        }
                      }
                    }
                  }
          }
          finally
          {
            progressBar.Visible = false;
          }
        }
        finally
        {
          _noPlot = false;
        }
        TryPlot(sender, e);
      }
    }

    /// <summary>
    /// Sets the state on the node and every descendant.
    /// </summary>
    private void SetCheckBranch(TreeNode node, bool checkState)
    {
      node.Checked = checkState;
      if (node.Nodes != null)
        foreach (TreeNode child in node.Nodes)
          SetCheckBranch(child, checkState);
    }

    /// <summary>
    /// Clears every check with _inChecking set, so AfterCheck neither propagates nor replots for
    /// each node.
    /// </summary>
    private void bClearFeeds_Click(object sender, System.EventArgs e)
    {
      _inChecking = true;
      try
      {
        foreach (TreeNode typeNode in simulations.Nodes)
          SetCheckBranch(typeNode, false);
      }
      finally
      {
        _inChecking = false;
      }
    }

    private void bClearInputs_Click(object sender, System.EventArgs e)
    {
      Inputs.SelectedItems.Clear();
    }

    private void bClearOutputs_Click(object sender, System.EventArgs e)
    {
      Outputs.SelectedItems.Clear();
    }

    /// <summary>
    /// Advise of anomolies for the plot type
    /// </summary>
    /// <param name="answers"></param>
    /// <param name="progress"></param>
    public void AutoCheck(AdviceAnswerCollection answers, IProgressDialog progress)
    {
      // With no collection to record into, nothing is done.
      if (answers == null)
        return;
      try
      {
        if (simulations.Nodes.Count <= 0)
          return;
        // do all cases at the same time
        int count = 0;
        int i = 0;
        // Only feedstocks under the first root are checked, and their count is the total shown in
        // the 'i/count' progress text.
        foreach (TreeNode simulationNode in simulations.Nodes[0].Nodes)
          count += simulationNode.Nodes.Count;
        foreach (TreeNode nodeType in simulations.Nodes[0].Nodes)
        {
          foreach (TreeNode simulationNode in nodeType.Nodes)
          {
            if (progress != null)
              progress.IncrementProgress(String.Format(CultureInfo.CurrentCulture, Resources.Feedstock,
                simulationNode.Text) + " (" + (++i).ToString(CultureInfo.CurrentCulture) + "/"
                + count.ToString(CultureInfo.CurrentCulture) + ")");
            SRFeedstock feedstock = simulationNode.Tag as SRFeedstock;
            // Every listed input, lump entries included, is swept for this feedstock, with
            // findings added to answers.
            foreach (string name in Inputs.Items)
            {
              IsInteresting(feedstock, name, answers, progress);
              if (progress != null && progress.Canceled)
                return;
            }
            // Lets the UI process pending messages between feedstocks.
            Application.DoEvents();
          }
        }
      }
      finally
      {
        // Releases the shared working composition held by Info whether the check finished,
        // returned early or threw.
        Info.Release();
      }
    }
    #endregion

    /// <summary>
    /// Draws the same graphs as TryPlot, with simulation points overlaid on each one.
    /// </summary>
    private void bShowSpyro_Click(object sender, EventArgs e)
    {
      DoPlot(true);
    }

    private void keyButton_Click(object sender, EventArgs e)
    {
      // Shows or hides the plot key and swaps the button image to match.
      keyPictureBox.Visible = !keyPictureBox.Visible;
      keyButton.Image = keyPictureBox.Visible ? Resources.Minus : Resources.Plus;
    }

    private void cbNormalise_CheckedChanged(object sender, EventArgs e)
    {
      TryPlot(sender, e);
    }

    protected override void Dispose( bool disposing )
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      // Removes the tooltip entries before the form's controls are disposed.
      if (disposing && toolTip1 != null)
      {
        toolTip1.RemoveAll();
        toolTip1 = null;
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorrelationSensitivityPlotForm));
      this.simulations = new System.Windows.Forms.TreeView();
      this.labelSimulations = new System.Windows.Forms.Label();
      this.close = new System.Windows.Forms.Button();
      this.labelOutputs = new System.Windows.Forms.Label();
      this.plotContainer = new ProcessTools.Plotter.AxPlotContainer();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.bClear = new System.Windows.Forms.Button();
      this.bPick = new System.Windows.Forms.Button();
      this.bClearInputs = new System.Windows.Forms.Button();
      this.bClearFeeds = new System.Windows.Forms.Button();
      this.bClearOutputs = new System.Windows.Forms.Button();
      this.cbNormalise = new System.Windows.Forms.CheckBox();
      this.bHelp = new System.Windows.Forms.Button();
      this.Inputs = new System.Windows.Forms.ListBox();
      this.label1 = new System.Windows.Forms.Label();
      this.Outputs = new System.Windows.Forms.ListBox();
      this.lbProblem = new System.Windows.Forms.Label();
      this.bShowSpyro = new System.Windows.Forms.Button();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.keyPictureBox = new System.Windows.Forms.PictureBox();
      this.keyButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.plotContainer)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.keyPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // simulations
      // 
      resources.ApplyResources(this.simulations, "simulations");
      this.simulations.CheckBoxes = true;
      this.simulations.HideSelection = false;
      this.simulations.Name = "simulations";
      this.toolTip1.SetToolTip(this.simulations, resources.GetString("simulations.ToolTip"));
      this.simulations.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.simulations_AfterCheck);
      this.simulations.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TryPlot);
      // 
      // labelSimulations
      // 
      resources.ApplyResources(this.labelSimulations, "labelSimulations");
      this.labelSimulations.Name = "labelSimulations";
      // 
      // close
      // 
      resources.ApplyResources(this.close, "close");
      this.close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.close.Name = "close";
      this.toolTip1.SetToolTip(this.close, resources.GetString("close.ToolTip"));
      this.close.UseVisualStyleBackColor = true;
      this.close.Click += new System.EventHandler(this.close_Click);
      // 
      // labelOutputs
      // 
      resources.ApplyResources(this.labelOutputs, "labelOutputs");
      this.labelOutputs.Name = "labelOutputs";
      // 
      // plotContainer
      // 
      resources.ApplyResources(this.plotContainer, "plotContainer");
      this.plotContainer.Name = "plotContainer";
      this.plotContainer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("plotContainer.OcxState")));
      // 
      // bClear
      // 
      resources.ApplyResources(this.bClear, "bClear");
      this.bClear.Name = "bClear";
      this.toolTip1.SetToolTip(this.bClear, resources.GetString("bClear.ToolTip"));
      this.bClear.UseVisualStyleBackColor = true;
      this.bClear.Click += new System.EventHandler(this.bClear_Click);
      // 
      // bPick
      // 
      resources.ApplyResources(this.bPick, "bPick");
      this.bPick.Name = "bPick";
      this.toolTip1.SetToolTip(this.bPick, resources.GetString("bPick.ToolTip"));
      this.bPick.UseVisualStyleBackColor = true;
      this.bPick.Click += new System.EventHandler(this.bPick_Click);
      // 
      // bClearInputs
      // 
      resources.ApplyResources(this.bClearInputs, "bClearInputs");
      this.bClearInputs.Name = "bClearInputs";
      this.toolTip1.SetToolTip(this.bClearInputs, resources.GetString("bClearInputs.ToolTip"));
      this.bClearInputs.UseVisualStyleBackColor = true;
      this.bClearInputs.Click += new System.EventHandler(this.bClearInputs_Click);
      // 
      // bClearFeeds
      // 
      resources.ApplyResources(this.bClearFeeds, "bClearFeeds");
      this.bClearFeeds.Name = "bClearFeeds";
      this.toolTip1.SetToolTip(this.bClearFeeds, resources.GetString("bClearFeeds.ToolTip"));
      this.bClearFeeds.UseVisualStyleBackColor = true;
      this.bClearFeeds.Click += new System.EventHandler(this.bClearFeeds_Click);
      // 
      // bClearOutputs
      // 
      resources.ApplyResources(this.bClearOutputs, "bClearOutputs");
      this.bClearOutputs.Name = "bClearOutputs";
      this.toolTip1.SetToolTip(this.bClearOutputs, resources.GetString("bClearOutputs.ToolTip"));
      this.bClearOutputs.UseVisualStyleBackColor = true;
      this.bClearOutputs.Click += new System.EventHandler(this.bClearOutputs_Click);
      // 
      // cbNormalise
      // 
      resources.ApplyResources(this.cbNormalise, "cbNormalise");
      this.cbNormalise.Checked = true;
      this.cbNormalise.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbNormalise.Name = "cbNormalise";
      this.toolTip1.SetToolTip(this.cbNormalise, resources.GetString("cbNormalise.ToolTip"));
      this.cbNormalise.UseVisualStyleBackColor = true;
      this.cbNormalise.CheckedChanged += new System.EventHandler(this.cbNormalise_CheckedChanged);
      // 
      // bHelp
      // 
      resources.ApplyResources(this.bHelp, "bHelp");
      this.bHelp.Name = "bHelp";
      this.bHelp.UseVisualStyleBackColor = true;
      this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
      // 
      // Inputs
      // 
      resources.ApplyResources(this.Inputs, "Inputs");
      this.Inputs.FormattingEnabled = true;
      this.Inputs.Name = "Inputs";
      this.Inputs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.Inputs.SelectedIndexChanged += new System.EventHandler(this.TryPlot);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // Outputs
      // 
      resources.ApplyResources(this.Outputs, "Outputs");
      this.Outputs.FormattingEnabled = true;
      this.Outputs.Name = "Outputs";
      this.Outputs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.Outputs.SelectedIndexChanged += new System.EventHandler(this.TryPlot);
      // 
      // lbProblem
      // 
      resources.ApplyResources(this.lbProblem, "lbProblem");
      this.lbProblem.Name = "lbProblem";
      // 
      // bShowSpyro
      // 
      resources.ApplyResources(this.bShowSpyro, "bShowSpyro");
      this.bShowSpyro.Name = "bShowSpyro";
      this.bShowSpyro.UseVisualStyleBackColor = true;
      this.bShowSpyro.Click += new System.EventHandler(this.bShowSpyro_Click);
      // 
      // progressBar
      // 
      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.Name = "progressBar";
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      // 
      // keyPictureBox
      // 
      resources.ApplyResources(this.keyPictureBox, "keyPictureBox");
      this.keyPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.keyPictureBox.Image = Resources.SensitivityPlotKey;
      this.keyPictureBox.Name = "keyPictureBox";
      this.keyPictureBox.TabStop = false;
      // 
      // keyButton
      // 
      resources.ApplyResources(this.keyButton, "keyButton");
      this.keyButton.Image = Resources.Plus;
      this.keyButton.Name = "keyButton";
      this.keyButton.UseVisualStyleBackColor = true;
      this.keyButton.Click += new System.EventHandler(this.keyButton_Click);
      // 
      // CorrelationSensitivityPlotForm
      // 
      this.CancelButton = this.close;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.cbNormalise);
      this.Controls.Add(this.keyButton);
      this.Controls.Add(this.keyPictureBox);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.bShowSpyro);
      this.Controls.Add(this.lbProblem);
      this.Controls.Add(this.bClearOutputs);
      this.Controls.Add(this.bClearFeeds);
      this.Controls.Add(this.bClearInputs);
      this.Controls.Add(this.bPick);
      this.Controls.Add(this.bClear);
      this.Controls.Add(this.Outputs);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.Inputs);
      this.Controls.Add(this.bHelp);
      this.Controls.Add(this.plotContainer);
      this.Controls.Add(this.labelOutputs);
      this.Controls.Add(this.close);
      this.Controls.Add(this.labelSimulations);
      this.Controls.Add(this.simulations);
      this.Name = "CorrelationSensitivityPlotForm";
      this.ShowIcon = false;
      ((System.ComponentModel.ISupportInitialize)(this.plotContainer)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.keyPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
