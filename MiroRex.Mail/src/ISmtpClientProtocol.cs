namespace MiroRex.Mail
{
    /// <summary>
    /// Each member's value is the three-digit SMTP reply code it names, so a reply can be cast
    /// straight to this enum and compared.
    /// </summary>
    internal enum SmtpResponse : int
    {
        /// <summary>
        /// 2xx codes report success; a command answered in this range has completed.
        /// </summary>
        SystemStatus = 211,
        HelpMessage = 214,
        ServiceReady = 220,
        ServiceClosing = 221,
        /// <summary>
        /// Sent once the AUTH exchange succeeds; any other final code means authentication failed.
        /// </summary>
        AuthSuccessful = 235,
        ActionOK = 250,
        UserNotLocalWillForward = 251,
        /// <summary>
        /// Intermediate reply during AUTH; the client must answer the challenge before the server
        /// sends a final code.
        /// </summary>
        ServerChallenge = 334,
        /// <summary>
        /// Intermediate reply to DATA; the message content follows and ends with a line holding a
        /// single dot.
        /// </summary>
        StartMailInput = 354,
        /// <summary>
        /// 4xx codes are transient failures, so the same command may succeed if retried later.
        /// </summary>
        ServiceNotAvailable = 421,
        ActionNotTaken = 450,
        ActionAborted = 451,
        InsufficientStorage = 452,
        /// <summary>
        /// 5xx codes are permanent failures; retrying the same command unchanged is expected to
        /// fail again.
        /// </summary>
        UnrecognizedCommand = 500,
        SyntaxErrorInArguments = 501,
        CommandNotImplemented = 502,
        BadCommandSequence = 503,
        CommandNotImplementedForParameter = 504,
        MailboxUnavailable = 550,
        UserNotLocal = 551,
        StorageAllocationExceeded = 552,
        MailboxNameNotAllowed = 553,
        TransactionFailed = 554,
    }

    /// <summary>
    /// Defines the smtp client protocol.
    /// </summary>
    public interface ISmtpClientProtocol
    {
        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int SystemStatus { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int HelpMessage { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ServiceReady { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ServiceClosing { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int AuthSuccessful { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ActionOK { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int UserNotLocalWillForward { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ServerChallenge { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int StartMailInput { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ServiceNotAvailable { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ActionNotTaken { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int ActionAborted { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int InsufficientStorage { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int UnrecognizedCommand { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int SyntaxErrorInArguments { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int CommandNotImplemented { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int BadCommandSequence { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int CommandNotImplementedForParameter { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int MailboxUnavailable { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int UserNotLocal { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int StorageAllocationExceeded { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int MailboxNameNotAllowed { get; }

        /// <summary>
        /// Reference page: www.faqs.org/rfcs/rfc2821.html
        /// </summary>
        int TransactionFailed { get; }

        /// <summary>
        /// Initilizes the smtp session.
        /// </summary>
        void Init();

        /// <summary>
        /// Sends the extended hello message.
        /// </summary>
        void Ehlo();

        /// <summary>
        /// Sends the hello message.
        /// </summary>
        void Helo();

        /// <summary>
        /// Runs the AUTH exchange, which may take several ServerChallenge rounds before
        /// AuthSuccessful or a failure code.
        /// </summary>
        void Auth();

        /// <summary>
        /// Sends the MAIL message.
        /// </summary>
        void Mail();

        /// <summary>
        /// Sends the RCPT message.
        /// </summary>
        void Rcpt();

        /// <summary>
        /// Sends the DATA message.
        /// </summary>
        void Data();

        /// <summary>
        /// Sends the RSET message.
        /// </summary>
        void Rset();

        /// <summary>
        /// Sends the NOOP message.
        /// </summary>
        void NoOp();

        /// <summary>
        /// Sends the QUIT message.
        /// </summary>
        void Quit();
    }
}
