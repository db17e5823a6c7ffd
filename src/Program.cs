using System;
using System.Threading;
using System.Windows.Forms;

using BelneLia.Ethylene.Database;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// The program's start
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Opens the main window
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An error in a window's handler is logged and shown, and the program goes on, as Windows does.
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                DBSupport.AddErrorMsg(e.Exception.ToString());
                MessageBox.Show(e.Exception.Message, "Ethylene Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            Application.Run(new MainForm());
        }
    }
}
