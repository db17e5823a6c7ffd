// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// The callbacks a plot control makes to its owner; set as <see cref="PlotControlObject.PointTrackCallback"/>.
    /// </summary>
    public class PlotterCallBacks
    {
        private readonly PlotSupport _plot;

        /// <summary>
        /// Initialises the callbacks of one plot.
        /// </summary>
        /// <param name="plot">The plot whose graphs are tracked.</param>
        public PlotterCallBacks(PlotSupport plot)
        {
            _plot = plot;
        }

        /// <summary>
        /// Gets or sets the method that makes the readout text of a tracked point.
        /// </summary>
        public PlotterPointTrackCallBack OnPointTrackCallBack { get; set; }

        /// <summary>
        /// Makes the readout text for a position on a graph: <see cref="OnPointTrackCallBack"/> may
        /// replace the default text of a graph that belongs to this plot.
        /// </summary>
        internal string Track(PlotterGraph graph, int iX, int iY, double dX, double dY, string text)
        {
            if (OnPointTrackCallBack != null && _plot.Graphs.Contains(graph))
            {
                double dZ = 0.0;
                OnPointTrackCallBack(graph, EPAxisID.PAI_X_1, iX, iY, ref dX, ref dY, ref dZ, TrackStatus.Moving, ref text);
            }
            return text;
        }
    }
}
