namespace MiroRex.Mail
{
    /// <summary>
    /// Specifies the content transfer encoding of the mail message body.
    /// </summary>
    public enum TransferEncoding : int
    {
        Base64 = 0,
        QuotedPrintable = 1
    }
}
