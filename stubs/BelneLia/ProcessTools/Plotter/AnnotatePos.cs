// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Where the legend of named lines is drawn.
    /// </summary>
    public enum AnnotatePos
    {
        /// <summary>Right of the plot area, vertically centred.</summary>
        ANNPOS_Middle = 0,

        /// <summary>Inside the plot area, in its top right corner.</summary>
        BoundingBox = 1
    }
}
