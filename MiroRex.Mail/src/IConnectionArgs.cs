namespace MiroRex.Mail
{
    /// <summary>
    /// Represents the arguments of a connection to a smtp server.
    /// </summary>
    public interface IConnectionArgs
    {
        /// <summary>
        /// Gets or sets the host name or address of the smtp server.
        /// </summary>
        string Server { get; set; }

        /// <summary>
        /// Gets or sets the port of the smtp server.
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Gets or sets the user name for AUTH; String.Empty sends no AUTH.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password for AUTH.
        /// </summary>
        string Password { get; set; }
    }
}
