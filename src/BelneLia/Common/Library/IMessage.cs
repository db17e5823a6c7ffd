namespace BelneLia.Common.Library
{
    /// <summary>
    /// A log that receives messages
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Logs a message; the text may be null (for example with MessageType.Finished)
        /// </summary>
        void Log(MessageType type, string message);
    }
}
