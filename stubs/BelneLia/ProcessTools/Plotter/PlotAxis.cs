// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Axis of a graph; the numbered and plain names are the same axis.
    /// </summary>
    public enum PlotAxis
    {
        /// <summary>The x axis.</summary>
        X1 = 0,

        /// <summary>The x axis.</summary>
        X = 0,

        /// <summary>The y axis.</summary>
        Y1 = 1,

        /// <summary>The y axis.</summary>
        Y = 1
    }
}
