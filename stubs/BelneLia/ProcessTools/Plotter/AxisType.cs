// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Scale of an axis; both names mean a linear scale.
    /// </summary>
    public enum AxisType
    {
        /// <summary>A linear scale.</summary>
        AT_LINEAR = 0,

        /// <summary>A linear (true) scale.</summary>
        True = 0
    }
}
