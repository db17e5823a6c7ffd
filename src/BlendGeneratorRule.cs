using BelneLia.Ethylene.Maths.Nlp;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A rule for feedstock blend generation
    /// </summary>
    public abstract class BlendGeneratorRule
    {
        /// <summary>
        /// Generate the NLP equations and variables for a rule
        /// </summary>
        /// <param name="ruleName"></param>
        /// <param name="nlp"></param>
        internal abstract void Generate(string ruleName, NlpEquationSet nlp);
    }
}
