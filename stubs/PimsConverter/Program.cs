// Stand-in for the external PIMS converter program that "Convert for PIMS" starts: it reads the regression
// files of the folder it is given and writes their correlations as PIMS tables into one output file.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace BelneLia.PimsConverter
{
    /// <summary>
    /// The converter: <c>LanmeTiaMPSConverter "folder"</c> reads every <c>*.regression.xml</c> under the
    /// folder and writes <see cref="OutputFileName"/> there, one table per regression set: a row per term,
    /// a column per output, the coefficients in the cells and R² in the last row.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The name of the output file written into the folder.
        /// </summary>
        public const string OutputFileName = "PimsTables.txt";

        /// <summary>
        /// Converts the regression files of the folder named by the first argument. Returns 0 when the
        /// output file was written, 1 when the folder is missing or holds no regression file.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("Usage: LanmeTiaMPSConverter <working folder>");
                return 1;
            }
            string folder = args[0];

            // A set may be there twice (the regression run's file and an exported copy): the newest wins.
            Dictionary<string, string> newest = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, XmlDocument> documents = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in Directory.GetFiles(folder, "*.regression.xml", SearchOption.AllDirectories))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                string key = SetName(document.DocumentElement, file);
                string other;
                if (!newest.TryGetValue(key, out other) || File.GetLastWriteTimeUtc(file) > File.GetLastWriteTimeUtc(other))
                {
                    newest[key] = file;
                    documents[key] = document;
                }
            }
            if (newest.Count == 0)
            {
                Console.Error.WriteLine("No regression files in " + folder);
                return 1;
            }

            List<string> keys = new List<string>(newest.Keys);
            keys.Sort(StringComparer.OrdinalIgnoreCase);
            StringBuilder output = new StringBuilder();
            foreach (string key in keys)
            {
                WriteTable(output, key, Path.GetFileName(newest[key]), documents[key]);
            }
            string outputFile = Path.Combine(folder, OutputFileName);
            File.WriteAllText(outputFile, output.ToString());
            Console.WriteLine("Wrote " + outputFile);
            return 0;
        }

        /// <summary>
        /// Gets "type-set" from the regression element, or the file name without its extension.
        /// </summary>
        private static string SetName(XmlElement regression, string file)
        {
            if (regression != null && regression.HasAttribute("furnaceType") && regression.HasAttribute("regressionSet"))
            {
                return regression.GetAttribute("furnaceType") + "-" + regression.GetAttribute("regressionSet");
            }
            string name = Path.GetFileName(file);
            return name.Substring(0, name.Length - ".regression.xml".Length);
        }

        /// <summary>
        /// Writes the table of one regression set: fitted outputs as columns, the union of their terms as rows.
        /// </summary>
        private static void WriteTable(StringBuilder output, string name, string fileName, XmlDocument document)
        {
            List<string> outputs = new List<string>();
            List<string> terms = new List<string>();
            Dictionary<string, Dictionary<string, string>> cells = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> rSquared = new Dictionary<string, string>();
            List<string> failed = new List<string>();
            foreach (XmlElement correlation in document.GetElementsByTagName("correlation"))
            {
                string outputName = correlation.GetAttribute("output");
                if (correlation.HasAttribute("error"))
                {
                    failed.Add(outputName);
                    continue;
                }
                outputs.Add(outputName);
                rSquared[outputName] = correlation.GetAttribute("correlationCoefficient");
                foreach (XmlElement term in correlation.GetElementsByTagName("term"))
                {
                    string expression = term.GetAttribute("expression");
                    if (!cells.ContainsKey(expression))
                    {
                        terms.Add(expression);
                        cells[expression] = new Dictionary<string, string>();
                    }
                    cells[expression][outputName] = term.GetAttribute("coefficient");
                }
            }

            output.AppendLine("* TABLE " + name.ToUpperInvariant() + "\tCorrelations of " + name + " (" + fileName + ")");
            output.Append("*\tTEXT");
            foreach (string outputName in outputs)
            {
                output.Append('\t').Append(outputName);
            }
            output.AppendLine();
            foreach (string term in terms)
            {
                output.Append(term == "1" ? "CONST" : term).Append('\t').Append(term == "1" ? "Constant" : "Term");
                foreach (string outputName in outputs)
                {
                    string coefficient;
                    output.Append('\t').Append(cells[term].TryGetValue(outputName, out coefficient) ? Number(coefficient) : string.Empty);
                }
                output.AppendLine();
            }
            output.Append("RSQ\tR squared");
            foreach (string outputName in outputs)
            {
                output.Append('\t').Append(Number(rSquared[outputName]));
            }
            output.AppendLine();
            if (failed.Count > 0)
            {
                output.AppendLine("* Not fitted: " + string.Join(", ", failed.ToArray()));
            }
            output.AppendLine();
        }

        /// <summary>
        /// Writes a number of the regression file with at most ten significant digits.
        /// </summary>
        private static string Number(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                ? value.ToString("G10", CultureInfo.InvariantCulture)
                : text;
        }
    }
}
