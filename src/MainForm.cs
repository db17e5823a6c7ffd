using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// The main window: the configuration tabs and the Log tab
    /// </summary>
    public class MainForm : Form, IMessage
    {
        private readonly TabControl _tabs = new TabControl();
        private readonly TextBox _log = new TextBox();

        /// <summary>
        /// Builds the window
        /// </summary>
        public MainForm()
        {
            Text = "Ethylene Configuration";
            ClientSize = new Size(1100, 760);
            _tabs.Dock = DockStyle.Fill;
            _log.Multiline = true;
            _log.ReadOnly = true;
            _log.ScrollBars = ScrollBars.Both;
            _log.WordWrap = false;
            _log.Dock = DockStyle.Fill;
            TabPage logPage = new TabPage("Log");
            logPage.Controls.Add(_log);
            _tabs.TabPages.Add(logPage);
            Controls.Add(_tabs);
        }

        /// <summary>
        /// The tabs of the window
        /// </summary>
        public TabControl Tabs
        {
            get { return _tabs; }
        }

        /// <summary>
        /// Shows a message on the Log tab
        /// </summary>
        public void Log(MessageType type, string message)
        {
            if (message == null)
            {
                return;
            }
            _log.AppendText(string.Format(CultureInfo.CurrentCulture, "{0:HH:mm:ss} {1}: {2}{3}", DateTime.Now, type, message, Environment.NewLine));
        }
    }
}
