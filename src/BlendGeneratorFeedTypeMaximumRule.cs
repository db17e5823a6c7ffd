using System;
using System.Globalization;

using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A rule for feedstock blend generation specifying a maximum weight fraction for a given feed type
    /// </summary>
    public class BlendGeneratorFeedTypeMaximumRule : BlendGeneratorRule
    {
        private double _maximum;
        private string _feedType;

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
        /// Create a maximum rule for a feed type
        /// </summary>
        /// <param name="feedType">feed type</param>
        /// <param name="maximum">maximum value</param>
        public BlendGeneratorFeedTypeMaximumRule(string feedType, double maximum)
        {
            _feedType = feedType;
            // Values above one are lowered to one, since a feed type cannot exceed the whole
            // blend; lower values are kept as given.
            _maximum = Math.Min(1.0, maximum);
        }

        /// <summary>
        /// Convert rule to string
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            // The bound follows the localised feed type label and uses four significant digits, so
            // close limits may print alike.
            return String.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.FeedType,
                _feedType) + " < " + _maximum.ToString("G4", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generate the NLP equations and variables for a rule
        /// </summary>
        /// <param name="ruleName">string rule name</param>
        /// <param name="nlp">nlp set</param>
        internal override void Generate(string ruleName, NlpEquationSet nlp)
        {
            // The feed type variable is looked up by name, so the feed type must belong to some
            // feedstock in the generator's mapping.
            nlp.CreateEquation(ruleName, NlpEquationType.LessThanOrEqualTo, Maximum)
                .AddTerm(1.0, nlp.Variables.Get(BlendGenerator.FeedTypeName(FeedType)));
        }
    }
}
