using System;
using System.Windows.Forms;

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
            Application.Run(new MainForm());
        }
    }
}
