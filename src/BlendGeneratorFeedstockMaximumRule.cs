using System;
using System.Globalization;

using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A rule for feedstock blend generation specifying a maximum weight fraction for a given feedstock
    /// </summary>
    public class BlendGeneratorFeedstockMaximumRule : BlendGeneratorRule
    {
        private double _maximum;
        private string _feedstock;

        /// <summary>
        /// Maximum value for the rule
        /// </summary>
        public double Maximum
        {
            get
            {
                return _maximum;
            }
        }

        /// <summary>
        /// Feedstock for the rule
        /// </summary>
        public string Feedstock
        {
            get
            {
                return _feedstock;
            }
        }

        /// <summary>
        /// Create a maximum rule for a feedstock
        /// </summary>
        /// <param name="feedstock">feedstock</param>
        /// <param name="maximum">maximum value</param>
        public BlendGeneratorFeedstockMaximumRule(string feedstock, double maximum)
        {
            _feedstock = feedstock;
            // Values above one are lowered to one, since a single feedstock cannot exceed the
            // whole blend; lower values are kept as given.
            _maximum = Math.Min(1.0, maximum);
        }

        /// <summary>
        /// Convert rule to string
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            // The bound follows the localised feedstock label and uses four significant digits,
            // e.g. 0.5 prints as 0.5.
            return String.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.Feedstock,
                _feedstock) + " < " + _maximum.ToString("G4", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generate the NLP equations and variables for a rule
        /// </summary>
        /// <param name="ruleName">string rule name</param>
        /// <param name="nlp">nlp set</param>
        internal override void Generate(string ruleName, NlpEquationSet nlp)
        {
            // The feedstock variable is looked up by name, so the feedstock must be a key in the
            // generator's feedstock mapping.
            nlp.CreateEquation(ruleName, NlpEquationType.LessThanOrEqualTo, Maximum)
                .AddTerm(1.0, nlp.Variables.Get(BlendGenerator.FeedstockName(Feedstock)));
        }
    }
}
