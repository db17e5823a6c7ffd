using System.Collections.Generic;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A dictonary storing string values indexed by feedstock name
    /// </summary>
    public class FeedstockFeedTypeDictionary : Dictionary<string, string>
    {
    }
}
