using System.Drawing;
using System.Windows.Forms;

namespace GlobalUtils
{
	//a sub item that shows a control (a progress bar, for one) over its bounds
	public class EXControlListViewSubItem : EXListViewSubItemAB
	{
		private Control myControl;

		public Control MyControl
		{
			get
			{
				return myControl;
			}
			set
			{
				myControl = value;
			}
		}

		public override int DoDraw(DrawListViewSubItemEventArgs e, int x, EXColumnHeader ch)
		{
			Rectangle rect = e.Bounds;
			if(myControl != null)
			{
				int padding = ((EXListView)e.Item.ListView).ControlPadding;
				myControl.Bounds = new Rectangle(rect.X + padding, rect.Y + padding,
					rect.Width - 2*padding,
					rect.Height - 2*padding);
				myControl.Visible = true;
			}
			return x + rect.Width;
		}
	}
}
