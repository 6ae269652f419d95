/*
 * Sorts list-view subitems as whole numbers. Empty cells are ordered first by the shared
 * empty-string rule, and non-empty text is parsed with relaxed number styles before being
 * compared.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
	/// <summary>
	/// ListViewInt32Sorter 的摘要说明。
	/// </summary>
	public class ListViewInt32Sorter : ListViewSorter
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

			// The styles allow surrounding spaces, thousands separators, a leading or trailing
			// sign and a decimal point. With the current culture's separators, "1,234" parses to
			// 1234 and "5-" parses to -5 before the two values are compared.
			result = Int32.Parse(left.Text, NumberStyles.AllowLeadingWhite | 
													NumberStyles.AllowTrailingWhite | 
													NumberStyles.AllowDecimalPoint | 
													NumberStyles.AllowThousands | 
													NumberStyles.AllowLeadingSign | 
													NumberStyles.AllowTrailingSign).CompareTo(Int32.Parse(right.Text, NumberStyles.AllowLeadingWhite | 
																																																NumberStyles.AllowTrailingWhite | 
																																																NumberStyles.AllowDecimalPoint | 
																																																NumberStyles.AllowThousands | 
																																																NumberStyles.AllowLeadingSign | 
																																																NumberStyles.AllowTrailingSign));
			if(sortOrder == SortOrder.Descending)
			{
				result *= -1;
			}
			return result;
		}
	}
}
