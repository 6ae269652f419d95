using System;
using System.Data;
using Talrevan.Server.Data;

namespace Talrevan.Business.Application.Data
{
	/// <summary>
	/// The users table as the sign-in needs it.
	/// </summary>
	public interface IUserDalc : IDataAccessLogicComponent
	{
		/// <summary>
		/// Table "Users": the undeleted user of that name (no row if none).
		/// </summary>
		DataSet GetUserByName(string userName);
		void UpdatePassword(Guid userId, string password);
		void ActivateUser(string userName, string password);
		/// <summary>
		/// Counts a sign-in of the current user.
		/// </summary>
		void UpdateSignInCounter();
	}
}
