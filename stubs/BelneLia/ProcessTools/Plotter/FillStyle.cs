// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// How the symbols of a line are filled.
    /// </summary>
    public enum FillStyle
    {
        /// <summary>Filled with the line colour.</summary>
        FS_SOLID = 0,

        /// <summary>Outline only.</summary>
        None = 1
    }
}
