using System.Collections.Generic;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Content of one component in each feedstock: feedstock name -> wt%
    /// </summary>
    public class ComponentDistribution : Dictionary<string, double>
    {
    }
}
