using System;
using System.Collections;
using System.Runtime.Serialization;

namespace MiroRex.Mail
{
    /// <summary>
    /// Provides direct and asynchronous methods for sending email messages.
    /// </summary>
    public interface ISmtpClient : IEmailMessage, IConnectionArgs, IEnumerable, ICloneable, ISerializable
    {
        /// <summary>
        /// Sets the email message to be used with the SmtpClient.
        /// </summary>
        IEmailMessage EmailMessage { set; }

        /// <summary>
        /// Sets the connection arguments to be used with the SmtpClient.
        /// </summary>
        IConnectionArgs ConnectionArgs { set; }

        /// <summary>
        /// Sends the message specified in the EmailMessage property.
        /// </summary>
        void Send();
        
        /// <summary>
        /// Sends the specified email message.
        /// </summary>
        void Send(IEmailMessage emailMessage);

        /// <summary>
        /// Sends all specified email messages.
        /// </summary>
        void Send(params IEmailMessage[] emailMessages);

        /// <summary>
        /// Begins asynchronously sending the email message specified in the EmailMessage property.
        /// </summary>
        IAsyncResult BeginSend();

        /// <summary>
        /// Begins asynchronously sending the specified email message.
        /// </summary>
        IAsyncResult BeginSend(IEmailMessage emailMessage);

        /// <summary>
        /// Begins asynchronously sending the email message specified in the EmailMessage property.
        /// </summary>
        IAsyncResult BeginSend(AsyncCallback callback, object state);

        /// <summary>
        /// Begins asynchronously sending the specified email message.
        /// </summary>
        IAsyncResult BeginSend(AsyncCallback callback, object state, IEmailMessage emailMessage);

        /// <summary>
        /// Called when asynchronously sending an email message has completed.
        /// </summary>
        void EndSend(IAsyncResult ar);

        /// <summary>
        /// Begins asynchronously sending all specified email messages.
        /// </summary>
        IAsyncResult BeginSendAll(params IEmailMessage[] emailMessages);

        /// <summary>
        /// Begins asynchronously sending all specified email messages.
        /// </summary>
        IAsyncResult BeginSendAll(AsyncCallback callback, object state, params IEmailMessage[] emailMessages);

        /// <summary>
        /// Called when asynchronously sending all email messages has completed.
        /// </summary>
        void EndSendAll(IAsyncResult ar);

        /// <summary>
        /// Serializes the current object.
        /// </summary>
        void SerializeSmtpClient(string fileName);

        /// <summary>
        /// Serializes the specified smtp client.
        /// </summary>
        void SerializeSmtpClient(string fileName, ISmtpClient smtpClient);

        /// <summary>
        /// Serializes the current object.
        /// </summary>
        string SerializeSmtpClient();

        /// <summary>
        /// Serializes the specified smtp client.
        /// </summary>
        string SerializeSmtpClient(ISmtpClient smtpClient);

        /// <summary>
        /// Deserializes a smtp client.
        /// </summary>
        ISmtpClient DeserializeSmtpClient(string source, bool inline);

        /// <summary>
        /// Serializes the current object.
        /// </summary>
        void SerializeEmailMessage(string fileName);

        /// <summary>
        /// Serializes the specified email message object.
        /// </summary>
        void SerializeEmailMessage(string fileName, IEmailMessage emailMessage);

        /// <summary>
        /// Serializes the current object.
        /// </summary>
        string SerializeEmailMessage();

        /// <summary>
        /// Serializes the specified email message object.
        /// </summary>
        string SerializeEmailMessage(IEmailMessage emailMessage);

        /// <summary>
        /// Deserializes a smtp client email message.
        /// </summary>
        IEmailMessage DeserializeEmailMessage(string source, bool inline);

        /// <summary>
        /// Serializes the current object.
        /// </summary>
        void SerializeConnectionArgs(string fileName);
        
        /// <summary>
        /// Serializes the specified connection arguments.
        /// </summary>
        void SerializeConnectionArgs(string fileName, IConnectionArgs connectionArgs);
        
        /// <summary>
        /// Serializes the current object.
        /// </summary>
        string SerializeConnectionArgs();

        /// <summary>
        /// Serializes a connection arguments.
        /// </summary>
        string SerializeConnectionArgs(IConnectionArgs connectionArgs);
 
        /// <summary>
        /// Deserializes a connection arguments.
        /// </summary>
        IConnectionArgs DeserializeConnectionArgs(string source, bool inline);
    }
}
