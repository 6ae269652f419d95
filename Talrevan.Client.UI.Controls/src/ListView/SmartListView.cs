using System;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.ListView
{
	/// <summary>
	/// With more features than .Net ListView
	/// </summary>
	public class SmartListView : System.Windows.Forms.ListView
	{
		private const int WM_PAINT = 0x000F;

		public SmartListView()
		{
			base.FullRowSelect = true;
			base.View = System.Windows.Forms.View.Details;
			base.AllowColumnReorder = false;
			base.ColumnClick += new ColumnClickEventHandler(SmartListView_ColumnClick);
		}

		// Autosize to content
		public void AutoSize()
		{
			int ItemCount = base.Items.Count;
			int ColumnCount = base.Columns.Count;

			// Set up stringformat class for use with string measurement.
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(base.Handle);
			System.Drawing.StringFormat format =  new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericDefault);
			
			System.Drawing.SizeF size;
			// Starts at zero per column. A header with text sets it to its width plus ImageGap; an
			// empty header leaves 0.
			float[] MaxLengthArr = new float[ColumnCount];
			int ImageGap = 0;

			//Legge hensyn til eventuell bilderad i Items
			if (base.SmallImageList != null)
				ImageGap = base.SmallImageList.ImageSize.Width;


			// Mezureing column heads
			for (int columns=0;columns < ColumnCount;columns++)
			{
				//Find the length of the column head text
				size = graphics.MeasureString(base.Columns[columns].Text, this.Font, 300, format);

				//Update MaxLength if greater 
				if (size.Width > MaxLengthArr[columns]) 
					MaxLengthArr[columns] = size.Width + ImageGap;
			}			

			// Mezureing list items
			for (int items=0;items < ItemCount;items++)
			{
				// Each item must have a subitem for every column; a shorter item makes
				// SubItems[columns] throw.
				for (int columns=0;columns < ColumnCount;columns++)
				{
					//Find the length of the item text
                    size = graphics.MeasureString( base.Items[items].SubItems[columns].Text.ToString(), this.Font,300,format);

					//Add checkbox width
					if (base.CheckBoxes && columns == 0)
						size.Width = size.Width + 24;

					//Add imagelist width
					if (base.SmallImageList != null && columns == 0)
						size.Width = size.Width + ImageGap;

					//Update MaxLength if greater 
					if (size.Width > MaxLengthArr[columns]) 
						MaxLengthArr[columns] = size.Width;
				}
			}
              
			graphics.Dispose();


			// Resize columns
			base.BeginUpdate();

			// Truncates and adds 12 pixels of padding, so a measured 87.6 gives a width of 99. The
			// last column is stretched again on the next paint.
			for (int columns=0;columns < ColumnCount; columns++)
				base.Columns[columns].Width = (int)MaxLengthArr[columns] + 12;

			base.EndUpdate();
		}

		// Let the last column fill the remaining width when painting in details view
		private int filledWidth = -1;

		protected override void WndProc(ref Message message)
		{
			if (message.Msg == WM_PAINT)
			{
				// Width -2 makes the last column fill the remaining client width; setting it on
				// a paint after a resize or an AutoSize keeps it filled. Mono repaints on every
				// set, so it is set only when the space to fill has changed.
				int fill = base.ClientSize.Width;
				for (int i = 0; i < base.Columns.Count - 1; i++)
					fill -= base.Columns[i].Width;
				if (base.View == System.Windows.Forms.View.Details && base.Columns.Count > 0 && fill != filledWidth)
				{
					filledWidth = fill;
					base.Columns[base.Columns.Count - 1].Width = -2;
				}
			}

			base.WndProc(ref message);
		}

        /// <summary>
        /// This method will return an instance of an inherited SmartListViewColumnHeader
        /// with the associated correct type inspector (ListViewSorter)
        /// </summary>
        /// <param name="type">Type of column (supported only for string, Int32, double and DateTime types)</param>
        /// <returns>A SmartListViewColumnHeader instance with the appropriate type inspector
        /// (ListVewSorter) associated with the appropriate type (string, Int32 double or DateTime)</returns>
        /// <exception cref="NotImplementedException">When a (not supported) type is used</exception>
        public static Sorting.SmartListViewColumnHeader GetSmartListViewColumnHeader(Type type)
        {
            Sorting.SmartListViewColumnHeader ch = new Sorting.SmartListViewColumnHeader();
            string unsupportedTypeMessage = string.Empty;

            if (type == typeof(string))
            {
                ch.ListviewSorter = new Sorting.ListViewTextCaseInsensitiveSorter();
                return ch;              
            }
            else if (type == typeof(Int32))
            {
                ch.ListviewSorter = new Sorting.ListViewInt32Sorter();
                return ch;
            }
            else if (type == typeof(System.Decimal) || type == typeof(double))
            {
                // Decimal columns share the double sorter.
                ch.ListviewSorter = new Sorting.ListViewDoubleSorter();
                return ch;
            }
            else if (type == typeof(System.DateTime))
            {
                ch.ListviewSorter = new Sorting.ListViewDateSorter();
                return ch;
            }

            // Any other type, such as Int64 or float, ends here.
            string notImplementedMessage = String.Format("Type [{0}] is not implemented for sorting",
                type);
            throw new NotImplementedException(notImplementedMessage);          
        }

        private void SmartListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Get the new sorting column. 
                System.Windows.Forms.ListView listView = (sender as System.Windows.Forms.ListView);
                // Only SmartListViewColumnHeader columns sort. For any other header this is null,
                // the access below throws, and the empty catch swallows it after Sorting has
                // already toggled.
                Sorting.SmartListViewColumnHeader newSortingColumn = listView.Columns[e.Column] as Sorting.SmartListViewColumnHeader;
                
                // Each click cycles None, Ascending, Descending, Ascending, and never returns to
                // None. The direction is shared by all columns, so clicking another column also
                // flips it.
                if (listView.Sorting == SortOrder.None)
                    listView.Sorting = SortOrder.Ascending;
                else if (listView.Sorting == SortOrder.Ascending)
                    listView.Sorting = SortOrder.Descending;
                else
                    listView.Sorting = SortOrder.Ascending;

                // Tells the header's sorter which subitem index to compare.
                newSortingColumn.Column = e.Column;

                // Assign the new ColumnSorter instance
                //When you assign a new column header (Column) to the IComparer interface object base.ListViewItemSorter, the ListView calls IComparer.Compare when it redraws. Hence, you dont need to call any sorting or listview update methods explicitly.
                base.ListViewItemSorter = newSortingColumn;  
            }
            catch
            {

            }
        }
	}
}
