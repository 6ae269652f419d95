using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

namespace MiroRex.Mail
{
    /// <summary>
    /// Sends email messages to a smtp server over TCP (www.faqs.org/rfcs/rfc2821.html).
    /// A reply other than the one a command expects is thrown as a System.Net.Mail.SmtpException whose
    /// StatusCode is the reply code (4xx transient, 5xx permanent); a refused recipient as a
    /// SmtpFailedRecipientException naming it. A server that can't be reached or that drops the
    /// connection is reported as ServiceNotAvailable (421), the code of a server closing the channel.
    /// </summary>
    [Serializable]
    public class SmtpClient : ISmtpClient, ISmtpClientProtocol
    {
        /// <summary>
        /// Matches Send(params IEmailMessage[]), so BeginInvoke can run a whole send on a pool
        /// thread.
        /// </summary>
        private delegate void SendHandler(IEmailMessage[] emailMessages);

        /// <summary>
        /// Defaults let the client be used through its own properties without setting EmailMessage
        /// or ConnectionArgs.
        /// </summary>
        private IEmailMessage emailMessage = new EmailMessage();
        private IConnectionArgs connectionArgs = new ConnectionArgs();
        private TcpClient tcpClient;
        private StreamReader reader;
        private StreamWriter writer;
        private string reply;

        public SmtpClient()
        {
        }

        /// <summary>
        /// Reads back only the two keys GetObjectData writes; the connection fields start null and
        /// are opened by the next send.
        /// </summary>
        protected SmtpClient(SerializationInfo info, StreamingContext context)
        {
            this.emailMessage = (IEmailMessage)info.GetValue("EmailMessage", typeof(object));
            this.connectionArgs = (IConnectionArgs)info.GetValue("ConnectionArgs", typeof(object));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("EmailMessage", this.emailMessage);
            info.AddValue("ConnectionArgs", this.connectionArgs);
        }

        /// <summary>
        /// Write-only; the current message is read through the properties below.
        /// </summary>
        public IEmailMessage EmailMessage { set { this.emailMessage = value; } }
        public IConnectionArgs ConnectionArgs { set { this.connectionArgs = value; } }

        #region IEmailMessage and IConnectionArgs of the current message and connection

        public string FromAddress { get { return this.emailMessage.FromAddress; } set { this.emailMessage.FromAddress = value; } }
        public string FromName { get { return this.emailMessage.FromName; } set { this.emailMessage.FromName = value; } }
        public string ToAddress { get { return this.emailMessage.ToAddress; } set { this.emailMessage.ToAddress = value; } }
        public string ToName { get { return this.emailMessage.ToName; } set { this.emailMessage.ToName = value; } }
        public EmailAddressCollection Recipients { get { return this.emailMessage.Recipients; } set { this.emailMessage.Recipients = value; } }
        public EmailAddressCollection BccAddresses { get { return this.emailMessage.BccAddresses; } set { this.emailMessage.BccAddresses = value; } }
        public EmailAddressCollection CcAddresses { get { return this.emailMessage.CcAddresses; } set { this.emailMessage.CcAddresses = value; } }
        public AttachmentCollection Attachments { get { return this.emailMessage.Attachments; } set { this.emailMessage.Attachments = value; } }
        public HeaderCollection Headers { get { return this.emailMessage.Headers; } set { this.emailMessage.Headers = value; } }
        public string ReturnReceiptTo { get { return this.emailMessage.ReturnReceiptTo; } set { this.emailMessage.ReturnReceiptTo = value; } }
        public string Subject { get { return this.emailMessage.Subject; } set { this.emailMessage.Subject = value; } }
        public string Body { get { return this.emailMessage.Body; } set { this.emailMessage.Body = value; } }
        public string EncryptionKey { get { return this.emailMessage.EncryptionKey; } set { this.emailMessage.EncryptionKey = value; } }
        public Encoding BodyEncoding { get { return this.emailMessage.BodyEncoding; } set { this.emailMessage.BodyEncoding = value; } }
        public BodyFormat BodyFormat { get { return this.emailMessage.BodyFormat; } set { this.emailMessage.BodyFormat = value; } }
        public BodyType BodyType { get { return this.emailMessage.BodyType; } set { this.emailMessage.BodyType = value; } }
        public TransferEncoding BodyTransferEncoding { get { return this.emailMessage.BodyTransferEncoding; } set { this.emailMessage.BodyTransferEncoding = value; } }
        public MessagePriority Priority { get { return this.emailMessage.Priority; } set { this.emailMessage.Priority = value; } }
        public bool EncryptMessage { get { return this.emailMessage.EncryptMessage; } set { this.emailMessage.EncryptMessage = value; } }
        public bool RequestReturnReceipt { get { return this.emailMessage.RequestReturnReceipt; } set { this.emailMessage.RequestReturnReceipt = value; } }
        public string Server { get { return this.connectionArgs.Server; } set { this.connectionArgs.Server = value; } }
        public int Port { get { return this.connectionArgs.Port; } set { this.connectionArgs.Port = value; } }
        public string UserName { get { return this.connectionArgs.UserName; } set { this.connectionArgs.UserName = value; } }
        public string Password { get { return this.connectionArgs.Password; } set { this.connectionArgs.Password = value; } }

