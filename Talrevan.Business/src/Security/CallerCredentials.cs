using System;

namespace Talrevan.Security
{
	/// <summary>
	/// The name, password and organization code a client signs in with; kept in the session in web use.
	/// </summary>
	[Serializable]
	public class CallerCredentials
	{
		public string Name;
		public string Password;
		public string OrganizationCode;

		public CallerCredentials Clone()
		{
			return (CallerCredentials)this.MemberwiseClone();
		}
	}
}
