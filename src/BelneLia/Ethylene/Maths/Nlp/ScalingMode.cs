namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// How the variables of an NLP model are scaled for the solver
    /// </summary>
    public enum ScalingMode
    {
        /// <summary>Every variable has scale one</summary>
        None,

        /// <summary>Each variable is scaled by the size of its start value (one for a zero start)</summary>
        StartPoint
    }
}
