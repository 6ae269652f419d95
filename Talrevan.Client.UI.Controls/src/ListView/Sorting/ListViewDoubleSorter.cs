/*
 * Sorts list-view subitems by parsing their text as doubles. Empty cells are ordered by the shared
 * empty-string rule.
 */
using System;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// ListViewDoubleSorter 的摘要说明。
	/// </summary>
	public class ListViewDoubleSorter : ListViewSorter
	{
		public override int OnSort(object x, object y, SortOrder sortOrder)
		{
			ListViewItem.ListViewSubItem left = GetLeft(x);
			ListViewItem.ListViewSubItem right = GetLeft(y);

			int result = HandleEmptyStrings(left, right, sortOrder);

			if(result != 0 || left.Text == string.Empty)
			{
				return result;
			}

			// Only the sign of the difference is used. Casting it to int would turn a difference
			// of 0.5 into 0 and make the two values compare as equal.
			double extra = Double.Parse(left.Text) - Double.Parse(right.Text);

			if(extra > 0)
			{
				result  = 1;
			}
			else if(extra < 0)
			{
				result  = -1;
			}
			else
			{
				result = 0;
			}

			if(sortOrder == SortOrder.Descending)
			{
				result *= -1;
			}
			return result;
		}
	}
}
