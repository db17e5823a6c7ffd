using System.Collections.Generic;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Component distributions of a set of feedstocks: component -> (feedstock -> wt%)
    /// </summary>
    public class ComponentDistributions : Dictionary<string, ComponentDistribution>
    {
        /// <summary>
        /// Complete the data: a feedstock that lacks a component gets zero content of it, so every
        /// distribution holds every feedstock named anywhere in the data
        /// </summary>
        public void Process()
        {
            List<string> feedstocks = new List<string>();
            foreach (ComponentDistribution distribution in Values)
            {
                foreach (string feedstock in distribution.Keys)
                {
                    if (!feedstocks.Contains(feedstock))
                    {
                        feedstocks.Add(feedstock);
                    }
                }
            }
            foreach (ComponentDistribution distribution in Values)
            {
                foreach (string feedstock in feedstocks)
                {
                    if (!distribution.ContainsKey(feedstock))
                    {
                        distribution.Add(feedstock, 0.0);
                    }
                }
            }
        }
    }
}
