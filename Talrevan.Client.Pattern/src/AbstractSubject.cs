/*
 * Holds a data set, a current view and a current row for observers, and raises DataChanged when
 * the view is replaced and ItemChanged when the current row changes. Subclasses supply the
 * loading, saving, current id, lookup by id and initialization.
 */
using System;
using System.Data;

namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// AbstractSubject 的摘要说明。
	/// </summary>
	public abstract class AbstractSubject : ISubject
	{
		protected DataSet       m_dataSet       = null;
		
		protected bool          m_isInitialized = false;
		
		protected DataView      m_dataView  = null;
		
		protected DataRowView   m_currentItem  = null;		
		
		protected abstract DataRow GetItemById(Guid id);

        public abstract DataSet LoadData(Guid id);  
        
        public abstract void Save(DataSet ds);

        public abstract Guid CurrentItemId{get;}   

		public AbstractSubject()
		{
		}

		#region ISubject 成员

		public abstract void InitializeSubject();

		public abstract void InitializeData();//初始化数据时使用的函数		
        
		/// <summary>
		/// Returns the zero-based position in CurrentView whose underlying DataRow is the same
		/// object as view's, or -1 if there is none; a match on the third row returns 2.
		/// </summary>
		public int FindItemIndex(DataRowView view)
		{
			int index = -1;
			foreach(DataRowView temView in this.CurrentView)
			{
				index ++;
				if(temView.Row == view.Row)
					return index;
			}
			return -1;
		}

		/// <summary>
		/// Searches the first table by primary key. If there is no data, no match, or Find throws
		/// (for example when the table has no primary key), GetItemById is asked instead.
		/// </summary>
		public virtual DataRow FindItem(Guid id)
		{
			DataRow row = null;
			try
			{
				if(m_dataSet != null &&m_dataSet.Tables.Count>0)
				{
					DataRowCollection rows = this.m_dataSet.Tables[0].Rows;
					row = rows.Find(new object[]{id});
				}
				if(row != null)
					return row;
			}
			catch{}

			if(row == null)
				return GetItemById(id);
			return null;
		}

		public virtual DataView CurrentView
		{
			get{return m_dataView;}
			set
			{
				// DataChanged is raised only when a different DataView instance is assigned.
				if(m_dataView != value)
				{
					m_dataView = value;
					OnDataChanged(EventArgs.Empty);
				}
			}
		}

		public bool IsInitialized
		{
			get{return m_isInitialized;}
			set
			{
				m_isInitialized = value;
			}
		}
		
		public DataRowView CurrentItem
		{
			get{return m_currentItem;}
			set
			{
				// ItemChanged is raised only on a reference change, so assigning the same
				// DataRowView again raises nothing.
				if(m_currentItem != value)
				{
					m_currentItem = value;
					OnItemChanged(EventArgs.Empty);
				}
			}
		}

		public void UnloadSubject()
		{
		}

		#endregion

		#region ISubject 事件

		public event EventHandler DataChanged;
		public event EventHandler ItemChanged;

		protected virtual void OnDataChanged(EventArgs e)
		{
			if(DataChanged != null)
				DataChanged(this, e);
		}

		protected virtual void OnItemChanged(EventArgs e)
		{
			if(ItemChanged != null)
				ItemChanged(this, e);
		}
		
		#endregion

	}
}
