namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// How the allocations of a line-up are read.
    /// </summary>
    public enum LineUpType
    {
        /// <summary>
        /// Each feed stream is split over the furnaces (the allocations of a stream add up over the
        /// furnaces).
        /// </summary>
        FeedAllocation,
        /// <summary>
        /// Each furnace's feed is made of the streams (the allocations of a furnace add up over the
        /// streams).
        /// </summary>
        FurnaceAllocation
    }
}
