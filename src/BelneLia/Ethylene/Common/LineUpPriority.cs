namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// What a line-up by feed gives way to when the furnaces cannot take every split.
    /// </summary>
    public enum LineUpPriority
    {
        /// <summary>
        /// The split settings are kept.
        /// </summary>
        HonourSplitSettings,
        /// <summary>
        /// The flow is made as large as the furnaces allow.
        /// </summary>
        MaximizeFlow
    }
}
