using System;
using System.Data;
using System.Collections;





using Talrevan.Business.Application.Entities;


using System.Web;

namespace Talrevan.Business
{
	/// <summary>
	/// CustomizeCache 及相关的类用于在客户端缓存自定义的字表信息
	/// </summary>
	[Serializable]
	public class CustomizeManager
	{
		/// <summary>
		/// Created lazily by Instance on first access and then reused for the life of the process.
		/// </summary>
		protected static CustomizeManager m_instance = null;

		private Hashtable m_initializedTableList = null;
		private CustomizeData m_customizeData = null;

		/// <summary>
		/// The constructor calls Synchronize, but the initialized list is still empty at that
		/// point, so no table is loaded yet. Tables load on first request instead.
		/// </summary>
		protected CustomizeManager()
		{
			m_initializedTableList = new Hashtable();
			m_customizeData = new CustomizeData();

			//刷新 CustomizeData
			Synchronize();
		}


        public static  CustomizeManager Instance
        {
            get
            {
                // The check runs under a lock, so two threads arriving together build one instance.
                lock (typeof(CustomizeManager))
                {
                    if (m_instance == null)
                        m_instance = new CustomizeManager();                
                }

                return m_instance;
            }
        }

		public CustomizeData CustomizeData
		{
			get
			{
				return m_customizeData;
			}
		}

		public DataView GetCustomizeView( string tableName )
		{
			DataTable t = GetCustomizeTable( tableName );
			if( t !=null )
			{
				DataView view = new DataView( t );
				// Tables with a PositionOrder column are sorted by it. Any other table keeps the
				// sort already set on its default view.
				if( view.Table.Columns.Contains("PositionOrder") )
                {
                    view.Sort = " PositionOrder";
                }
				else
					view.Sort = m_customizeData.Tables[tableName].DefaultView.Sort;

				return view ;
			}
			else
				throw new Exception("所引用的表名"+tableName+"在CustomizeData中不存在！");
		}

		public DataTable GetCustomizeTable( string tableName )
		{			
			if( m_customizeData.Tables.Contains( tableName ) )
			{
				// A table is fetched from Company only on its first request. After that, the
				// merged copy in m_customizeData is returned.
				if( !m_initializedTableList.ContainsKey(tableName) )
				{
					InitializeTable( tableName );					
				}
				// AcceptChanges runs on the whole data set, so every row merged from the service
				// counts as unchanged.
				m_customizeData.AcceptChanges();
				return m_customizeData.Tables[tableName];
			}
			else		//有些自定义表还没有数据
				return null;
		}

		/// <summary>
		/// 通过表(对象)ID获取自定义的字段信息.
		/// </summary>
		/// <param name="tableId">对象ID</param>
		/// <returns></returns>
		public DataRow[] GetFieldsByTableId( Guid tableId )
		{
			DataTable t = GetCustomizeTable("FieldLegendNames");
			// The Guid string holds only hex digits and dashes, so it cannot break the quoted
			// filter literal.
			return t.Select("TableId ='" + tableId.ToString() + "'" );
		}

		/// <summary>
		/// 通过字段表ID及字段名，获取自定义字段名.
		/// </summary>
		/// <param name="tableId">对象表ID</param>
		/// <param name="field">字段名</param>
		/// <returns></returns>
		public string GetFieldLegendName( Guid tableId, string field )
		{
			DataRow r = GetFieldLegendRow(tableId, field);
			if (r != null)
				return (string)r["LegendName"];
			else
				return string.Empty;
		}

		/// <summary>
		/// 通过字段名获取整行的行描述
		/// </summary>
		/// <param name="field">行名称</param>
		/// <returns></returns>
		public DataRow GetFieldLegendRow( string field )
		{
            // If the cached FieldLegendNames view is empty, GetCustomizeTable loads it. A loaded
            // table that is still empty leaves v with no rows.
            DataView v = m_customizeData.FieldLegendNames.DefaultView;
            if (v.Count == 0)
                v = GetCustomizeTable("FieldLegendNames").DefaultView;
            // The sort is reset only when it differs, because changing Sort rebuilds the view's
            // index. FindRows needs Field as the sort key.
            if (v.Sort != "Field")
                v.Sort = "Field";

		    DataRowView[] rows = v.FindRows( new Object[] { field } );
			if( rows.Length > 0 )
				return rows[0].Row;
			else
				return null;
		}

		/// <summary>
		/// The row of that field under that table, as GetFieldsByTableId selects them; null if none.
		/// </summary>
		private DataRow GetFieldLegendRow( Guid tableId, string field )
		{
			DataRow[] r = GetCustomizeTable("FieldLegendNames").Select("TableId ='" + tableId.ToString() + "' and Field ='" + field.Replace("'", "''") + "'");
			return r.Length > 0 ? r[0] : null;
		}

		/// <summary>
		/// 通过字段表ID及字段名，获取默认值.
		/// </summary>
		/// <param name="tableId">对象表ID</param>
		/// <param name="field">字段名</param>
		/// <returns></returns>
		public string GetDefault( Guid tableId, string field )
		{
			DataRow r = GetFieldLegendRow(tableId, field);
			// A DBNull DefaultValue turns into an empty string.
			if(r != null)
				return r["DefaultValue"].ToString();
			else
				return string.Empty;
		}

		#region private

		private void Synchronize( )
		{
            foreach (string tableName in m_initializedTableList.Keys)
            {
                InitializeTable(tableName);
            }
		}
        
		private void InitializeTable( string tableName )
		{
			DataSet ds = null;					
			// The table is marked initialized only once merged, so a failed merge is retried on
			// the next request.
			ds = ServiceInterfaces.Company.GetCustomize( tableName );
			
			try
			{
				m_customizeData.Merge( ds );			
				//更新已经初始化过的table
				if( !m_initializedTableList.ContainsKey( tableName ) )
					m_initializedTableList.Add( tableName, true );
			}
			catch
			{
				//failed when duplicated columns exists.
			}
		}
		#endregion
	}
}
