using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Report definitions and normalisation statistics of regressions.
    /// </summary>
    public static class RegressionBuilder
    {
        /// <summary>
        /// Gets a report definition (XSLT) shipped with the program, in RegressionBuilder.resx.
        /// </summary>
        /// <param name="name">The report name, e.g. <c>correlationSummaryReport</c> or <c>correlationDetailReport</c>.</param>
        /// <returns>The XSLT document.</returns>
        public static XmlDocument Config(string name)
        {
            string text = new ResourceManager(typeof(RegressionBuilder)).GetString(name, CultureInfo.InvariantCulture);
            if (text == null)
            {
                throw new ArgumentException("No report definition named " + name, nameof(name));
            }

            XmlDocument document = new XmlDocument();
            document.LoadXml(text);
            return document;
        }

        /// <summary>
        /// Recomputes the <c>normalisation</c> element of a regression document from simulation runs: for each
        /// fitted correlation the mean and standard deviation of the simulated output and the weighted RMS
        /// residual of the correlation, and the statistics of the composition total.
        /// </summary>
        /// <param name="navigator">The simulations: a document holding <c>run</c> elements (formats/regression.md).</param>
        /// <param name="output">The regression document to update.</param>
        public static void GenerateNormalisationStatistics(XPathNavigator navigator, XmlDocument output)
        {
            List<XPathNavigator> runs = new List<XPathNavigator>();
            foreach (XPathNavigator run in navigator.Select("//run[not(@used) or @used='true']"))
            {
                runs.Add(run.Clone());
            }

            XmlElement root = output.DocumentElement;
            XmlElement normalisation = root.SelectSingleNode("normalisation") as XmlElement;
            if (normalisation != null)
            {
                root.RemoveChild(normalisation);
            }

            normalisation = output.CreateElement("normalisation");
            XmlNode simulations = root.SelectSingleNode("simulations");
            root.InsertBefore(normalisation, simulations);

            double[] compositionSums = new double[runs.Count];
            bool hasComposition = false;
            foreach (XmlElement element in root.SelectNodes("//correlations/correlation[not(@error)]"))
            {
                CorrelationFormula formula = new CorrelationFormula(element);
                bool isComposition = FurnaceSupport.CompositionNames.Contains(formula.Output);
                hasComposition |= isComposition;
                double sum = 0.0;
                double sumSquares = 0.0;
                double residual = 0.0;
                double sumWeights = 0.0;
                int count = 0;
                for (int i = 0; i < runs.Count; i++)
                {
                    double simulated = Value(runs[i], "out", formula.Output);
                    if (double.IsNaN(simulated))
                    {
                        continue;
                    }

                    XPathNavigator run = runs[i];
                    double fitted = formula.Evaluate(name => Value(run, "in", name));
                    double weight = run.GetAttribute("weight", string.Empty).Length > 0 ? double.Parse(run.GetAttribute("weight", string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture) : 1.0;
                    count++;
                    sum += simulated;
                    sumSquares += simulated * simulated;
                    if (!double.IsNaN(fitted) && weight > 0.0)
                    {
                        residual += weight * (simulated - fitted) * (simulated - fitted);
                        sumWeights += weight;
                    }

                    if (isComposition)
                    {
                        compositionSums[i] += simulated;
                    }
                }

                XmlElement statistics = output.CreateElement("output");
                statistics.SetAttribute("name", formula.Output);
                SetStatistics(statistics, count, sum, sumSquares);
                statistics.SetAttribute("standardError", Text(sumWeights > 0.0 ? Math.Sqrt(residual / sumWeights) : 0.0));
                normalisation.AppendChild(statistics);
            }

            if (hasComposition)
            {
                double sum = 0.0;
                double sumSquares = 0.0;
                foreach (double value in compositionSums)
                {
                    sum += value;
                    sumSquares += value * value;
                }

                XmlElement composition = output.CreateElement("compositionSum");
                SetStatistics(composition, runs.Count, sum, sumSquares);
                composition.SetAttribute("runs", runs.Count.ToString(CultureInfo.InvariantCulture));
                normalisation.AppendChild(composition);
            }
        }

        /// <summary>
        /// Writes the mean and standard deviation of some values.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="count">The number of values.</param>
        /// <param name="sum">The sum of the values.</param>
        /// <param name="sumSquares">The sum of their squares.</param>
        private static void SetStatistics(XmlElement element, int count, double sum, double sumSquares)
        {
            double mean = count > 0 ? sum / count : 0.0;
            double variance = count > 1 ? Math.Max(0.0, (sumSquares - (count * mean * mean)) / (count - 1)) : 0.0;
            element.SetAttribute("mean", Text(mean));
            element.SetAttribute("standardDeviation", Text(Math.Sqrt(variance)));
        }

        /// <summary>
        /// Reads the value of an <c>in</c> or <c>out</c> child of a run.
        /// </summary>
        /// <param name="run">The run.</param>
        /// <param name="kind">in or out.</param>
        /// <param name="name">The value name.</param>
        /// <returns>The value; when absent, 0 for a feed component (wt%) and NaN otherwise.</returns>
        private static double Value(XPathNavigator run, string kind, string name)
        {
            foreach (XPathNavigator value in run.SelectChildren(kind, string.Empty))
            {
                if (value.GetAttribute("name", string.Empty) == name)
                {
                    string text = value.GetAttribute("value", string.Empty);
                    return text.Length > 0 ? double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture) : double.NaN;
                }
            }

            return kind == "in" && ComponentList.SpyroList.GetComponentByName(name) != null ? 0.0 : double.NaN;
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
    }
}
