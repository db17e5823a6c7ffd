using System;
using System.Collections.Generic;
using System.Globalization;

namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// The variables of an NLP model by name
    /// </summary>
    public class NlpVariables : Dictionary<string, NlpVariable>
    {
        /// <summary>
        /// The variable of the given name
        /// </summary>
        /// <param name="name">variable name</param>
        /// <returns>the variable</returns>
        /// <exception cref="ArgumentException">no variable has that name</exception>
        public NlpVariable Get(string name)
        {
            NlpVariable variable;
            if (!TryGetValue(name, out variable))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Unknown variable {0}", name), "name");
            }
            return variable;
        }
    }
}
