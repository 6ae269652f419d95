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
		public string Name { get; private set; }
		public string FullName;
		public string SMSServiceId = string.Empty;
		public string PhoneCallServiceId = string.Empty;

		public UserIdentity(Guid userId, Guid memberId, string name, string fullName, string smsServiceId, string phoneCallServiceId)
		{
			UserId = userId;
			MemberId = memberId;
			Name = name;
			FullName = fullName;
			SMSServiceId = smsServiceId;
			PhoneCallServiceId = phoneCallServiceId;
		}

		public string AuthenticationType
		{
			get { return "Custom"; }
		}

		public bool IsAuthenticated
		{
			// A user counts as authenticated only when UserId is set; an identity built with
			// Guid.Empty is treated as anonymous.
			get { return UserId != Guid.Empty; }
		}
	}
}
