using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Regresses regression input files (<c>*.RegressionInput.xml</c>) into regression files
    /// (<c>*.regression.xml</c>): each output is fitted by weighted linear least squares on the terms of
    /// its correlation form. The formats are described in formats/regression.md.
    /// </summary>
    public static class RegressionProcessing
    {
        /// <summary>
        /// Regresses each input file into the output file at the same index.
        /// </summary>
        /// <param name="owner">The window that owns the summary message.</param>
        /// <param name="inputFiles">The regression input files.</param>
        /// <param name="outputFiles">The regression files to write.</param>
        /// <param name="showSummary">Whether to show a message with the number of files regressed.</param>
        /// <param name="log">Receives a message for each file.</param>
        /// <returns><c>false</c> when every file was regressed; <c>true</c> when any failed.</returns>
        public static bool Show(IWin32Window owner, List<string> inputFiles, List<string> outputFiles, bool showSummary, IMessage log)
        {
            int failed = 0;
            for (int i = 0; i < inputFiles.Count; i++)
            {
                try
                {
                    XmlDocument input = new XmlDocument();
                    input.Load(inputFiles[i]);
                    XmlDocument output = Regress(input, Path.GetFileName(inputFiles[i]));
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    using (XmlWriter writer = XmlWriter.Create(outputFiles[i], settings))
                    {
                        output.Save(writer);
                    }

                    int fitted = output.SelectNodes("//correlation[not(@error)]").Count;
                    int used = output.SelectNodes("//simulations/run[@used='true']").Count;
                    Log(log, MessageType.Information, string.Format(CultureInfo.CurrentCulture, "Regressed {0}: {1} correlations from {2} runs into {3}.", inputFiles[i], fitted, used, outputFiles[i]));
                    foreach (XmlElement error in output.SelectNodes("//correlation[@error]"))
                    {
                        Log(log, MessageType.Error, string.Format(CultureInfo.CurrentCulture, "{0}: output {1} not fitted: {2}", inputFiles[i], error.GetAttribute("output"), error.GetAttribute("error")));
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is XmlException || ex is InvalidDataException || ex is UnauthorizedAccessException || ex is FormatException)
                {
                    failed++;
                    Log(log, MessageType.Error, string.Format(CultureInfo.CurrentCulture, "Regression of {0} failed: {1}", inputFiles[i], ex.Message));
                }
            }

            if (showSummary)
            {
                Support.MessageBoxShow(owner, string.Format(CultureInfo.CurrentCulture, "{0} of {1} files regressed.", inputFiles.Count - failed, inputFiles.Count), "Regression");
            }

            return failed > 0;
        }

        /// <summary>
        /// Checks the simulations of regression input files and adds what it finds to the check's report:
        /// failed runs, runs without weight, screened-out runs, missing values, and composition totals away
        /// from 100 wt%.
        /// </summary>
        /// <param name="check">The check that collects the report.</param>
        /// <param name="files">The regression input files.</param>
        public static void CheckSimulations(RegressionCheck check, List<string> files)
        {
            foreach (string file in files)
            {
                if (check.Canceled)
                {
                    break;
                }

                check.IncrementProgress(string.Format(CultureInfo.CurrentCulture, "Checking {0}", Path.GetFileName(file)));
                XmlDocument input = new XmlDocument();
                try
                {
                    input.Load(file);
                    if (input.DocumentElement.LocalName != "regressionInput")
                    {
                        throw new InvalidDataException("not a regression input file");
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is XmlException || ex is InvalidDataException || ex is UnauthorizedAccessException)
                {
                    check.AddSet(Path.GetFileName(file), 0, 0);
                    check.AddFinding("Error", "-", ex.Message);
                    continue;
                }

                XmlElement root = input.DocumentElement;
                List<string> inputs = Names(root, "inputs/input");
                List<string> outputs = Names(root, "outputs/output");
                List<Run> runs = ReadRuns(root, inputs, outputs);
                int used = 0;
                foreach (Run run in runs)
                {
                    if (run.Used)
                    {
                        used++;
                    }
                }

                check.AddSet(root.GetAttribute("furnaceType") + " / " + root.GetAttribute("regressionSet"), runs.Count, used);
                foreach (Run run in runs)
                {
                    string name = run.Name;
                    if (run.Failed)
                    {
                        check.AddFinding("Error", name, "The simulation failed.");
                    }
                    else if (run.Weight <= 0.0)
                    {
                        check.AddFinding("Information", name, "Weight zero: not regressed.");
                    }
                    else if (run.ScreenedBy != null)
                    {
                        check.AddFinding("Warning", name, "Outside the screening limit of " + run.ScreenedBy + ": not regressed.");
                    }

                    if (!run.Failed && run.MissingValue != null)
                    {
                        check.AddFinding("Warning", name, "No value for " + run.MissingValue + ".");
                    }
                    else if (!run.Failed)
                    {
                        double sum = 0.0;
                        bool hasComposition = false;
                        foreach (string output in outputs)
                        {
                            if (FurnaceSupport.CompositionNames.Contains(output))
                            {
                                hasComposition = true;
                                sum += run.Outputs[output];
                            }
                        }

                        if (hasComposition && Math.Abs(sum - 100.0) > 0.5)
                        {
                            check.AddFinding("Warning", name, string.Format(CultureInfo.CurrentCulture, "Composition outputs add up to {0:F2} wt%.", sum));
                        }
                    }
                }

                if (used == 0)
                {
                    check.AddFinding("Error", "-", "No run can be regressed.");
                }
            }
        }

        /// <summary>
        /// Regresses one regression input document.
        /// </summary>
        /// <param name="input">The regression input document.</param>
        /// <param name="inputFileName">The name of the input file, recorded in the result.</param>
        /// <returns>The regression document.</returns>
        private static XmlDocument Regress(XmlDocument input, string inputFileName)
        {
            XmlElement root = input.DocumentElement;
            if (root == null || root.LocalName != "regressionInput")
            {
                throw new InvalidDataException("The file is not a regression input file.");
            }

            List<string> inputs = Names(root, "inputs/input");
            List<string> outputs = Names(root, "outputs/output");
            List<Run> runs = ReadRuns(root, inputs, outputs);
            List<Run> used = runs.FindAll(r => r.Used);

            XmlDocument result = new XmlDocument();
            XmlElement regression = result.CreateElement("regression");
            result.AppendChild(regression);
            foreach (string attribute in new[] { "furnaceType", "regressionSet", "description", "simulationCase" })
            {
                regression.SetAttribute(attribute, root.GetAttribute(attribute));
            }

            regression.SetAttribute("created", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
            regression.SetAttribute("inputFile", inputFileName);
            XmlElement correlations = Append(regression, "correlations");

            // input ranges over the runs used
            foreach (string name in inputs)
            {
                XmlElement element = Append(correlations, "input");
                element.SetAttribute("name", name);
                if (used.Count > 0)
                {
                    SetRange(element, used.ConvertAll(r => r.Inputs[name]));
                }
            }

            foreach (XmlElement lump in root.SelectNodes("lumps/lump"))
            {
                XmlElement element = Append(correlations, "lump");
                element.SetAttribute("name", lump.GetAttribute("name"));
                element.SetAttribute("inputs", lump.GetAttribute("inputs"));
                string[] members = lump.GetAttribute("inputs").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (used.Count > 0)
                {
                    SetRange(element, used.ConvertAll(r =>
                    {
                        double sum = 0.0;
                        foreach (string member in members)
                        {
                            double value;
                            sum += r.Inputs.TryGetValue(member, out value) ? value : 0.0;
                        }

                        return sum;
                    }));
                }
            }

            // one correlation per output
            foreach (XmlElement output in root.SelectNodes("outputs/output"))
            {
                string name = output.GetAttribute("name");
                List<string> terms = new List<string>();
                foreach (XmlElement term in output.SelectNodes("term"))
                {
                    terms.Add(term.GetAttribute("expression"));
                }

                if (terms.Count == 0)
                {
                    terms.Add("1");
                    foreach (string inputName in inputs)
                    {
                        if (used.Exists(r => r.Inputs[inputName] != used[0].Inputs[inputName]))
                        {
                            terms.Add(inputName);
                        }
                    }
                }

                XmlElement correlation = Append(correlations, "correlation");
                correlation.SetAttribute("output", name);
                Fit(correlation, terms, used.FindAll(r => r.Outputs.ContainsKey(name) && !double.IsNaN(r.Outputs[name])), name);
                correlation.SetAttribute("excluded", Text(runs.Count - used.Count));
            }

            // the runs, marked with their use
            XmlElement simulations = Append(regression, "simulations");
            foreach (Run run in runs)
            {
                XmlElement element = (XmlElement)result.ImportNode(run.Element, true);
                element.SetAttribute("used", run.Used ? "true" : "false");
                simulations.AppendChild(element);
            }

            RegressionBuilder.GenerateNormalisationStatistics(result.CreateNavigator(), result);
            return result;
        }

        /// <summary>
        /// Fits one output by weighted least squares and writes the coefficients and statistics.
        /// </summary>
        /// <param name="correlation">The correlation element to fill in.</param>
        /// <param name="terms">The term expressions.</param>
        /// <param name="used">The runs to fit.</param>
        /// <param name="output">The output name.</param>
        private static void Fit(XmlElement correlation, List<string> terms, List<Run> used, string output)
        {
            int n = used.Count;
            int p = terms.Count;
            correlation.SetAttribute("runs", Text(n));
            if (n == 0)
            {
                correlation.SetAttribute("error", "no run to regress");
                return;
            }

            double[,] x = new double[n, p];
            double[] y = new double[n];
            double[] w = new double[n];
            for (int i = 0; i < n; i++)
            {
                Run run = used[i];
                for (int j = 0; j < p; j++)
                {
                    x[i, j] = CorrelationFormula.TermValue(terms[j], name => run.Inputs.ContainsKey(name) ? run.Inputs[name] : double.NaN);
                }

                y[i] = run.Outputs[output];
                w[i] = run.Weight;
            }

            double[] beta = WeightedLeastSquares(x, y, w);
            double sumW = 0.0;
            double meanY = 0.0;
            for (int i = 0; i < n; i++)
            {
                sumW += w[i];
                meanY += w[i] * y[i];
            }

            meanY /= sumW;
            double residual = 0.0;
            double total = 0.0;
            for (int i = 0; i < n; i++)
            {
                double fitted = 0.0;
                for (int j = 0; j < p; j++)
                {
                    fitted += beta[j] * x[i, j];
                }

                residual += w[i] * (y[i] - fitted) * (y[i] - fitted);
                total += w[i] * (y[i] - meanY) * (y[i] - meanY);
            }

            double scale = Math.Max(Math.Abs(meanY), 1.0);
            double r2 = total > 1e-24 * scale * scale * sumW ? 1.0 - (residual / total) : (residual <= 1e-18 * scale * scale * sumW ? 1.0 : 0.0);
            correlation.SetAttribute("correlationCoefficient", Text(r2));
            correlation.SetAttribute("standardError", Text(Math.Sqrt(residual / sumW)));
            SetRange(correlation, new List<double>(y));
            for (int j = 0; j < p; j++)
            {
                XmlElement term = Append(correlation, "term");
                term.SetAttribute("expression", terms[j]);
                term.SetAttribute("coefficient", Text(beta[j]));
            }
        }

        /// <summary>
        /// Solves the weighted linear least squares problem min Σ w (y - x·b)² by Householder QR of the
        /// rows scaled by √w. A column that depends on the ones before it (or that finds no row left)
        /// gets coefficient zero.
        /// </summary>
        /// <param name="x">The n × p design matrix.</param>
        /// <param name="y">The n observations.</param>
        /// <param name="w">The n weights (positive).</param>
        /// <returns>The p coefficients.</returns>
        internal static double[] WeightedLeastSquares(double[,] x, double[] y, double[] w)
        {
            int n = y.Length;
            int p = x.GetLength(1);
            double[,] a = new double[n, p];
            double[] b = new double[n];
            double[] norms = new double[p];
            for (int i = 0; i < n; i++)
            {
                double s = Math.Sqrt(w[i]);
                for (int j = 0; j < p; j++)
                {
                    a[i, j] = s * x[i, j];
                    norms[j] += a[i, j] * a[i, j];
                }

                b[i] = s * y[i];
            }

            bool[] dropped = new bool[p];
            int[] diagonal = new int[p];
            int row = 0;
            for (int k = 0; k < p; k++)
            {
                double norm = 0.0;
                for (int i = row; i < n; i++)
                {
                    norm += a[i, k] * a[i, k];
                }

                norm = Math.Sqrt(norm);
                if (norm <= 1e-10 * Math.Sqrt(norms[k]) || norm == 0.0)
                {
                    dropped[k] = true;
                    continue;
                }

                double alpha = a[row, k] > 0 ? -norm : norm;
                double[] v = new double[n];
                for (int i = row; i < n; i++)
                {
                    v[i] = a[i, k];
                }

                v[row] -= alpha;
                double vv = 0.0;
                for (int i = row; i < n; i++)
                {
                    vv += v[i] * v[i];
                }

                for (int j = k; j < p; j++)
                {
                    double dot = 0.0;
                    for (int i = row; i < n; i++)
                    {
                        dot += v[i] * a[i, j];
                    }

                    for (int i = row; i < n; i++)
                    {
                        a[i, j] -= 2.0 * dot / vv * v[i];
                    }
                }

                double dotb = 0.0;
                for (int i = row; i < n; i++)
                {
                    dotb += v[i] * b[i];
                }

                for (int i = row; i < n; i++)
                {
                    b[i] -= 2.0 * dotb / vv * v[i];
                }

                diagonal[k] = row;
                row++;
            }

            // back substitution over the kept columns; row index of column k is diagonal[k]
            double[] beta = new double[p];
            for (int k = p - 1; k >= 0; k--)
            {
                if (dropped[k])
                {
                    continue;
                }

                int r = diagonal[k];
                double sum = b[r];
                for (int j = k + 1; j < p; j++)
                {
                    if (!dropped[j])
                    {
                        sum -= a[r, j] * beta[j];
                    }
                }

                beta[k] = sum / a[r, k];
            }

            return beta;
        }

        /// <summary>
        /// Reads the runs of a regression input and decides which are used (failed runs, runs without weight and
        /// runs outside a screening limit are not).
        /// </summary>
        /// <param name="root">The regressionInput element.</param>
        /// <param name="inputs">The input names; those no run has are removed.</param>
        /// <param name="outputs">The output names.</param>
        /// <returns>The runs.</returns>
        private static List<Run> ReadRuns(XmlElement root, List<string> inputs, List<string> outputs)
        {
            List<ScreeningLimit> limits = new List<ScreeningLimit>();
            foreach (XmlElement parameter in root.SelectNodes("screening/parameter"))
            {
                limits.Add(new ScreeningLimit(parameter));
            }

            List<Run> runs = new List<Run>();
            foreach (XmlElement element in root.SelectNodes("runs/run"))
            {
                Run run = new Run(element);
                foreach (XmlElement value in element.SelectNodes("in"))
                {
                    run.Inputs[value.GetAttribute("name")] = CorrelationFormula.ReadDouble(value, "value", double.NaN);
                }

                foreach (XmlElement value in element.SelectNodes("out"))
                {
                    run.Outputs[value.GetAttribute("name")] = CorrelationFormula.ReadDouble(value, "value", double.NaN);
                }

                foreach (string name in outputs)
                {
                    if (run.MissingValue == null && (!run.Outputs.ContainsKey(name) || double.IsNaN(run.Outputs[name])))
                    {
                        run.MissingValue = name;
                    }
                }

                run.Failed = string.Equals(element.GetAttribute("result"), "Error", StringComparison.OrdinalIgnoreCase);
                if (!run.Failed)
                {
                    foreach (ScreeningLimit limit in limits)
                    {
                        double value;
                        if (run.Outputs.TryGetValue(limit.Name, out value) && !limit.Passes(value))
                        {
                            run.ScreenedBy = limit.Name;
                            break;
                        }
                    }
                }

                run.Used = !run.Failed && run.Weight > 0.0 && run.ScreenedBy == null;
                runs.Add(run);
            }

            // an input no run has is not in the regression; one some runs lack (a component absent from a
            // feed) is zero there
            inputs.RemoveAll(name => !runs.Exists(r => r.Inputs.ContainsKey(name)));
            foreach (Run run in runs)
            {
                foreach (string name in inputs)
                {
                    if (!run.Inputs.ContainsKey(name))
                    {
                        run.Inputs[name] = 0.0;
                    }
                }
            }

            return runs;
        }

        /// <summary>
        /// Gets the name attributes of the elements at a path.
        /// </summary>
        /// <param name="root">The root element.</param>
        /// <param name="path">The XPath.</param>
        /// <returns>The names.</returns>
        private static List<string> Names(XmlElement root, string path)
        {
            List<string> names = new List<string>();
            foreach (XmlElement element in root.SelectNodes(path))
            {
                names.Add(element.GetAttribute("name"));
            }

            return names;
        }

        /// <summary>
        /// Appends a new child element.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The element name.</param>
        /// <returns>The new element.</returns>
        private static XmlElement Append(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        /// <summary>
        /// Writes the min and max attributes of some values.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="values">The values.</param>
        private static void SetRange(XmlElement element, List<double> values)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (double value in values)
            {
                min = Math.Min(min, value);
                max = Math.Max(max, value);
            }

            element.SetAttribute("min", Text(min));
            element.SetAttribute("max", Text(max));
        }

        /// <summary>
        /// Formats a number with the invariant culture.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The text.</returns>
        private static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sends a message to the log when there is one.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <param name="type">The message type.</param>
        /// <param name="message">The message.</param>
        private static void Log(IMessage log, MessageType type, string message)
        {
            if (log != null)
            {
                log.Log(type, message);
            }
        }

        /// <summary>
        /// One simulation run of a regression input.
        /// </summary>
        private class Run
        {
            public Run(XmlElement element)
            {
                this.Element = element;
                this.Weight = CorrelationFormula.ReadDouble(element, "weight", 1.0);
                this.Name = element.GetAttribute("feedstockType") + " / " + element.GetAttribute("feedstock") + " : " + element.GetAttribute("index");
            }

            public XmlElement Element { get; }

            public string Name { get; }

            public double Weight { get; }

            public Dictionary<string, double> Inputs { get; } = new Dictionary<string, double>();

            public Dictionary<string, double> Outputs { get; } = new Dictionary<string, double>();

            public string MissingValue { get; set; }

            public bool Failed { get; set; }

            public string ScreenedBy { get; set; }

            public bool Used { get; set; }
        }

        /// <summary>
        /// A screening limit of a regression input.
        /// </summary>
        private class ScreeningLimit
        {
            private readonly bool _minChecked;
            private readonly bool _maxChecked;
            private readonly double _min;
            private readonly double _max;

            public ScreeningLimit(XmlElement parameter)
            {
                this.Name = parameter.GetAttribute("name");
                this._minChecked = parameter.GetAttribute("minChecked") == "true";
                this._maxChecked = parameter.GetAttribute("maxChecked") == "true";
                this._min = CorrelationFormula.ReadDouble(parameter, "min", double.MinValue);
                this._max = CorrelationFormula.ReadDouble(parameter, "max", double.MaxValue);
            }

            public string Name { get; }

            public bool Passes(double value)
            {
                return !((this._minChecked && this._min > value) || (this._maxChecked && this._max < value));
            }
        }
    }
}
