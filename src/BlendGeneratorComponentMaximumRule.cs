using System;
using System.Collections.Generic;
using System.Globalization;

using BelneLia.Ethylene.Furnace;
using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A rule for feedstock blend generation specifying a maximum weight percent for a given component
    /// </summary>
    public class BlendGeneratorComponentMaximumRule : BlendGeneratorRule
    {
        private double _maximum;
        private string _component;
        private NlpEquation _equation;

        /// <summary>
        /// Maximum wt% value for the component in the rule
        /// </summary>
        public double Maximum
        {
            get
            {
                return _maximum;
            }
        }

        /// <summary>
        /// Component for the rule
        /// </summary>
        public string Component
        {
            get
            {
                return _component;
            }
        }

        /// <summary>
        /// True until feedstock terms have been added to the current equation; later calls then
        /// update coefficients instead of adding terms again.
        /// </summary>
        private bool _new = true;

        /// <summary>
        /// Create a maximum rule for a component
        /// </summary>
        /// <param name="component">component</param>
        /// <param name="maximum">maximum wt% value</param>
        public BlendGeneratorComponentMaximumRule(string component, double maximum)
        {
            _component = component;
            // The limit is a weight percent, so it is lowered to one hundred; negative values are
            // kept as given.
            _maximum = Math.Min(100.0, maximum);
        }
 
        /// <summary>
        /// Convert rule to string
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "Component {0}",
                _component) + " < " + _maximum.ToString("G4", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generate the NLP equations and variables for a rule
        /// </summary>
        /// <param name="ruleName">string rule name</param>
        /// <param name="nlp">nlp set</param>
        internal override void Generate(string ruleName, NlpEquationSet nlp)
        {
            // The component variable runs from zero to the limit and starts halfway, so the limit
            // bounds the blended content.
            nlp.CreateVariable(BlendGenerator.ComponentName(Component), 0.0, Maximum, Maximum / 2.0);

            // The equation sets the component variable equal to the blend of feedstock contents;
            // feedstock terms are added afterwards by AddFeedstockTerms.
            _equation = nlp.CreateEquation(ruleName, NlpEquationType.Equal, 0.0);
            _equation.AddTerm(1.0, nlp.Variables.Get(BlendGenerator.ComponentName(Component)));

            // Each Generate creates a fresh equation, so the next AddFeedstockTerms must add terms
            // rather than look them up.
            _new = true;
        }

        /// <summary>
        /// Must follow Generate; each feedstock must have a value for this component in the data.
        /// E.g. contents 5 and 25 give C = 5*F1 + 25*F2.
        /// </summary>
        internal void AddFeedstockTerms(NlpEquationSet nlp, List<string> feedStocks, ComponentDistributions data)
        {
            foreach (string feedstock in feedStocks)
            {
                if (_new)
                {
                    _equation.AddTerm(
                        -data[_component][feedstock],
                        nlp.Variables.Get(BlendGenerator.FeedstockName(feedstock)));
                }
                else
                {
                    // On later calls only the coefficients are replaced, so the feedstock list
                    // must match the one used on the first call.
                    _equation.Terms.FindTerm(nlp.Variables.Get(BlendGenerator.FeedstockName(feedstock))).Coefficient =
                        -data[_component][feedstock];
                }
            }
            _new = false;
        }
    }
}
