/*
 * Groups reduced feedstock compositions by correlation, lists the groups in a tree and draws each
 * composition as a closed polygon on radial axes, one axis per composition name. Display stores
 * the feedstocks and names, builds the first grouping and shows the dialog modelessly; the Shown
 * handler then fixes the drawing scale and moves the track bar, which regroups through
 * trackBar1_ValueChanged and UpdateSet. Tree selection, the overlay check box and regrouping all
 * just invalidate the panel, whose Paint handler does every drawing. Apply turns the current
 * groups into new feedstock types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using BelneLia.Common.Library;

using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    public partial class FeedstockGroupingDlg : Form
    {
        /// <summary>
        /// Feedstock name to reduced composition; tree node text is used as the key into this map.
        /// </summary>
        FeedstockCorrelation.ReducedFeedstocks _feedstocks;
        FeedstockCorrelation.ReducedCompositionNamesCollection _names;
        /// <summary>
        /// Latest correlation result; Apply works from this rather than from the tree.
        /// </summary>
        FeedstockCorrelation.CorrelatedFeedstockSet _set;
        /// <summary>
        /// Largest composition value over all feedstocks, set when the dialog is shown; a value
        /// equal to it is drawn at the apex of its axis.
        /// </summary>
        double _scale;
        /// <summary>
        /// Starts at 1.0, the same limit the track bar gives at its maximum of 100.
        /// </summary>
        double _correlationLimit = 1.0F;

        public FeedstockGroupingDlg()
        {
            InitializeComponent();
            ECHelpSupport.SetConfigHelpTopic(this, "Feedstock_Grouping_Dialog_Box");
        }

        public static void Display(IWin32Window parent, FeedstockCorrelation.ReducedFeedstocks feedstocks, FeedstockCorrelation.ReducedCompositionNamesCollection names)
        {
            FeedstockGroupingDlg dlg = new FeedstockGroupingDlg {
                _feedstocks = feedstocks,
                _names = names
            };
            // The fields must be set before this call, because the correlation reads them.
            dlg.UpdateSet();
            dlg.Show(parent);
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            ECHelpSupport.ShowConfigHelpTopic(this, "Feedstock_Grouping_Dialog_Box");
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Maps the track bar range 1..100 onto 0..1 logarithmically: 1 gives 0, 50 gives
            // log10(50)/2 ≈ 0.849, 100 gives 1.
            _correlationLimit = Math.Log10(trackBar1.Value) / 2;
            lbValue.Text = String.Format(CultureInfo.CurrentCulture, "{0:G3}", _correlationLimit);
            UpdateSet();
        }

        public void UpdateSet()
        {
            // EndUpdate sits in finally so tree redrawing resumes even if the correlation throws.
            using (new WaitCursor(this))
            {
                grouping.BeginUpdate();
                try
                {
                    _set = FeedstockCorrelation.Correlate(_feedstocks, _names, _correlationLimit);
                    grouping.Nodes.Clear();
                    foreach (FeedstockCorrelation.CorrelatedFeedstocks correlation in _set)
                    {
                        TreeNode node;
                        // A group of several feedstocks becomes a parent named after the group
                        // with one child per feedstock; a lone feedstock becomes a childless
                        // top-level node. Plot relies on this shape: a childless node is one
                        // feedstock whose text is its name.
                        if (correlation.Count > 1)
                        {
                            node = new TreeNode(FeedstockCorrelation.GetGroupName(correlation, _feedstocks, _names));
                            foreach (String feedstock in correlation)
                            {
                                node.Nodes.Add(new TreeNode(feedstock));
                            }
                        }
                        else
                        {
                            node = new TreeNode(correlation[0]);
                        }
                        grouping.Nodes.Add(node);
                    }
                    grouping.ExpandAll();
                }
                finally
                {
                    grouping.EndUpdate();
                }
            }
            Graphic.Invalidate();
        }

        private void FeedstockGroupingDlg_Shown(object sender, EventArgs e)
        {
            // The numbers listed here, starting at 1, match the labels drawn beside the plot axes.
            for (int i = 0; i < _names.Count; i++)
            {
                lbNames.Items.Add(String.Format(CultureInfo.InvariantCulture, "{0} {1}", i + 1, _names[i]));
            }
            _scale = 0.0F;
            foreach (FeedstockCorrelation.ReducedComposition reducedComposition in _feedstocks.Values)
            {
                foreach (double d in reducedComposition)
                {
                    _scale = Math.Max(_scale, d);
                }
            }
            // The designer value is 50, so this changes the value, raises ValueChanged and
            // regroups at a limit of 1.
            trackBar1.Value = trackBar1.Maximum;
            Graphic.Invalidate();
        }

        private void Plot(Graphics canvas, Rectangle bounds, TreeNode node, bool overlay)
        {
            float apexRadius;
            Font nameFont = null;
            float overlayRadius = Single.NaN;
            SizeF size;
            // Integer division, so the centre is rounded to whole pixels.
            PointF centre = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);

            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            if (overlay)
            {
                nameFont = new Font(Font, FontStyle.Bold);
                size = canvas.MeasureString("99", nameFont);
                // Measuring "99" reserves room for a two-digit label: labels are centred on a
                // circle inset by half the label's larger side, and the axes stop a further half
                // label inside that.
                overlayRadius = Math.Min(bounds.Height / 2, bounds.Width / 2) - Math.Max(size.Width, size.Height) / 2;
                apexRadius = overlayRadius - Math.Max(size.Width, size.Height) / 2;
            }
            else
            {
                apexRadius = Math.Min(bounds.Height / 2, bounds.Width / 2);
            }

            canvas.FillRectangle(Brushes.White, bounds);

            List<PointF> apices = new List<PointF>();
            for (int i = 0; i < _names.Count; i++)
            {
                // Axis i sits at i/Count of a full turn, clockwise from straight up; with 4 names
                // the axes point up, right, down and left.
                float angle = (float)(2 * Math.PI * i / _names.Count);
                apices.Add(
                        new PointF(
                        centre.X + (float)(apexRadius * Math.Sin(angle)),
                        centre.Y - (float)(apexRadius * Math.Cos(angle))));
                canvas.DrawLine(Pens.Gray, centre, apices[i]);
                if (overlay)
                {
                    String name;
                    PointF namepos;

                    name = (i + 1).ToString(CultureInfo.InvariantCulture);
                    size = canvas.MeasureString(name, nameFont);
                    namepos = new PointF(
                        centre.X + (float)(overlayRadius * Math.Sin(angle)) - size.Width / 2,
                        centre.Y - (float)(overlayRadius * Math.Cos(angle)) - size.Height / 2);
                    canvas.DrawString(name, nameFont, Brushes.Black, namepos);
                }
            }
            if (nameFont != null)
            {
                nameFont.Dispose();
            }

            // With nothing selected every top-level entry is drawn, single feedstocks in blue and
            // group averages in red. A selected group shows its members only when overlaid, but
            // its average always.
            if (node == null)
            {
                foreach (TreeNode correlatingNode in grouping.Nodes)
                {
                    if (correlatingNode.Nodes == null || correlatingNode.Nodes.Count == 0)
                    {
                        PlotFeedstock(canvas, Pens.Blue, centre, apices, correlatingNode.Text);
                    }
                    else
                    {
                        PlotAverageComposition(canvas, Pens.Red, centre, apices, correlatingNode.Nodes);
                    }
                }
            }
            else
            {
                if (node.Nodes == null || node.Nodes.Count == 0)
                {
                    PlotFeedstock(canvas, Pens.Blue, centre, apices, node.Text);
                }
                else
                {
                    if (overlay)
                    {
                        foreach (TreeNode feedstock in node.Nodes)
                        {
                            PlotFeedstock(canvas, Pens.Blue, centre, apices, feedstock.Text);
                        }
                    }
                    PlotAverageComposition(canvas, Pens.Red, centre, apices, node.Nodes);
                }
            }
        }

        private void PlotAverageComposition(Graphics canvas, Pen pen, PointF centre, List<PointF> apices, TreeNodeCollection nodes)
        {
            double divisor;
            FeedstockCorrelation.ReducedComposition composition = new FeedstockCorrelation.ReducedComposition();

            for (int i = 0; i < _names.Count; i++)
            {
                composition.Add(0);
            }
            // Each group member contributes an equal share: with two members holding 0.2 and 0.4
            // in one component, the average is 0.1 + 0.2 = 0.3.
            divisor = 1.0F / nodes.Count;
            foreach (TreeNode feedstock in nodes)
            {
                // Only the first _names.Count components of each member are averaged.
                FeedstockCorrelation.ReducedComposition frc = _feedstocks[feedstock.Text];

                for (int i = 0; i < _names.Count; i++)
                {
                    composition[i] += frc[i] * divisor;
                }
            }
            PlotCompositions(canvas, pen, centre, apices, composition);
        }

        private void PlotFeedstock(Graphics canvas, Pen pen, PointF centre, List<PointF> apices, String feedstock)
        {
            PlotCompositions(canvas, pen, centre, apices, _feedstocks[feedstock]);
        }

        private void PlotCompositions(Graphics canvas, Pen pen, PointF centre, List<PointF> apices, FeedstockCorrelation.ReducedComposition composition)
        {
            PointF[] points = new PointF[composition.Count + 1];

            for (int i = 0; i < composition.Count; i++)
            {
                // Each vertex lies along its axis at the value's fraction of _scale: half of
                // _scale lands halfway between centre and apex.
                points[i] = new PointF(
                        (float)(centre.X + composition[i] * (apices[i].X - centre.X) / _scale),
                        (float)(centre.Y + composition[i] * (apices[i].Y - centre.Y) / _scale));
            }
            // Repeating the first vertex closes the polygon for DrawLines.
            points[composition.Count] = points[0];

            canvas.DrawLines(pen, points);
        }

        private void Graphic_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (cbOverlay.Checked)
                {
                    // Overlay mode draws everything into one plot filling the panel.
                    Plot(e.Graphics, Graphic.ClientRectangle, grouping.SelectedNode, true);
                }
                else
                {
                    int count, bestPlotsHorz = 1;
                    if (grouping.SelectedNode == null)
                    {
                        count = grouping.Nodes.Count;
                    }
                    else
                    {
                        // A selected group needs one cell for its average plus one per member; a
                        // selected single feedstock needs one cell.
                        count = grouping.SelectedNode.Nodes.Count + 1;
                    }
                    int i;
                    int bestArea = 0;
                    int width = Graphic.ClientRectangle.Width;
                    int height = Graphic.ClientRectangle.Height;
                    // Tries 1, 2, 3 ... columns, with rows rounded up, scoring each layout by the
                    // smaller cell side, and stops at the first layout that is no better. For 5
                    // plots in 600×300: 1 column scores 60, 2 give 100, 3 give 150, 4 also give
                    // 150 and stop the search, so 3 columns of 200×150 cells are used.
                    for (i = 1; i <= count; i++)
                    {
                        int area;
                        area = Math.Min(width / i, height / ((count + i - 1) / i));
                        if (area <= bestArea)
                        {
                            break;
                        }
                        bestArea = area;
                        bestPlotsHorz = i;
                    }
                    width /= bestPlotsHorz;
                    height /= (count + bestPlotsHorz - 1) / bestPlotsHorz;
                    for (i = 0; i < count; i++)
                    {
                        Rectangle bounds = new Rectangle(
                            Graphic.ClientRectangle.Left + width * (i % bestPlotsHorz), 
                            Graphic.ClientRectangle.Top + height * (i / bestPlotsHorz),
                            width,
                            height);
                        // With a group selected, cell 0 shows the group itself and cell i its
                        // member i-1.
                        Plot(e.Graphics, bounds, grouping.SelectedNode == null ? grouping.Nodes[i] : ((i == 0) ? grouping.SelectedNode : grouping.SelectedNode.Nodes[i - 1]), false);
                    }
                }
            }
            catch
            { }
        }

        private void grouping_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Graphic.Invalidate();
        }

        private void cbOverlay_CheckedChanged(object sender, EventArgs e)
        {
            Graphic.Invalidate();
        }

        private void bApply_Click(object sender, EventArgs e)
        {
            if (Support.MessageBoxShow(this, "This will generate feedstock types for each of the groups shown\r\nand move feedstocks to those types.\r\nThis will change feedstock type - furnace type associations.\r\nAre you sure you want to continue?", "Generate feedstock types", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Only groups with more than one feedstock become types; single feedstocks keep
                // their current type.
                foreach (FeedstockCorrelation.CorrelatedFeedstocks node in _set)
                {
                    if (node.Count > 1)
                    {
                        int i = 1;
                        FeedstockType type = new FeedstockType();
                        // Numbering restarts at 1 for each group and rises until HasValidName
                        // accepts the name.
                        while (!type.HasValidName())
                        {
                            type.Name = String.Format(CultureInfo.InvariantCulture, "Auto-type {0}", i++);
                        }
                        type.Description = FeedstockCorrelation.GetGroupName(node, _feedstocks, _names);
                        ECSupport.FeedstockTypeList.Add(type);

                        foreach (String name in node)
                        {
                            SRFeedstock feedstock;
                            feedstock = ECSupport.GetFeedstockByName(name);
                            if (feedstock != null)
                            {
                                // Every furnace type that takes the feedstock's current type also
                                // receives the new type; this must happen before the reassignment
                                // below, which replaces the type being read here.
                                foreach (FurnaceType furnaceType in feedstock.Type.FurnaceTypes)
                                {
                                    furnaceType.AddFeedstockType(type);
                                }
                                feedstock.Type = type;
                            }
                        }
                    }
                }
                // Runs once, after every group has been moved.
                ECSupport.CleanUpFeedstockTypeLists();
            }
        }
    }
}
