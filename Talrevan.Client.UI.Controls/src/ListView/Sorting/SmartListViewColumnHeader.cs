using System;
using System.Collections;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView.Sorting
{
    /// <summary>
    /// A column header that sorts its list: it compares two items' texts in its column with its sorter,
    /// in the list's sort order.
    /// </summary>
    public class SmartListViewColumnHeader : ColumnHeader, IComparer
    {
        private ListViewSorter listviewSorter;
        private int column;
        private string format = String.Empty;

        public ListViewSorter ListviewSorter
        {
            set { listviewSorter = value; }
        }

        public int Column
        {
            set { column = value; }
        }

        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        public int Compare(object x, object y)
        {
            ListViewItem left = (ListViewItem)x, right = (ListViewItem)y;
            return listviewSorter.OnSort(left.SubItems[column], right.SubItems[column], left.ListView.Sorting);
        }
    }
}
