using System;
using System.Globalization;

using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A rule for feedstock blend generation specifying a minimum weight fraction for a given feed type
    /// </summary>
    public class BlendGeneratorFeedTypeMinimumRule : BlendGeneratorRule
    {
        private double _minimum;
        private string _feedType;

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
        /// Feed type for the rule
        /// </summary>
        public string FeedType
        {
            get
            {
                return _feedType;
            }
        }

        /// <summary>
        /// Create a minimum rule for a feed type
        /// </summary>
        /// <param name="feedType">feed type</param>
        /// <param name="minimum">minimum value</param>
        public BlendGeneratorFeedTypeMinimumRule(string feedType, double minimum)
        {
            _feedType = feedType;
            // Negative minimums are raised to zero, so the generated constraint never allows a
            // negative weight fraction for the feed type.
            _minimum = Math.Max(0.0, minimum);
        }

        /// <summary>
        /// Convert rule to string
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            // The bound follows the localised feed type label and uses four significant digits,
            // e.g. 0.123456 shows as 0.1235.
            return String.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.FeedType,
                _feedType) + " > " + _minimum.ToString("G4", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generate the NLP equations and variables for a rule
        /// </summary>
        /// <param name="ruleName">string rule name</param>
        /// <param name="nlp">nlp set</param>
        internal override void Generate(string ruleName, NlpEquationSet nlp)
        {
            // The feed type variable is tied by an equality to the sum of its feedstocks, so this
            // bounds that sum from below.
            nlp.CreateEquation(ruleName, NlpEquationType.GreaterThanOrEqualTo, Minimum)
                .AddTerm(1.0, nlp.Variables.Get(BlendGenerator.FeedTypeName(FeedType)));
        }
    }
}
