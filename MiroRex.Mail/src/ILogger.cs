using System;

namespace MiroRex.Mail
{
    /// <summary>
    /// Represents a logger.
    /// </summary>
    [CLSCompliant(true)]
    public interface ILogger
    {
        /// <summary>
        /// Starts logging messages.
        /// </summary>
        void StartLogging();

        /// <summary>
        /// Writes a specified message.
        /// </summary>
        void WriteLog(string line);

        /// <summary>
        /// Stops logging messages.
        /// </summary>
        void EndLogging();
    }
}
