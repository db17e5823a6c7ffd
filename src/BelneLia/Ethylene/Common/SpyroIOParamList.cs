using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The inputs or the outputs of the furnace simulator (<see cref="ECSupport.SpyroInputs"/>,
    /// <see cref="ECSupport.SpyroOutputs"/>).
    /// </summary>
    public class SpyroIOParamList : List<SpyroIOParam>
    {
    }
}
