/*
 * Builds a line chart of blend compositions with a checked list of blend groups beside it.
 * Assigning BlendSets colours every blend by its group's position, collects the components that
 * appear with a positive amount, and fills the list from each group's IsActive flag. Ticking a
 * list item writes IsActive back to its group and repaints. Painting draws one polyline per blend
 * of the active groups, with components spaced evenly along the x axis and amounts scaled against
 * the largest amount shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Chart of the component make-up of every blend, one line per blend over the components
    /// present in any blend, coloured by blend group; groups are switched on and off in the list.
    /// </summary>
    public class BlendSetVisualise : Form
    {
        #region Fields

        /// <summary>
        /// Groups take colours by index modulo its length, so with eight colours the ninth group
        /// (index 8) reuses the first colour.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta
        };

        private BlendSets _blendSets = new BlendSets();
        /// <summary>
        /// Components in first-seen order; this order sets each component's x position in the
        /// chart.
        /// </summary>
        private readonly List<string> _components = new List<string>();
        private readonly CheckedListBox clbGroups;
        private readonly Panel pChart;
        /// <summary>
        /// While true, any ItemCheck raised during filling of the list is ignored, so filling
        /// cannot change a group's IsActive.
        /// </summary>
        private bool _loading;

        #endregion

        /// <summary>
        /// Creates the form with the group list on the left and the chart filling the rest.
        /// </summary>
        public BlendSetVisualise()
        {
            Text = "Blend sets: component distribution";
            ClientSize = new Size(900, 560);
            StartPosition = FormStartPosition.CenterParent;
            pChart = new Panel { Dock = DockStyle.Fill, BackColor = SystemColors.Window };
            pChart.Paint += pChart_Paint;
            pChart.Resize += (s, e) => pChart.Invalidate();
            clbGroups = new CheckedListBox { Dock = DockStyle.Left, Width = 180, CheckOnClick = true, IntegralHeight = false };
            clbGroups.ItemCheck += clbGroups_ItemCheck;
            // The fill panel is added before the left-docked list so the list takes its strip
            // first and the panel fills the rest.
            Controls.Add(pChart);
            Controls.Add(clbGroups);
        }

        /// <summary>
        /// The blend groups to draw; each group gets a colour for its blends.
        /// </summary>
        public BlendSets BlendSets
        {
            get { return _blendSets; }
            set
            {
                // Null is replaced by an empty set, so painting and ItemCheck never meet a null
                // collection.
                _blendSets = value ?? new BlendSets();
                _components.Clear();
                _loading = true;
                clbGroups.Items.Clear();
                for (int i = 0; i < _blendSets.Count; i++)
                {
                    Blends group = _blendSets[i];
                    foreach (Blend blend in group)
                    {
                        // The colour is written onto the blend itself.
                        blend.Colour = Palette[i % Palette.Length];
                        foreach (string component in blend.Keys)
                        {
                            // A component with zero amount in every blend gets no axis position.
                            if (blend[component] > 0 && !_components.Contains(component))
                            {
                                _components.Add(component);
                            }
                        }
                    }
                    // The label is the group name with its blend count, for example "Naphtha
                    // (12)", and the tick mirrors IsActive.
                    clbGroups.Items.Add(group.Name + " (" + group.Count.ToString(CultureInfo.CurrentCulture) + ")", group.IsActive);
                }
                _loading = false;
                pChart.Invalidate();
            }
        }

        private void clbGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_loading)
            {
                // Items were added in group order, so e.Index is the group's index. NewValue is
                // the state the item is about to take.
                _blendSets[e.Index].IsActive = e.NewValue == CheckState.Checked;
                pChart.Invalidate();
            }
        }

        /// <summary>
        /// Draws the axes, the component names along the bottom and one polyline per blend of
        /// each active group.
        /// </summary>
        private void pChart_Paint(object sender, PaintEventArgs e)
        {
            List<Blend> shown = _blendSets.Where(b => b.IsActive).SelectMany(b => b).ToList();
            // With no components there is nothing to place on the x axis.
            if (_components.Count == 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            // Leaves a 50 pixel margin on the left for tick labels and 80 at the bottom for the
            // rotated names; the plot never shrinks below 10 by 10.
            Rectangle plot = new Rectangle(50, 10, Math.Max(10, pChart.Width - 60), Math.Max(10, pChart.Height - 90));
            double max = 0;
            foreach (Blend blend in shown)
            {
                foreach (double v in blend.Values)
                {
                    max = Math.Max(max, v);
                }
            }
            // Prevents division by zero when no active blend has a positive amount.
            if (max <= 0)
            {
                max = 1;
            }
            g.DrawRectangle(Pens.Black, plot);
            for (int t = 0; t <= 4; t++)
            {
                // Five ticks at quarters of the range: with a plot height of 400 and max 0.8, t =
                // 2 lies 200 pixels up and reads 0.4.
                int y = plot.Bottom - t * plot.Height / 4;
                g.DrawString((max * t / 4).ToString("G3", CultureInfo.CurrentCulture), Font, Brushes.Black, 2, y - Font.Height / 2);
            }
            // With a single component the step is 0, and no line is drawn for it.
            float step = _components.Count > 1 ? (float)plot.Width / (_components.Count - 1) : 0;
            for (int i = 0; i < _components.Count; i++)
            {
                // Names run downwards from the axis.
                g.TranslateTransform(plot.Left + i * step + Font.Height / 2, plot.Bottom + 4);
                g.RotateTransform(90);
                g.DrawString(_components[i], Font, Brushes.Black, 0, 0);
                g.ResetTransform();
            }
            foreach (Blend blend in shown)
            {
                PointF[] points = new PointF[_components.Count];
                for (int i = 0; i < _components.Count; i++)
                {
                    double v;
                    // A component missing from this blend leaves v at 0, so the line drops to the
                    // x axis there.
                    blend.TryGetValue(_components[i], out v);
                    points[i] = new PointF(plot.Left + i * step, (float)(plot.Bottom - v / max * plot.Height));
                }
                // DrawLines needs at least two points.
                if (points.Length > 1)
                {
                    g.DrawLines(blend.Pen ?? Pens.Black, points);
                }
            }
        }
    }
}
