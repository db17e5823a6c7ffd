// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// One graph of a plot: its frame in the control, title, two axes and lines.
    /// </summary>
    public class PlotterGraph
    {
        #region AxisSettings

        /// <summary>
        /// What <see cref="Axis"/> set for one axis; a range with Minimum not below Maximum is scaled
        /// to the data.
        /// </summary>
        private sealed class AxisSettings
        {
            internal double Minimum;
            internal double Maximum;
            internal bool Grid;
            internal bool Scale = true;
            internal Color Colour = Color.Black;
            internal string Title;
            internal string TickFormat;
            internal Font TitleFont;

            // The range and tick step of the last drawing.
            internal double From;
            internal double To;
            internal double Step;
        }

        #endregion

        #region Fields

        private static readonly Color[] Palette =
        {
            Color.Black, Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown
        };

        private readonly List<PlotterLine> _lines = new List<PlotterLine>();
        private readonly AxisSettings _x = new AxisSettings();
        private readonly AxisSettings _y = new AxisSettings();
        private Rectangle _plotArea;

        #endregion

        /// <summary>
        /// Initialises a graph.
        /// </summary>
        /// <param name="frame">Left, top, width and height as fractions of the plot control.</param>
        internal PlotterGraph(RectangleF frame, PlotStyle style, string title, TitlePos titlePos, AnnotatePos annotatePos, bool showAnnotations)
        {
            Frame = frame;
            Style = style;
            Title = title;
            TitlePos = titlePos;
            AnnotatePos = annotatePos;
            ShowAnnotations = showAnnotations;
        }

        #region Properties

        /// <summary>Gets the left, top, width and height of the graph as fractions of the plot control.</summary>
        public RectangleF Frame { get; }

        /// <summary>Gets the kind of graph.</summary>
        public PlotStyle Style { get; }

        /// <summary>Gets the title; null for none.</summary>
        public string Title { get; }

        /// <summary>Gets where the title is drawn.</summary>
        public TitlePos TitlePos { get; }

        /// <summary>Gets where the legend of named lines is drawn.</summary>
        public AnnotatePos AnnotatePos { get; }

        /// <summary>Gets whether the legend of named lines is drawn.</summary>
        public bool ShowAnnotations { get; }

        /// <summary>Gets the lines in the order they were made.</summary>
        public IList<PlotterLine> Lines
        {
            get { return _lines.AsReadOnly(); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the title of an axis; empty when none was set.
        /// </summary>
        public string GetAxisTitle(EPAxisID axis)
        {
            return (axis == EPAxisID.PAI_X_1 ? _x.Title : _y.Title) ?? string.Empty;
        }

        /// <summary>
        /// Adds a line; each new line takes the next colour of the palette.
        /// </summary>
        public PlotterLine NewLine()
        {
            PlotterLine line = new PlotterLine(Palette[_lines.Count % Palette.Length]);
            _lines.Add(line);
            return line;
        }

        /// <summary>
        /// Sets an axis. A range with <paramref name="min"/> not below <paramref name="max"/> (0, 0)
        /// is scaled to the data.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="min">The lowest value shown.</param>
        /// <param name="max">The highest value shown.</param>
        /// <param name="type">The scale (linear).</param>
        /// <param name="grid">True to draw grid lines at the ticks.</param>
        /// <param name="scale">True to label the ticks.</param>
        /// <param name="colour">The colour of the axis, ticks and title; Empty for black.</param>
        /// <param name="title">The axis title.</param>
        /// <param name="tickFormat">The numeric format of the tick labels; null for the general format.</param>
        /// <param name="titleFont">The font of the title; null for the control's font.</param>
        public void Axis(PlotAxis axis, double min, double max, AxisType type, bool grid, bool scale, Color colour,
            string title, string tickFormat, Font titleFont)
        {
            AxisSettings settings = axis == PlotAxis.X ? _x : _y;
            settings.Minimum = min;
            settings.Maximum = max;
            settings.Grid = grid;
            settings.Scale = scale;
            settings.Colour = colour.IsEmpty ? Color.Black : colour;
            settings.Title = title;
            settings.TickFormat = tickFormat;
            settings.TitleFont = titleFont;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Converts a pixel of the plot control to data values; false when it lies outside the plot area
        /// of the last drawing.
        /// </summary>
        internal bool ToData(Point pixel, out double x, out double y)
        {
            x = y = 0.0;
            if (!_plotArea.Contains(pixel) || _plotArea.Width <= 0 || _plotArea.Height <= 0)
            {
                return false;
            }
            x = _x.From + (pixel.X - _plotArea.Left) * (_x.To - _x.From) / _plotArea.Width;
            y = _y.From + (_plotArea.Bottom - pixel.Y) * (_y.To - _y.From) / _plotArea.Height;
            return true;
        }

        /// <summary>
        /// Draws the graph into its bounds: title, axes with ticks, lines with symbols and labels, legend.
        /// </summary>
        internal void Draw(Graphics g, Rectangle bounds, Font font)
        {
            Scale(_x, true);
            Scale(_y, false);

            int h = font.Height;
            int titleHeight = string.IsNullOrEmpty(Title) ? 0 : h + 4;
            int legendWidth = 0;
            List<PlotterLine> named = _lines.FindAll(l => !string.IsNullOrEmpty(l.Name));
            if (ShowAnnotations && named.Count > 0 && AnnotatePos == AnnotatePos.ANNPOS_Middle)
            {
                foreach (PlotterLine line in named)
                {
                    legendWidth = Math.Max(legendWidth, (int)g.MeasureString(line.Name, font).Width + 34);
                }
                legendWidth = Math.Min(legendWidth, bounds.Width / 3);
            }
            int top = bounds.Top + 8 + (TitlePos == TitlePos.TITLEPOS_Centre ? titleHeight : 0);
            int bottom = bounds.Bottom - 2 * h - 10 - (TitlePos == TitlePos.Bottom ? titleHeight : 0);
            int left = bounds.Left + h + 8 + (_y.Scale ? TickWidth(g, font, _y) : 0);
            // Room for half of the last x tick label, which is centred on the right edge.
            int right = bounds.Right - 24 - legendWidth;
            _plotArea = Rectangle.FromLTRB(left, top, Math.Max(left + 1, right), Math.Max(top + 1, bottom));

            g.FillRectangle(Brushes.White, _plotArea);
            DrawXAxis(g, font);
            DrawYAxis(g, font);
            using (Pen frame = new Pen(Color.Black))
            {
                g.DrawRectangle(frame, _plotArea);
            }

            GraphicsState state = g.Save();
            g.SetClip(_plotArea);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (PlotterLine line in _lines)
            {
                DrawLine(g, font, line);
            }
            g.Restore(state);

            if (ShowAnnotations && named.Count > 0)
            {
                DrawLegend(g, font, named, legendWidth);
            }
            if (titleHeight > 0)
            {
                int y = TitlePos == TitlePos.Bottom ? bounds.Bottom - titleHeight : bounds.Top + 2;
                DrawCentred(g, Title, font, Brushes.Black, bounds.Left + bounds.Width / 2, y);
            }
        }

        #endregion

        #region Private methods

        private void Scale(AxisSettings axis, bool isX)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            if (axis.Minimum < axis.Maximum)
            {
                min = axis.Minimum;
                max = axis.Maximum;
            }
            else
            {
                foreach (PlotterLine line in _lines)
                {
                    foreach (PlotterLine.PlotPoint point in line.Points)
                    {
                        double value = isX ? point.X : point.Y;
                        if (!double.IsNaN(value) && !double.IsInfinity(value))
                        {
                            min = Math.Min(min, value);
                            max = Math.Max(max, value);
                        }
                    }
                }
                if (min > max)
                {
                    min = 0.0;
                    max = 1.0;
                }
                else if (max - min <= 1e-9 * Math.Max(Math.Abs(min), Math.Abs(max)))
                {
                    // A flat (or all but flat) line gets a range around its value, so the scale keeps a
                    // width that the ticks and pixels can resolve.
                    double middle = 0.5 * (min + max);
                    double half = middle == 0.0 ? 1.0 : Math.Abs(middle) * 0.1;
                    min = middle - half;
                    max = middle + half;
                }
            }
            axis.Step = NiceStep((max - min) / 5.0);
            if (!(axis.Minimum < axis.Maximum))
            {
                min = Math.Floor(min / axis.Step) * axis.Step;
                max = Math.Ceiling(max / axis.Step) * axis.Step;
            }
            axis.From = min;
            axis.To = max;
        }

        private static double NiceStep(double raw)
        {
            double magnitude = Math.Pow(10.0, Math.Floor(Math.Log10(raw)));
            double fraction = raw / magnitude;
            double nice = fraction < 1.5 ? 1.0 : fraction < 3.0 ? 2.0 : fraction < 7.0 ? 5.0 : 10.0;
            return nice * magnitude;
        }

        private static IEnumerable<double> Ticks(AxisSettings axis)
        {
            double first = Math.Ceiling(axis.From / axis.Step - 1e-9) * axis.Step;
            for (double tick = first; tick <= axis.To + axis.Step * 1e-9; tick += axis.Step)
            {
                // Rounding to the step removes the drift of repeated addition (0.30000000000000004).
                yield return Math.Abs(tick) < axis.Step * 1e-9 ? 0.0 : Math.Round(tick / axis.Step) * axis.Step;
            }
        }

        private static string TickText(AxisSettings axis, double value)
        {
            return value.ToString(axis.TickFormat ?? "G6", CultureInfo.CurrentCulture);
        }

        private static int TickWidth(Graphics g, Font font, AxisSettings axis)
        {
            int width = 0;
            foreach (double tick in Ticks(axis))
            {
                width = Math.Max(width, (int)g.MeasureString(TickText(axis, tick), font).Width);
            }
            return width + 6;
        }

        private float PixelX(double x)
        {
            return Clamp(_plotArea.Left + (x - _x.From) / (_x.To - _x.From) * _plotArea.Width);
        }

        private float PixelY(double y)
        {
            return Clamp(_plotArea.Bottom - (y - _y.From) / (_y.To - _y.From) * _plotArea.Height);
        }

        private static float Clamp(double pixel)
        {
            // GDI+ cannot draw to coordinates far outside the window; the clip hides the rest anyway.
            return (float)Math.Max(-100000.0, Math.Min(100000.0, pixel));
        }

        private void DrawXAxis(Graphics g, Font font)
        {
            using (Pen pen = new Pen(_x.Colour))
            using (Pen grid = new Pen(Color.LightGray))
            using (Brush brush = new SolidBrush(_x.Colour))
            {
                foreach (double tick in Ticks(_x))
                {
                    float x = PixelX(tick);
                    if (_x.Grid)
                    {
                        g.DrawLine(grid, x, _plotArea.Top, x, _plotArea.Bottom);
                    }
                    g.DrawLine(pen, x, _plotArea.Bottom, x, _plotArea.Bottom + 4);
                    if (_x.Scale)
                    {
                        DrawCentred(g, TickText(_x, tick), font, brush, x, _plotArea.Bottom + 5);
                    }
                }
                if (!string.IsNullOrEmpty(_x.Title))
                {
                    DrawCentred(g, _x.Title, _x.TitleFont ?? font, brush, _plotArea.Left + _plotArea.Width / 2f,
                        _plotArea.Bottom + font.Height + 7);
                }
            }
        }

        private void DrawYAxis(Graphics g, Font font)
        {
            using (Pen pen = new Pen(_y.Colour))
            using (Pen grid = new Pen(Color.LightGray))
            using (Brush brush = new SolidBrush(_y.Colour))
            {
                foreach (double tick in Ticks(_y))
                {
                    float y = PixelY(tick);
                    if (_y.Grid)
                    {
                        g.DrawLine(grid, _plotArea.Left, y, _plotArea.Right, y);
                    }
                    g.DrawLine(pen, _plotArea.Left - 4, y, _plotArea.Left, y);
                    if (_y.Scale)
                    {
                        string text = TickText(_y, tick);
                        SizeF size = g.MeasureString(text, font);
                        g.DrawString(text, font, brush, _plotArea.Left - 5 - size.Width, y - size.Height / 2);
                    }
                }
                if (!string.IsNullOrEmpty(_y.Title))
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(_plotArea.Left - TickWidth(g, font, _y) - font.Height - 4, _plotArea.Top + _plotArea.Height / 2f);
                    g.RotateTransform(-90f);
                    DrawCentred(g, _y.Title, _y.TitleFont ?? font, brush, 0f, 0f);
                    g.Restore(state);
                }
            }
        }

        private void DrawLine(Graphics g, Font font, PlotterLine line)
        {
            using (Pen pen = new Pen(line.LineColour, 1.5f))
            using (Brush brush = new SolidBrush(line.LineColour))
            {
                pen.DashStyle = DashStyleOf(line.LineStyle);
                List<PointF> run = new List<PointF>();
                foreach (PlotterLine.PlotPoint point in line.Points)
                {
                    if (double.IsNaN(point.X) || double.IsNaN(point.Y) || double.IsInfinity(point.X) || double.IsInfinity(point.Y))
                    {
                        // A point that cannot be drawn breaks the line in two.
                        DrawRun(g, pen, line, run);
                        run.Clear();
                        continue;
                    }
                    PointF pixel = new PointF(PixelX(point.X), PixelY(point.Y));
                    run.Add(pixel);
                    if (line.SymbolType == SymbolType.Square)
                    {
                        RectangleF box = new RectangleF(pixel.X - 3f, pixel.Y - 3f, 6f, 6f);
                        if (line.FillStyle == FillStyle.FS_SOLID)
                        {
                            g.FillRectangle(brush, box);
                        }
                        else
                        {
                            g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                        }
                    }
                    if (!string.IsNullOrEmpty(point.Tag))
                    {
                        g.DrawString(point.Tag, font, brush, pixel.X + 3f, pixel.Y - font.Height);
                    }
                }
                DrawRun(g, pen, line, run);
            }
        }

        private static void DrawRun(Graphics g, Pen pen, PlotterLine line, List<PointF> run)
        {
            if (line.LineStyle == LineStyle.None || run.Count < 2)
            {
                return;
            }
            if (line.LineType == LineType.Curve)
            {
                g.DrawCurve(pen, run.ToArray());
            }
            else
            {
                g.DrawLines(pen, run.ToArray());
            }
        }

        private static DashStyle DashStyleOf(LineStyle style)
        {
            switch (style)
            {
                case LineStyle.Dashed:
                    return DashStyle.Dash;
                case LineStyle.Dot:
                    return DashStyle.Dot;
                case LineStyle.DashDot:
                    return DashStyle.DashDot;
                case LineStyle.DashedDotted:
                    return DashStyle.DashDotDot;
                default:
                    return DashStyle.Solid;
            }
        }

        private void DrawLegend(Graphics g, Font font, List<PlotterLine> named, int legendWidth)
        {
            int height = named.Count * (font.Height + 2);
            int width = legendWidth;
            if (AnnotatePos == AnnotatePos.BoundingBox)
            {
                foreach (PlotterLine line in named)
                {
                    width = Math.Max(width, (int)g.MeasureString(line.Name, font).Width + 34);
                }
            }
            int left = AnnotatePos == AnnotatePos.BoundingBox ? _plotArea.Right - width - 4 : _plotArea.Right + 8;
            int top = AnnotatePos == AnnotatePos.BoundingBox ? _plotArea.Top + 4 : _plotArea.Top + (_plotArea.Height - height) / 2;
            for (int i = 0; i < named.Count; i++)
            {
                PlotterLine line = named[i];
                int y = top + i * (font.Height + 2) + font.Height / 2;
                using (Pen pen = new Pen(line.LineColour, 1.5f))
                using (Brush brush = new SolidBrush(line.LineColour))
                {
                    pen.DashStyle = DashStyleOf(line.LineStyle);
                    if (line.LineStyle != LineStyle.None)
                    {
                        g.DrawLine(pen, left, y, left + 24, y);
                    }
                    if (line.SymbolType == SymbolType.Square)
                    {
                        g.FillRectangle(brush, left + 9, y - 3, 6, 6);
                    }
                    g.DrawString(line.Name, font, Brushes.Black, left + 28, y - font.Height / 2);
                }
            }
        }

        private static void DrawCentred(Graphics g, string text, Font font, Brush brush, float centreX, float top)
        {
            SizeF size = g.MeasureString(text, font);
            g.DrawString(text, font, brush, centreX - size.Width / 2, top);
        }

        #endregion
    }
}
