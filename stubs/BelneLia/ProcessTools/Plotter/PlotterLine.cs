// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

using System.Collections.Generic;
using System.Drawing;

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// One line of a graph: its points in data units and how they are drawn.
    /// </summary>
    public class PlotterLine
    {
        #region PlotPoint

        /// <summary>
        /// A point of a line, with the label drawn beside it (null or empty for none).
        /// </summary>
        public struct PlotPoint
        {
            /// <summary>
            /// Initialises a point.
            /// </summary>
            public PlotPoint(double x, double y, string tag)
            {
                X = x;
                Y = y;
                Tag = tag;
            }

            /// <summary>Gets the x value.</summary>
            public double X { get; }

            /// <summary>Gets the y value.</summary>
            public double Y { get; }

            /// <summary>Gets the label drawn beside the point.</summary>
            public string Tag { get; }
        }

        #endregion

        private readonly List<PlotPoint> _points = new List<PlotPoint>();

        /// <summary>
        /// Initialises a line drawn solid with square symbols in the given colour.
        /// </summary>
        internal PlotterLine(Color colour)
        {
            LineColour = colour;
            LineStyle = LineStyle.LS_SOLID;
            SymbolType = SymbolType.Square;
        }

        #region Properties

        /// <summary>Gets how the points are joined.</summary>
        public LineType LineType { get; private set; }

        /// <summary>Gets how the symbols are filled.</summary>
        public FillStyle FillStyle { get; private set; }

        /// <summary>Gets the name shown in the graph's legend; null for a line without one.</summary>
        public string Name { get; private set; }

        /// <summary>Gets or sets the dash pattern; None draws the symbols only.</summary>
        public LineStyle LineStyle { get; set; }

        /// <summary>Gets or sets the marker drawn at each point.</summary>
        public SymbolType SymbolType { get; set; }

        /// <summary>Gets or sets the colour of the line, its symbols and labels.</summary>
        public Color LineColour { get; set; }

        /// <summary>Gets the points in the order they were given.</summary>
        public IList<PlotPoint> Points
        {
            get { return _points.AsReadOnly(); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets how the points are joined, how symbols are filled and the legend name.
        /// </summary>
        public void SetLineOptions(LineType lineType, FillStyle fillStyle, string name)
        {
            LineType = lineType;
            FillStyle = fillStyle;
            Name = name;
        }

        /// <summary>
        /// Adds a point.
        /// </summary>
        public void Point(double x, double y)
        {
            _points.Add(new PlotPoint(x, y, null));
        }

        /// <summary>
        /// Adds a point with a label drawn beside it.
        /// </summary>
        public void Point(double x, double y, string tag)
        {
            _points.Add(new PlotPoint(x, y, tag));
        }

        #endregion
    }
}
