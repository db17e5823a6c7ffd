namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The split of one feed stream to one furnace in a line-up.
    /// </summary>
    public class FeedStreamAllocation
    {
        /// <summary>
        /// Creates an allocation of a stream.
        /// </summary>
        /// <param name="feedStream">The stream.</param>
        internal FeedStreamAllocation(FeedStream feedStream)
        {
            FeedStream = feedStream;
        }

        /// <summary>
        /// The stream.
        /// </summary>
        public FeedStream FeedStream { get; private set; }

        /// <summary>
        /// The split (0 = the stream does not go to the furnace).
        /// </summary>
        public double Allocation { get; set; }

        /// <summary>
        /// True when the split is fixed for the calculation.
        /// </summary>
        public bool IsLocked { get; set; }
    }
}
