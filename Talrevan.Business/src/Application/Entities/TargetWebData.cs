using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// Target web sites; Block names the search engine plug-in of a site.
	/// </summary>
	[Serializable]
	public class TargetWebData : EntityDataSet
	{
		public TargetWebData() : base("TargetWebData", new TargetWebsDataTable())
		{
		}

		public TargetWebsDataTable TargetWebs
		{
			get { return this.Tables["TargetWebs"] as TargetWebsDataTable; }
		}

		[Serializable]
		public class TargetWebsDataTable : EntityTable<TargetWebsRow>
		{
			/// <summary>
			/// Only the names tie properties to columns. CreationTime comes before Block here but
			/// after it below, and the order does not matter to the indexer.
			/// </summary>
			public TargetWebsDataTable() : base("TargetWebs", "TargetWebId:Guid Name Url Category CreationTime:DateTime Block", b => new TargetWebsRow(b))
			{
			}
		}

		public class TargetWebsRow : EntityRow
		{
			internal TargetWebsRow(DataRowBuilder builder) : base(builder)
			{
			}

			public Guid TargetWebId { get { return (Guid)this["TargetWebId"]; } set { this["TargetWebId"] = value; } }
			public string Name { get { return GetString("Name"); } set { this["Name"] = value; } }
			public string Url { get { return GetString("Url"); } set { this["Url"] = value; } }
			public string Category { get { return GetString("Category"); } set { this["Category"] = value; } }
			public string Block { get { return GetString("Block"); } set { this["Block"] = value; } }
			/// <summary>
			/// This value is cast directly, so a DBNull CreationTime throws InvalidCastException,
			/// and TargetWebId throws the same way.
			/// </summary>
			public DateTime CreationTime { get { return (DateTime)this["CreationTime"]; } set { this["CreationTime"] = value; } }
		}
	}
}
