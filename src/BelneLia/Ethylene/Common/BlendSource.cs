namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Where the values of a blend came from.
    /// </summary>
    public enum BlendSource
    {
        /// <summary>
        /// Typed into the blend table.
        /// </summary>
        InputBlendValue,
        /// <summary>
        /// Auto-created from a percentage of the furnace charge.
        /// </summary>
        PercentOfChargeToFurnace,
        /// <summary>
        /// A primary feedstock of a blend set taken on its own.
        /// </summary>
        BasicPrimary,
        /// <summary>
        /// A fill-in blend recommended from the component distribution.
        /// </summary>
        BasicFillIn,
        /// <summary>
        /// Made by the blend generator within the blend set's rules.
        /// </summary>
        Generated
    }
}
