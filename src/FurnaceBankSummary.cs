/*
 * Assembles a furnace bank's HTML report in one StringBuilder, section by section, and shows it
 * through ReportViewer as UTF-8 bytes. Each section writes a heading row through Row, which also
 * opens the table, then data rows, then closes the table itself, so that order must be kept when
 * adding sections. Every cell passes through Encode, so names and numbers are HTML-escaped and
 * null text shows as empty. Numbers are formatted with G6 in the current culture, and unit values
 * are converted to display units whose names appear in the column headings.
 */
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// The HTML report of a furnace bank: its furnaces with their limits, headers, streams,
    /// connections and line-ups.
    /// </summary>
    public static class FurnaceBankSummary
    {
        /// <summary>
        /// Shows the report of the bank of that name (nothing when there is no such bank).
        /// </summary>
        /// <param name="owner">The window asking.</param>
        /// <param name="furnaceBankName">The bank's name.</param>
        public static void Summarise(IWin32Window owner, string furnaceBankName)
        {
            foreach (FurnaceBank bank in ECSupport.FurnaceBankList)
            {
                if (bank.Name == furnaceBankName)
                {
                    // The bytes are UTF-8 to match the charset declared in the document head.
                    using (MemoryStream html = new MemoryStream(Encoding.UTF8.GetBytes(BuildReport(bank))))
                    {
                        ReportViewer.Show("Furnace bank " + bank.Name, html);
                    }
                    // Only the first bank with a matching name is shown.
                    return;
                }
            }
        }

        /// <summary>
        /// The report of a bank as an HTML document.
        /// </summary>
        /// <param name="bank">The bank.</param>
        /// <returns>The HTML.</returns>
        internal static string BuildReport(FurnaceBank bank)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"><title>").Append(Encode(bank.Name)).Append("</title>");
            html.Append("<style>table{border-collapse:collapse}td,th{border:1px solid #999;padding:2px 6px}</style></head><body>");
            html.Append("<h1>Furnace bank ").Append(Encode(bank.Name)).Append("</h1><p>").Append(Encode(bank.Description)).Append("</p>");

            html.Append("<h2>Furnaces</h2>");
            // Heading units come from the same display converters used on the values below, so
            // headings and values agree.
            Row(html, true, "Name", "Type", "Coils", "Max TMT (" + Units.Temperature.Display.ExternalUnit + ")",
                "Min fired duty (" + Units.Duty.Display.ExternalUnit + ")", "Max fired duty (" + Units.Duty.Display.ExternalUnit + ")",
                "Firing efficiency", "Recycle");
            foreach (SRFurnace furnace in bank.Furnaces)
            {
                Row(html, false, furnace.Name, furnace.TypeName, Number(furnace.NumberOfCoils),
                    Number(Units.Temperature.Display.External(furnace.MaxTmt)), Number(Units.Duty.Display.External(furnace.MinFiredDuty)),
                    Number(Units.Duty.Display.External(furnace.MaxFiredDuty)), Number(furnace.FiringEfficiency), furnace.IsRecycleFurnace ? "yes" : "no");
            }
            html.Append("</table>");

            html.Append("<h2>Feed headers</h2>");
            Row(html, true, "Name", "Description");
            foreach (FeedHeader feedHeader in bank.FeedHeaders)
            {
                Row(html, false, feedHeader.Name, feedHeader.Description);
            }
            html.Append("</table>");

            html.Append("<h2>Feed streams</h2>");
            Row(html, true, "Name", "Type", "Default header", "Description");
            foreach (FeedStream feedStream in bank.FeedStreams)
            {
                Row(html, false, feedStream.Name, feedStream.StreamTypeText, feedStream.DefaultFeedHeaderByName, feedStream.Description);
            }
            html.Append("</table>");

            html.Append("<h2>Furnace/header connections</h2>");
            // The array is reused for every connection row, with three fixed columns followed by
            // one column per feed header. Each row overwrites the fixed cells and one cell per
            // allocation.
            string[] cells = new string[3 + bank.FeedHeaders.Count];
            cells[0] = "Furnace";
            cells[1] = "Regression set";
            cells[2] = "Equivalence";
            // Header names fill the columns after the three fixed ones.
            bank.GetFeedHeaderTextList().CopyTo(cells, 3);
            Row(html, true, cells);
            foreach (FurnaceHeaderInfo info in bank.FurnaceHeaderConnections.FurnaceHeaderInfos)
            {
                cells[0] = info.Furnace.Name;
                cells[1] = info.RegressionSetName;
                cells[2] = Number(info.Equivalence);
                for (int h = 0; h < info.FeedHeaderAllocations.Count; h++)
                {
                    cells[3 + h] = Number(info.FeedHeaderAllocations[h].Allocation);
                }
                Row(html, false, cells);
            }
            html.Append("</table>");

            foreach (LineUp lineUp in bank.LineUps)
            {
                // Each enum is mapped to one of two texts; any line-up type other than
                // FeedAllocation reads "Feed allocation by furnace", and any priority other than
                // HonourSplitSettings reads "maximise flow".
                html.Append("<h2>Line-up ").Append(Encode(lineUp.Name)).Append("</h2><p>").Append(Encode(lineUp.Description))
                    .Append("<br>").Append(lineUp.LineUpType == LineUpType.FeedAllocation ? "Furnace allocation by feed" : "Feed allocation by furnace")
                    .Append(", ").Append(lineUp.LineUpPriority == LineUpPriority.HonourSplitSettings ? "honour split settings" : "maximise flow").Append("</p>");
                // A fresh array per line-up, sized for two fixed columns plus one per feed stream.
                // A stream column carries its header name in parentheses when the line-up gives it
                // one.
                cells = new string[2 + bank.FeedStreams.Count];
                cells[0] = "Furnace";
                cells[1] = "Regression set";
                for (int s = 0; s < bank.FeedStreams.Count; s++)
                {
                    FeedStreamHeader header = lineUp.GetFeedStreamHeader(bank.FeedStreams[s].Name);
                    cells[2 + s] = bank.FeedStreams[s].Name + (header.FeedHeader == null ? string.Empty : " (" + header.FeedHeader.Name + ")");
                }
                Row(html, true, cells);
                foreach (FurnaceLineUp furnaceLineUp in lineUp.FurnaceLineUps)
                {
                    cells[0] = furnaceLineUp.Furnace.Name;
                    cells[1] = furnaceLineUp.RegressionSetName;
                    for (int s = 0; s < furnaceLineUp.FeedStreamAllocations.Count; s++)
                    {
                        FeedStreamAllocation allocation = furnaceLineUp.FeedStreamAllocations[s];
                        // A locked allocation is marked, for example "0.25 (locked)".
                        cells[2 + s] = Number(allocation.Allocation) + (allocation.IsLocked ? " (locked)" : string.Empty);
                    }
                    Row(html, false, cells);
                }
                html.Append("</table>");
            }
            html.Append("</body></html>");
            return html.ToString();
        }

        /// <summary>
        /// Appends a table row (a heading row also opens the table).
        /// </summary>
        private static void Row(StringBuilder html, bool heading, params string[] cells)
        {
            string tag = heading ? "th" : "td";
            // A heading row begins a new table, so every table needs exactly one heading row
            // before its data rows.
            html.Append(heading ? "<table><tr>" : "<tr>");
            foreach (string cell in cells)
            {
                html.Append('<').Append(tag).Append('>').Append(Encode(cell)).Append("</").Append(tag).Append('>');
            }
            html.Append("</tr>");
        }

        private static string Number(double value)
        {
            // G6 keeps six significant digits: 1234567.8 becomes "1.23457E+06" and 0.125 stays
            // "0.125", with the current culture's decimal separator.
            return value.ToString("G6", CultureInfo.CurrentCulture);
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
