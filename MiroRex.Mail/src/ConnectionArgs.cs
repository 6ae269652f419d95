using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// The arguments of a connection to a smtp server.
    /// </summary>
    [Serializable]
    public class ConnectionArgs : IConnectionArgs
    {
        public string Server { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 25;
        public string UserName { get; set; } = String.Empty;
        public string Password { get; set; } = String.Empty;
    }
}
