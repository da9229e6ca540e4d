/*
 * Compares two ListViewItems by the text of one sub item, using culture-sensitive string.Compare.
 * The result is negated for Descending, and any other order, None included, sorts ascending.
 */
using System.Collections;
using System.Windows.Forms;

namespace ListViewSorting
{
	//orders list view rows by the text of one column
	public class ListViewItemComparer : IComparer
	{
		private int column;
		private SortOrder order;

		public ListViewItemComparer(int column, SortOrder order)
		{
			this.column = column;
			this.order = order;
		}

		public int Compare(object x, object y)
		{
			int result = string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
			return order == SortOrder.Descending ? -result : result;
		}
	}
}
