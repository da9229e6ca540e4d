using System.Windows.Forms;

namespace GlobalUtils
{
	public abstract class EXListViewSubItemAB : ListViewItem.ListViewSubItem
	{
		//this is the parent class for all EXListView sub items.
		string myValue = "";
		public EXListViewSubItemAB():base()
		{
		}

		public EXListViewSubItemAB(string text) : base()
		{
			Text = text;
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

		public abstract int DoDraw(DrawListViewSubItemEventArgs e, int x, EXColumnHeader ch);
	}

}
