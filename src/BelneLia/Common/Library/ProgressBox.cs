using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// A progress bar that draws its own text: the prefix and either the percentage done or the count remaining
    /// </summary>
    public class ProgressBox : UserControl
    {
        /// <summary>
        /// What the text inside the bar shows
        /// </summary>
        public enum ProgressBoxFormats
        {
            Percentage,
            Remaining
        }

        private ProgressBoxFormats _format;
        private Color _lineColour = SystemColors.Highlight;
        private string _prefix = string.Empty;
        private double _upper = 100D;
        private double _value;

        /// <summary>
        /// Creates an empty progress box
        /// </summary>
        public ProgressBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Format of the text
        /// </summary>
        public ProgressBoxFormats Format
        {
            get { return _format; }
            set { _format = value; Invalidate(); }
        }

        /// <summary>
        /// Colour of the filled part
        /// </summary>
        public Color LineColour
        {
            get { return _lineColour; }
            set { _lineColour = value; Invalidate(); }
        }

        /// <summary>
        /// Text shown before the progress
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// Value of a full bar
        /// </summary>
        public double Upper
        {
            get { return _upper; }
            set { _upper = value; Invalidate(); Update(); }
        }

        /// <summary>
        /// Progress so far, between 0 and Upper
        /// </summary>
        public double Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); Update(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double fraction = _upper > 0 ? Math.Max(0D, Math.Min(1D, _value / _upper)) : 0D;
            Rectangle bar = ClientRectangle;
            using (Brush brush = new SolidBrush(_lineColour))
            {
                e.Graphics.FillRectangle(brush, 0, 0, (int)(bar.Width * fraction), bar.Height);
            }
            string text = _format == ProgressBoxFormats.Remaining
                ? string.Format(CultureInfo.CurrentCulture, "{0} {1} remaining", _prefix, Math.Max(0D, _upper - _value))
                : string.Format(CultureInfo.CurrentCulture, "{0} {1:0}%", _prefix, fraction * 100D);
            TextRenderer.DrawText(e.Graphics, text.Trim(), Font, bar, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
