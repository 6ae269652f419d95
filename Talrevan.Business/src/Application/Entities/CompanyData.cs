using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// Companies as collected and stored; local and remote copies share this layout.
	/// </summary>
	[Serializable]
	public class CompanyData : EntityDataSet
	{
		/// <summary>
		/// The dataset and table names are part of the serialized form, and the proxy's CompanyData
		/// subclasses this type. Renaming either one changes what both sides read and write.
		/// </summary>
		public CompanyData() : base("CompanyData", new CompanysDataTable())
		{
		}

		public CompanysDataTable Companys
		{
			// The as cast yields null, not an exception, when no table named Companys of this type
			// is present.
			get { return this.Tables["Companys"] as CompanysDataTable; }
		}

		[Serializable]
		public class CompanysDataTable : EntityTable<CompanysRow>
		{
			/// <summary>
			/// Columns are separated by spaces, and a :Type suffix sets the type, as in
			/// CompanyId:Guid. Names without a suffix are the ones read through GetString.
			/// IsDeleted has a column but no property, so read it through the indexer.
			/// </summary>
			public CompanysDataTable() : base("Companys", "CompanyId:Guid FullName Address Phone Fax MobilePhone EmailAddress Web Person ArtificialPerson IndustryType IndustryType1 IndustryType2 BusinessType BusinessScope EmployeeNumber AnnualRevenue MemberType PostalCode Province City Description Url Method PostData FromWeb Category CreationTime:DateTime LastModificationTime:DateTime IsDeleted:bool", b => new CompanysRow(b))
			{
			}
		}

		public class CompanysRow : EntityRow
		{
			/// <summary>
			/// The constructor is internal, so rows come only from the table, through the factory
			/// passed to its base.
			/// </summary>
			internal CompanysRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Guid and DateTime values are cast directly, so a DBNull in the column throws
			/// InvalidCastException. The string properties use GetString instead.
			/// </summary>
			public Guid CompanyId { get { return (Guid)this["CompanyId"]; } set { this["CompanyId"] = value; } }
			public string FullName { get { return GetString("FullName"); } set { this["FullName"] = value; } }
			public string Address { get { return GetString("Address"); } set { this["Address"] = value; } }
			public string Phone { get { return GetString("Phone"); } set { this["Phone"] = value; } }
			public string Fax { get { return GetString("Fax"); } set { this["Fax"] = value; } }
			public string MobilePhone { get { return GetString("MobilePhone"); } set { this["MobilePhone"] = value; } }
			public string EmailAddress { get { return GetString("EmailAddress"); } set { this["EmailAddress"] = value; } }
			public string Web { get { return GetString("Web"); } set { this["Web"] = value; } }
			public string Person { get { return GetString("Person"); } set { this["Person"] = value; } }
			public string ArtificialPerson { get { return GetString("ArtificialPerson"); } set { this["ArtificialPerson"] = value; } }
			public string IndustryType { get { return GetString("IndustryType"); } set { this["IndustryType"] = value; } }
			public string IndustryType1 { get { return GetString("IndustryType1"); } set { this["IndustryType1"] = value; } }
			public string IndustryType2 { get { return GetString("IndustryType2"); } set { this["IndustryType2"] = value; } }
			public string BusinessType { get { return GetString("BusinessType"); } set { this["BusinessType"] = value; } }
			public string BusinessScope { get { return GetString("BusinessScope"); } set { this["BusinessScope"] = value; } }
			public string EmployeeNumber { get { return GetString("EmployeeNumber"); } set { this["EmployeeNumber"] = value; } }
			public string AnnualRevenue { get { return GetString("AnnualRevenue"); } set { this["AnnualRevenue"] = value; } }
			public string MemberType { get { return GetString("MemberType"); } set { this["MemberType"] = value; } }
			public string PostalCode { get { return GetString("PostalCode"); } set { this["PostalCode"] = value; } }
			public string Province { get { return GetString("Province"); } set { this["Province"] = value; } }
			public string City { get { return GetString("City"); } set { this["City"] = value; } }
			public string Description { get { return GetString("Description"); } set { this["Description"] = value; } }
			public string Url { get { return GetString("Url"); } set { this["Url"] = value; } }
			public string Method { get { return GetString("Method"); } set { this["Method"] = value; } }
			public string PostData { get { return GetString("PostData"); } set { this["PostData"] = value; } }
			public string FromWeb { get { return GetString("FromWeb"); } set { this["FromWeb"] = value; } }
			public string Category { get { return GetString("Category"); } set { this["Category"] = value; } }
			/// <summary>
			/// CreationTime and LastModificationTime throw the same way, so set them on a new row
			/// before reading them.
			/// </summary>
			public DateTime CreationTime { get { return (DateTime)this["CreationTime"]; } set { this["CreationTime"] = value; } }
			public DateTime LastModificationTime { get { return (DateTime)this["LastModificationTime"]; } set { this["LastModificationTime"] = value; } }
		}
	}
}
