using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BelneLia.Ethylene.Furnace;

namespace BelneLia.Ethylene.Common.UI
{
    /// <summary>
    /// Shows how each component is distributed over a set of feedstocks and blends, and finds
    /// the pairs of feeds whose mixture fills the widest gaps in those distributions.
    /// </summary>
    public class ComponentDistributionControl : UserControl
    {
        #region Fields

        private ComponentDistributions _data = new ComponentDistributions();
        private readonly ListBox lbComponents;
        private readonly Panel pChart;

        #endregion

        /// <summary>
        /// Creates the control: a list of components on the left and the chart of the selected
        /// component on the right.
        /// </summary>
        public ComponentDistributionControl()
        {
            pChart = new Panel { Dock = DockStyle.Fill, BackColor = SystemColors.Window };
            pChart.Paint += pChart_Paint;
            pChart.Resize += (s, e) => pChart.Invalidate();
            lbComponents = new ListBox { Dock = DockStyle.Left, Width = 140, IntegralHeight = false };
            lbComponents.SelectedIndexChanged += (s, e) => pChart.Invalidate();
            Controls.Add(pChart);
            Controls.Add(lbComponents);
        }

        /// <summary>
        /// Sets the distributions: component -> (feed -> fraction). The list offers the
        /// components present in some feed.
        /// </summary>
        public void SetDistributions(ComponentDistributions data)
        {
            _data = data ?? new ComponentDistributions();
            lbComponents.Items.Clear();
            foreach (string component in _data.Keys.Where(k => _data[k].Values.Any(v => v > 0)).OrderBy(k => k, StringComparer.OrdinalIgnoreCase))
            {
                lbComponents.Items.Add(component);
            }
            if (lbComponents.Items.Count > 0)
            {
                lbComponents.SelectedIndex = 0;
            }
            pChart.Invalidate();
        }

        /// <summary>
        /// For every component the feeds are ordered by their fraction of it; wherever two
        /// neighbouring feeds lie further apart than fillInLimit times the component's whole
        /// spread, the pair is recommended, since their mixture lands inside the gap. Each pair is
        /// given once: indices[i] with other[i], the lower key first.
        /// </summary>
        /// <param name="indices">Receives the first feed key of each recommended pair</param>
        /// <param name="other">Receives the second feed key of each recommended pair</param>
        /// <param name="fillInLimit">Largest allowed gap as a fraction of the spread</param>
        public void FindRecommendedBlends(List<string> indices, List<string> other, double fillInLimit)
        {
            // A feed that lacks a component holds none of it.
            List<string> feeds = new List<string>();
            foreach (ComponentDistribution distribution in _data.Values)
            {
                foreach (string feed in distribution.Keys)
                {
                    if (!feeds.Contains(feed))
                    {
                        feeds.Add(feed);
                    }
                }
            }
            HashSet<string> pairs = new HashSet<string>();
            foreach (ComponentDistribution distribution in _data.Values)
            {
                List<KeyValuePair<string, double>> sorted = feeds
                    .Select(f => new KeyValuePair<string, double>(f, distribution.ContainsKey(f) ? distribution[f] : 0.0))
                    .OrderBy(p => p.Value).ToList();
                if (sorted.Count < 2)
                {
                    continue;
                }
                double spread = sorted[sorted.Count - 1].Value - sorted[0].Value;
                if (spread <= 1e-9)
                {
                    continue;
                }
                for (int i = 1; i < sorted.Count; i++)
                {
                    if (sorted[i].Value - sorted[i - 1].Value > fillInLimit * spread)
                    {
                        string a = sorted[i - 1].Key;
                        string b = sorted[i].Key;
                        if (CompareKeys(a, b) > 0)
                        {
                            string t = a;
                            a = b;
                            b = t;
                        }
                        if (pairs.Add(a + "\n" + b))
                        {
                            indices.Add(a);
                            other.Add(b);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numeric keys ("2" before "10") compare as numbers, others as text.
        /// </summary>
        private static int CompareKeys(string a, string b)
        {
            int x, y;
            if (int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out x) &&
                int.TryParse(b, NumberStyles.Integer, CultureInfo.InvariantCulture, out y))
            {
                return x.CompareTo(y);
            }
            return string.CompareOrdinal(a, b);
        }

        /// <summary>
        /// Draws the selected component's fraction in each feed as a horizontal bar, smallest
        /// first.
        /// </summary>
        private void pChart_Paint(object sender, PaintEventArgs e)
        {
            string component = lbComponents.SelectedItem as string;
            if (component == null || !_data.ContainsKey(component))
            {
                return;
            }
            List<KeyValuePair<string, double>> values = _data[component].OrderBy(p => p.Value).ToList();
            if (values.Count == 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            Font font = Font;
            int labelWidth = (int)values.Max(p => g.MeasureString(p.Key, font).Width) + 8;
            labelWidth = Math.Min(labelWidth, pChart.Width / 2);
            double max = Math.Max(values.Max(p => p.Value), 1e-9);
            int rowHeight = Math.Max(4, Math.Min(font.Height + 4, (pChart.Height - 30) / values.Count));
            int barSpace = Math.Max(10, pChart.Width - labelWidth - 70);
            g.DrawString(component + " (max " + max.ToString("G4", CultureInfo.CurrentCulture) + ")", font, Brushes.Black, 4, 4);
            int y = 24;
            foreach (KeyValuePair<string, double> p in values)
            {
                g.DrawString(p.Key, font, Brushes.Black, new RectangleF(4, y, labelWidth - 6, rowHeight));
                int w = (int)(barSpace * p.Value / max);
                g.FillRectangle(Brushes.SteelBlue, labelWidth, y + 1, Math.Max(w, 1), rowHeight - 2);
                g.DrawString(p.Value.ToString("G4", CultureInfo.CurrentCulture), font, Brushes.Black, labelWidth + w + 4, y);
                y += rowHeight;
            }
        }
    }
}
