using System.Drawing;
using System.Windows.Forms;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Dialog hosting <see cref="BlendSetCtrl"/> to define the blend sets of a simulation case
    /// and generate their blends
    /// </summary>
    public static class BlendSetDlg
    {
        /// <summary>
        /// Shows the blend sets of the case. The control sits directly on the form so that it
        /// enables OK (the form's accept button) only once every blend set has valid settings and
        /// generated blends. Cancel puts the case back as it was.
        /// </summary>
        /// <param name="owner">The owning window</param>
        /// <param name="simulationCase">The case whose blend sets are edited</param>
        /// <returns>OK when the blend sets are accepted</returns>
        public static DialogResult ShowForm(IWin32Window owner, SimulationCase simulationCase)
        {
            byte[] snapshot = SimulationEditDlg.SaveCase(simulationCase);
            using (Form form = new Form())
            using (BlendSetCtrl control = new BlendSetCtrl())
            {
                form.Text = "Blend Sets - " + simulationCase.Name;
                form.ClientSize = new Size(760, 600);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                form.MinimizeBox = false;
                Panel pButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
                Button bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top };
                Button bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top, CausesValidation = false };
                bCancel.Location = new Point(pButtons.Width - bCancel.Width - 10, 8);
                bOK.Location = new Point(bCancel.Left - bOK.Width - 30, 8);
                pButtons.Controls.Add(bOK);
                pButtons.Controls.Add(bCancel);
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Controls.Add(pButtons);
                form.AcceptButton = bOK;
                form.CancelButton = bCancel;
                control.SimulationCase = simulationCase;
                DialogResult result = form.ShowDialog(owner);
                if (result != DialogResult.OK)
                {
                    SimulationEditDlg.RestoreCase(simulationCase, snapshot);
                }
                return result;
            }
        }
    }
}
