using System.Collections.Generic;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A collection of BlendGeneratorRule objects
    /// </summary>
    public class BlendGeneratorRuleList : List<BlendGeneratorRule>
    {
    }
}
