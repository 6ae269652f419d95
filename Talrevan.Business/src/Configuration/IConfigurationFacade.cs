namespace Talrevan.Business.Configuration
{
	using System;
	using System.Security.Principal;
	using System.Security.Cryptography;
	using Talrevan.Security;
	using Talrevan.Business.Configuration.Entities;
	using Talrevan.Business.Security;

	#region enums
	/// <summary>
	/// Values start at 1, so default(AccountStatus) matches no named member.
	/// </summary>
	public enum AccountStatus
	{
		Normal = 1,
		ChangePasswordWhenNextLogin = 2

	}
	#endregion

	/// <summary>
	/// Base configuaration class contain all a client required configuration methods.
	/// </summary>
	public interface IConfigurationFacade : IFacade
	{
		/// <summary>
		/// Overrides the password of the given user without a previous password check.
		/// </summary>
		/// <param name="userID">id of the user</param>
		/// <param name="password">new password need to be assigned for the user</param>
		bool ResetPassword(Guid userID, String password);
		/// <summary>
		/// Unlike ResetPassword, this takes no user id and applies to the current caller.
		/// </summary>
		bool ChangePassword(string password);
		void UpdateSignInCounter();
		bool GetActivateStatus(string userName);
		void Activate(string userName, string newPassword, string activateCode);
		/// <summary>
		/// Both methods return AuthenticationData from the configuration entities namespace;
		/// organizationCode scopes the user name.
		/// </summary>
		Talrevan.Business.Configuration.Entities.AuthenticationData AuthenticateUser(string userName, string password,string organizationCode);
        Talrevan.Business.Configuration.Entities.AuthenticationData GetAuthenticateDataByName(string userName, string organizationCode);
	}
}
