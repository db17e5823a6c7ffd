namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// How the blends of a simulation case become feeds. The callers name the model in which each
    /// blend is one feed in several ways; those names share one value.
    /// </summary>
    public enum BlendModel
    {
        /// <summary>
        /// Each blend is one feed, mixed from the named feedstocks in the blend's ratios.
        /// </summary>
        IndividualBlends = 0,
        /// <summary>
        /// Each blend is mixed into every furnace feedstock not named in the blend list.
        /// </summary>
        GlobalBlends = 1,
        /// <summary>
        /// Same model as <see cref="IndividualBlends"/> (BlendSetCtrl.cs).
        /// </summary>
        SummaryAssay = IndividualBlends,
        /// <summary>
        /// Same model as <see cref="IndividualBlends"/> (CorrelationSensitivityPlotForm.cs).
        /// </summary>
        Spyro6 = IndividualBlends,
        /// <summary>
        /// Same model as <see cref="IndividualBlends"/> (SimulationDlgCtrl.cs).
        /// </summary>
        VaryingDivided = IndividualBlends,
        /// <summary>
        /// Same model as <see cref="IndividualBlends"/> (SimulationListCtrl.cs).
        /// </summary>
        FixedRatio = IndividualBlends
    }
}
