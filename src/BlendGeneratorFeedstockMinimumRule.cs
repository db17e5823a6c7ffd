using System;
using System.Globalization;

using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A rule for feedstock blend generation specifying a minimum weight fraction for a given feedstock
    /// </summary>
    public class BlendGeneratorFeedstockMinimumRule : BlendGeneratorRule
    {
        private double _minimum;
        private string _feedstock;

        /// <summary>
        /// Minimum value for the rule
        /// </summary>
        public double Minimum
        {
            get
            {
                return _minimum;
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
        /// Create a minimum rule for a feedstock
        /// </summary>
        /// <param name="feedstock">feedstock</param>
        /// <param name="minimum">minimum value</param>
        public BlendGeneratorFeedstockMinimumRule(string feedstock, double minimum)
        {
            _feedstock = feedstock;
            // Negative minimums are raised to zero, since feedstock variables are bounded below by
            // zero anyway.
            _minimum = Math.Max(0.0, minimum);
        }

        /// <summary>
        /// Convert rule to string
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            // The bound follows the localised feedstock label and uses four significant digits,
            // e.g. 0.33333 prints as 0.3333.
            return String.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.Feedstock,
                _feedstock) + " > " + _minimum.ToString("G4", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generate the NLP equations and variables for a rule
        /// </summary>
        /// <param name="ruleName">string rule name</param>
        /// <param name="nlp">nlp set</param>
        internal override void Generate(string ruleName, NlpEquationSet nlp)
        {
            // A minimum above one, or minimums summing above one, leaves the blend equations with
            // no solution.
            nlp.CreateEquation(ruleName, NlpEquationType.GreaterThanOrEqualTo, Minimum)
                .AddTerm(1.0, nlp.Variables.Get(BlendGenerator.FeedstockName(Feedstock)));
        }
    }
}
