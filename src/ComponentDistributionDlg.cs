using System.Drawing;
using System.Windows.Forms;
using BelneLia.Ethylene.Common.UI;
using BelneLia.Ethylene.Furnace;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Dialog showing the component distributions of feedstocks and blends
    /// </summary>
    public static class ComponentDistributionDlg
    {
        /// <summary>
        /// Shows the distributions modally until the user closes the dialog.
        /// </summary>
        /// <param name="owner">The owning window</param>
        /// <param name="data">Component -> (feed -> fraction)</param>
        /// <param name="title">Caption of the dialog</param>
        public static void Display(IWin32Window owner, ComponentDistributions data, string title)
        {
            using (Form form = new Form())
            using (ComponentDistributionControl control = new ComponentDistributionControl())
            {
                form.Text = title;
                form.ClientSize = new Size(720, 480);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                Button bClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
                Panel pBottom = new Panel { Dock = DockStyle.Bottom, Height = 36 };
                bClose.Location = new Point(pBottom.Width - bClose.Width - 8, 6);
                pBottom.Controls.Add(bClose);
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Controls.Add(pBottom);
                form.AcceptButton = bClose;
                form.CancelButton = bClose;
                control.SetDistributions(data);
                form.ShowDialog(owner);
            }
        }
    }
}
