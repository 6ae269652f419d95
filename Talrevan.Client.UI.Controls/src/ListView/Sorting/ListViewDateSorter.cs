/*
 * Sorts list-view subitems by the date in their text. Empty cells are placed through the base
 * class's empty-string rule, and other text is parsed with DateTime.Parse.
 */
using System;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// ListViewDateSorter 的摘要说明。
	/// </summary>
	public class ListViewDateSorter: ListViewSorter
	{
		public override int OnSort(object x, object y, SortOrder sortOrder)
		{

			ListViewItem.ListViewSubItem left = GetLeft(x);
			ListViewItem.ListViewSubItem right = GetRight(y);

			int result = HandleEmptyStrings(left, right, sortOrder);

			// When both cells are empty, result is 0 and left is empty, so the method returns
			// before parsing an empty string.
			if(result != 0 || left.Text == string.Empty)
			{
				return result;
			}

			result = DateTime.Parse(left.Text).CompareTo(DateTime.Parse(right.Text));

			// Descending order negates the comparison.
			if(sortOrder == SortOrder.Descending)
			{
				result *= -1;
			}

			return result;

		}

	}
}
