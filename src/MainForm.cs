using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// The main window: the configuration tabs, their external functions and the Log tab
    /// </summary>
    public class MainForm : Form, IMessage
    {
        private readonly EthyleneConfigTabsCtrl _configTabs;
        private readonly FlowLayoutPanel _functions = new FlowLayoutPanel();
        private readonly TextBox _log = new TextBox();

        /// <summary>
        /// Builds the window: the tabs fill it, the functions the tabs offer stand above them, the Log tab comes last
        /// </summary>
        public MainForm()
        {
            Text = "Ethylene Configuration";
            ClientSize = new Size(1100, 760);
            KeyPreview = true;
            DBSupport.Log = this;
            ECSupport.ReadKeptSettings();

            // The data is loaded before the tabs bind to the lists.
            if (DBSupport.OrionDB.Connect())
            {
                OrionUIDatabase uiDatabase = new OrionUIDatabase();
                uiDatabase.Connect(DBSupport.OrionDB);
                uiDatabase.DownloadConfiguration();
            }
            _configTabs = new EthyleneConfigTabsCtrl();

            _log.Multiline = true;
            _log.ReadOnly = true;
            _log.ScrollBars = ScrollBars.Both;
            _log.WordWrap = false;
            _log.Dock = DockStyle.Fill;
            TabPage logPage = new TabPage("Log");
            logPage.Controls.Add(_log);
            _configTabs.TabControl.TabPages.Add(logPage);
            _configTabs.Dock = DockStyle.Fill;

            _functions.Dock = DockStyle.Top;
            _functions.AutoSize = true;
            _functions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AddFunction("Furnace Banks...", delegate { ShowFurnaceBanks(); });
            AddFunction("Perturb PINA...", delegate { PerturbPINA.ShowDlg(this); });
            Component[] functions = _configTabs.ExternalFunctions;
            if (functions != null)
            {
                foreach (Component function in functions)
                {
                    Control control = function as Control;
                    if (control != null)
                    {
                        _functions.Controls.Add(control);
                    }
                }
            }

            Controls.Add(_configTabs);
            Controls.Add(_functions);
        }

        /// <summary>
        /// The tabs of the window
        /// </summary>
        public TabControl Tabs
        {
            get { return _configTabs.TabControl; }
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

        /// <summary>
        /// Hands the database to the tabs
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _configTabs.InitDatabase(DBSupport.OrionDB);
        }

        /// <summary>
        /// F1 shows the help topic of the selected tab
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F1)
            {
                ECHelpSupport.ShowConfigHelpTopic(this, _configTabs.HelpTopic);
                e.Handled = true;
            }
        }

        private void AddFunction(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += click;
            _functions.Controls.Add(button);
        }

        private void ShowFurnaceBanks()
        {
            using (Form form = new Form())
            {
                FurnaceBanksCtrl banks = new FurnaceBanksCtrl();
                banks.CurrentDisplayMode = FurnaceBanksCtrl.DisplayMode.Full;
                banks.Dock = DockStyle.Fill;
                form.Text = "Furnace Banks";
                form.ClientSize = new Size(1000, 700);
                form.Controls.Add(banks);
                banks.InitDatabase(DBSupport.OrionDB);
                form.ShowDialog(this);
                // The banks are kept for the next start, whatever was edited.
                if (DBSupport.OrionDB.IsConnected)
                {
                    OrionUIDatabase uiDatabase = new OrionUIDatabase();
                    uiDatabase.Connect(DBSupport.OrionDB);
                    uiDatabase.UploadFurnaceBanks();
                }
            }
        }
    }
}
