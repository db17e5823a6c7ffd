using System;
using System.Globalization;

using BelneLia.Ethylene.Maths.Xlp;

namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// A bounded variable of an NLP model
    /// </summary>
    public class NlpVariable
    {
        private readonly string _name;
        private readonly double _minimum;
        private readonly double _maximum;
        private readonly double _start;
        private readonly int _index;
        private double _scale = 1.0;

        /// <summary>
        /// Create a variable
        /// </summary>
        /// <param name="name">name, unique in its model</param>
        /// <param name="minimum">lower bound</param>
        /// <param name="maximum">upper bound</param>
        /// <param name="start">start value</param>
        /// <param name="index">position of the variable in its model</param>
        internal NlpVariable(string name, double minimum, double maximum, double start, int index)
        {
            _name = name;
            _minimum = minimum;
            _maximum = maximum;
            _start = start;
            _index = index;
        }

        /// <summary>
        /// Name of the variable
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Lower bound
        /// </summary>
        public double Minimum
        {
            get
            {
                return _minimum;
            }
        }

        /// <summary>
        /// Upper bound
        /// </summary>
        public double Maximum
        {
            get
            {
                return _maximum;
            }
        }

        /// <summary>
        /// Start value
        /// </summary>
        public double Start
        {
            get
            {
                return _start;
            }
        }

        /// <summary>
        /// Scale the solver works in: the solver's variable is this variable divided by the scale
        /// </summary>
        public double Scale
        {
            get
            {
                return _scale;
            }

            internal set
            {
                _scale = value;
            }
        }

        /// <summary>
        /// Position of the variable in its model (the solver's column)
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// Value of the variable in the last solution of the solver
        /// </summary>
        /// <param name="xlp">solver that solved the model</param>
        /// <returns>value</returns>
        public double VariableValue(XlpSolver xlp)
        {
            return xlp.ColumnValue(_index);
        }

        /// <summary>
        /// Tab separated name, minimum, maximum, start and scale
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            return String.Join(
                "\t",
                _name,
                _minimum.ToString("G6", CultureInfo.CurrentCulture),
                _maximum.ToString("G6", CultureInfo.CurrentCulture),
                _start.ToString("G6", CultureInfo.CurrentCulture),
                _scale.ToString("G6", CultureInfo.CurrentCulture));
        }
    }
}
