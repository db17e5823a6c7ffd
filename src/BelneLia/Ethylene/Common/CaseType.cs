namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// What a simulation case is run for.
    /// </summary>
    public enum CaseType
    {
        /// <summary>
        /// A case of a furnace type, run over all its feeds and operating points.
        /// </summary>
        Standard,
        /// <summary>
        /// A case built by the sensitivity plot: only its current feedstock is simulated.
        /// </summary>
        SensitivityCase
    }
}
