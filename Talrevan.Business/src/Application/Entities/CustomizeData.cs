using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// Customize tables (c_* in the database); CustomizeManager loads only the tables declared here.
	/// </summary>
	[Serializable]
	public class CustomizeData : EntityDataSet
	{
		public CustomizeData() : base("CustomizeData", AddColumns(new DataTable("FieldLegendNames"), "TableId:Guid Field LegendName DefaultValue Format PositionOrder:int"), AddColumns(new DataTable("ListViews"), "headerField TextAlign PositionOrder:int"))
		{
		}

		public DataTable FieldLegendNames
		{
			get { return this.Tables["FieldLegendNames"]; }
		}
	}
}
