// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Marker drawn at each point of a line.
    /// </summary>
    public enum SymbolType
    {
        /// <summary>No marker.</summary>
        SC_NULLSYMBOL = 0,

        /// <summary>No marker.</summary>
        None = 0,

        /// <summary>A square marker.</summary>
        Square = 1
    }
}
