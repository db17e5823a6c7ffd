namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The share of a feed header that goes to one furnace.
    /// </summary>
    public class FeedHeaderAllocation
    {
        /// <summary>
        /// Creates an allocation of a header.
        /// </summary>
        /// <param name="feedHeader">The header.</param>
        /// <param name="allocation">Its share (0 = not connected).</param>
        internal FeedHeaderAllocation(FeedHeader feedHeader, double allocation)
        {
            FeedHeader = feedHeader;
            Allocation = allocation;
        }

        /// <summary>
        /// The header.
        /// </summary>
        public FeedHeader FeedHeader { get; private set; }

        /// <summary>
        /// The share of the header going to the furnace (0 = not connected).
        /// </summary>
        public double Allocation { get; set; }
    }
}
