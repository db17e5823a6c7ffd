using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Dialog hosting <see cref="SimulationDlgCtrl"/> to edit one simulation case
    /// </summary>
    public static class SimulationEditDlg
    {
        /// <summary>
        /// Edits the case in place. OK is enabled while the control reports the case valid;
        /// Cancel puts the case back as it was before the dialog opened.
        /// </summary>
        /// <param name="owner">The owning window</param>
        /// <param name="simulationCase">The case to edit</param>
        public static void ShowEditDlg(IWin32Window owner, SimulationCase simulationCase)
        {
            byte[] snapshot = SaveCase(simulationCase);
            using (SimulationDlgCtrl control = new SimulationDlgCtrl())
            using (Form form = CreateHostForm("Simulation Case - " + simulationCase.FurnaceType.Name, new Size(800, 620), control))
            {
                Button bOK = (Button)form.AcceptButton;
                control.OnDataChanged = () => bOK.Enabled = control.IsValid;
                control.SimulationCase = simulationCase;
                // Pending edits (name, tolerance, grid cells) are validated before OK closes.
                form.FormClosing += (s, e) =>
                {
                    if (form.DialogResult == DialogResult.OK && !form.ValidateChildren())
                    {
                        e.Cancel = true;
                    }
                };
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    RestoreCase(simulationCase, snapshot);
                }
            }
        }

        /// <summary>
        /// A dialog form with the control filling it above an OK/Cancel bar; OK is the accept button,
        /// Cancel the cancel button
        /// </summary>
        internal static Form CreateHostForm(string text, Size clientSize, Control control)
        {
            Form form = new Form();
            form.Text = text;
            form.ClientSize = clientSize;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowInTaskbar = false;
            form.MinimizeBox = false;
            Panel pButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top };
            Button bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top, CausesValidation = false };
            bCancel.Location = new Point(pButtons.Width - bCancel.Width - 10, 8);
            bOK.Location = new Point(bCancel.Left - bOK.Width - 10, 8);
            pButtons.Controls.Add(bOK);
            pButtons.Controls.Add(bCancel);
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Controls.Add(pButtons);
            form.AcceptButton = bOK;
            form.CancelButton = bCancel;
            return form;
        }

        /// <summary>
        /// Writes the case to XML, as the copy command does.
        /// </summary>
        internal static byte[] SaveCase(SimulationCase simulationCase)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    simulationCase.WriteToXml(writer);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a case saved with <see cref="SaveCase"/> back into the same object.
        /// </summary>
        internal static void RestoreCase(SimulationCase simulationCase, byte[] snapshot)
        {
            using (MemoryStream stream = new MemoryStream(snapshot))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                simulationCase.ReadFromXml(reader);
            }
        }
    }
}