        public void ResetMailMessageState()
        {
            this.emailMessage.ResetMailMessageState();
        }

        #endregion

        /// <summary>
        /// Enumerates every address the current message goes to: To, Recipients, CC and BCC.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            ArrayList addresses = new ArrayList();
            // An empty ToAddress is left out. Collection entries are taken as they are, duplicates
            // included, and each gets its own RCPT TO.
            if (this.ToAddress != String.Empty)
                addresses.Add(new EmailAddress(this.ToName, this.ToAddress));
            addresses.AddRange(this.Recipients);
            addresses.AddRange(this.CcAddresses);
            addresses.AddRange(this.BccAddresses);
            return addresses.GetEnumerator();
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the message, the connection arguments and any open
            // connection objects, so setting a property on one changes the other.
            return this.MemberwiseClone();
        }

        #region Send

        public void Send()
        {
            Send(this.emailMessage);
        }

        public void Send(IEmailMessage emailMessage)
        {
            Send(new IEmailMessage[] { emailMessage });
        }

        /// <summary>
        /// Sends the messages in one session; the first failure ends it.
        /// </summary>
        public void Send(params IEmailMessage[] emailMessages)
        {
            try
            {
                Init();
                Ehlo();
                // AUTH is sent only for a non-empty user name.
                if (this.UserName != String.Empty)
                    Auth();
                foreach (IEmailMessage message in emailMessages)
                {
                    // Must be set before Mail, Rcpt and Data, which read the current message
                    // through this field. The field still holds the last message after the send.
                    this.emailMessage = message;
                    Mail();
                    Rcpt();
                    Data();
                }
                Quit();
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
                // Network failures, including a connection dropped mid-reply, become SmtpException
                // with code 421. SmtpExceptions thrown by Expect and Rcpt pass through unchanged.
                SmtpException failure = new SmtpException("The smtp server is not available.", e);
                failure.StatusCode = SmtpStatusCode.ServiceNotAvailable;
                throw failure;
            }
            finally
            {
                // Runs on success as well, after Quit has already closed; a second Close does
                // nothing.
                Close();
            }
        }

        public IAsyncResult BeginSend()
        {
            return BeginSend(null, null);
        }

        public IAsyncResult BeginSend(IEmailMessage emailMessage)
        {
            return BeginSend(null, null, emailMessage);
        }

        public IAsyncResult BeginSend(AsyncCallback callback, object state)
        {
            return BeginSend(callback, state, this.emailMessage);
        }

        public IAsyncResult BeginSend(AsyncCallback callback, object state, IEmailMessage emailMessage)
        {
            return BeginSendAll(callback, state, emailMessage);
        }

        public void EndSend(IAsyncResult ar)
        {
            EndSendAll(ar);
        }

        public IAsyncResult BeginSendAll(params IEmailMessage[] emailMessages)
        {
            return BeginSendAll(null, null, emailMessages);
        }

        public IAsyncResult BeginSendAll(AsyncCallback callback, object state, params IEmailMessage[] emailMessages)
        {
            // Send runs on a pool thread using this instance's connection and current-message
            // fields; its exception is rethrown by EndSendAll.
            return new SendHandler(this.Send).BeginInvoke(emailMessages, callback, state);
        }

