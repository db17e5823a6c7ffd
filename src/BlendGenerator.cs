/*
 * Builds an optimisation model whose variables are feedstock weight fractions, then solves it
 * twice for each component, once per objective sign, to collect a list of distinct extreme blends.
 * Callers must call SetComponentDistributions and fill FeedstockFeedtypes and Rules before
 * GenerateBlends, which dereferences _data without a check. The model has one variable per
 * feedstock and per feed type, equalities tying each feed type to its feedstocks, a sum-to-one
 * equality, and extra constraints from each rule. Only the objective coefficients change between
 * solves, and any solution close to an earlier one is dropped.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using BelneLia.Ethylene.Maths.Nlp;
using BelneLia.Ethylene.Maths.Xlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A generator class for feedtock blends
    /// </summary>
    public class BlendGenerator
    {
        /// <summary>
        /// Receives progress, summary, debug and error messages; GenerateBlends always ends by
        /// logging a Finished message.
        /// </summary>
        IMessage _log;
        BlendGeneratorRuleList _rules;
        /// <summary>
        /// Maps each component to per-feedstock values and is indexed by every feedstock during
        /// solving, so each component entry needs a value for every feedstock key.
        /// </summary>
        ComponentDistributions _data;
        /// <summary>
        /// Maps feedstock to feed type; its keys define the feedstock variables of the model.
        /// </summary>
        FeedstockFeedTypeDictionary _feedTypes;

        /// <summary>
        /// A generator class for feedtock blends
        /// </summary>
        /// <param name="log"></param>
        public BlendGenerator(IMessage log)
        {
            _log = log;
        }

        /// <summary>
        /// List of BlendGeneratorRule
        /// </summary>
        public BlendGeneratorRuleList Rules
        {
            get
            {
                // Created on first access, so Rules.Add works without setup; GenerateBlends reads
                // Rules.Count before indexing _rules, which ensures the field is non-null there.
                if (_rules == null)
                {
                    _rules = new BlendGeneratorRuleList();
                }
                return _rules;
            }

            set
            {
                _rules = value;
            }
        }

        /// <summary>
        /// Mapping from feedstocks to feed types, feedstock -> feedtype
        /// </summary>
        public FeedstockFeedTypeDictionary FeedstockFeedtypes
        {
            get
            {
                // Created on first access; GenerateBlends enumerates this property before using
                // _feedTypes directly, so the field is never null at that point.
                if (_feedTypes == null)
                {
                    _feedTypes = new FeedstockFeedTypeDictionary();
                }

                return _feedTypes;
            }

            set
            {
                _feedTypes = value;
            }
        }

        /// <summary>
        /// Set the component distribution data
        /// </summary>
        /// <param name="data">component distribution data</param>
        public void SetComponentDistributions(ComponentDistributions data)
        {
            // Must be called before GenerateBlends.
            _data = data;
        }

        /// <summary>
        /// Generate a set of blends
        /// </summary>
        public Blends GenerateBlends(bool debug)
        {
            bool first = true;

            _data.Process();
                        
            Blends blends = new Blends();

            List<string> feedTypes = new List<string>();
            List<string> feedstocks = new List<string>();

            _log.Log(MessageType.Information, Properties.Resources.GeneratingBlends);
            try
            {
                // Feed types are collected once each, in first-seen order, while every feedstock
                // is listed in key order.
                foreach (string feedstock in FeedstockFeedtypes.Keys)
                {
                    string feedType = _feedTypes[feedstock];

                    if (!feedTypes.Contains(feedType))
                    {
                        feedTypes.Add(feedType);
                    }
                    feedstocks.Add(feedstock);
                }
                DBProgressDialog.ShowDBProgressDialog(
                    null,
                    Properties.Resources.GeneratingBlends);
                // The inner finally closes the progress dialog even if building or solving throws.
                try
                {
                    using (XlpSolver xlp = new XlpSolver(Properties.Resources.GeneratingBlends))
                    {
                        if (debug)
                        {
                            XlpConnector.SetDebugFile(
                                DBSupport.TemporaryFile("ATXnlpAdaptor.log"));
                        }

                        // Copies each key/value pair of the blenderSettings section in the
                        // executing assembly's configuration file into the solver settings; that
                        // section must exist, or the cast yields null before Settings is read.
                        foreach (KeyValueConfigurationElement element in (ConfigurationManager.OpenExeConfiguration(
                            Support.Location(Assembly.GetExecutingAssembly()))
                            .GetSection("blenderSettings")
                            as AppSettingsSection).Settings)
                        {
                            xlp.Settings.Add(element.Key, element.Value);
                        }

                        NlpEquationSet nlp = new NlpEquationSet();
                        NlpEquation equation;

                        nlp.BeginBuild();

                        // Build NLP for feedstock blends
                        foreach (string feedstock in feedstocks)
                        {
                            // Each fraction is bounded to 0..1 with a starting point of 0.2.
                            nlp.CreateVariable(FeedstockName(feedstock), 0.0, 1.0, 0.2);
                        }
                        foreach (string feedType in feedTypes)
                        {
                            nlp.CreateVariable(FeedTypeName(feedType), 0.0, 1.0, 0.2);
                        }
                        foreach (string feedType in feedTypes)
                        {
                            // Defines each feed type variable as the sum of its feedstocks: T -
                            // sum(F) = 0. In Test, T_Type23 = F_Feed2 + F_Feed3.
                            equation = nlp.CreateEquation(FeedTypeName(feedType), NlpEquationType.Equal, 0.0);
                            equation.AddTerm(
                                1.0,
                                nlp.Variables.Get(FeedTypeName(feedType)));
                            foreach (string feedstock in feedstocks)
                            {
                                if (_feedTypes[feedstock] == feedType)
                                {
                                    equation.AddTerm(-1.0, nlp.Variables.Get(FeedstockName(feedstock)));
                                }
                            }
                        }
                        // Forces all feedstock fractions to sum to one.
                        equation = nlp.CreateEquation("Sum", NlpEquationType.Equal, 1.0);
                        foreach (string feedstock in feedstocks)
                        {
                            equation.AddTerm(1.0, nlp.Variables.Get(FeedstockName(feedstock)));
                        }

                        // Generate rules
                        for (int i = 0; i < Rules.Count; i++)
                        {
                            // Rules get 1-based names such as Rule_1.
                            _rules[i].Generate(
                                "Rule_" + (i + 1).ToString(CultureInfo.InvariantCulture),
                                nlp);
                            // A component maximum rule needs coefficients from _data, so it gets a
                            // second call after Generate; Generate resets its state so the first
                            // call adds terms and later calls overwrite them.
                            if (_rules[i] is BlendGeneratorComponentMaximumRule)
                            {
                                (_rules[i] as BlendGeneratorComponentMaximumRule).
                                    AddFeedstockTerms(nlp, feedstocks, _data);
                            }
                            if (first)
                            {
                                _log.Log(MessageType.Summary, _rules[i].ToString());
                            }
                        }

                        // Objective
                        equation = nlp.CreateEquation("OBJ", NlpEquationType.Objective, 0.0);
                        // Coefficient 1.0 is a placeholder for each feedstock; every coefficient
                        // is overwritten before each solve. The variable equation keeps a
                        // reference to this OBJ equation for those updates.
                        foreach (string feedstock in feedstocks)
                        {
                            equation.AddTerm(
                                1.0,
                                nlp.Variables.Get(FeedstockName(feedstock)));
                        }

                        nlp.EndBuild();

                        xlp.Build(nlp);

                        // Each component yields up to two blends, one per pass of the inner loop.
                        foreach (string component in _data.Keys)
                        {                    
                            DBProgressDialog.IncrementProgressDialog(String.Format(
                                CultureInfo.CurrentCulture, 
                                Properties.Resources.Blending,
                                component));
                            // i takes -1 and then 1. Coefficients become i times the component
                            // value, so for C3 in Test, Feed3 gets -70 on the first pass and 70 on
                            // the second. The log labels these passes minimise and maximise.
                            for (int i = -1; i < 2; i += 2)
                            {
                                foreach (string feedstock in feedstocks)
                                {
                                    equation.Terms.FindTerm(
                                        nlp.Variables.Get(FeedstockName(feedstock))).Coefficient
                                        = i * _data[component][feedstock];
                                }
                                // Scaling is recomputed after the coefficients change and before
                                // the model is rebuilt.
                                nlp.SetScale(ScalingMode.StartPoint);

                                if (debug)
                                {
                                    _log.Log(MessageType.Debug, "Variable\tMinimum\tMaximum\tDefault\tScale");
                                    foreach (NlpVariable variable in nlp.Variables.Values)
                                    {
                                        _log.Log(MessageType.Debug, variable.ToString());
                                    }
                                    _log.Log(MessageType.Debug, "Equation\tFormula");
                                    foreach (NlpEquation eqn in nlp.Equations.Values)
                                    {
                                        _log.Log(MessageType.Debug, eqn.ToString());
                                    }
                                }

                                xlp.Build(nlp);
                                int result = xlp.Solve();
                                if (result == XlpStatus.XLP_STAT_OK)
                                {
                                    // Each successful solve produces a new candidate blend.
                                    bool duplicate = false;
                                    Blend newBlend = new Blend();

                                    foreach (string feedstock in feedstocks)
                                    {
                                        double fraction = nlp.Variables.Get(FeedstockName(feedstock)).
                                            VariableValue(xlp);
                                        // Zero fractions are left out, so a blend holds only the
                                        // feedstocks it uses; AboutTheSameAs compares entry counts
                                        // first, so this affects duplicate detection.
                                        if (fraction > 0.0)
                                        {
                                            newBlend.Add(feedstock, fraction);
                                        }
                                    }
                                    // A blend counts as a duplicate when it has the same
                                    // feedstocks and every pair differs by no more than 0.001
                                    // relative to their summed magnitudes: 0.5 against 0.5008
                                    // gives 0.0008/1.0008, about 0.0008, so it matches.
                                    foreach (Blend blend in blends)
                                    {
                                        if (blend.AboutTheSameAs(newBlend))
                                        {
                                            duplicate = true;
                                            break;
                                        }
                                    }

                                    // Multiplying the objective value by i gives it back the
                                    // component's own sign in the log.
                                    _log.Log(
                                        MessageType.Debug,
                                        String.Format(
                                            CultureInfo.CurrentCulture,
                                            "{0} {1} at {2:G4}% : {3}{4}",
                                            i < 0 ? "Minimise" : "Maximise",
                                            component,
                                            i * nlp.Equations.Get("OBJ").EquationValue(xlp),
                                            newBlend.ToString(),
                                            duplicate ? " (duplicate)" : ""));

                                    // Duplicates are logged but not added to the result.
                                    if (!duplicate)
                                    {
                                        blends.Add(newBlend);
                                    }

                                }
                                else
                                {
                                    // A failed solve is logged and the loop moves on to the next
                                    // pass or component.
                                    _log.Log(
                                        MessageType.Error,
                                        String.Format(
                                            CultureInfo.CurrentCulture,
                                            "Failed to solve for {0} of {1} : {2}",
                                            i < 0 ? "minimum" : "maximum",
                                            component,
                                            XlpSolver.ErrorMessage(result)));
                                }
                                first = false;
                            }
                        }
                    }
                }
                finally
                {
                    DBProgressDialog.CloseProgressDialog();
                }
            }
            finally
            {
                // Runs even if an exception escapes, so the log always receives the Finished
                // message.
                _log.Log(MessageType.Finished, null);
            }
            return blends;
        }

        /// <summary>
        /// Gives the variable name used by the component maximum rule.
        /// </summary>
        internal static string ComponentName(string component)
        {
            return "C_" + SafeName(component);
        }

        /// <summary>
        /// Prefixes keep feedstock, feed type and component variable names apart when they share a
        /// base name.
        /// </summary>
        internal static string FeedstockName(string feedstock)
        {
            return "F_" + SafeName(feedstock);
        }

        internal static string FeedTypeName(string feedType)
        {
            return "T_" + SafeName(feedType);
        }

        /// <summary>
        /// Only spaces are replaced; other characters pass through unchanged.
        /// </summary>
        internal static string SafeName(string name)
        {
            return name.Replace(" ", "_");
        }

        /// <summary>
        /// Test the blender algorithm
        /// </summary>
        /// <param name="log"></param>
        public static void Test(IMessage log)
        {
            // Builds three feedstocks and four components. The component "missing" is zero for
            // every feedstock, so its objective is all zeros.
            ComponentDistributions data = new ComponentDistributions();
            ComponentDistribution dict;

            dict = new ComponentDistribution();
            dict.Add("Feed1", 0.0);
            dict.Add("Feed2", 0.0);
            dict.Add("Feed3", 0.0);
            data.Add("missing", dict);
            dict = new ComponentDistribution();
            dict.Add("Feed1", 5.0);
            dict.Add("Feed2", 5.0);
            dict.Add("Feed3", 0.0);
            data.Add("C1", dict);
            dict = new ComponentDistribution();
            dict.Add("Feed1", 25.0);
            dict.Add("Feed2", 25.0);
            dict.Add("Feed3", 0.0);
            data.Add("C2", dict);
            dict = new ComponentDistribution();
            dict.Add("Feed1", 0.0);
            dict.Add("Feed2", 20.0);
            dict.Add("Feed3", 70.0);
            data.Add("C3", dict);

            BlendGenerator blender = new BlendGenerator(log);
            blender.SetComponentDistributions(data);
            // Feed1 alone is Type1, while Feed2 and Feed3 share Type23.
            blender.FeedstockFeedtypes.Add("Feed1", "Type1");
            blender.FeedstockFeedtypes.Add("Feed2", "Type23");
            blender.FeedstockFeedtypes.Add("Feed3", "Type23");
            // Requires Type1, and so Feed1, to be at least 0.1. Maximising C3 (0, 20, 70) then
            // gives Feed1 0.1 and Feed3 0.9, for 0.1*0 + 0.9*70 = 63.
            blender.Rules.Add(new BlendGeneratorFeedTypeMinimumRule("Type1", 0.1));

            // Debug mode also writes solver debug output to a temporary file and logs every
            // variable and equation before each solve.
            Blends blends = blender.GenerateBlends(true);
            StringBuilder sb = new StringBuilder();
            sb.Append("Blends generated:");
            foreach (Blend blend in blends)
            {
                sb.Append("\r\n");
                sb.Append(blend.ToString());
            }
            // Shows each generated blend on its own line.
            MessageBox.Show(sb.ToString());
        }
    }
}
