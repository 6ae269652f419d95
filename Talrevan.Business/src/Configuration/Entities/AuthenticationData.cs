using System;
using System.Data;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Configuration.Entities
{
	/// <summary>
	/// The account a sign-in found.
	/// </summary>
	[Serializable]
	public class AuthenticationData : EntityDataSet
	{
		/// <summary>
		/// Users is a plain DataTable with no typed row class, so its columns are read by name, as
		/// in row["UserId"].
		/// </summary>
		public AuthenticationData() : base("AuthenticationData", AddColumns(new DataTable("Users"), "UserId:Guid UserName FullName MemberId:Guid UserType:int AccountStatus:int IsActivated:bool SMSServiceId PhoneCallServiceId"))
		{
		}
	}
}
