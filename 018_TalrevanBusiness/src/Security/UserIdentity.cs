using System;
using System.Security.Principal;

namespace Talrevan.Security
{
	/// <summary>
	/// The signed-in user as the server sees it (HttpContext.User.Identity).
	/// </summary>
	[Serializable]
	public class UserIdentity : IIdentity
	{
		public Guid UserId;
		public Guid MemberId;
		public string Name { get; set; }
		public string FullName;
		public string SMSServiceId = string.Empty;
		public string PhoneCallServiceId = string.Empty;

		public string AuthenticationType
		{
			get { return "Custom"; }
		}

		public bool IsAuthenticated
		{
			get { return UserId != Guid.Empty; }
		}
	}
}
