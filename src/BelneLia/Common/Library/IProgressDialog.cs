namespace BelneLia.Common.Library
{
    /// <summary>
    /// A progress display that the user may cancel
    /// </summary>
    public interface IProgressDialog
    {
        /// <summary>
        /// True once the user has asked to cancel
        /// </summary>
        bool Canceled { get; }

        /// <summary>
        /// Moves the progress on by one step, showing the text
        /// </summary>
        void IncrementProgress(string text);
    }
}
