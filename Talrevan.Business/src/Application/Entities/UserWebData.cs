using System;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// The target web sites of a user.
	/// </summary>
	[Serializable]
	public class UserWebData : EntityDataSet
	{
		public UserWebData() : base("UserWebData", new UserWebsDataTable())
		{
		}

		public UserWebsDataTable UserWebs
		{
			get { return this.Tables["UserWebs"] as UserWebsDataTable; }
		}

		[Serializable]
		public class UserWebsDataTable : EntityTable<UserWebsRow>
		{
			/// <summary>
			/// Each row pairs a UserId with a WebId. Both are Guids cast directly, so reading
			/// either one while it is DBNull throws InvalidCastException.
			/// </summary>
			public UserWebsDataTable() : base("UserWebs", "UserId:Guid WebId:Guid", b => new UserWebsRow(b))
			{
			}
		}

		public class UserWebsRow : EntityRow
		{
			internal UserWebsRow(DataRowBuilder builder) : base(builder)
			{
			}

			public Guid UserId { get { return (Guid)this["UserId"]; } set { this["UserId"] = value; } }
			public Guid WebId { get { return (Guid)this["WebId"]; } set { this["WebId"] = value; } }
		}
	}
}
