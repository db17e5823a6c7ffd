using System.Collections.Generic;

namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// The terms of an equation, in the order they were added
    /// </summary>
    public class NlpTerms : List<NlpTerm>
    {
        /// <summary>
        /// The term of the given variable
        /// </summary>
        /// <param name="variable">variable</param>
        /// <returns>the term, or null when the equation has no term in that variable</returns>
        public NlpTerm FindTerm(NlpVariable variable)
        {
            foreach (NlpTerm term in this)
            {
                if (ReferenceEquals(term.Variable, variable))
                {
                    return term;
                }
            }
            return null;
        }
    }
}
