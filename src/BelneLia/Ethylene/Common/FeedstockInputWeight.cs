namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Regression weight of one feedstock within the weight of its feedstock type.
    /// </summary>
    public class FeedstockInputWeight
    {
        private readonly FeedTypeInputWeight _feedType;

        /// <summary>
        /// Creates the weight of a feedstock under the given feedstock type weight.
        /// </summary>
        /// <param name="feedType">Weight of the feedstock's type.</param>
        /// <param name="weight">Weight of the feedstock itself.</param>
        public FeedstockInputWeight(FeedTypeInputWeight feedType, double weight)
        {
            _feedType = feedType;
            Weight = weight;
        }

        /// <summary>
        /// Weight of the feedstock itself.
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Weight its runs get in the regression: the feedstock type weight times the feedstock
        /// weight. Zero leaves the feedstock out.
        /// </summary>
        public double TotalWeight
        {
            get { return _feedType.Weight * Weight; }
        }
    }
}
