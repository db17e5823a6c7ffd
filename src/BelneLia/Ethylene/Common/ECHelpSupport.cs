using System;
using System.IO;
using System.Windows.Forms;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Connects the program's windows to the topics of the help file that ships next to the program.
    /// </summary>
    public static class ECHelpSupport
    {
        #region Members
        /// <summary>
        /// File name of the help file, looked for in the program's folder.
        /// </summary>
        public const string HelpFileName = "EthyleneConfig.chm";

        private static HelpProvider _helpProvider;
        #endregion

        #region Properties
        /// <summary>
        /// Full path of the help file next to the program.
        /// </summary>
        public static string HelpFilePath
        {
            get
            {
                string folder = Path.GetDirectoryName(typeof(ECHelpSupport).Assembly.Location);
                return Path.Combine(folder, HelpFileName);
            }
        }

        /// <summary>
        /// The help provider that shows a control's topic when F1 is pressed on it.
        /// </summary>
        private static HelpProvider Provider
        {
            get
            {
                if (_helpProvider == null)
                {
                    _helpProvider = new HelpProvider();
                    _helpProvider.HelpNamespace = HelpFilePath;
                }
                return _helpProvider;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Makes F1 on the control (a dialog or form) open the given topic of the configuration help.
        /// </summary>
        public static void SetConfigHelpTopic(Control control, string topic)
        {
            Provider.SetHelpNavigator(control, HelpNavigator.Topic);
            Provider.SetHelpKeyword(control, TopicFile(topic));
            Provider.SetShowHelp(control, true);
        }

        /// <summary>
        /// Opens the given topic of the configuration help (the Help buttons).
        /// </summary>
        public static void ShowConfigHelpTopic(Control control, string topic)
        {
            Help.ShowHelp(control, HelpFilePath, HelpNavigator.Topic, TopicFile(topic));
        }

        /// <summary>
        /// Makes F1 on a furnace bank dialog open the given topic; the scheduler topics live in the same help file.
        /// </summary>
        public static void SetSchedulerHelpTopic(Control control, string topic)
        {
            SetConfigHelpTopic(control, topic);
        }

        /// <summary>
        /// Opens the given topic for a furnace bank dialog.
        /// </summary>
        public static void ShowSchedulerHelpTopic(Control control, string topic)
        {
            ShowConfigHelpTopic(control, topic);
        }

        /// <summary>
        /// The help provider bound to the configuration help file, for forms (the equation editor) that show
        /// their own topics.
        /// </summary>
        public static object GetConfigHelpfileSupport()
        {
            return Provider;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The page of a topic inside the help file.
        /// </summary>
        private static string TopicFile(string topic)
        {
            return topic + ".htm";
        }
        #endregion
    }
}
