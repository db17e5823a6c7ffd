using System;
using System.Collections.Generic;
using System.Globalization;

namespace BelneLia.ProcessTools.Rules
{
    /// <summary>
    /// Evaluates an arithmetic equation such as "[COT] * 1.2 + (HCRatio - 2) ^ 2". Numbers, the
    /// operators + - * / ^ (power, right associative), unary signs and parentheses are handled
    /// here; every name, written bare or in square brackets, and every call name(a, b) is
    /// resolved through <see cref="OnCheck"/> and <see cref="OnValue"/> each time
    /// <see cref="Value"/> is read, so the same equation follows changing inputs.
    /// </summary>
    public class Arithmetic
    {
        /// <summary>
        /// Asks whether a name is known. noParam is the number of arguments of a call, 0 for a
        /// plain variable; checkData is handed back to <see cref="ArithmeticValueDelegate"/>.
        /// </summary>
        public delegate bool ArithmeticCheckDelegate(object callbackData, string name, int noParam, out object checkData);

        /// <summary>
        /// Returns the value of a name accepted by the check delegate, given the evaluated
        /// arguments of a call (empty for a variable).
        /// </summary>
        public delegate bool ArithmeticValueDelegate(object callbackData, object checkData, object[] parameters, out object result);

        #region Fields

        private string _equation;
        private Func<double> _root;
        private string _text;
        private int _pos;

        #endregion

        #region Properties

        /// <summary>
        /// Resolves names; called with this object as callback data.
        /// </summary>
        public ArithmeticCheckDelegate OnCheck { get; set; }

        /// <summary>
        /// Gives the value of a resolved name; when null the check data itself is the value.
        /// </summary>
        public ArithmeticValueDelegate OnValue { get; set; }

        /// <summary>
        /// The equation text. Setting it parses the text and throws an
        /// <see cref="ArithmeticException"/> when the syntax is wrong.
        /// </summary>
        public string Equation
        {
            get { return _equation; }
            set
            {
                _root = null;
                _equation = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _text = value;
                    _pos = 0;
                    Func<double> root = ParseSum();
                    SkipBlanks();
                    if (_pos < _text.Length)
                    {
                        throw Error("Unexpected '" + _text[_pos] + "'");
                    }
                    _root = root;
                }
            }
        }

        /// <summary>
        /// Evaluates the equation with the current values of its names. Throws an
        /// <see cref="ArithmeticException"/> when there is no equation or a name is unknown.
        /// </summary>
        public double Value
        {
            get
            {
                if (_root == null)
                {
                    throw new ArithmeticException("No equation to evaluate.");
                }
                return _root();
            }
        }

        #endregion

        #region Parser

        private Func<double> ParseSum()
        {
            Func<double> left = ParseProduct();
            while (true)
            {
                char op = Peek();
                if (op != '+' && op != '-')
                {
                    return left;
                }
                _pos++;
                Func<double> l = left;
                Func<double> r = ParseProduct();
                if (op == '+')
                {
                    left = () => l() + r();
                }
                else
                {
                    left = () => l() - r();
                }
            }
        }

        private Func<double> ParseProduct()
        {
            Func<double> left = ParseUnary();
            while (true)
            {
                char op = Peek();
                if (op != '*' && op != '/')
                {
                    return left;
                }
                _pos++;
                Func<double> l = left;
                Func<double> r = ParseUnary();
                if (op == '*')
                {
                    left = () => l() * r();
                }
                else
                {
                    left = () => l() / r();
                }
            }
        }

        private Func<double> ParseUnary()
        {
            char op = Peek();
            if (op == '-' || op == '+')
            {
                _pos++;
                Func<double> operand = ParseUnary();
                if (op == '-')
                {
                    return () => -operand();
                }
                return operand;
            }
            return ParsePower();
        }

