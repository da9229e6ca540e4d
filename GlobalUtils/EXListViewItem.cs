/*
 * A list item with an extra MyValue string; its control_Click handler, when the item is not
 * already selected, makes it the only selected item and focuses the list.
 */
using System;
using System.Windows.Forms;

namespace GlobalUtils
{
	public class EXListViewItem : ListViewItem
	{
		private string myValue;

		public EXListViewItem() : base()
		{
		}

		public EXListViewItem(string text) : base(text)
		{
		}

		public string MyValue
		{
			get
			{
				return myValue;
			}
			set
			{
				myValue = value;
			}
		}

		public void control_Click(object sender, EventArgs e)
		{
			if(!ListView.SelectedItems.Contains(this))
			{
				ListView.SelectedIndices.Clear();
				this.Selected = true;
				ListView.Select();
			}
		}
	}
}
