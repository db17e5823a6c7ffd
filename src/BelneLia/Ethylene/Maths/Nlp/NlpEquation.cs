using System;
using System.Globalization;
using System.Text;

using BelneLia.Ethylene.Maths.Xlp;

namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// A linear equation (or the objective) of an NLP model: sum of terms compared with a constant
    /// </summary>
    public class NlpEquation
    {
        private readonly string _name;
        private readonly NlpEquationType _type;
        private readonly double _constant;
        private readonly int _index;
        private readonly NlpTerms _terms = new NlpTerms();

        /// <summary>
        /// Create an equation
        /// </summary>
        /// <param name="name">name, unique in its model</param>
        /// <param name="type">kind of equation</param>
        /// <param name="constant">right-hand side</param>
        /// <param name="index">position of the equation in its model (the solver's row)</param>
        internal NlpEquation(string name, NlpEquationType type, double constant, int index)
        {
            _name = name;
            _type = type;
            _constant = constant;
            _index = index;
        }

        /// <summary>
        /// Name of the equation
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Kind of equation
        /// </summary>
        public NlpEquationType EquationType
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Right-hand side
        /// </summary>
        public double Constant
        {
            get
            {
                return _constant;
            }
        }

        /// <summary>
        /// Position of the equation in its model (the solver's row)
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// The terms
        /// </summary>
        public NlpTerms Terms
        {
            get
            {
                return _terms;
            }
        }

        /// <summary>
        /// Add a term; a second term in the same variable adds to its coefficient
        /// </summary>
        /// <param name="coefficient">coefficient</param>
        /// <param name="variable">variable</param>
        public void AddTerm(double coefficient, NlpVariable variable)
        {
            NlpTerm term = _terms.FindTerm(variable);
            if (term == null)
            {
                _terms.Add(new NlpTerm(coefficient, variable));
            }
            else
            {
                term.Coefficient += coefficient;
            }
        }

        /// <summary>
        /// Value of the sum of terms in the last solution of the solver (the objective value for the
        /// objective)
        /// </summary>
        /// <param name="xlp">solver that solved the model</param>
        /// <returns>value</returns>
        public double EquationValue(XlpSolver xlp)
        {
            return xlp.RowValue(_index);
        }

        /// <summary>
        /// Name, a tab and the formula, e.g. "Sum\t1*F_A + 1*F_B = 1"
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(_name);
            sb.Append('\t');
            if (_type == NlpEquationType.Objective)
            {
                sb.Append("maximise ");
            }
            for (int i = 0; i < _terms.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(" + ");
                }
                sb.Append(_terms[i].Coefficient.ToString("G6", CultureInfo.CurrentCulture));
                sb.Append('*');
                sb.Append(_terms[i].Variable.Name);
            }
            switch (_type)
            {
                case NlpEquationType.Equal:
                    sb.Append(" = ");
                    break;
                case NlpEquationType.LessThanOrEqualTo:
                    sb.Append(" <= ");
                    break;
                case NlpEquationType.GreaterThanOrEqualTo:
                    sb.Append(" >= ");
                    break;
                default:
                    return sb.ToString();
            }
            sb.Append(_constant.ToString("G6", CultureInfo.CurrentCulture));
            return sb.ToString();
        }
    }
}
