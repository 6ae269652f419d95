/*
 * Adds page-by-page navigation to AbstractSubject: each page is fetched through GetData and
 * wrapped in a new DataView, and the page and record indexes, first/last flags and CurrentItem are
 * kept in step. Record indexes count across all pages, so the row within the view is the record
 * index minus page index times page size. Setting CurrentPageIndex moves the record index to that
 * page's first record, which selects CurrentItem and raises PositionChanged. For that reason the
 * page methods replace CurrentView before changing the page index. InitializeSubject sets the page
 * size that every page-count division needs.
 */
using System;
using System.Data;


namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// PageableSubject 的摘要说明。
	/// </summary>
	public abstract class PageableSubject : AbstractSubject
	{
		/// <summary>
		/// Records per page. InitializeSubject sets it to 50, and it is the divisor in every
		/// page-count computation, so it must not be zero.
		/// </summary>
		protected int m_pageSize;
		
		protected bool m_isLastPage;

		protected bool m_isFirstPage;

		protected bool m_isFirstRecord;

		protected bool m_isLastRecord;

		/// <summary>
		/// Total records across all pages. InitializeSubject sets it to -1, and the page count is
		/// derived from it right after each GetData call.
		/// </summary>
		protected int m_recordCounter;
		
		protected int m_currentPageIndex;
		
		protected int m_pageCounter;
		
		/// <summary>
		/// Absolute index over all records, not the index within the current page.
		/// </summary>
		protected int m_currentRecordIndex;

		public PageableSubject()
		{
		}

		#region 属性

		/// <summary>
		/// 是否是最后一个分页标识
		/// </summary>
		public bool IsLastPage
		{
			get{return m_isLastPage;}
			set{m_isLastPage = value;}
		}

		/// <summary>
		/// 是否是第一个分页标识
		/// </summary>
		public bool IsFirstPage
		{
			get{return m_isFirstPage;}
			set{m_isFirstPage = value;}
		}

		/// <summary>
		/// 是否是首记录标识
		/// </summary>
		public bool IsFirstRecord
		{
			get{return m_isFirstRecord;}
			set{m_isFirstRecord = value;}
		}

		/// <summary>
		/// 是否是末记录标识
		/// </summary>
		public bool IsLastRecord
		{
			get{return m_isLastRecord;}
			set{m_isLastRecord = value;}
		}

		/// <summary>
		/// 页面大小
		/// </summary>
		public int PageSize
		{
			get{return m_pageSize;}
			set{m_pageSize = value;}
		}

		/// <summary>
		/// 记录数
		/// </summary>
		public int RecordCounter
		{
			get{return m_recordCounter;}
		}

		/// <summary>
		/// 页数
		/// </summary>
		public int PageCounter
		{
			get{return m_pageCounter;}
		}

		/// <summary>
		/// 页号
		/// </summary>
		public int CurrentPageIndex
		{
			get{return m_currentPageIndex;}
			set
			{
				if(m_currentPageIndex != value)
				{
					// Flags are updated and PageIndexChanged is raised before the record index
					// jumps to the page's first record. For example, page 2 with size 50 gives
					// record 100, which is view row 0.
					m_currentPageIndex = value;
					SetPageState();
					OnPageIndexChanged(EventArgs.Empty);
					
					//如果当前记录失效
					CurrentRecordIndex = m_currentPageIndex * m_pageSize;
				}
			}
		}

		/// <summary>
		/// 记录号
		/// </summary>
		public int CurrentRecordIndex
		{
			get{return m_currentRecordIndex;}
			set
			{
				if(m_currentRecordIndex != value)
				{
					// SetRecordState clamps into [0, RecordCounter-1]. With zero records that
					// leaves -1, which the next check lifts to 0, so the view index is never
					// negative. Example: record 120 on page 2 of size 50 selects view row 20.
					m_currentRecordIndex = value;
					SetRecordState();
					if(m_currentRecordIndex<0)
						m_currentRecordIndex = 0;
					if(this.CurrentView.Count>0)
						this.CurrentItem = this.CurrentView[m_currentRecordIndex - m_currentPageIndex * m_pageSize];
					else
						this.CurrentItem = null;
					OnPositionChanged(EventArgs.Empty);
				}
			}
		}

		#endregion

		public override void InitializeSubject()
		{
			// Page size 50. The value -1 in the counters and indexes marks that no page has been
			// loaded yet.
			m_pageSize = 50;
			m_isLastPage = false;
			m_isFirstPage = false;
			m_isFirstRecord = false;
			m_isLastRecord = false;
			m_recordCounter = -1;
			m_currentPageIndex = -1;
			m_pageCounter = -1;
			m_currentRecordIndex = -1;
		}

		public void Reset()
		{
			InitializeSubject();
		}

		/// <summary>
		/// Loads page 0 unless the first-page flag is already set, then selects record 0.
		/// </summary>
		public void GetFirstRecord()
		{
			if(!this.IsFirstPage)
				GetFirstPage();
			CurrentRecordIndex = 0;
		}

		/// <summary>
		/// With page size 50 on page 0, record 49 steps to 50, which crosses the page end and loads
		/// the next page. On the last page no page is loaded, and SetRecordState clamps the index
		/// to the final record.
		/// </summary>
		public void GetNextRecord()
		{
			int nextRecordIndex = m_currentRecordIndex + 1 ;
			if(nextRecordIndex>=(m_currentPageIndex+1)*m_pageSize)
			{
				if(!IsLastPage)
				{
					GetNextPage();
				}
			}
			CurrentRecordIndex = nextRecordIndex;
		}	

		/// <summary>
		/// Stepping below the page's first record loads the previous page. At record 0 the index is
		/// clamped back to 0.
		/// </summary>
		public void GetPrevRecord()
		{
			int nextRecordIndex = m_currentRecordIndex - 1;
			if(nextRecordIndex < m_currentPageIndex * m_pageSize)
			{
				if(!IsFirstPage)
				{
					GetPrevPage();
				}
			}
			CurrentRecordIndex = nextRecordIndex;
		}

		/// <summary>
		/// Loads the last page if the last-page flag is not set, then selects record
		/// RecordCounter-1.
		/// </summary>
		public void GetLastRecord()
		{
			if(!this.IsLastPage)
				GetLastPage();
			CurrentRecordIndex = m_recordCounter - 1;
		}

		private void SetRecordState()
		{
			if(m_currentRecordIndex <= 0)
			{
				m_currentRecordIndex = 0;
				m_isFirstRecord = true;
			}
			else
				m_isFirstRecord = false;
			if(m_currentRecordIndex >= m_recordCounter - 1)
			{
				m_currentRecordIndex = m_recordCounter - 1;
				m_isLastRecord = true;
			}
			else
				m_isLastRecord = false;
		}

		protected abstract DataSet GetData(int currentPageIndex);

		public void GetFirstPage()
		{
			m_dataSet = GetData(0);
			// Ceiling division: 120 records at 50 per page gives 2 with remainder 20, so 3 pages,
			// while 100 records gives exactly 2.
			m_pageCounter = m_recordCounter/m_pageSize;
			m_pageCounter = (m_recordCounter%m_pageSize == 0 ? m_pageCounter : m_pageCounter+1);
			try
			{
				// The view is replaced before CurrentPageIndex changes, because that setter picks
				// CurrentItem from CurrentView. If the data set has no table, the exception is
				// swallowed and the previous view stays.
				this.CurrentView = new System.Data.DataView(m_dataSet.Tables[0]);
			}
			catch{}
			// If the index is already 0 the setter does nothing, so the record index and
			// CurrentItem are not reset here.
			CurrentPageIndex = 0;
		}

		public void GetNextPage()
		{
			int nextCurrentPageIndex = m_currentPageIndex + 1;
			m_dataSet = GetData(nextCurrentPageIndex);
			m_pageCounter = m_recordCounter/m_pageSize;
			m_pageCounter = (m_recordCounter%m_pageSize == 0 ? m_pageCounter : m_pageCounter+1);
			try
			{
				this.CurrentView = new System.Data.DataView(m_dataSet.Tables[0]);
			}
			catch{}
			CurrentPageIndex = nextCurrentPageIndex;
		}

		public void GetPrevPage()
		{
			int nextCurrentPageIndex = m_currentPageIndex - 1;
			// Clamped so that calling this on the first page reloads page 0.
			if(nextCurrentPageIndex < 0)
				nextCurrentPageIndex = 0;
			m_dataSet = GetData(nextCurrentPageIndex);
			m_pageCounter = m_recordCounter/m_pageSize;
			m_pageCounter = (m_recordCounter%m_pageSize == 0 ? m_pageCounter : m_pageCounter+1);
			try
			{
				this.CurrentView = new System.Data.DataView(m_dataSet.Tables[0]);
			}
			catch{}
			CurrentPageIndex = nextCurrentPageIndex;
		}

		public void GetLastPage()
		{
			// The page to fetch comes from the page count known before this call. The count is
			// then recomputed from the new record total and used for the index.
			m_dataSet = GetData(m_pageCounter-1);
			m_pageCounter = m_recordCounter/m_pageSize;
			m_pageCounter = (m_recordCounter%m_pageSize == 0 ? m_pageCounter : m_pageCounter+1);
			try
			{
				this.CurrentView = new System.Data.DataView(m_dataSet.Tables[0]);
			}
			catch{}
			CurrentPageIndex = m_pageCounter-1;		
		}


		public void GetCurrentPage()
		{
			m_dataSet = GetData(m_currentPageIndex);
			m_pageCounter = m_recordCounter/m_pageSize;
			m_pageCounter = (m_recordCounter%m_pageSize == 0 ? m_pageCounter : m_pageCounter+1);
			// Writes the field directly instead of using the setter, so the state updates and the
			// event that follow are done explicitly. A shrunk result set leaves the index on its
			// new last page.
			if(m_currentPageIndex >= m_pageCounter)
			{
				m_currentPageIndex = m_pageCounter-1;
			}
			
			this.CurrentView = new System.Data.DataView(m_dataSet.Tables[0]);
			SetPageState();
			OnPageIndexChanged(EventArgs.Empty);
			SetRecordState();
			try
			{
				DataRowCollection rows = this.CurrentView.Table.Rows;
				DataRow row;
				int index;
				// Reselects the row matching CurrentItemId. If the row is missing, or anything
				// throws, the first row is used (none on an empty page), and PositionChanged is
				// raised either way.
				row = rows.Find(new object[]{this.CurrentItemId});
				if(row != null)
				{

					// Counts view positions so that the match is selected through the view, whose
					// order can differ from the table's.
					index = 0;
					foreach(DataRowView view in this.CurrentView)
					{
						if(view.Row == row)
						{
							CurrentItem = this.CurrentView[index];
							break;
						}
						index ++;
					}
				}
				else
					CurrentItem = this.CurrentView.Count > 0 ? this.CurrentView[0] : null;
			}
			catch
			{
				CurrentItem = this.CurrentView.Count > 0 ? this.CurrentView[0] : null;
			}
			finally
			{
				OnPositionChanged(EventArgs.Empty);
			}
		}

		private void SetPageState()
		{
			// It is the last page when the index reaches PageCounter-1 or beyond. It is the first
			// page when the index is 0 or below, including -1 before any load.
			if(m_currentPageIndex < m_pageCounter - 1)
				IsLastPage = false;
			else
				IsLastPage = true;
			if(m_currentPageIndex <= 0)
				IsFirstPage = true;
			else
				IsFirstPage = false;
		}

		#region 内部事件

		public event EventHandler PageIndexChanged;
		public event EventHandler PositionChanged;

		protected virtual void OnPageIndexChanged(EventArgs e)
		{
			if(PageIndexChanged != null)
				PageIndexChanged(this, e);		
		}
		
		protected virtual void OnPositionChanged(EventArgs e)
		{
			if(PositionChanged != null)
				PositionChanged(this, e);
		}

		#endregion
	}
}
