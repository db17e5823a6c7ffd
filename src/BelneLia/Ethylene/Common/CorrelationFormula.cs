using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// One fitted correlation of a regression: an output written as a sum of coefficient times term,
    /// each term a product of powers of inputs (regression file element <c>correlation</c>).
    /// </summary>
    public class CorrelationFormula
    {
        private readonly List<string> _terms = new List<string>();
        private readonly List<double> _coefficients = new List<double>();

        /// <summary>
        /// Initialises a new instance of the <see cref="CorrelationFormula"/> class from a <c>correlation</c> element.
        /// </summary>
        /// <param name="element">The correlation element of a regression file.</param>
        public CorrelationFormula(XmlElement element)
        {
            this.Output = element.GetAttribute("output");
            this.Error = element.HasAttribute("error") ? element.GetAttribute("error") : null;
            this.CorrelationCoefficient = ReadDouble(element, "correlationCoefficient", 0.0);
            this.StandardError = ReadDouble(element, "standardError", 0.0);
            this.Minimum = ReadDouble(element, "min", double.NaN);
            this.Maximum = ReadDouble(element, "max", double.NaN);
            foreach (XmlElement term in element.GetElementsByTagName("term"))
            {
                this._terms.Add(term.GetAttribute("expression"));
                this._coefficients.Add(ReadDouble(term, "coefficient", 0.0));
            }
        }

        /// <summary>
        /// Gets the name of the correlated output.
        /// </summary>
        public string Output { get; }

        /// <summary>
        /// Gets the reason the output could not be fitted, or null when it was fitted.
        /// </summary>
        public string Error { get; }

        /// <summary>
        /// Gets the smallest value of the output among the regressed runs.
        /// </summary>
        public double Minimum { get; }

        /// <summary>
        /// Gets the largest value of the output among the regressed runs.
        /// </summary>
        public double Maximum { get; }

        /// <summary>
        /// Gets R² of the weighted fit.
        /// </summary>
        public double CorrelationCoefficient { get; }

        /// <summary>
        /// Gets the weighted RMS residual of the fit.
        /// </summary>
        public double StandardError { get; }

        /// <summary>
        /// Evaluates the correlation.
        /// </summary>
        /// <param name="value">Gives the value of an input by name (NaN when unknown).</param>
        /// <returns>The correlated value; NaN when the output was not fitted or an input is missing.</returns>
        public double Evaluate(Func<string, double> value)
        {
            if (this._terms.Count == 0)
            {
                return double.NaN;
            }

            double result = 0.0;
            for (int i = 0; i < this._terms.Count; i++)
            {
                result += this._coefficients[i] * TermValue(this._terms[i], value);
            }

            return result;
        }

        /// <summary>
        /// Evaluates one term: <c>1</c> or a product of factors <c>NAME</c> or <c>NAME^k</c> separated by <c>*</c>.
        /// </summary>
        /// <param name="expression">The term expression.</param>
        /// <param name="value">Gives the value of an input by name.</param>
        /// <returns>The value of the term.</returns>
        public static double TermValue(string expression, Func<string, double> value)
        {
            double result = 1.0;
            foreach (string factor in expression.Split('*'))
            {
                string name = factor.Trim();
                if (name.Length == 0 || name == "1")
                {
                    continue;
                }

                int power = 1;
                int caret = name.IndexOf('^');
                if (caret > 0)
                {
                    power = int.Parse(name.Substring(caret + 1), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    name = name.Substring(0, caret).Trim();
                }

                result *= Math.Pow(value(name), power);
            }

            return result;
        }

        /// <summary>
        /// Reads a double attribute written with the invariant culture.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The attribute name.</param>
        /// <param name="missing">The value when the attribute is absent.</param>
        /// <returns>The value.</returns>
        internal static double ReadDouble(XmlElement element, string name, double missing)
        {
            return element.HasAttribute(name) ? double.Parse(element.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture) : missing;
        }
    }
}
