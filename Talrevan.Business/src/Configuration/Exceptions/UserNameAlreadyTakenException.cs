using System;

namespace Talrevan.Business.Configuration.Exceptions
{
	/// <summary>
	/// Registration with a user name that is already taken.
	/// </summary>
	[Serializable]
	public class UserNameAlreadyTakenException : ApplicationException
	{
	}
}
