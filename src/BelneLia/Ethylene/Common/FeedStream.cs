using System;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A feed stream of a furnace bank, entering its default header unless a line-up says
    /// otherwise.
    /// </summary>
    public class FeedStream
    {
        /// <summary>
        /// Creates an unnamed fresh feed (a new row of the stream grid).
        /// </summary>
        public FeedStream()
        {
            Name = string.Empty;
            Description = string.Empty;
            LastFlow = double.NaN;
        }

        /// <summary>
        /// The names of the stream types, as the type column offers them.
        /// </summary>
        public static string[] StreamTypes
        {
            get { return Enum.GetNames(typeof(FeedStreamType)); }
        }

        /// <summary>
        /// The stream's name, unique in its bank.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Free text.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The kind of stream.
        /// </summary>
        public FeedStreamType StreamType { get; internal set; }

        /// <summary>
        /// The kind of stream by name (the grid's type column); an unknown name is ignored.
        /// </summary>
        public string StreamTypeText
        {
            get { return StreamType.ToString(); }
            set
            {
                FeedStreamType type;
                if (TryParseType(value, out type))
                {
                    StreamType = type;
                }
            }
        }

        /// <summary>
        /// The header the stream enters by default, or null.
        /// </summary>
        public FeedHeader DefaultFeedHeader { get; set; }

        /// <summary>
        /// The default header by name (the grid's header column): null when none; a name that
        /// is no header of the bank clears it.
        /// </summary>
        public string DefaultFeedHeaderByName
        {
            get { return DefaultFeedHeader == null ? null : DefaultFeedHeader.Name; }
            set { DefaultFeedHeader = FurnaceBank == null ? null : FurnaceBank.GetFeedHeaderByName(value); }
        }

        /// <summary>
        /// The bank whose list holds the stream (set by the bank).
        /// </summary>
        internal FurnaceBank FurnaceBank { get; set; }

        /// <summary>
        /// The stream's flow in the bank's last calculation (kg/h), NaN when not calculated.
        /// </summary>
        internal double LastFlow { get; set; }

        /// <summary>
        /// Tells whether the stream could be called so: not empty and not the name of another
        /// stream of the bank (ignoring case).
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
                foreach (FeedStream other in bank.FeedStreams)
                {
                    if (!ReferenceEquals(other, this) && string.Equals(other.Name.Trim(), name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Tells whether a text names a stream type.
        /// </summary>
        /// <param name="type">The text.</param>
        /// <param name="bank">The bank (every bank takes every type).</param>
        /// <returns>True when it names one.</returns>
        public bool IsValidType(string type, FurnaceBank bank)
        {
            FeedStreamType parsed;
            return TryParseType(type, out parsed);
        }

        private static bool TryParseType(string text, out FeedStreamType type)
        {
            type = FeedStreamType.Fresh;
            return !string.IsNullOrWhiteSpace(text)
                && Array.IndexOf(StreamTypes, text.Trim()) >= 0
                && Enum.TryParse(text.Trim(), out type);
        }
    }
}
