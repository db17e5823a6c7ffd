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
            using (BlendSetCtrl control = new BlendSetCtrl())
            using (Form form = SimulationEditDlg.CreateHostForm("Blend Sets - " + simulationCase.Name, new Size(760, 600), control))
            {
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
