namespace MiroRex.Mail
{
    /// <summary>
    /// Specifies the format of the mail message body.
    /// </summary>
    public enum BodyFormat : int
    {
        /// <summary>
        /// TextOnly sends text/plain; Html sends text/html.
        /// </summary>
        TextOnly = 0,
        Html = 1
    }
}
