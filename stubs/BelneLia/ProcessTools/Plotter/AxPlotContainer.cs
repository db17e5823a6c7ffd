// Stand-in for the ActiveX plotter control and its managed wrapper: COM does not run under Mono, so this
// plain control keeps the graphs, lines and points it is given and draws them on scaled axes.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BelneLia.ProcessTools.Plotter
{
    /// <summary>
    /// The plot control: keeps its graphs and draws them, and shows a readout of the position under the
    /// mouse. It is a plain control, not an ActiveX host (Mono's AxHost cannot create a window), but keeps
    /// the members the forms set on the host.
    /// </summary>
    public class AxPlotContainer : Control, ISupportInitialize
    {
        #region Fields

        private readonly List<PlotterGraph> _graphs = new List<PlotterGraph>();
        private readonly PlotControlObject _plotControl = new PlotControlObject();
        private PlotterGraph _selectedGraph;
        private string _readout;
        private bool _initialising;

        #endregion

        /// <summary>
        /// Initialises an empty plot control.
        /// </summary>
        public AxPlotContainer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.WhiteSmoke;
        }

        #region Properties

        /// <summary>
        /// Gets or sets whether the user may load a plot from a file (kept; the stand-in offers no loading).
        /// </summary>
        public bool AllowLoad { get; set; }

        /// <summary>
        /// Gets or sets whether the user may save the plot to a file (kept; the stand-in offers no saving).
        /// </summary>
        public bool AllowSave { get; set; }

        /// <summary>
        /// Gets or sets the persisted state of the ActiveX control (kept; the stand-in has none to restore).
        /// </summary>
        [Browsable(false)]
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// Gets the options of the control.
        /// </summary>
        public PlotControlObject PlotControl
        {
            get { return _plotControl; }
        }

        /// <summary>
        /// Gets the graphs in the order they were made.
        /// </summary>
        public IList<PlotterGraph> Graphs
        {
            get { return _graphs; }
        }

        /// <summary>
        /// Gets the graph last under the mouse, or the first graph; null without graphs.
        /// </summary>
        internal PlotterGraph SelectedGraph
        {
            get { return _graphs.Contains(_selectedGraph) ? _selectedGraph : (_graphs.Count > 0 ? _graphs[0] : null); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes every graph and the readout.
        /// </summary>
        internal void ClearGraphs()
        {
            _graphs.Clear();
            _selectedGraph = null;
            _readout = null;
            Invalidate();
        }

        /// <summary>
        /// Starts initialisation: nothing is drawn until <see cref="EndInit"/>.
        /// </summary>
        public void BeginInit()
        {
            _initialising = true;
        }

        /// <summary>
        /// Ends initialisation and draws the control.
        /// </summary>
        public void EndInit()
        {
            _initialising = false;
            Invalidate();
        }

        /// <summary>
        /// Draws every graph in its frame, then the readout.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_initialising)
            {
                return;
            }
            for (int i = 0; i < _graphs.Count; i++)
            {
                _graphs[i].Draw(e.Graphics, GraphBounds(i), Font);
            }
            if (!string.IsNullOrEmpty(_readout))
            {
                // Top right, clear of the axis labels and titles.
                SizeF size = e.Graphics.MeasureString(_readout, Font);
                float left = ClientSize.Width - size.Width - 6f;
                e.Graphics.FillRectangle(Brushes.LightYellow, left, 1f, size.Width + 4f, size.Height + 2f);
                e.Graphics.DrawString(_readout, Font, Brushes.Black, left + 2f, 2f);
            }
        }

        /// <summary>
        /// Makes the readout for the graph under the mouse through the point-track callbacks.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            string readout = null;
            for (int i = 0; i < _graphs.Count; i++)
            {
                double x;
                double y;
                if (_graphs[i].ToData(e.Location, out x, out y))
                {
                    _selectedGraph = _graphs[i];
                    readout = string.Format(CultureInfo.CurrentCulture, "x = {0:G5}, y = {1:G5}", x, y);
                    if (_plotControl.PointTrackCallback != null)
                    {
                        readout = _plotControl.PointTrackCallback.Track(_graphs[i], e.X, e.Y, x, y, readout);
                    }
                    break;
                }
            }
            if (readout != _readout)
            {
                _readout = readout;
                Invalidate();
            }
        }

        /// <summary>
        /// Removes the readout when the mouse leaves the control.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _readout = null;
            Invalidate();
        }

        private Rectangle GraphBounds(int index)
        {
            RectangleF frame = _plotControl.AutoFramePosition ? PlotSupport.GridFrame(index, _graphs.Count) : _graphs[index].Frame;
            Rectangle area = ClientRectangle;
            return Rectangle.FromLTRB(area.Left + (int)(frame.Left * area.Width), area.Top + (int)(frame.Top * area.Height),
                area.Left + (int)(frame.Right * area.Width), area.Top + (int)(frame.Bottom * area.Height));
        }

        #endregion
    }
}
