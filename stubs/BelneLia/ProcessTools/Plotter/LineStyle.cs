// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Dash pattern of a line; None draws the symbols only.
    /// </summary>
    public enum LineStyle
    {
        /// <summary>A solid line.</summary>
        LS_SOLID = 0,

        /// <summary>A dashed line.</summary>
        LS_PARTIAL = 1,

        /// <summary>A dashed line.</summary>
        Dashed = 1,

        /// <summary>A dotted line.</summary>
        Dot = 2,

        /// <summary>A dash-dot line.</summary>
        DashDot = 3,

        /// <summary>A dash-dot-dot line.</summary>
        DashedDotted = 4,

        /// <summary>No line: only the symbols are drawn.</summary>
        None = 5
    }
}
