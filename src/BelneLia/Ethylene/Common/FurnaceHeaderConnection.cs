using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The connections of a bank's furnaces to its feed headers: one entry per furnace.
    /// </summary>
    public class FurnaceHeaderConnection
    {
        private readonly List<FurnaceHeaderInfo> _furnaceHeaderInfos = new List<FurnaceHeaderInfo>();

        /// <summary>
        /// Creates the (empty) connections of a bank.
        /// </summary>
        /// <param name="furnaceBank">The bank.</param>
        internal FurnaceHeaderConnection(FurnaceBank furnaceBank)
        {
            FurnaceBank = furnaceBank;
        }

        /// <summary>
        /// The bank.
        /// </summary>
        public FurnaceBank FurnaceBank { get; private set; }

        /// <summary>
        /// One entry per furnace, in the bank's furnace order.
        /// </summary>
        public List<FurnaceHeaderInfo> FurnaceHeaderInfos
        {
            get { return _furnaceHeaderInfos; }
        }

        /// <summary>
        /// True when every furnace draws from at least one header (a bank without furnaces or
        /// headers has nothing to connect).
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (FurnaceBank.FeedHeaders.Count == 0)
                {
                    return true;
                }
                foreach (FurnaceHeaderInfo info in _furnaceHeaderInfos)
                {
                    if (!info.FeedHeaderAllocations.Exists(a => a.Allocation > 0.0))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The entry of a furnace, or null.
        /// </summary>
        /// <param name="furnace">The furnace.</param>
        /// <returns>Its entry.</returns>
        internal FurnaceHeaderInfo GetInfo(SRFurnace furnace)
        {
            return _furnaceHeaderInfos.Find(i => ReferenceEquals(i.Furnace, furnace));
        }

        /// <summary>
        /// Makes the entries follow the bank: one per furnace in order (new furnaces get their
        /// type's first regressed set), each with one allocation per header.
        /// </summary>
        internal void Synchronise()
        {
            List<FurnaceHeaderInfo> infos = new List<FurnaceHeaderInfo>();
            foreach (SRFurnace furnace in FurnaceBank.Furnaces)
            {
                FurnaceHeaderInfo info = GetInfo(furnace) ?? new FurnaceHeaderInfo(furnace, FurnaceBank.FirstRegressionSetName(furnace));
                info.Synchronise(FurnaceBank.FeedHeaders);
                infos.Add(info);
            }
            _furnaceHeaderInfos.Clear();
            _furnaceHeaderInfos.AddRange(infos);
        }
    }
}
