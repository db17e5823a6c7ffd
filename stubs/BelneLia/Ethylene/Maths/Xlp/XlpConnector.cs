// Stand-in for the outside LP/NLP solver library behind BelneLia.Ethylene.Maths.Xlp: its global debug switch.

namespace BelneLia.Ethylene.Maths.Xlp
{
    /// <summary>
    /// Global settings of the solver library
    /// </summary>
    public static class XlpConnector
    {
        private static string _debugFile;

        /// <summary>
        /// File every later solve appends its model, status and solution to (null: no debug output)
        /// </summary>
        public static string DebugFile
        {
            get
            {
                return _debugFile;
            }
        }

        /// <summary>
        /// Set the debug file
        /// </summary>
        /// <param name="fileName">file name, or null to stop debug output</param>
        public static void SetDebugFile(string fileName)
        {
            _debugFile = fileName;
        }
    }
}
