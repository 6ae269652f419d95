using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// A user account as stored.
	/// </summary>
	[Serializable]
	public class EditCustomerData : EntityDataSet
	{
		/// <summary>
		/// The dataset and table names are part of the serialized form.
		/// </summary>
		public EditCustomerData() : base("EditCustomerData", new UsersDataTable())
		{
		}

		public UsersDataTable Users
		{
			get { return this.Tables["Users"] as UsersDataTable; }
		}

		[Serializable]
		public class UsersDataTable : EntityTable<UsersRow>
		{
			/// <summary>
			/// Typed columns come first, grouped as Guid, int, bool and DateTime; the rest are
			/// strings read through GetString. Property names below must match these names exactly,
			/// because the indexer throws ArgumentException for an unknown column.
			/// </summary>
			public UsersDataTable() : base("Users", "UserId:Guid CreatedByUserId:Guid LastModifiedByUserId:Guid AccountStatus:int FromType:int SignInCounter:int UserType:int IsActivated:bool IsDeleted:bool IsLocked:bool IsProhibited:bool CreationTime:DateTime LastChangePasswordTime:DateTime LastModificationTime:DateTime LastSignInTime:DateTime StartServiceDate:DateTime Address City Content CreatedByUserFullName EmailAddress FaxNumber FullName IMAccount IndustryType LastModifiedByUserFullName MacAddress MobilePhoneNumber Person PostalCode Sales TelePhoneNumber UserName", b => new UsersRow(b))
			{
			}

			/// <summary>
			/// NewRow builds the row through the factory given to the base, which is why this cast
			/// holds. The row stays detached until AddUsersRow is called.
			/// </summary>
			public UsersRow NewUsersRow()
			{
				return (UsersRow)this.NewRow();
			}

			public void AddUsersRow(UsersRow row)
			{
				// Rows.Add throws if the row already belongs to this table or another one, or if
				// it breaks a constraint.
				this.Rows.Add(row);
			}
		}

		public class UsersRow : EntityRow
		{
			/// <summary>
			/// The constructor is internal, so only the table creates rows.
			/// </summary>
			internal UsersRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Every Guid, int, bool and DateTime property casts directly, so reading one whose
			/// value is DBNull throws InvalidCastException. Set them on a new row before reading.
			/// </summary>
			public Guid UserId { get { return (Guid)this["UserId"]; } set { this["UserId"] = value; } }
			public Guid CreatedByUserId { get { return (Guid)this["CreatedByUserId"]; } set { this["CreatedByUserId"] = value; } }
			public Guid LastModifiedByUserId { get { return (Guid)this["LastModifiedByUserId"]; } set { this["LastModifiedByUserId"] = value; } }
			public int AccountStatus { get { return (int)this["AccountStatus"]; } set { this["AccountStatus"] = value; } }
			public int FromType { get { return (int)this["FromType"]; } set { this["FromType"] = value; } }
			public int SignInCounter { get { return (int)this["SignInCounter"]; } set { this["SignInCounter"] = value; } }
			public int UserType { get { return (int)this["UserType"]; } set { this["UserType"] = value; } }
			public bool IsActivated { get { return (bool)this["IsActivated"]; } set { this["IsActivated"] = value; } }
			public bool IsDeleted { get { return (bool)this["IsDeleted"]; } set { this["IsDeleted"] = value; } }
			public bool IsLocked { get { return (bool)this["IsLocked"]; } set { this["IsLocked"] = value; } }
			public bool IsProhibited { get { return (bool)this["IsProhibited"]; } set { this["IsProhibited"] = value; } }
			public DateTime CreationTime { get { return (DateTime)this["CreationTime"]; } set { this["CreationTime"] = value; } }
			public DateTime LastChangePasswordTime { get { return (DateTime)this["LastChangePasswordTime"]; } set { this["LastChangePasswordTime"] = value; } }
			public DateTime LastModificationTime { get { return (DateTime)this["LastModificationTime"]; } set { this["LastModificationTime"] = value; } }
			public DateTime LastSignInTime { get { return (DateTime)this["LastSignInTime"]; } set { this["LastSignInTime"] = value; } }
			public DateTime StartServiceDate { get { return (DateTime)this["StartServiceDate"]; } set { this["StartServiceDate"] = value; } }
			public string Address { get { return GetString("Address"); } set { this["Address"] = value; } }
			public string City { get { return GetString("City"); } set { this["City"] = value; } }
			public string Content { get { return GetString("Content"); } set { this["Content"] = value; } }
			public string CreatedByUserFullName { get { return GetString("CreatedByUserFullName"); } set { this["CreatedByUserFullName"] = value; } }
			public string EmailAddress { get { return GetString("EmailAddress"); } set { this["EmailAddress"] = value; } }
			public string FaxNumber { get { return GetString("FaxNumber"); } set { this["FaxNumber"] = value; } }
			public string FullName { get { return GetString("FullName"); } set { this["FullName"] = value; } }
			public string IMAccount { get { return GetString("IMAccount"); } set { this["IMAccount"] = value; } }
			public string IndustryType { get { return GetString("IndustryType"); } set { this["IndustryType"] = value; } }
			public string LastModifiedByUserFullName { get { return GetString("LastModifiedByUserFullName"); } set { this["LastModifiedByUserFullName"] = value; } }
			public string MacAddress { get { return GetString("MacAddress"); } set { this["MacAddress"] = value; } }
			public string MobilePhoneNumber { get { return GetString("MobilePhoneNumber"); } set { this["MobilePhoneNumber"] = value; } }
			public string Person { get { return GetString("Person"); } set { this["Person"] = value; } }
			public string PostalCode { get { return GetString("PostalCode"); } set { this["PostalCode"] = value; } }
			public string Sales { get { return GetString("Sales"); } set { this["Sales"] = value; } }
			public string TelePhoneNumber { get { return GetString("TelePhoneNumber"); } set { this["TelePhoneNumber"] = value; } }
			public string UserName { get { return GetString("UserName"); } set { this["UserName"] = value; } }
		}
	}
}
