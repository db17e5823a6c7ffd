namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// A linear term of an equation: coefficient times variable
    /// </summary>
    public class NlpTerm
    {
        private readonly NlpVariable _variable;

        /// <summary>
        /// Create a term
        /// </summary>
        /// <param name="coefficient">coefficient</param>
        /// <param name="variable">variable</param>
        internal NlpTerm(double coefficient, NlpVariable variable)
        {
            Coefficient = coefficient;
            _variable = variable;
        }

        /// <summary>
        /// Coefficient of the variable
        /// </summary>
        public double Coefficient { get; set; }

        /// <summary>
        /// The variable
        /// </summary>
        public NlpVariable Variable
        {
            get
            {
                return _variable;
            }
        }
    }
}
