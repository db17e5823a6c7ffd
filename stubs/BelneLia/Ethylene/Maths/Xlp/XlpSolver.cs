// Stand-in for the outside LP/NLP solver library behind BelneLia.Ethylene.Maths.Xlp: a dense two-phase simplex
// that solves the linear program an NlpEquationSet holds (maximise the objective within bounds and equations).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Maths.Xlp
{
    /// <summary>
    /// Linear programming solver: Build takes a copy of a model, Solve maximises its objective, and the
    /// solution is read back through the model's variables and equations
    /// </summary>
    public class XlpSolver : IDisposable
    {
        private readonly string _title;
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        // Model copy taken by Build
        private int _columns;
        private string[] _columnNames;
        private double[] _lower;
        private double[] _upper;
        private double[] _scale;
        private string[] _rowNames;
        private NlpEquationType[] _rowTypes;
        private double[] _rowConstants;
        private double[,] _coefficients;

        // Solution of the last Solve
        private double[] _columnValues;
        private double[] _rowValues;

        /// <summary>
        /// Create a solver
        /// </summary>
        /// <param name="title">title used in the debug output</param>
        public XlpSolver(string title)
        {
            _title = title;
        }

        /// <summary>
        /// Solver settings: "Tolerance" (pivot and feasibility tolerance, default 1e-9) and "MaxIterations"
        /// (pivots per phase, default 10000)
        /// </summary>
        public Dictionary<string, string> Settings
        {
            get
            {
                return _settings;
            }
        }

        /// <summary>
        /// Text for a status code of Solve
        /// </summary>
        /// <param name="result">status code</param>
        /// <returns>message</returns>
        public static string ErrorMessage(int result)
        {
            switch (result)
            {
                case XlpStatus.XLP_STAT_OK:
                    return "Optimal solution found";
                case XlpStatus.XLP_STAT_INFEASIBLE:
                    return "The problem is infeasible";
                case XlpStatus.XLP_STAT_UNBOUNDED:
                    return "The problem is unbounded";
                case XlpStatus.XLP_STAT_ITERATION_LIMIT:
                    return "Iteration limit reached";
                case XlpStatus.XLP_STAT_NO_MODEL:
                    return "No model has been built";
                default:
                    return String.Format(CultureInfo.CurrentCulture, "Unknown solver status {0}", result);
            }
        }

        /// <summary>
        /// Take a copy of the model: bounds, scales, equations and their current coefficients
        /// </summary>
        /// <param name="nlp">model</param>
        public void Build(NlpEquationSet nlp)
        {
            _columns = nlp.Variables.Count;
            _columnNames = new string[_columns];
            _lower = new double[_columns];
            _upper = new double[_columns];
            _scale = new double[_columns];
            foreach (NlpVariable variable in nlp.Variables.Values)
            {
                _columnNames[variable.Index] = variable.Name;
                _lower[variable.Index] = variable.Minimum;
                _upper[variable.Index] = variable.Maximum;
                _scale[variable.Index] = variable.Scale > 0.0 ? variable.Scale : 1.0;
            }
            int rows = nlp.Equations.Count;
            _rowNames = new string[rows];
            _rowTypes = new NlpEquationType[rows];
            _rowConstants = new double[rows];
            _coefficients = new double[rows, _columns];
            foreach (NlpEquation equation in nlp.Equations.Values)
            {
                _rowNames[equation.Index] = equation.Name;
                _rowTypes[equation.Index] = equation.EquationType;
                _rowConstants[equation.Index] = equation.Constant;
                foreach (NlpTerm term in equation.Terms)
                {
                    _coefficients[equation.Index, term.Variable.Index] += term.Coefficient;
                }
            }
            _columnValues = null;
            _rowValues = null;
        }

        /// <summary>
        /// Maximise the objective of the built model
        /// </summary>
        /// <returns>status code, XlpStatus.XLP_STAT_OK when optimal</returns>
        public int Solve()
        {
            _columnValues = null;
            _rowValues = null;
            int status = _coefficients == null ? XlpStatus.XLP_STAT_NO_MODEL : Simplex();
            if (XlpConnector.DebugFile != null)
            {
                WriteDebug(status);
            }
            return status;
        }

        /// <summary>
        /// Value of a column (variable) in the last solution
        /// </summary>
        /// <param name="column">column index</param>
        /// <returns>value</returns>
        /// <exception cref="InvalidOperationException">the last Solve did not succeed</exception>
        public double ColumnValue(int column)
        {
            CheckSolved();
            return _columnValues[column];
        }

        /// <summary>
        /// Value of a row (the sum of the equation's terms) in the last solution
        /// </summary>
        /// <param name="row">row index</param>
        /// <returns>value</returns>
        /// <exception cref="InvalidOperationException">the last Solve did not succeed</exception>
        public double RowValue(int row)
        {
            CheckSolved();
            return _rowValues[row];
        }

        /// <summary>
        /// Release the model
        /// </summary>
        public void Dispose()
        {
            _coefficients = null;
            _columnValues = null;
            _rowValues = null;
        }

        private void CheckSolved()
        {
            if (_columnValues == null)
            {
                throw new InvalidOperationException("No solution: the last solve did not succeed");
            }
        }

        private double Setting(string key, double defaultValue)
        {
            string text;
            double value;
            if (_settings.TryGetValue(key, out text)
                && Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Two-phase simplex with Bland's rule on the scaled, shifted problem
        /// max c.z subject to rows, z >= 0, where x = scale * (lower / scale + z)
        /// </summary>
        private int Simplex()
        {
            double tol = Setting("Tolerance", 1e-9);
            int maxIterations = (int)Setting("MaxIterations", 10000);
            int n = _columns;
            double[] objective = new double[n];
            List<double[]> rowCoefficients = new List<double[]>();
            List<int> rowSense = new List<int>();         // -1: <=, 0: =, 1: >=
            List<double> rowRhs = new List<double>();

            for (int j = 0; j < n; j++)
            {
                if (Double.IsInfinity(_lower[j]) || Double.IsNaN(_lower[j]) || _upper[j] < _lower[j])
                {
                    return XlpStatus.XLP_STAT_INFEASIBLE;
                }
            }
            for (int r = 0; r < _rowNames.Length; r++)
            {
                double[] a = new double[n];
                double rhs = _rowConstants[r];
                for (int j = 0; j < n; j++)
                {
                    a[j] = _coefficients[r, j] * _scale[j];
                    rhs -= _coefficients[r, j] * _lower[j];
                }
                if (_rowTypes[r] == NlpEquationType.Objective)
                {
                    for (int j = 0; j < n; j++)
                    {
                        objective[j] += a[j];
                    }
                    continue;
                }
                rowCoefficients.Add(a);
                rowSense.Add(_rowTypes[r] == NlpEquationType.LessThanOrEqualTo ? -1 : _rowTypes[r] == NlpEquationType.Equal ? 0 : 1);
                rowRhs.Add(rhs);
            }
            for (int j = 0; j < n; j++)
            {
                if (!Double.IsPositiveInfinity(_upper[j]))
                {
                    double[] a = new double[n];
                    a[j] = 1.0;
                    rowCoefficients.Add(a);
                    rowSense.Add(-1);
                    rowRhs.Add((_upper[j] - _lower[j]) / _scale[j]);
                }
            }

            int m = rowCoefficients.Count;
            int slackCount = 0;
            int artificialCount = 0;
            for (int i = 0; i < m; i++)
            {
                if (rowRhs[i] < 0.0)
                {
                    rowRhs[i] = -rowRhs[i];
                    rowSense[i] = -rowSense[i];
                    for (int j = 0; j < n; j++)
                    {
                        rowCoefficients[i][j] = -rowCoefficients[i][j];
                    }
                }
                if (rowSense[i] != 0)
                {
                    slackCount++;
                }
                if (rowSense[i] >= 0)
                {
                    artificialCount++;
                }
            }

            int total = n + slackCount + artificialCount;
            int firstArtificial = n + slackCount;
            double[,] t = new double[m, total];
            double[] b = new double[m];
            int[] basis = new int[m];
            int slack = n;
            int artificial = firstArtificial;
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    t[i, j] = rowCoefficients[i][j];
                }
                b[i] = rowRhs[i];
                if (rowSense[i] == -1)
                {
                    t[i, slack] = 1.0;
                    basis[i] = slack++;
                }
                else
                {
                    if (rowSense[i] == 1)
                    {
                        t[i, slack++] = -1.0;
                    }
                    t[i, artificial] = 1.0;
                    basis[i] = artificial++;
                }
            }

            int status;
            if (artificialCount > 0)
            {
                double[] phase1 = new double[total];
                for (int j = firstArtificial; j < total; j++)
                {
                    phase1[j] = -1.0;
                }
                status = Pivots(t, b, basis, phase1, total, tol, maxIterations);
                if (status != XlpStatus.XLP_STAT_OK)
                {
                    return status;
                }
                double infeasibility = 0.0;
                for (int i = 0; i < m; i++)
                {
                    if (basis[i] >= firstArtificial)
                    {
                        infeasibility += b[i];
                    }
                }
                if (infeasibility > tol * Math.Max(1.0, m))
                {
                    return XlpStatus.XLP_STAT_INFEASIBLE;
                }
                // Artificials left in the basis at zero are pivoted out where a real column can take their place;
                // a row with no such column is redundant and keeps its artificial at zero.
                for (int i = 0; i < m; i++)
                {
                    if (basis[i] >= firstArtificial)
                    {
                        for (int j = 0; j < firstArtificial; j++)
                        {
                            if (Math.Abs(t[i, j]) > tol)
                            {
                                Pivot(t, b, basis, i, j, total);
                                break;
                            }
                        }
                    }
                }
            }

            double[] phase2 = new double[total];
            Array.Copy(objective, phase2, n);
            status = Pivots(t, b, basis, phase2, firstArtificial, tol, maxIterations);
            if (status != XlpStatus.XLP_STAT_OK)
            {
                return status;
            }

            double[] z = new double[n];
            for (int i = 0; i < m; i++)
            {
                if (basis[i] < n)
                {
                    z[basis[i]] = b[i];
                }
            }
            _columnValues = new double[n];
            for (int j = 0; j < n; j++)
            {
                double x = _lower[j] + _scale[j] * Math.Max(0.0, z[j]);
                // Values within rounding of a bound are that bound, so vertex values come out exact.
                if (Math.Abs(x - _lower[j]) <= 1e-9 * Math.Max(1.0, Math.Abs(_lower[j])))
                {
                    x = _lower[j];
                }
                else if (Math.Abs(x - _upper[j]) <= 1e-9 * Math.Max(1.0, Math.Abs(_upper[j])))
                {
                    x = _upper[j];
                }
                _columnValues[j] = x;
            }
            _rowValues = new double[_rowNames.Length];
            for (int r = 0; r < _rowNames.Length; r++)
            {
                double sum = 0.0;
                for (int j = 0; j < n; j++)
                {
                    sum += _coefficients[r, j] * _columnValues[j];
                }
                _rowValues[r] = sum;
            }
            return XlpStatus.XLP_STAT_OK;
        }

        /// <summary>
        /// Primal simplex iterations maximising cost over the columns below columnLimit (Bland's rule)
        /// </summary>
        private static int Pivots(double[,] t, double[] b, int[] basis, double[] cost, int columnLimit, double tol, int maxIterations)
        {
            int m = b.Length;
            for (int iteration = 0; iteration < maxIterations; iteration++)
            {
                int entering = -1;
                for (int j = 0; j < columnLimit && entering < 0; j++)
                {
                    double reduced = cost[j];
                    for (int i = 0; i < m; i++)
                    {
                        reduced -= cost[basis[i]] * t[i, j];
                    }
                    if (reduced > tol)
                    {
                        entering = j;
                    }
                }
                if (entering < 0)
                {
                    return XlpStatus.XLP_STAT_OK;
                }
                int leaving = -1;
                double bestRatio = 0.0;
                for (int i = 0; i < m; i++)
                {
                    if (t[i, entering] > tol)
                    {
                        double ratio = b[i] / t[i, entering];
                        if (leaving < 0 || ratio < bestRatio - tol
                            || (Math.Abs(ratio - bestRatio) <= tol && basis[i] < basis[leaving]))
                        {
                            leaving = i;
                            bestRatio = ratio;
                        }
                    }
                }
                if (leaving < 0)
                {
                    return XlpStatus.XLP_STAT_UNBOUNDED;
                }
                Pivot(t, b, basis, leaving, entering, cost.Length);
            }
            return XlpStatus.XLP_STAT_ITERATION_LIMIT;
        }

        private static void Pivot(double[,] t, double[] b, int[] basis, int row, int column, int total)
        {
            int m = b.Length;
            double p = t[row, column];
            for (int j = 0; j < total; j++)
            {
                t[row, j] /= p;
            }
            b[row] /= p;
            t[row, column] = 1.0;
            for (int i = 0; i < m; i++)
            {
                double f = t[i, column];
                if (i != row && f != 0.0)
                {
                    for (int j = 0; j < total; j++)
                    {
                        t[i, j] -= f * t[row, j];
                    }
                    b[i] -= f * b[row];
                    t[i, column] = 0.0;
                    if (Math.Abs(b[i]) < 1e-15)
                    {
                        b[i] = 0.0;
                    }
                }
            }
            basis[row] = column;
        }

        private void WriteDebug(int status)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "{0:u} {1}", DateTime.Now, _title));
            if (_coefficients != null)
            {
                for (int j = 0; j < _columns; j++)
                {
                    sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "  var {0} [{1:R}, {2:R}] scale {3:R}", _columnNames[j], _lower[j], _upper[j], _scale[j]));
                }
                for (int r = 0; r < _rowNames.Length; r++)
                {
                    sb.Append("  row ").Append(_rowNames[r]).Append(' ').Append(_rowTypes[r]).Append(' ');
                    sb.Append(_rowConstants[r].ToString("R", CultureInfo.InvariantCulture)).Append(':');
                    for (int j = 0; j < _columns; j++)
                    {
                        if (_coefficients[r, j] != 0.0)
                        {
                            sb.Append(' ').Append(_coefficients[r, j].ToString("R", CultureInfo.InvariantCulture)).Append('*').Append(_columnNames[j]);
                        }
                    }
                    sb.AppendLine();
                }
            }
            sb.AppendLine("  status " + ErrorMessage(status));
            if (_columnValues != null)
            {
                for (int j = 0; j < _columns; j++)
                {
                    sb.AppendLine(String.Format(CultureInfo.InvariantCulture, "  {0} = {1:R}", _columnNames[j], _columnValues[j]));
                }
            }
            File.AppendAllText(XlpConnector.DebugFile, sb.ToString());
        }
    }
}
