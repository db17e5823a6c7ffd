// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// How the points of a line are joined.
    /// </summary>
    public enum LineType
    {
        /// <summary>Straight segments from point to point.</summary>
        LT_POINT = 0,

        /// <summary>Straight segments from point to point.</summary>
        SolidLines = 0,

        /// <summary>A smooth curve through the points.</summary>
        Curve = 1
    }
}
