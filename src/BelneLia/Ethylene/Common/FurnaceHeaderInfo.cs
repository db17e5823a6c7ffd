using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// How one furnace of a bank is connected: its regression set, its equivalence and its
    /// share of each feed header.
    /// </summary>
    public class FurnaceHeaderInfo
    {
        private readonly List<FeedHeaderAllocation> _feedHeaderAllocations = new List<FeedHeaderAllocation>();

        /// <summary>
        /// Creates the connection of a furnace with no header share and an equivalence of one.
        /// </summary>
        /// <param name="furnace">The furnace.</param>
        /// <param name="regressionSetName">Its regression set, or null.</param>
        internal FurnaceHeaderInfo(SRFurnace furnace, string regressionSetName)
        {
            Furnace = furnace;
            RegressionSetName = regressionSetName;
            Equivalence = 1.0;
        }

        /// <summary>
        /// The furnace.
        /// </summary>
        public SRFurnace Furnace { get; private set; }

        /// <summary>
        /// The regression set of the furnace's type that models it.
        /// </summary>
        public string RegressionSetName { get; set; }

        /// <summary>
        /// The furnace's capacity relative to a standard furnace.
        /// </summary>
        public double Equivalence { get; set; }

        /// <summary>
        /// The furnace's share of each header, in the bank's header order.
        /// </summary>
        public List<FeedHeaderAllocation> FeedHeaderAllocations
        {
            get { return _feedHeaderAllocations; }
        }

        /// <summary>
        /// The furnace's share of a header (0 when not connected).
        /// </summary>
        /// <param name="feedHeader">The header.</param>
        /// <returns>The share.</returns>
        internal double GetAllocation(FeedHeader feedHeader)
        {
            FeedHeaderAllocation allocation = _feedHeaderAllocations.Find(a => ReferenceEquals(a.FeedHeader, feedHeader));
            return allocation == null ? 0.0 : allocation.Allocation;
        }

        /// <summary>
        /// Makes the allocations follow the bank's headers: one per header, in order, keeping the
        /// shares already given.
        /// </summary>
        /// <param name="feedHeaders">The bank's headers.</param>
        internal void Synchronise(IList<FeedHeader> feedHeaders)
        {
            List<FeedHeaderAllocation> allocations = new List<FeedHeaderAllocation>();
            foreach (FeedHeader feedHeader in feedHeaders)
            {
                FeedHeaderAllocation allocation = _feedHeaderAllocations.Find(a => ReferenceEquals(a.FeedHeader, feedHeader));
                allocations.Add(allocation ?? new FeedHeaderAllocation(feedHeader, 0.0));
            }
            _feedHeaderAllocations.Clear();
            _feedHeaderAllocations.AddRange(allocations);
        }
    }
}
