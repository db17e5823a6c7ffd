namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The feed header a feed stream enters in one line-up.
    /// </summary>
    public class FeedStreamHeader
    {
        /// <summary>
        /// Creates the header choice of a stream.
        /// </summary>
        /// <param name="feedStream">The stream.</param>
        /// <param name="feedHeader">Its header, or null.</param>
        internal FeedStreamHeader(FeedStream feedStream, FeedHeader feedHeader)
        {
            FeedStream = feedStream;
            FeedHeader = feedHeader;
        }

        /// <summary>
        /// The stream.
        /// </summary>
        internal FeedStream FeedStream { get; private set; }

        /// <summary>
        /// The header the stream enters, or null when none is chosen.
        /// </summary>
        public FeedHeader FeedHeader { get; set; }
    }
}
