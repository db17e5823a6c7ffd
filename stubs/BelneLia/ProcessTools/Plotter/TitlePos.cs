// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Where the graph title is drawn.
    /// </summary>
    public enum TitlePos
    {
        /// <summary>Centred above the graph.</summary>
        TITLEPOS_Centre = 0,

        /// <summary>Centred below the graph.</summary>
        Bottom = 1
    }
}
