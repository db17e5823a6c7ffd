using System;
using System.Diagnostics;
using System.IO;
using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Database
{
    /// <summary>
    /// Session support shared by every screen: the one database of the program, the message log and
    /// the working folders under the user's profile.
    /// </summary>
    public static class DBSupport
    {
        #region Fields

        private static readonly OrionDatabase _orionDB = new OrionDatabase();
        private static IMessage _log = new TraceLog();

        #endregion

        #region Properties

        /// <summary>
        /// The program's database; connected by the start through <see cref="OrionDatabase.Connect()"/>.
        /// </summary>
        public static OrionDatabase OrionDB
        {
            get { return _orionDB; }
        }

        /// <summary>
        /// True while the program's database is connected.
        /// </summary>
        public static bool DBIsConnected
        {
            get { return _orionDB.IsConnected; }
        }

        /// <summary>
        /// The message log. Until the main form sets its Log tab here, messages go to
        /// System.Diagnostics.Trace.
        /// </summary>
        public static IMessage Log
        {
            get { return _log; }
            set { _log = value ?? new TraceLog(); }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Logs a debug message.
        /// </summary>
        public static void AddDebugMsg(string text)
        {
            _log.Log(MessageType.Debug, text);
        }

        /// <summary>
        /// Logs an information message.
        /// </summary>
        public static void AddInfoMsg(string text)
        {
            _log.Log(MessageType.Information, text);
        }

        /// <summary>
        /// Logs a warning; the log has no warning type, so it is a summary line marked as a warning.
        /// </summary>
        public static void AddWarningMsg(string text)
        {
            _log.Log(MessageType.Summary, "Warning: " + text);
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        public static void AddErrorMsg(string text)
        {
            _log.Log(MessageType.Error, text);
        }

        /// <summary>
        /// Logs the start of a task; <see cref="AddEndMsg"/> closes it.
        /// </summary>
        public static void AddStartMsg(string text)
        {
            _log.Log(MessageType.Summary, text);
        }

        /// <summary>
        /// Logs the end of the task begun by <see cref="AddStartMsg"/>.
        /// </summary>
        public static void AddEndMsg()
        {
            _log.Log(MessageType.Finished, null);
        }

        #endregion

        #region Folders

        /// <summary>
        /// The folder under the user's profile for the named kind of work files, created if absent.
        /// An empty name gives the base folder.
        /// </summary>
        public static string WorkingFolder(string subFolder)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EthyleneConfig");
            if (!String.IsNullOrEmpty(subFolder))
            {
                folder = Path.Combine(folder, subFolder);
            }
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Full name of a temporary file in the "Temp" working folder.
        /// </summary>
        public static string TemporaryFile(string name)
        {
            return Path.Combine(WorkingFolder("Temp"), name);
        }

        #endregion

        #region TraceLog

        /// <summary>
        /// The log used until the main form gives its own: writes each message to Trace.
        /// </summary>
        private class TraceLog : IMessage
        {
            public void Log(MessageType type, string message)
            {
                Trace.WriteLine(message ?? String.Empty, type.ToString());
            }
        }

        #endregion
    }
}
