using System;

namespace Talrevan.Business.Application.Exceptions
{
	/// <summary>
	/// A trial user asked for more records than a trial may collect.
	/// </summary>
	[Serializable]
	public class RecordExceedLimiteException : ApplicationException
	{
		public RecordExceedLimiteException(string message) : base(message)
		{
		}
	}

	[Serializable]
	public class SMSServiceNotRegisteException : ApplicationException
	{
	}

	[Serializable]
	public class PhoneCallServiceNotRegisteException : ApplicationException
	{
	}

	[Serializable]
	public class PhoneCallServiceUnAvailableException : ApplicationException
	{
	}
}
