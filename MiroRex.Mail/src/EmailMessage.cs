using System;
using System.Text;

namespace MiroRex.Mail
{
    /// <summary>
    /// An email message, to be sent by a smtp client.
    /// </summary>
    [Serializable]
    public class EmailMessage : IEmailMessage
    {
        /// <summary>
        /// Starts from the reset state, so no string or collection property is null when the
        /// message is built or sent.
        /// </summary>
        public EmailMessage()
        {
            ResetMailMessageState();
        }

        public string FromAddress { get; set; }
        public string FromName { get; set; }
        public string ToAddress { get; set; }
        public string ToName { get; set; }
        public EmailAddressCollection Recipients { get; set; }
        public EmailAddressCollection BccAddresses { get; set; }
        public EmailAddressCollection CcAddresses { get; set; }
        public AttachmentCollection Attachments { get; set; }
        public HeaderCollection Headers { get; set; }
        public string ReturnReceiptTo { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string EncryptionKey { get; set; }
        public Encoding BodyEncoding { get; set; }
        public BodyFormat BodyFormat { get; set; }
        public BodyType BodyType { get; set; }
        public TransferEncoding BodyTransferEncoding { get; set; }
        public MessagePriority Priority { get; set; }
        public bool EncryptMessage { get; set; }
        public bool RequestReturnReceipt { get; set; }

        /// <summary>
        /// Empty strings and collections, a UTF-8 text body sent base64 encoded, normal priority.
        /// </summary>
        public void ResetMailMessageState()
        {
            FromAddress = FromName = ToAddress = ToName = String.Empty;
            ReturnReceiptTo = Subject = Body = EncryptionKey = String.Empty;
            // Fresh collections rather than cleared ones: a collection fetched before the reset
            // keeps its entries and is no longer part of this message.
            Recipients = new EmailAddressCollection();
            BccAddresses = new EmailAddressCollection();
            CcAddresses = new EmailAddressCollection();
            Attachments = new AttachmentCollection();
            Headers = new HeaderCollection();
            BodyEncoding = Encoding.UTF8;
            BodyFormat = BodyFormat.TextOnly;
            BodyType = BodyType.String;
            BodyTransferEncoding = TransferEncoding.Base64;
            Priority = MessagePriority.Normal;
            EncryptMessage = RequestReturnReceipt = false;
        }
    }
}
