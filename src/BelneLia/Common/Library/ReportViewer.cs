using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// Shows HTML reports, given as HTML or as XML with an XSLT definition, each in its own window. Under Mono,
    /// where the browser control does not work, the window shows the report as text.
    /// </summary>
    public static class ReportViewer
    {
        private static Form _report;

        /// <summary>
        /// Transforms an XML report to HTML with an XSLT definition and shows it.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="report">The XML report, read from its current position.</param>
        /// <param name="definition">The XSLT definition.</param>
        /// <param name="args">The XSLT arguments and extension objects.</param>
        public static void TransformShow(string title, Stream report, XmlDocument definition, XsltArgumentList args)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(definition);
            using (MemoryStream html = new MemoryStream())
            {
                using (XmlReader reader = XmlReader.Create(report))
                {
                    transform.Transform(reader, args, html);
                }

                html.Position = 0;
                Show(title, html);
            }
        }

        /// <summary>
        /// Gets the window of the report last shown.
        /// </summary>
        /// <returns>The report window, or null when none was shown.</returns>
        public static Form GetReport()
        {
            return _report;
        }

        /// <summary>
        /// Shows an HTML report in a new window.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="html">The HTML, read from its current position to the end.</param>
        public static void Show(string title, Stream html)
        {
            string text;
            using (StreamReader reader = new StreamReader(html, Encoding.UTF8, true, 4096, true))
            {
                text = reader.ReadToEnd();
            }

            Form form = new Form();
            form.Text = title;
            form.Size = new Size(800, 600);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Tag = text;
            if (Type.GetType("Mono.Runtime") == null)
            {
                WebBrowser browser = new WebBrowser();
                browser.Dock = DockStyle.Fill;
                browser.DocumentText = text;
                form.Controls.Add(browser);
            }
            else
            {
                TextBox box = new TextBox();
                box.Multiline = true;
                box.ReadOnly = true;
                box.ScrollBars = ScrollBars.Both;
                box.WordWrap = false;
                box.Dock = DockStyle.Fill;
                box.Font = new Font(FontFamily.GenericMonospace, 9f);
                box.Text = HtmlToText(text);
                form.Controls.Add(box);
            }

            _report = form;
            form.Show();
        }

        /// <summary>
        /// Renders HTML as text: headings and paragraphs on their own lines, table cells separated by tabs.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>The text.</returns>
        internal static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"<(style|script|title)[^>]*>.*?</\1\s*>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"</t[dh]\s*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>|</(tr|p|h\d|div|table|li)\s*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            text = Regex.Replace(text, @"\r\n[ \t]+", "\r\n");
            text = Regex.Replace(text, @"(\r\n){3,}", "\r\n\r\n");
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
