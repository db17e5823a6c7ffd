// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Called while the mouse moves over a graph: receives the pixel and data position under the
    /// mouse and may replace the readout text shown on the graph.
    /// </summary>
    /// <param name="graph">The graph under the mouse.</param>
    /// <param name="fixedAxisId">The x axis the position is reported against.</param>
    /// <param name="iX">Pixel x in the plot control.</param>
    /// <param name="iY">Pixel y in the plot control.</param>
    /// <param name="dX">Data x under the mouse.</param>
    /// <param name="dY">Data y under the mouse.</param>
    /// <param name="dZ">Data z (always 0 for an x-y plot).</param>
    /// <param name="status">The mouse state.</param>
    /// <param name="text">The readout text; holds the default text on entry.</param>
    public delegate void PlotterPointTrackCallBack(PlotterGraph graph, EPAxisID fixedAxisId, int iX, int iY,
        ref double dX, ref double dY, ref double dZ, TrackStatus status, ref string text);
}
