using System;
using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Regression weight of one feedstock type and the weights of its feedstocks.
    /// </summary>
    public class FeedTypeInputWeight
    {
        private readonly Dictionary<string, FeedstockInputWeight> _feedstocks =
            new Dictionary<string, FeedstockInputWeight>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Creates the weight of a feedstock type.
        /// </summary>
        /// <param name="weight">Weight of the type.</param>
        public FeedTypeInputWeight(double weight)
        {
            Weight = weight;
        }

        /// <summary>
        /// Weight of the feedstock type; multiplies the weight of each of its feedstocks.
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Weights of the feedstocks, by feedstock name.
        /// </summary>
        public Dictionary<string, FeedstockInputWeight> FeedstockWeights
        {
            get { return _feedstocks; }
        }

        /// <summary>
        /// Gets the weight of a feedstock of this type.
        /// </summary>
        /// <param name="feedstock">Feedstock name.</param>
        /// <returns>The weight, or null when the feedstock has none.</returns>
        public FeedstockInputWeight GetFeedstockWeight(string feedstock)
        {
            FeedstockInputWeight weight;
            return feedstock != null && _feedstocks.TryGetValue(feedstock, out weight) ? weight : null;
        }

        /// <summary>
        /// Sets the weight of a feedstock of this type, adding it when it has none.
        /// </summary>
        /// <param name="feedstock">Feedstock name.</param>
        /// <param name="weight">Its weight.</param>
        /// <returns>The feedstock's weight.</returns>
        public FeedstockInputWeight SetFeedstockWeight(string feedstock, double weight)
        {
            FeedstockInputWeight result = GetFeedstockWeight(feedstock);
            if (result == null)
            {
                result = new FeedstockInputWeight(this, weight);
                _feedstocks.Add(feedstock, result);
            }
            else
            {
                result.Weight = weight;
            }
            return result;
        }
    }
}
