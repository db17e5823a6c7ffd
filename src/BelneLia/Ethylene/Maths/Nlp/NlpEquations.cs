using System;
using System.Collections.Generic;
using System.Globalization;

namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// The equations of an NLP model by name
    /// </summary>
    public class NlpEquations : Dictionary<string, NlpEquation>
    {
        /// <summary>
        /// The equation of the given name
        /// </summary>
        /// <param name="name">equation name</param>
        /// <returns>the equation</returns>
        /// <exception cref="ArgumentException">no equation has that name</exception>
        public NlpEquation Get(string name)
        {
            NlpEquation equation;
            if (!TryGetValue(name, out equation))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Unknown equation {0}", name), "name");
            }
            return equation;
        }
    }
}
