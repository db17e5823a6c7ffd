using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// One furnace's part of a line-up: its regression set and its split of each feed stream.
    /// </summary>
    public class FurnaceLineUp
    {
        private readonly List<FeedStreamAllocation> _feedStreamAllocations = new List<FeedStreamAllocation>();

        /// <summary>
        /// Creates the part of a furnace with no streams.
        /// </summary>
        /// <param name="furnace">The furnace.</param>
        /// <param name="regressionSetName">Its regression set, or null.</param>
        internal FurnaceLineUp(SRFurnace furnace, string regressionSetName)
        {
            Furnace = furnace;
            RegressionSetName = regressionSetName;
        }

        /// <summary>
        /// The furnace.
        /// </summary>
        public SRFurnace Furnace { get; private set; }

        /// <summary>
        /// The regression set of the furnace's type used in this line-up.
        /// </summary>
        public string RegressionSetName { get; set; }

        /// <summary>
        /// One split per feed stream, in the bank's stream order.
        /// </summary>
        public List<FeedStreamAllocation> FeedStreamAllocations
        {
            get { return _feedStreamAllocations; }
        }

        /// <summary>
        /// The split of a stream, or null.
        /// </summary>
        /// <param name="feedStream">The stream.</param>
        /// <returns>Its split.</returns>
        internal FeedStreamAllocation GetAllocation(FeedStream feedStream)
        {
            return _feedStreamAllocations.Find(a => ReferenceEquals(a.FeedStream, feedStream));
        }

        /// <summary>
        /// Makes the splits follow the bank's streams: one per stream, in order, keeping those
        /// already given.
        /// </summary>
        /// <param name="feedStreams">The bank's streams.</param>
        internal void Synchronise(IList<FeedStream> feedStreams)
        {
            List<FeedStreamAllocation> allocations = new List<FeedStreamAllocation>();
            foreach (FeedStream feedStream in feedStreams)
            {
                allocations.Add(GetAllocation(feedStream) ?? new FeedStreamAllocation(feedStream));
            }
            _feedStreamAllocations.Clear();
            _feedStreamAllocations.AddRange(allocations);
        }
    }
}
