namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Names one simulated run of a regression set: the key of a column of the simulation data that
    /// <c>OrionDatabase.ReadSimulationData</c> returns.
    /// </summary>
    public class FurnaceSimulationInfo
    {
        private readonly string[] _items;

        /// <summary>
        /// Initialises the key of one run.
        /// </summary>
        /// <param name="furnaceTypeName">The name of the furnace type simulated.</param>
        /// <param name="feedTypeName">The name of the run's feedstock type ("Blend" for a blend).</param>
        /// <param name="feedstockName">The name of the run's feedstock.</param>
        /// <param name="runName">The text that tells the run apart among the runs of its feedstock,
        /// such as its operating conditions.</param>
        public FurnaceSimulationInfo(string furnaceTypeName, string feedTypeName, string feedstockName, string runName)
        {
            _items = new string[] { furnaceTypeName, feedTypeName, feedstockName, runName };
        }

        /// <summary>
        /// Gets one part of the key: 0 the furnace type name, 1 the feedstock type name, 2 the feedstock
        /// name, 3 the run's own text.
        /// </summary>
        public string Item(int index)
        {
            return _items[index];
        }
    }
}
