namespace BelneLia.Ethylene.Config {
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// External function for XslTranform, used in the report
    /// </summary>
    internal class XsltFunctions
    {
        /// <summary>
        /// Format a floating point number for HTML report
        /// </summary>
        /// <param name="format">format description    </param>
        /// <param name="number">Number to format</param>
        /// <returns>The formatted value.</returns>
        public string FormatNumber(string format, string number) {
            // Any parse or format failure is swallowed, so a bad value or bad format string never
            // aborts the report transform.
            try {
                double d = XmlConvert.ToDouble(number);
                // The input is parsed culture-invariantly as XML text, but output uses the current
                // culture, so "1.5" shows as "1,5" on a German system.
                return d.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
            } catch {
            }
            // Unreadable input is returned unchanged with " ?" appended, e.g. "abc ?".
            return number + " ?";
        }

        /// <summary>
        /// Get the style sheet for Report.
        /// </summary>
        /// <returns>Get the stylesheets as string.</returns>
        public string ReportStyles() {
            string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Report.Styles.css");
            if (File.Exists(path)) {
                return File.ReadAllText(path);
            }
            // A missing stylesheet yields an empty string, so the report still renders unstyled.
            return "";
        }
    }
}
