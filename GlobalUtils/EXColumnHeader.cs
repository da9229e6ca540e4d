using System.Windows.Forms;

namespace GlobalUtils
{
	//the column header of an EXListView, handed on to EXListViewSubItemAB.DoDraw
	public class EXColumnHeader : ColumnHeader
	{
	}
}
