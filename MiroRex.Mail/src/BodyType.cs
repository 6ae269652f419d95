namespace MiroRex.Mail
{
    /// <summary>
    /// Specifies what the Body property of a mail message holds.
    /// </summary>
    public enum BodyType : int
    {
        /// <summary>
        /// String means Body is the text itself; FileName means Body names a file whose content is sent.
        /// </summary>
        String = 0,
        FileName = 1
    }
}
