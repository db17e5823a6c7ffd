using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The correlations of one regression set, read from its regression file, evaluated for given inputs
    /// and normalised so that the composition outputs add up to 100 wt%.
    /// </summary>
    public class CorrelationFormulaSet
    {
        private readonly Dictionary<string, CorrelationFormula> _correlations = new Dictionary<string, CorrelationFormula>();
        private readonly List<string> _allOutputs;
        private double[] _inputData;
        private double[] _simulatedOutputs;
        private double[] _errorVariance;

        /// <summary>
        /// Initialises a new instance of the <see cref="CorrelationFormulaSet"/> class.
        /// </summary>
        /// <param name="inputs">The input names, in the order the data is given to <see cref="SetData"/>.</param>
        /// <param name="outputs">The output names wanted; <see cref="Outputs"/> keeps those the regression correlates.</param>
        public CorrelationFormulaSet(List<string> inputs, List<string> outputs)
        {
            this.Inputs = new List<string>(inputs);
            this._allOutputs = new List<string>(outputs);
            this.Outputs = new List<string>(outputs);
            this.Lumps = new List<CorrelationFormulaLump>();
            this.ResetRanges();
        }

        /// <summary>
        /// Gets the input names (the given ones, then any other input the regression uses).
        /// </summary>
        public List<string> Inputs { get; }

        /// <summary>
        /// Gets the names of the correlated outputs, in the order of the names given.
        /// </summary>
        public List<string> Outputs { get; }

        /// <summary>
        /// Gets the lumps of composition inputs.
        /// </summary>
        public List<CorrelationFormulaLump> Lumps { get; }

        /// <summary>
        /// Gets the smallest regressed value of each input; <see cref="double.MinValue"/> for an input not in the regression.
        /// </summary>
        public double[] Minimum { get; private set; }

        /// <summary>
        /// Gets the largest regressed value of each input; <see cref="double.MaxValue"/> for an input not in the regression.
        /// </summary>
        public double[] Maximum { get; private set; }

        /// <summary>
        /// Gets whether each input is in the regression.
        /// </summary>
        public bool[] IsPresent { get; private set; }

        /// <summary>
        /// Gets the correlation of an output by name.
        /// </summary>
        /// <param name="name">The output name.</param>
        /// <returns>The correlation, or null when the output is not correlated.</returns>
        public CorrelationFormula Correlation(string name)
        {
            CorrelationFormula result;
            return name != null && this._correlations.TryGetValue(name, out result) ? result : null;
        }

        /// <summary>
        /// Gets the correlation of an output by its index in <see cref="Outputs"/>.
        /// </summary>
        /// <param name="index">The output index.</param>
        /// <returns>The correlation, or null when the index is out of range.</returns>
        public CorrelationFormula Correlation(int index)
        {
            return index >= 0 && index < this.Outputs.Count ? this.Correlation(this.Outputs[index]) : null;
        }

        /// <summary>
        /// Reads the correlations of a regression file (the whole document or its <c>correlations</c> element).
        /// </summary>
        /// <param name="correlationsXml">The regression XML.</param>
        /// <param name="includeUnfitted">Whether outputs that could not be fitted stay in <see cref="Outputs"/> (they evaluate to NaN).</param>
        public void ReadRegressionSet(string correlationsXml, bool includeUnfitted)
        {
            this._correlations.Clear();
            this.Lumps.Clear();
            this.Outputs.Clear();
            this.ResetRanges();
            if (string.IsNullOrEmpty(correlationsXml))
            {
                return;
            }

            XmlDocument document = new XmlDocument();
            document.LoadXml(correlationsXml);
            XmlElement correlations = document.DocumentElement.LocalName == "correlations"
                ? document.DocumentElement
                : document.SelectSingleNode("//correlations") as XmlElement;
            if (correlations == null)
            {
                return;
            }

            foreach (XmlElement input in correlations.SelectNodes("input"))
            {
                int index = this.InputIndex(input.GetAttribute("name"));
                this.IsPresent[index] = true;
                this.Minimum[index] = CorrelationFormula.ReadDouble(input, "min", double.MinValue);
                this.Maximum[index] = CorrelationFormula.ReadDouble(input, "max", double.MaxValue);
            }

            foreach (XmlElement lump in correlations.SelectNodes("lump"))
            {
                List<int> indices = new List<int>();
                foreach (string member in lump.GetAttribute("inputs").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    indices.Add(this.InputIndex(member));
                }

                this.Lumps.Add(new CorrelationFormulaLump(lump.GetAttribute("name"), indices, CorrelationFormula.ReadDouble(lump, "min", 0.0), CorrelationFormula.ReadDouble(lump, "max", 100.0)));
            }

            foreach (XmlElement element in correlations.SelectNodes("correlation"))
            {
                CorrelationFormula formula = new CorrelationFormula(element);
                if (this._allOutputs.Contains(formula.Output) && (includeUnfitted || formula.Error == null))
                {
                    this._correlations[formula.Output] = formula;
                }
            }

            foreach (string output in this._allOutputs)
            {
                if (this._correlations.ContainsKey(output))
                {
                    this.Outputs.Add(output);
                }
            }

            // the error variances that share out the composition closure error
            this._errorVariance = new double[this.Outputs.Count];
            for (int j = 0; j < this.Outputs.Count; j++)
            {
                XmlElement statistics = document.SelectSingleNode("//normalisation/output[@name='" + this.Outputs[j].Replace("'", string.Empty) + "']") as XmlElement;
                double error = statistics != null && statistics.HasAttribute("standardError")
                    ? CorrelationFormula.ReadDouble(statistics, "standardError", 0.0)
                    : this._correlations[this.Outputs[j]].StandardError;
                this._errorVariance[j] = error * error;
            }

            this._inputData = null;
            this._simulatedOutputs = null;
        }

        /// <summary>
        /// Sets the input values, in the order of <see cref="Inputs"/>, and forgets any simulated outputs.
        /// </summary>
        /// <param name="inputs">The input values.</param>
        public void SetData(IList<double> inputs)
        {
            this._inputData = new double[this.Inputs.Count];
            for (int i = 0; i < this._inputData.Length; i++)
            {
                this._inputData[i] = i < inputs.Count ? inputs[i] : double.NaN;
            }

            this._simulatedOutputs = null;
        }

        /// <summary>
        /// Sets the simulated outputs, in the order of <see cref="Outputs"/>: an output whose correlation gives no value takes its simulated one.
        /// </summary>
        /// <param name="outputs">The simulated output values.</param>
        public void SetSimulatedOutputData(double[] outputs)
        {
            this._simulatedOutputs = (double[])outputs.Clone();
        }

        /// <summary>
        /// Gets the correlated value of an output for the inputs last set.
        /// </summary>
        /// <param name="index">The index of the output in <see cref="Outputs"/>.</param>
        /// <returns>The value; NaN when neither the correlation nor a simulated value gives one.</returns>
        public double OutputData(int index)
        {
            double value = double.NaN;
            CorrelationFormula formula = this.Correlation(index);
            if (formula != null && this._inputData != null)
            {
                value = formula.Evaluate(this.InputValue);
            }

            if (double.IsNaN(value) && this._simulatedOutputs != null && index < this._simulatedOutputs.Length)
            {
                value = this._simulatedOutputs[index];
            }

            return value;
        }

        /// <summary>
        /// Gets the correlated outputs with the composition outputs normalised to add up to 100 wt%.
        /// </summary>
        /// <returns>The normalised values, in the order of <see cref="Outputs"/>.</returns>
        public double[] NormalisedValues()
        {
            double compositionSum;
            double compositionErrorSum;
            return this.NormalisedValues(out compositionSum, out compositionErrorSum);
        }

        /// <summary>
        /// Gets the correlated outputs with the composition outputs normalised to add up to 100 wt%. The
        /// closure error is shared out in proportion to each correlation's error variance (in proportion
        /// to the values when the fits are exact).
        /// </summary>
        /// <param name="compositionSum">The sum of the composition outputs before normalising.</param>
        /// <param name="compositionErrorSum">The sum of the error variances of the composition outputs.</param>
        /// <returns>The normalised values, in the order of <see cref="Outputs"/>.</returns>
        public double[] NormalisedValues(out double compositionSum, out double compositionErrorSum)
        {
            double[] values = new double[this.Outputs.Count];
            List<int> composition = new List<int>();
            compositionSum = 0.0;
            compositionErrorSum = 0.0;
            for (int j = 0; j < values.Length; j++)
            {
                values[j] = this.OutputData(j);
                if (!double.IsNaN(values[j]) && FurnaceSupport.CompositionNames.Contains(this.Outputs[j]))
                {
                    composition.Add(j);
                    compositionSum += values[j];
                    compositionErrorSum += this._errorVariance[j];
                }
            }

            double error = compositionSum - 100.0;
            if (composition.Count > 0 && error != 0.0)
            {
                // variances of exact fits (rounding noise) do not count as known
                bool byVariance = compositionErrorSum > 1e-12;
                foreach (int j in composition)
                {
                    double share = byVariance ? this._errorVariance[j] / compositionErrorSum : values[j] / compositionSum;
                    values[j] -= error * share;
                }
            }

            return values;
        }

        /// <summary>
        /// Gets the value of an input by name for the inputs last set.
        /// </summary>
        /// <param name="name">The input name.</param>
        /// <returns>The value, or NaN when unknown.</returns>
        private double InputValue(string name)
        {
            int index = this.Inputs.IndexOf(name);
            return index >= 0 && index < this._inputData.Length ? this._inputData[index] : double.NaN;
        }

        /// <summary>
        /// Gets the index of an input, adding it after the given inputs when it is not among them.
        /// </summary>
        /// <param name="name">The input name.</param>
        /// <returns>The index in <see cref="Inputs"/>.</returns>
        private int InputIndex(string name)
        {
            int index = this.Inputs.IndexOf(name);
            if (index < 0)
            {
                this.Inputs.Add(name);
                this.Minimum = Grow(this.Minimum, double.MinValue);
                this.Maximum = Grow(this.Maximum, double.MaxValue);
                bool[] present = new bool[this.Inputs.Count];
                Array.Copy(this.IsPresent, present, this.IsPresent.Length);
                this.IsPresent = present;
                index = this.Inputs.Count - 1;
            }

            return index;
        }

        /// <summary>
        /// Marks every input as absent, with unbounded range.
        /// </summary>
        private void ResetRanges()
        {
            this.Minimum = new double[this.Inputs.Count];
            this.Maximum = new double[this.Inputs.Count];
            this.IsPresent = new bool[this.Inputs.Count];
            for (int i = 0; i < this.Inputs.Count; i++)
            {
                this.Minimum[i] = double.MinValue;
                this.Maximum[i] = double.MaxValue;
            }
        }

        /// <summary>
        /// Returns a copy of an array one longer, the new item set to a value.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="value">The new last value.</param>
        /// <returns>The longer array.</returns>
        private static double[] Grow(double[] array, double value)
        {
            double[] result = new double[array.Length + 1];
            Array.Copy(array, result, array.Length);
            result[array.Length] = value;
            return result;
        }
    }
}
