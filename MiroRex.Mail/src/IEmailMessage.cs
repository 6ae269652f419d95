using System.Text;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents an email message.
    /// </summary>
    public interface IEmailMessage
    {
        /// <summary>
        /// Gets or sets the from address to send the message.
        /// </summary>
        string FromAddress { get; set; }

        /// <summary>
        /// Gets or sets the display name of the from address.
        /// </summary>
        string FromName { get; set; }

        /// <summary>
        /// Gets or sets the to address to send the message.
        /// </summary>
        string ToAddress { get; set; }

        /// <summary>
        /// Gets or sets the display name of the to address.
        /// </summary>
        string ToName { get; set; }

        /// <summary>
        /// Gets or sets the collection of recipients of the message.
        /// </summary>
        EmailAddressCollection Recipients { get; set; }

        /// <summary>
        /// Gets or sets the collection of blind carbon copy (BCC) addresses of the message.
        /// </summary>
        EmailAddressCollection BccAddresses { get; set; }

        /// <summary>
        /// Gets or sets the collection of carbon copy (CC) addresses of the message.
        /// </summary>
        EmailAddressCollection CcAddresses { get; set; }

        /// <summary>
        /// Gets or sets the collection of attachments of the message.
        /// </summary>
        AttachmentCollection Attachments { get; set; }

        /// <summary>
        /// Gets or sets the collection of headers on this message.
        /// </summary>
        HeaderCollection Headers { get; set; }

        /// <summary>
        /// Gets or sets the email address to recieve return receipt.
        /// </summary>
        string ReturnReceiptTo { get; set; }

        /// <summary>
        /// Gets or sets the subject of the message.
        /// </summary>
        string Subject { get; set; }

        /// <summary>
        /// Gets or sets the body of the message.
        /// </summary>
        string Body { get; set; }
         
        /// <summary>
        /// Gets or sets the encryption key of the message.
        /// </summary>
        string EncryptionKey { get; set; }

        /// <summary>
        /// Gets or sets the encoding for the Body property.
        /// </summary>
        Encoding BodyEncoding { get; set; }

        /// <summary>
        /// Gets or sets the format of the mail message body.
        /// </summary>
        BodyFormat BodyFormat { get; set; }

        /// <summary>
        /// Gets or sets the type of the mail message body.
        /// </summary>
        BodyType BodyType { get; set; }

        /// <summary>
        /// Gets or sets the value that indicates the content encoding for the mail message body.
        /// </summary>
        TransferEncoding BodyTransferEncoding { get; set; }

        /// <summary>
        /// Gets or sets the priority of this message.
        /// </summary>
        MessagePriority Priority { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this message should be encrypted.
        /// </summary>
        bool EncryptMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if a return receipt request should be added to this message.
        /// </summary>
        bool RequestReturnReceipt { get; set; }

        /// <summary>
        /// Resets the state of the message to it's default values.
        /// </summary>
        void ResetMailMessageState();
    }
}
