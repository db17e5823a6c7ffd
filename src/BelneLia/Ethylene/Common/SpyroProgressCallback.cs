namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Progress report of ECSupport.SpyroWrapper.DoSimulation, called after each run
    /// </summary>
    /// <param name="simIndex">runs done for the current feed</param>
    /// <param name="simCount">runs per feed</param>
    /// <param name="feedstock">name of the current feed</param>
    /// <param name="runCount">number of feeds</param>
    /// <param name="runIndex">1-based index of the current feed</param>
    /// <param name="failCount">failed runs so far</param>
    /// <param name="skippedFSCount">skipped feeds so far</param>
    /// <param name="lastResult">result of the last run ("OK" when it solved)</param>
    /// <returns>true to cancel the simulation</returns>
    public delegate bool SpyroProgressCallback(int simIndex, int simCount, string feedstock, int runCount, int runIndex, int failCount, int skippedFSCount, string lastResult);
}