        /// <summary>
        /// Waits for the send to end and throws its failure, if any.
        /// </summary>
        public void EndSendAll(IAsyncResult ar)
        {
            ((SendHandler)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
        }

        #endregion

        #region Serialization

        public void SerializeSmtpClient(string fileName) { SerializeSmtpClient(fileName, this); }
        public void SerializeSmtpClient(string fileName, ISmtpClient smtpClient) { File.WriteAllText(fileName, Serialize(smtpClient)); }
        public string SerializeSmtpClient() { return Serialize(this); }
        public string SerializeSmtpClient(ISmtpClient smtpClient) { return Serialize(smtpClient); }
        public ISmtpClient DeserializeSmtpClient(string source, bool inline) { return (ISmtpClient)Deserialize(source, inline); }

        public void SerializeEmailMessage(string fileName) { SerializeEmailMessage(fileName, this.emailMessage); }
        public void SerializeEmailMessage(string fileName, IEmailMessage emailMessage) { File.WriteAllText(fileName, Serialize(emailMessage)); }
        public string SerializeEmailMessage() { return Serialize(this.emailMessage); }
        public string SerializeEmailMessage(IEmailMessage emailMessage) { return Serialize(emailMessage); }
        public IEmailMessage DeserializeEmailMessage(string source, bool inline) { return (IEmailMessage)Deserialize(source, inline); }

        public void SerializeConnectionArgs(string fileName) { SerializeConnectionArgs(fileName, this.connectionArgs); }
        public void SerializeConnectionArgs(string fileName, IConnectionArgs connectionArgs) { File.WriteAllText(fileName, Serialize(connectionArgs)); }
        public string SerializeConnectionArgs() { return Serialize(this.connectionArgs); }
        public string SerializeConnectionArgs(IConnectionArgs connectionArgs) { return Serialize(connectionArgs); }
        public IConnectionArgs DeserializeConnectionArgs(string source, bool inline) { return (IConnectionArgs)Deserialize(source, inline); }

        /// <summary>
        /// The SOAP output is kept as UTF-8 text; Deserialize turns it back into bytes with the
        /// same encoding.
        /// </summary>
        private static string Serialize(object graph)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new SoapFormatter().Serialize(stream, graph);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// With inline set, source is the serialized text itself; else the name of a file holding it.
        /// </summary>
        private static object Deserialize(string source, bool inline)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(inline ? source : File.ReadAllText(source))))
                return new SoapFormatter().Deserialize(stream);
        }

        #endregion

        #region ISmtpClientProtocol

        /// <summary>
        /// The SmtpResponse values as ints, compared with the codes ReadReply returns.
        /// </summary>
        public int SystemStatus { get { return (int)SmtpResponse.SystemStatus; } }
        public int HelpMessage { get { return (int)SmtpResponse.HelpMessage; } }
        public int ServiceReady { get { return (int)SmtpResponse.ServiceReady; } }
        public int ServiceClosing { get { return (int)SmtpResponse.ServiceClosing; } }
        public int AuthSuccessful { get { return (int)SmtpResponse.AuthSuccessful; } }
        public int ActionOK { get { return (int)SmtpResponse.ActionOK; } }
        public int UserNotLocalWillForward { get { return (int)SmtpResponse.UserNotLocalWillForward; } }
        public int ServerChallenge { get { return (int)SmtpResponse.ServerChallenge; } }
        public int StartMailInput { get { return (int)SmtpResponse.StartMailInput; } }
        public int ServiceNotAvailable { get { return (int)SmtpResponse.ServiceNotAvailable; } }
        public int ActionNotTaken { get { return (int)SmtpResponse.ActionNotTaken; } }
        public int ActionAborted { get { return (int)SmtpResponse.ActionAborted; } }
        public int InsufficientStorage { get { return (int)SmtpResponse.InsufficientStorage; } }
        public int UnrecognizedCommand { get { return (int)SmtpResponse.UnrecognizedCommand; } }
        public int SyntaxErrorInArguments { get { return (int)SmtpResponse.SyntaxErrorInArguments; } }
        public int CommandNotImplemented { get { return (int)SmtpResponse.CommandNotImplemented; } }
        public int BadCommandSequence { get { return (int)SmtpResponse.BadCommandSequence; } }
        public int CommandNotImplementedForParameter { get { return (int)SmtpResponse.CommandNotImplementedForParameter; } }
        public int MailboxUnavailable { get { return (int)SmtpResponse.MailboxUnavailable; } }
        public int UserNotLocal { get { return (int)SmtpResponse.UserNotLocal; } }
        public int StorageAllocationExceeded { get { return (int)SmtpResponse.StorageAllocationExceeded; } }
        public int MailboxNameNotAllowed { get { return (int)SmtpResponse.MailboxNameNotAllowed; } }
        public int TransactionFailed { get { return (int)SmtpResponse.TransactionFailed; } }
        /// <summary>
        /// Connects to the server and reads its greeting.
        /// </summary>
        public void Init()
        {
            // TcpClient connects in its constructor. An unknown host or a refused connection
            // throws SocketException, which Send reports as 421.
            this.tcpClient = new TcpClient(this.Server, this.Port);
            // No preamble, so no byte order mark goes out ahead of the first command.
            Encoding encoding = new UTF8Encoding(false);
            this.reader = new StreamReader(this.tcpClient.GetStream(), encoding);
            this.writer = new StreamWriter(this.tcpClient.GetStream(), encoding);
            // SMTP lines end in CR LF, whatever the platform's newline is.
            this.writer.NewLine = "\r\n";
            // Each command must reach the server before ReadReply waits for its answer; a command
            // left in the buffer would leave both sides waiting.
            this.writer.AutoFlush = true;
            Expect(ReadReply(), this.ServiceReady);
        }

        /// <summary>
        /// A server that doesn't know EHLO is greeted with HELO instead.
        /// </summary>
        public void Ehlo()
        {
            // Any code but ActionOK, a refusal included, falls back to HELO. The multiline EHLO
            // reply is read whole by ReadReply.
            if (Request("EHLO " + Dns.GetHostName()) != this.ActionOK)
                Helo();
        }

        public void Helo()
        {
            Expect(Request("HELO " + Dns.GetHostName()), this.ActionOK);
        }

        /// <summary>
        /// AUTH LOGIN: the server's two challenges are answered with the base64 user name and password.
        /// </summary>
        public void Auth()
        {
            // Each step must get its expected code, so rejected credentials end in an
            // SmtpException carrying the server's last reply line.
            Expect(Request("AUTH LOGIN"), this.ServerChallenge);
            Expect(Request(Convert.ToBase64String(Encoding.UTF8.GetBytes(this.UserName))), this.ServerChallenge);
            Expect(Request(Convert.ToBase64String(Encoding.UTF8.GetBytes(this.Password))), this.AuthSuccessful);
        }

        public void Mail()
        {
            Expect(Request("MAIL FROM:<" + this.FromAddress + ">"), this.ActionOK);
        }

        public void Rcpt()
        {
            // Enumerates this client: To, Recipients, CC, then BCC. ActionOK and
            // UserNotLocalWillForward both accept a recipient. The first other code throws, and no
            // RCPT is sent for the addresses after it.
            foreach (EmailAddress address in this)
            {
                int code = Request("RCPT TO:<" + address.Address + ">");
                if (code != this.ActionOK && code != this.UserNotLocalWillForward)
                    throw new SmtpFailedRecipientException((SmtpStatusCode)code, address.Address, this.reply);
            }
        }

        /// <summary>
        /// Sends the MIME text of the current message; a line of it that begins with a dot gets a second one.
        /// </summary>
        public void Data()
        {
            Expect(Request("DATA"), this.StartMailInput);
            // Doubling the dot keeps a line that starts with "." from ending the data early. The
            // MIME text starts with "From:" and ends with CR LF, so the "." line below completes
            // the CR LF . CR LF terminator.
            this.writer.Write(MimeMessage.GenerateMimeMessage(this.emailMessage).Replace("\r\n.", "\r\n.."));
            Expect(Request("."), this.ActionOK);
        }

        public void Rset()
        {
            Expect(Request("RSET"), this.ActionOK);
        }

        public void NoOp()
        {
            Expect(Request("NOOP"), this.ActionOK);
        }

        public void Quit()
        {
            // Closes only after QUIT is answered with ServiceClosing; on any other reply, Send's
            // finally closes.
            Expect(Request("QUIT"), this.ServiceClosing);
            Close();
        }

        #endregion

        /// <summary>
        /// Reads one reply, every line of a multiline one ("250-..."), and returns its code.
        /// </summary>
        private int ReadReply()
        {
            string line;
            do
            {
                // A line with '-' after the three-digit code continues the reply, so only the
                // final line's code is returned, and reply keeps that line for exception text. A
                // line that doesn't start with three digits throws FormatException from int.Parse,
                // which Send doesn't convert.
                line = this.reader.ReadLine();
                // ReadLine returns null once the server has closed the stream; Send turns this
                // IOException into code 421.
                if (line == null)
                    throw new IOException("The smtp server closed the connection.");
            }
            while (line.Length > 3 && line[3] == '-');
            this.reply = line;
            return int.Parse(line.Substring(0, 3));
        }

        private int Request(string command)
        {
            this.writer.WriteLine(command);
            return ReadReply();
        }

        private void Expect(int code, int expected)
        {
            // The exception's StatusCode is the received code and its message the reply line.
            if (code != expected)
                throw new SmtpException((SmtpStatusCode)code, this.reply);
        }

        private void Close()
        {
            if (this.tcpClient != null)
                this.tcpClient.Close();
            // Cleared so a second call does nothing.
            this.tcpClient = null;
        }
    }
}
