using System;
using System.IO;
using System.Collections;

namespace MiroRex.Mail
{
	/// <summary>Represents an instance of logging in POP3 component.</summary>
	public sealed class Log
	{
		#region Private Members

		private ArrayList loggers;
		private StreamWriter streamWriter;
		private string path;
		private bool opened;

		#endregion

		#region Public Members

		/// <summary>Initializes a new instance of the <b>Log</b> class with the specified properties.</summary>
		/// <param name="path">Path of log file</param>
		public Log(string path)
		{
			this.path = path;
			this.loggers = new ArrayList();
		}

		/// <summary>Registers an external logger in the log manager.</summary>
		/// <param name="logger">External logger which should be registered.</param>
		public void RegisterLogger(ILogger logger)
		{
			// A logger already in the list, by Equals, is not added again, so it gets each line
			// once.
			if (!this.loggers.Contains(logger)) this.loggers.Add(logger);
		}

		/// <summary>Unregisters an external logger in the log manager.</summary>
		/// <param name="logger">External logger which should be unregistered.</param>
		public void UnregisterLogger(ILogger logger)
		{
			if (this.loggers.Contains(logger)) this.loggers.Remove(logger);
		}

		#endregion

		#region Internal Members

		internal void OpenWrite()
		{
			// Close also drops every registered logger, so loggers must be registered again after
			// it to receive StartLogging.
			if (opened) Close();

			foreach(ILogger logger in this.loggers)
				logger.StartLogging();

			// FileMode.Append creates a missing file and writes at its end. FileShare.None keeps
			// the file locked while open.
			this.streamWriter = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.None));
			this.streamWriter.AutoFlush = true;
			this.opened = true;
		}

		internal void Close()
		{
			if (!opened) return;

			foreach(ILogger logger in this.loggers)
				logger.EndLogging();

			if (null != this.streamWriter)
			{
				this.streamWriter.Dispose();
				this.streamWriter = null;
				this.opened = false;
				this.loggers.Clear();
			}
		}

		internal void Write(string log)
		{
			// Lines written while closed are dropped for the file and the loggers alike.
			if (this.opened)
			{
				this.streamWriter.WriteLine(log);
				this.NotifyLoggers(log);
			}
		}

		#endregion

		#region Private Members

		private void NotifyLoggers(string line)
		{
			foreach(ILogger logger in this.loggers)
				logger.WriteLog(line);
		}

		#endregion
	}
}
