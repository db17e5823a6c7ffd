// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// State of the mouse when a point is tracked.
    /// </summary>
    public enum TrackStatus
    {
        /// <summary>The mouse moves over a graph.</summary>
        Moving
    }
}
