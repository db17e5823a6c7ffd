using System;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A feed header of a furnace bank: the pipe the feed streams enter and the furnaces draw from.
    /// </summary>
    public class FeedHeader
    {
        private FurnaceBank _furnaceBank;

        /// <summary>
        /// Creates an unnamed header (a new row of the header grid).
        /// </summary>
        public FeedHeader()
        {
            Name = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        /// The header's name, unique in its bank.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Free text.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The bank of the header; setting a bank puts the header into the bank's list.
        /// </summary>
        public FurnaceBank FurnaceBank
        {
            get { return _furnaceBank; }
            set
            {
                _furnaceBank = value;
                if (value != null && !value.FeedHeaders.Contains(this))
                {
                    value.FeedHeaders.Add(this);
                }
            }
        }

        /// <summary>
        /// Tells whether the header could be called so: not empty and not the name of another
        /// header of the bank (ignoring case).
        /// </summary>
        /// <param name="name">Wanted name.</param>
        /// <param name="bank">The bank.</param>
        /// <returns>True when it can be used.</returns>
        public bool IsValidName(string name, FurnaceBank bank)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            if (bank != null)
            {
                foreach (FeedHeader other in bank.FeedHeaders)
                {
                    if (!ReferenceEquals(other, this) && string.Equals(other.Name.Trim(), name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
