using System.Collections.Generic;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Content of one component in each feedstock: feedstock name -> wt%
    /// </summary>
    public class ComponentDistribution : Dictionary<string, double>
    {
        /// <summary>
        /// Enters a feedstock's content. Blends named alike (rows in equal proportions) are one feedstock,
        /// so a name already entered keeps one entry.
        /// </summary>
        /// <param name="feedstock">feedstock name</param>
        /// <param name="fraction">wt% of the component in it</param>
        public new void Add(string feedstock, double fraction)
        {
            this[feedstock] = fraction;
        }
    }
}
