namespace MiroRex.Mail
{
    /// <summary>
    /// Specifies the priority of this email message.
    /// </summary>
    public enum MessagePriority : int
    {
        /// <summary>
        /// Smaller values mean higher priority; Highest is 1, Lowest is 5.
        /// </summary>
        Lowest = 5,
        Low = 4,
        Normal = 3,
        High = 2,
        Highest = 1
    }
}
