namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// Kind of an equation of an NLP model
    /// </summary>
    public enum NlpEquationType
    {
        /// <summary>Terms sum to the constant</summary>
        Equal,

        /// <summary>Terms sum to at most the constant</summary>
        LessThanOrEqualTo,

        /// <summary>Terms sum to at least the constant</summary>
        GreaterThanOrEqualTo,

        /// <summary>Terms form the objective, which the solver maximises</summary>
        Objective
    }
}