        private Func<double> ParsePower()
        {
            Func<double> b = ParsePrimary();
            if (Peek() == '^')
            {
                _pos++;
                // Right associative: 2^3^2 is 2^(3^2); the exponent may carry its own sign.
                Func<double> e = ParseUnary();
                return () => Math.Pow(b(), e());
            }
            return b;
        }

        private Func<double> ParsePrimary()
        {
            char c = Peek();
            if (c == '(')
            {
                _pos++;
                Func<double> inner = ParseSum();
                Expect(')');
                return inner;
            }
            if (c == '[')
            {
                int end = _text.IndexOf(']', _pos + 1);
                if (end < 0)
                {
                    throw Error("Missing ']'");
                }
                string name = _text.Substring(_pos + 1, end - _pos - 1).Trim();
                if (name.Length == 0)
                {
                    throw Error("Empty name");
                }
                _pos = end + 1;
                return Variable(name, new Func<double>[0]);
            }
            if (char.IsDigit(c) || c == '.')
            {
                return ParseNumber();
            }
            if (char.IsLetter(c) || c == '_')
            {
                int start = _pos;
                while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' || _text[_pos] == '.'))
                {
                    _pos++;
                }
                string name = _text.Substring(start, _pos - start);
                List<Func<double>> args = new List<Func<double>>();
                if (Peek() == '(')
                {
                    _pos++;
                    if (Peek() != ')')
                    {
                        args.Add(ParseSum());
                        while (Peek() == ',')
                        {
                            _pos++;
                            args.Add(ParseSum());
                        }
                    }
                    Expect(')');
                }
                return Variable(name, args.ToArray());
            }
            if (c == '\0')
            {
                throw Error("Unexpected end of equation");
            }
            throw Error("Unexpected '" + c + "'");
        }

        private Func<double> ParseNumber()
        {
            int start = _pos;
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
            {
                _pos++;
            }
            // An exponent part (1.5e-3) belongs to the number.
            if (_pos < _text.Length && (_text[_pos] == 'e' || _text[_pos] == 'E'))
            {
                int mark = _pos;
                _pos++;
                if (_pos < _text.Length && (_text[_pos] == '+' || _text[_pos] == '-'))
                {
                    _pos++;
                }
                if (_pos < _text.Length && char.IsDigit(_text[_pos]))
                {
                    while (_pos < _text.Length && char.IsDigit(_text[_pos]))
                    {
                        _pos++;
                    }
                }
                else
                {
                    _pos = mark;
                }
            }
            double value;
            if (!double.TryParse(_text.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                _pos = start;
                throw Error("Invalid number");
            }
            return () => value;
        }

        /// <summary>
        /// A name is looked up when the value is needed, so it always gives the current value.
        /// </summary>
        private Func<double> Variable(string name, Func<double>[] args)
        {
            return () =>
            {
                object checkData;
                if (OnCheck == null || !OnCheck(this, name, args.Length, out checkData))
                {
                    throw new ArithmeticException(string.Format(CultureInfo.CurrentCulture, "Unknown name '{0}'.", name));
                }
                object[] parameters = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    parameters[i] = args[i]();
                }
                object result = checkData;
                if (OnValue != null && !OnValue(this, checkData, parameters, out result))
                {
                    throw new ArithmeticException(string.Format(CultureInfo.CurrentCulture, "No value for '{0}'.", name));
                }
                return Convert.ToDouble(result, CultureInfo.InvariantCulture);
            };
        }

        private char Peek()
        {
            SkipBlanks();
            return _pos < _text.Length ? _text[_pos] : '\0';
        }

        private void SkipBlanks()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
            {
                _pos++;
            }
        }

        private void Expect(char c)
        {
            if (Peek() != c)
            {
                throw Error("Missing '" + c + "'");
            }
            _pos++;
        }

        private ArithmeticException Error(string message)
        {
            return new ArithmeticException(string.Format(CultureInfo.CurrentCulture, "{0} at position {1} of \"{2}\".", message, _pos + 1, _text));
        }

        #endregion
    }
}
