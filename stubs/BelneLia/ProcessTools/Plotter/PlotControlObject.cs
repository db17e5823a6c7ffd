// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// The options of a plot control (<see cref="AxPlotContainer.PlotControl"/>).
    /// </summary>
    public class PlotControlObject
    {
        /// <summary>
        /// Gets or sets whether the control lays its graphs out in a grid by itself; when false each
        /// graph keeps the frame it was created with.
        /// </summary>
        public bool AutoFramePosition { get; set; } = true;

        /// <summary>
        /// Gets or sets the callbacks asked for the readout text while the mouse moves over a graph;
        /// without them the readout shows the plain x and y values.
        /// </summary>
        public PlotterCallBacks PointTrackCallback { get; set; }
    }
}
