namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// State of a regression set. A set held by a furnace type takes the first five states, whose
    /// names are the texts the regression set grid shows. The database reports the state of a
    /// stored regression with the other four.
    /// </summary>
    public enum RegressionSetStatus
    {
        /// <summary>
        /// Not stored or regressed yet.
        /// </summary>
        New,
        /// <summary>
        /// Changed since it was stored or regressed.
        /// </summary>
        Updated,
        /// <summary>
        /// Its simulations changed since it was regressed.
        /// </summary>
        OutOfDate,
        /// <summary>
        /// Regressed and up to date.
        /// </summary>
        Regressed,
        /// <summary>
        /// Its stored regressions do not match it.
        /// </summary>
        Error,
        /// <summary>
        /// Database: the set changed after its regression was made.
        /// </summary>
        RegressionOutOfDate,
        /// <summary>
        /// Database: the simulations changed after the regression was made.
        /// </summary>
        SimulationsOutOfDate,
        /// <summary>
        /// Database: the regressions do not match the set's sequence.
        /// </summary>
        IndexError,
        /// <summary>
        /// Database: the set has no regressions.
        /// </summary>
        NoRegressions
    }
}
