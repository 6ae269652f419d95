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
		public SMSServiceNotRegisteException() : base("您的帐号尚未开通短信服务！")
		{
		}
	}

	[Serializable]
	public class PhoneCallServiceNotRegisteException : ApplicationException
	{
		public PhoneCallServiceNotRegisteException() : base("您的帐号尚未开通电话服务！")
		{
		}
	}

	[Serializable]
	public class PhoneCallServiceUnAvailableException : ApplicationException
	{
	}
}
