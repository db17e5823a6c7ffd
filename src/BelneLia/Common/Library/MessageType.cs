namespace BelneLia.Common.Library
{
    /// <summary>
    /// Kind of a message given to an IMessage log
    /// </summary>
    public enum MessageType
    {
        Information,
        Summary,
        Debug,
        Error,
        Finished
    }
}
