using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// Lookup tables (d_* in the database); LookUpManager loads only the tables declared here.
	/// </summary>
	[Serializable]
	public class LookUpData : EntityDataSet
	{
		public LookUpData() : base("LookUpData", AddColumns(new DataTable("Provinces"), "ReferenceId:Guid Name IsDefault:bool PositionOrder:int CountryId:Guid PyCode"), AddColumns(new DataTable("Citys"), "ReferenceId:Guid Name ProvinceId:Guid PyCode IsDefault:bool PositionOrder:int"))
		{
		}
	}
}
