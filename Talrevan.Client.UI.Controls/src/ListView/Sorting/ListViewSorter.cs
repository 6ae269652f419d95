using System;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// ListViewSorter 的摘要说明。
	/// </summary>
	public abstract class ListViewSorter
	{
		/// <summary>
		/// Subclasses must override this. The base version always throws.
		/// </summary>
		public virtual int OnSort(object x, object y, SortOrder sortOrder)
		{
			throw new NotImplementedException("ListviewSorter is sorting");
		}
		public ListViewItem.ListViewSubItem GetLeft(object x)
		{
			// Anything that is not a subitem becomes null rather than throwing here.
			ListViewItem.ListViewSubItem left = x as ListViewItem.ListViewSubItem;
			return left;
		}

		public ListViewItem.ListViewSubItem GetRight(object y)
		{
			ListViewItem.ListViewSubItem right = y as ListViewItem.ListViewSubItem;
			return right;
		}

		/// <summary>
		/// In ascending order an empty left sorts first. In descending order it sorts last. When
		/// both are empty they sort equal, so callers return the result for an empty left unparsed.
		/// Otherwise returns 0 only when neither side is empty.
		/// </summary>
		protected int HandleEmptyStrings(ListViewItem.ListViewSubItem left, ListViewItem.ListViewSubItem right, SortOrder sortOrder)
		{
			if(left.Text == string.Empty && right.Text == string.Empty)
			{
				return 0;
			}
			if(sortOrder == SortOrder.Ascending)
			{
				if(left.Text == string.Empty)
				{
					return -1;
				}
				if(right.Text == string.Empty)
				{
					return 1;
				}
			}
			if(sortOrder == SortOrder.Descending)
			{
				if(left.Text == string.Empty)
				{
					return 1;
				}
				if(right.Text == string.Empty)
				{
					return -1;
				}
			}
			return 0;
		}
	}
}
