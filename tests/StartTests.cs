using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelneLia.Ethylene.Config.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithLogTab()
        {
            MainForm form = new MainForm();
            try
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.Equal("Log", form.Tabs.TabPages[form.Tabs.TabPages.Count - 1].Text);
            }
            finally
            {
                SharedStateTest.Close(form);
            }
        }

        [Fact]
        public void ReportNumbersFormatAndBadTextIsMarked()
        {
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            XsltFunctions functions = new XsltFunctions();
            Assert.Equal("1.50", functions.FormatNumber("0.00", "1.5"));
            Assert.Equal("abc ?", functions.FormatNumber("0.00", "abc"));
        }
    }
}
