// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

using System;
using System.Collections.Generic;
using System.Drawing;

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// Builds graphs on a plot control and refreshes it.
    /// </summary>
    public class PlotSupport
    {
        private readonly AxPlotContainer _container;

        /// <summary>
        /// Initialises the support for one plot control.
        /// </summary>
        public PlotSupport(AxPlotContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Gets the graphs of the plot control.
        /// </summary>
        internal IList<PlotterGraph> Graphs
        {
            get { return _container.Graphs; }
        }

        /// <summary>
        /// Removes every graph.
        /// </summary>
        public void Clear()
        {
            _container.ClearGraphs();
        }

        /// <summary>
        /// Redraws the plot control with what it now holds.
        /// </summary>
        public void Refresh()
        {
            _container.Refresh();
        }

        /// <summary>
        /// Gets the graph last under the mouse, or the first graph when the mouse has not been over one;
        /// null when there is no graph.
        /// </summary>
        public PlotterGraph GetSelectedGraph()
        {
            return _container.SelectedGraph;
        }

        /// <summary>
        /// Adds a graph in a frame given as fractions of the plot control (0, 1, 0, 1 fills it).
        /// </summary>
        /// <param name="left">Left edge.</param>
        /// <param name="right">Right edge.</param>
        /// <param name="top">Top edge.</param>
        /// <param name="bottom">Bottom edge.</param>
        /// <param name="style">The kind of graph.</param>
        /// <param name="title">The title; null for none.</param>
        /// <param name="titlePos">Where the title is drawn.</param>
        /// <param name="annotatePos">Where the legend of named lines is drawn.</param>
        /// <param name="showAnnotations">True to draw the legend.</param>
        public PlotterGraph NewGraph(float left, float right, float top, float bottom, PlotStyle style, string title,
            TitlePos titlePos, AnnotatePos annotatePos, bool showAnnotations)
        {
            return Add(new PlotterGraph(RectangleF.FromLTRB(left, top, right, bottom), style, title, titlePos, annotatePos, showAnnotations));
        }

        /// <summary>
        /// Adds graph number <paramref name="plotIndex"/> of <paramref name="plotCount"/>, placed in a
        /// grid of about as many columns as rows, filled row by row.
        /// </summary>
        public PlotterGraph NewGraph(int plotIndex, int plotCount, PlotStyle style, string title, TitlePos titlePos,
            AnnotatePos annotatePos, bool showAnnotations)
        {
            return Add(new PlotterGraph(GridFrame(plotIndex, plotCount), style, title, titlePos, annotatePos, showAnnotations));
        }

        /// <summary>
        /// Gets the frame of cell <paramref name="index"/> of a grid of <paramref name="count"/> cells.
        /// </summary>
        internal static RectangleF GridFrame(int index, int count)
        {
            int columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(count)));
            int rows = Math.Max(1, (count + columns - 1) / columns);
            return new RectangleF((index % columns) / (float)columns, (index / columns) / (float)rows,
                1f / columns, 1f / rows);
        }

        private PlotterGraph Add(PlotterGraph graph)
        {
            _container.Graphs.Add(graph);
            return graph;
        }
    }
}
