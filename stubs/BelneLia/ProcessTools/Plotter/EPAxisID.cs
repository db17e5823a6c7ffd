// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Axis that a point-track call reports against.
    /// </summary>
    public enum EPAxisID
    {
        /// <summary>The first x axis.</summary>
        PAI_X_1,

        /// <summary>The first y axis.</summary>
        PAI_Y_1
    }
}
