using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// The industry tree; roots have ParentId "0".
	/// </summary>
	[Serializable]
	public class IndustryData : EntityDataSet
	{
		public IndustryData() : base("IndustryData", new IndustrysDataTable())
		{
		}

		public IndustrysDataTable Industrys
		{
			get { return this.Tables["Industrys"] as IndustrysDataTable; }
		}

		[Serializable]
		public class IndustrysDataTable : EntityTable<IndustrysRow>
		{
			/// <summary>
			/// ParentId and Depth have columns but no properties, so read them through the indexer.
			/// Id and ParentId are strings, which makes the root value "0" text, not a number.
			/// </summary>
			public IndustrysDataTable() : base("Industrys", "Id ParentId Industry Depth:int", b => new IndustrysRow(b))
			{
			}
		}

		public class IndustrysRow : EntityRow
		{
			internal IndustrysRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Id { get { return GetString("Id"); } set { this["Id"] = value; } }
			public string Industry { get { return GetString("Industry"); } set { this["Industry"] = value; } }
		}
	}
}
