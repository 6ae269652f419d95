using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// A registration request.
	/// </summary>
	[Serializable]
	public class RegisterUserData : EntityDataSet
	{
		/// <summary>
		/// The dataset name is serialized, and the Registe proxy's RegisterUserData subclasses this
		/// type.
		/// </summary>
		public RegisterUserData() : base("RegisterUserData", new RegisterUsersDataTable())
		{
		}

		public RegisterUsersDataTable RegisterUsers
		{
			get { return this.Tables["RegisterUsers"] as RegisterUsersDataTable; }
		}

		[Serializable]
		public class RegisterUsersDataTable : EntityTable<RegisterUsersRow>
		{
			/// <summary>
			/// Every column is a string read through GetString. The names differ from
			/// EditCustomerData's Users (Fax, IM and Phone here, against FaxNumber, IMAccount and
			/// TelePhoneNumber there), so rows cannot be copied between the two by column name.
			/// </summary>
			public RegisterUsersDataTable() : base("RegisterUsers", "UserName EmailAddress Fax FullName IM Person Phone", b => new RegisterUsersRow(b))
			{
			}
		}

		public class RegisterUsersRow : EntityRow
		{
			internal RegisterUsersRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string UserName { get { return GetString("UserName"); } set { this["UserName"] = value; } }
			public string EmailAddress { get { return GetString("EmailAddress"); } set { this["EmailAddress"] = value; } }
			public string Fax { get { return GetString("Fax"); } set { this["Fax"] = value; } }
			public string FullName { get { return GetString("FullName"); } set { this["FullName"] = value; } }
			public string IM { get { return GetString("IM"); } set { this["IM"] = value; } }
			public string Person { get { return GetString("Person"); } set { this["Person"] = value; } }
			public string Phone { get { return GetString("Phone"); } set { this["Phone"] = value; } }
		}
	}
}
