namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// How a feedstock's analysis is given.
    /// </summary>
    public enum CharacterisationType
    {
        /// <summary>
        /// Paraffins, iso-paraffins, naphthenes, aromatics with density and distillation curve.
        /// </summary>
        Pina = 0,
        /// <summary>
        /// The same as <see cref="Pina"/>, in the other spelling callers use.
        /// </summary>
        PINA = Pina,
        /// <summary>
        /// A full analysis: wt% of each simulator component.
        /// </summary>
        Full = 1
    }
}
