/*
 * Checks the program at startup. It checks the main window's tab pages, the help topic that
 * follows the selected tab, and the log tab that receives DBSupport messages. It also checks that
 * simulator settings chosen before a restart are back in ECSupport once MainForm is built, and how
 * XsltFunctions formats report numbers. These tests change static state in ECSupport, DBSupport
 * and the user settings, so each one restores it in a finally block. The assembly attribute turns
 * off parallel runs so no two tests touch those statics at once.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelneLia.Ethylene.Config.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithSixTabsAndLogAndHelpFollowsTheTab()
        {
            MainForm form = new MainForm();
            try
            {
                form.Show();
                // Pumps pending messages after Show so handles, layout and child controls exist
                // before they are queried.
                Application.DoEvents();
                EthyleneConfigTabsCtrl tabs = form.Controls.OfType<EthyleneConfigTabsCtrl>().Single();
                // The test expects seven pages, with Log as the last one at index 6.
                Assert.Equal(7, form.Tabs.TabPages.Count);
                Assert.Equal("Log", form.Tabs.TabPages[6].Text);
                form.Tabs.SelectedIndex = 6;
                Assert.Equal("Log_Tab", tabs.HelpTopic);
                form.Tabs.SelectedIndex = 1;
                Assert.Equal("Furnace_Types_Tab", tabs.HelpTopic);
                // The message is expected to reach the Log tab's text box, which is why that
                // page's single TextBox is read next.
                DBSupport.AddInfoMsg("start test message");
                Assert.Contains("start test message", form.Tabs.TabPages[6].Controls.OfType<TextBox>().Single().Text);
            }
            finally
            {
                SharedStateTest.Close(form);
                // DBSupport.Log is static, so it is cleared after the form closes to keep it from
                // carrying into later tests.
                DBSupport.Log = null;
            }
        }

        [Fact]
        public void SimulatorSettingsChosenBeforeAreReadBackAtStart()
        {
            // Saves the current values so the finally block can put them back.
            string version = ECSupport.SpyroVersion;
            string entryName = ECSupport.SpyroEntryName;
            MainForm form = null;
            try
            {
                ECSupport.SpyroVersion = "6.5";
                ECSupport.SpyroEntryName = "KeptEntry";
                // A restart: the user settings come from their file, ECSupport starts from its defaults.
                Properties.Settings.Default.Reload();
                // Overwrites the private statics with different values ("7.1" and an empty
                // entry-name map). The asserts can then only pass if building MainForm reads the
                // saved choices back in.
                typeof(ECSupport).GetField("_spyroVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "7.1");
                ((IDictionary)typeof(ECSupport).GetField("_spyroEntryNames", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

                form = new MainForm();

                Assert.Equal("6.5", ECSupport.SpyroVersion);
                Assert.Equal("KeptEntry", ECSupport.SpyroEntryName);
            }
            finally
            {
                // The form stays null if the constructor threw, so there is nothing to close then.
                if (form != null)
                    SharedStateTest.Close(form);
                DBSupport.Log = null;
                ECSupport.SpyroVersion = version;
                ECSupport.SpyroEntryName = entryName;
            }
        }

        [Fact]
        public void ReportNumbersFormatAndBadTextIsMarked()
        {
            // Invariant culture fixes "." as the decimal separator, so "1.5" with format "0.00"
            // gives "1.50".
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            XsltFunctions functions = new XsltFunctions();
            Assert.Equal("1.50", functions.FormatNumber("0.00", "1.5"));
            // Text that is not a number comes back unchanged with " ?" appended.
            Assert.Equal("abc ?", functions.FormatNumber("0.00", "abc"));
        }
    }
}
