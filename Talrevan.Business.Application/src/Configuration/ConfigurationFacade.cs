using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Talrevan.Business.Application.Data;
using Talrevan.Business.Configuration.Entities;
using Talrevan.Security;
using Talrevan.Server.Data;

namespace Talrevan.Business.Configuration
{
	/// <summary>
	/// Sign-in, activation and passwords against the users table. Passwords are kept as the
	/// lower-case hex SHA-256 of their UTF-8 bytes.
	/// </summary>
	public class ConfigurationFacade : IConfigurationFacade
	{
		private static IUserDalc UserDalc
		{
			get { return DataAccessLogicComponent.Create(typeof(IUserDalc)) as IUserDalc; }
		}

		/// <summary>
		/// The account, refused when the password is wrong or the account is not activated, locked
		/// or prohibited.
		/// </summary>
		public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
		{
			DataRow user = GetUser(userName);
			if (user == null || !(user["Password"] is string) || (string)user["Password"] != Hash(password))
				throw new UnauthorizedAccessException("用户名或密码错误！");
			if (!(bool)user["IsActivated"])
				throw new UnauthorizedAccessException("该帐号尚未激活！");
			if ((bool)user["IsLocked"])
				throw new UnauthorizedAccessException("该帐号已被锁定！");
			if ((bool)user["IsProhibited"])
				throw new UnauthorizedAccessException("该帐号已被禁用！");
			return ToAuthenticationData(user);
		}

		public AuthenticationData GetAuthenticateDataByName(string userName, string organizationCode)
		{
			DataRow user = GetUser(userName);
			return user == null ? new AuthenticationData() : ToAuthenticationData(user);
		}

		/// <summary>
		/// False only for an account that waits for its activation code; a name that doesn't exist has
		/// nothing to activate, and its sign-in is refused like a wrong password.
		/// </summary>
		public bool GetActivateStatus(string userName)
		{
			DataRow user = GetUser(userName);
			return user == null || (bool)user["IsActivated"];
		}

		/// <summary>
		/// Sets the first password of an account that is not yet activated, given the activation
		/// code the account was issued.
		/// </summary>
		public void Activate(string userName, string newPassword, string activateCode)
		{
			DataRow user = GetUser(userName);
			if (user == null || (bool)user["IsActivated"] || !(user["ActivateCode"] is string) || (string)user["ActivateCode"] != activateCode)
				throw new UnauthorizedAccessException("用户名或激活码错误！");
			UserDalc.ActivateUser(userName, Hash(newPassword));
		}

		public bool ChangePassword(string password)
		{
			return ResetPassword(((UserIdentity)HttpContext.Current.User.Identity).UserId, password);
		}

		public bool ResetPassword(Guid userID, string password)
		{
			UserDalc.UpdatePassword(userID, Hash(password));
			return true;
		}

		public void UpdateSignInCounter()
		{
			UserDalc.UpdateSignInCounter();
		}

		private static DataRow GetUser(string userName)
		{
			DataTable users = UserDalc.GetUserByName(userName).Tables["Users"];
			return users == null || users.Rows.Count == 0 ? null : users.Rows[0];
		}

		/// <summary>
		/// The account without its password and codes.
		/// </summary>
		private static AuthenticationData ToAuthenticationData(DataRow user)
		{
			AuthenticationData data = new AuthenticationData();
			data.Merge(new DataRow[] { user }, false, MissingSchemaAction.Ignore);
			return data;
		}

		private static string Hash(string password)
		{
			using (SHA256 sha = SHA256.Create())
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""))).Replace("-", "").ToLowerInvariant();
		}
	}
}
