using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Database;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Collects the findings of a check of regression inputs (see <see cref="RegressionProcessing.CheckSimulations"/>)
    /// and turns them into an HTML report.
    /// </summary>
    public class RegressionCheck : IDisposable
    {
        private readonly IProgressDialog _progress;
        private readonly List<string[]> _sets = new List<string[]>();
        private readonly List<List<string[]>> _findings = new List<List<string[]>>();
        private bool _canCancel;
        private IMessage _log;
        private MemoryStream _html;

        /// <summary>
        /// Initialises a new instance of the <see cref="RegressionCheck"/> class.
        /// </summary>
        /// <param name="title">The report title.</param>
        /// <param name="progress">The progress dialog, or null.</param>
        public RegressionCheck(string title, IProgressDialog progress)
        {
            this.Title = title;
            this._progress = progress;
        }

        /// <summary>
        /// Gets the report title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets or sets whether the user may cancel the check through the progress dialog.
        /// </summary>
        public bool CanCancel
        {
            get
            {
                return this._canCancel;
            }

            set
            {
                this._canCancel = value;
                DBProgressDialog dialog = this._progress as DBProgressDialog;
                if (dialog != null)
                {
                    dialog.CanCancel = value;
                }
            }
        }

        /// <summary>
        /// Gets whether the user cancelled the check.
        /// </summary>
        public bool Canceled => this._canCancel && this._progress != null && this._progress.Canceled;

        /// <summary>
        /// Shows the step being done in the progress dialog.
        /// </summary>
        /// <param name="text">The step.</param>
        public void IncrementProgress(string text)
        {
            if (this._progress != null)
            {
                this._progress.IncrementProgress(text);
            }
        }

        /// <summary>
        /// Starts the findings of a regression set.
        /// </summary>
        /// <param name="name">The set (or file) name.</param>
        /// <param name="runs">The number of runs.</param>
        /// <param name="used">The number of runs the regression would use.</param>
        public void AddSet(string name, int runs, int used)
        {
            this._sets.Add(new[] { name, runs.ToString(CultureInfo.CurrentCulture), used.ToString(CultureInfo.CurrentCulture) });
            this._findings.Add(new List<string[]>());
        }

        /// <summary>
        /// Adds a finding to the set last started.
        /// </summary>
        /// <param name="severity">Error, Warning or Information.</param>
        /// <param name="run">The run concerned.</param>
        /// <param name="text">What was found.</param>
        public void AddFinding(string severity, string run, string text)
        {
            this._findings[this._findings.Count - 1].Add(new[] { severity, run, text });
        }

        /// <summary>
        /// Builds the HTML report and logs a summary line per set.
        /// </summary>
        /// <param name="log">Receives the summary, or null.</param>
        /// <returns>The report, positioned at its start; null when no set was checked.</returns>
        public Stream Html(IMessage log)
        {
            this._log = log;
            if (this._sets.Count == 0)
            {
                return null;
            }

            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"/><title>").Append(Encode(this.Title)).Append("</title></head><body>");
            html.Append("<h1>").Append(Encode(this.Title)).Append("</h1>");
            for (int i = 0; i < this._sets.Count; i++)
            {
                string[] set = this._sets[i];
                html.AppendFormat(CultureInfo.CurrentCulture, "<h2>{0}</h2><p>{1} runs, {2} regressed, {3} findings.</p>", Encode(set[0]), set[1], set[2], this._findings[i].Count);
                if (this._findings[i].Count > 0)
                {
                    html.Append("<table border=\"1\" cellspacing=\"0\"><tr><th>Severity</th><th>Run</th><th>Finding</th></tr>");
                    foreach (string[] finding in this._findings[i])
                    {
                        html.Append("<tr><td>").Append(Encode(finding[0])).Append("</td><td>").Append(Encode(finding[1])).Append("</td><td>").Append(Encode(finding[2])).Append("</td></tr>");
                    }

                    html.Append("</table>");
                }

                if (log != null)
                {
                    log.Log(this._findings[i].Count == 0 ? MessageType.Information : MessageType.Summary, string.Format(CultureInfo.CurrentCulture, "{0}: {1} runs, {2} regressed, {3} findings.", set[0], set[1], set[2], this._findings[i].Count));
                }
            }

            html.Append("</body></html>");
            this.DisposeHtml();
            this._html = new MemoryStream(Encoding.UTF8.GetBytes(html.ToString()));
            return this._html;
        }

        /// <summary>
        /// Records in the log that the report has been shown.
        /// </summary>
        /// <param name="state">Extra text for the log line, or null.</param>
        public void ShowDone(object state)
        {
            if (this._log != null)
            {
                this._log.Log(MessageType.Finished, this.Title + " shown" + (state != null ? ": " + state : "."));
            }
        }

        /// <summary>
        /// Releases the report.
        /// </summary>
        public void Dispose()
        {
            this.DisposeHtml();
        }

        /// <summary>
        /// Encodes text for HTML.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The encoded text.</returns>
        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        /// <summary>
        /// Releases the report stream.
        /// </summary>
        private void DisposeHtml()
        {
            if (this._html != null)
            {
                this._html.Dispose();
                this._html = null;
            }
        }
    }
}
