using System.Collections.Generic;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A set of blend specifications
    /// </summary>
    public class BlendSets : List<Blends>
    {
    }
}
