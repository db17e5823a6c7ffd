// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Kind of graph; both names (the two wrapper dialects) mean an x-y plot.
    /// </summary>
    public enum PlotStyle
    {
        /// <summary>An x-y plot.</summary>
        PS_SCATTER_XY = 0,

        /// <summary>An x-y plot.</summary>
        XYPlot = 0
    }
}
