namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Kind of a feed stream of a furnace bank; the line-up shows every kind but a fresh feed with
    /// a suffix after the stream name.
    /// </summary>
    public enum FeedStreamType
    {
        /// <summary>
        /// A fresh feed to the furnaces.
        /// </summary>
        Fresh,
        /// <summary>
        /// A feed from an exchange ("er").
        /// </summary>
        Exchange,
        /// <summary>
        /// A preheated feed ("pr").
        /// </summary>
        Preheat,
        /// <summary>
        /// A recycle stream of the plant ("r").
        /// </summary>
        Recycle,
        /// <summary>
        /// A fuel stream ("f").
        /// </summary>
        Fuel
    }
}
