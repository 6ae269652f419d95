/*
 * Compares subitem text with String.Compare with case ignored, and negates the result for
 * descending order. Empty cells are not handled through the base class's empty-string rule.
 */
using System;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// ListViewTextCaseInsensitiveSorter 的摘要说明。
	/// </summary>
	public class ListViewTextCaseInsensitiveSorter : ListViewSorter
	{
		public override int OnSort(object x, object y, SortOrder sortOrder)
		{
			ListViewItem.ListViewSubItem left = GetLeft(x);
			ListViewItem.ListViewSubItem right = GetLeft(y);

			 int result = String.Compare(left.Text, right.Text, true);

			if(sortOrder == SortOrder.Descending)
			{
				result *= -1;
			}
			return result;
		}
	}
}
