using System;
using System.Data;
using System.Collections;


using Talrevan.Business.Application.Entities;

using System.Web;

namespace Talrevan.Business
{	
	/// <summary>
	/// LookUpCache 及相关的类用于在客户端缓存下拉列表数据
	/// </summary>
	[Serializable]
	public class LookUpManager
	{
		//Single-instance architecture
		public static readonly LookUpManager Instance= new LookUpManager();
		
		private Hashtable m_initializedTableList = null;
		private LookUpData m_lookUpData = null;
		protected LookUpManager()
		{
			m_initializedTableList = new Hashtable();
			m_lookUpData = new LookUpData();
		}

		/// <summary>
		/// 取得LookUpData
		/// </summary>
		public LookUpData LookUpData
		{
			get{ return m_lookUpData; }
		}

		public DataView GetLookUp( string tableName )
		{
			// The lock is on the shared data set, so concurrent callers of GetLookUp run one at a
			// time.
			lock (m_lookUpData)
			{
				DataView myView = null;
				DataTable lookUPTable = GetLookUpTable(tableName);
				if( lookUPTable != null )
					myView = new DataView( lookUPTable );
				else
					return null;

				if( myView.Table.Columns.Contains( "PositionOrder" ) )
					myView.Sort = " PositionOrder";
				else
					myView.Sort = "Name asc";

				return myView;
			}
		}

		public DataTable GetLookUpTable( string tableName )
		{
			// The lock is on the shared data set, so the check and the load of a table run for
			// one caller at a time and a table is fetched once.
			lock (m_lookUpData)
			{
				try
				{
					if( m_lookUpData.Tables.Contains( tableName ) )
					{
						if( !Hashtable.Synchronized(m_initializedTableList).ContainsKey( tableName ) )
						{
							InitializeTable( tableName );
						
					//更新已经初始化过的table
							m_lookUpData.Tables[tableName].AcceptChanges();
						}
					
						return m_lookUpData.Tables[tableName];
					}
					else		//有些自定义表还没有数据
						return null;
				}
				catch
				{
					return null;
				}
			}
		}

		private void Synchronize( )
		{
			foreach( string tableName in Hashtable.Synchronized(this.m_initializedTableList).Keys )
			{
				Synchronize( tableName );
			}

			m_lookUpData.AcceptChanges();
		}
		private void Synchronize( string table )
		{
			InitializeTable( table );
		}

		public string GetDefault(string tableName)
		{
			DataView myView = null;
			// A table that has never been loaded and does not exist has no default.
			if( m_initializedTableList.ContainsKey( tableName ) || GetLookUpTable( tableName ) != null )
				myView = m_lookUpData.Tables[tableName].DefaultView;
			else
				return string.Empty;

			if( myView.Sort != "IsDefault desc" )
				myView.Sort = "IsDefault desc";

			//当是备选项是country的时候，默认值应该是Code
			//当是备选项是ZHLanguages,ENLanguages,OriginalLanguages的时候，默认值应该是Code
			//当为其他结果的时候，默认值是Name
			string ret = string.Empty;
			if( myView.Count > 0 )
			{		
				string field = "Name";
				if( myView.Table.Columns.Contains( "Code" ) )
					field = "Code";
			
				// With sort "IsDefault desc", this finds rows whose IsDefault equals 1. Code takes
				// priority over Name when the table has a Code column.
				DataRowView[] rs = myView.FindRows( new Object[] { 1 } );
    		
				if( rs.Length > 0 )
					ret = rs[0][field].ToString();
			}
			return ret;
		}


		public DataView GetProvincesByCountryId( Guid countryId )
		{
			// GetLookUp returns a new view on each call, so the filter set here does not change
			// other callers' views.
			DataView t = Instance.GetLookUp("Provinces");
			// Rows with an empty-Guid ReferenceId are kept for every country.
			t.RowFilter = "countryId='" + countryId.ToString() + "' or ReferenceId='" + Guid.Empty.ToString() + "'";
			return t;
		}
		public string GetProvincesById( Guid provinceId )
		{
			try
			{
				DataView t = Instance.GetLookUp("Provinces");
				t.RowFilter = "ReferenceId='"+provinceId.ToString()+"'";
				// If no row matches, indexing throws and the catch returns an empty string.
				return t[0]["Name"].ToString();
			}
			catch
			{
				return string.Empty;
			}
		}
		public DataView GetCitiesByProvinceId( Guid provinceId )
		{
			DataView t = Instance.GetLookUp("Citys");
			t.RowFilter = "provinceId='" + provinceId + "' or ReferenceId='" + Guid.Empty.ToString() + "'";
			t.Sort = "Pycode";
			return t;
		}
		public string GetProvinceByCity( string city )
		{
			try
			{
				DataView t = Instance.GetLookUp("Citys");
				t.Sort = "Name";
				// Find on the Name sort matches the whole city name, and the first matching row
				// wins.
				int i = t.Find( city );
				if( i >= 0 )
				{
					Guid provinceId = (Guid)t[i]["ProvinceId"];
					return GetProvincesById(provinceId);
				}
				return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		#region private
        
		/// <summary>
		/// 初始化指定的单击Table.
		/// </summary>
		/// <param name="tableName">指定的单击Table名称</param>
		private void InitializeTable( string tableName )
		{
			// The lock is on the shared data set that the merge changes.
			lock (m_lookUpData)
			{
				try
				{
					DataSet ds = null;
					ds = ServiceInterfaces.Company.GetLookUp( tableName );
					
					// The table is marked initialized only once merged, so a failed load is
					// tried again on the next request.
					m_lookUpData.Merge( ds );
					//更新已经初始化过的table
					if( !Hashtable.Synchronized(this.m_initializedTableList).ContainsKey( tableName ) )
						Hashtable.Synchronized(this.m_initializedTableList).Add( tableName, true );
				}
				catch
				{
					//failed when duplicated columns exists.
				}
			}
		}
		#endregion

	}

}
