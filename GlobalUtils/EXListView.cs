/*
 * An owner-drawn, details-view ListView that can host child controls over its sub-items, sort by a
 * clicked column, and let custom sub-items paint themselves. AddControlToSubItem records each
 * control and sub-item pair in controlEntries, and WndProc moves or hides those controls after
 * vertical scrolling or mouse-wheel messages. The allowEvents flag is shared state: it is set
 * during a column resize or a column-click sort, and while it is set WndProc does not reposition
 * controls. Sub-items derived from EXListViewSubItemAB are drawn by their own DoDraw, while all
 * other sub-items and every header use default drawing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ListViewSorting;


namespace GlobalUtils
{
	public class EXListView : System.Windows.Forms.ListView
	{
		const uint LVM_FIRST = 0x1000;      // List view messages

		const Int32 WM_PAINT = 15;
		const Int32 WM_ERASEBKGND = 20;
		const Int32 WM_SETCURSOR = 32;
		const Int32 WM_MOUSEACTIVATE = 33;
		const Int32 WM_CHILDACTIVATE = 34;
		const Int32 WM_KEYDOWN = 256;
		const Int32 WM_HSCROLL = 276;
		const Int32 WM_VSCROLL = 277;
		const Int32 WM_MOUSEWHEEL = 522;



		/// <summary>
		/// Sub-item that the hidden editing text box writes its text back to on Enter or when it
		/// loses focus; it must be set before that box is shown.
		/// </summary>
		ListViewItem.ListViewSubItem lastsubitem = null;
		/// <summary>
		/// Item whose Tag is cleared when an edit in the text box is committed.
		/// </summary>
		ListViewItem inchange = null;
		TextBox textBox1;

		/// <summary>
		/// -1 means no column is sorted yet, so the first click on any column (index 0 or more)
		/// starts an ascending sort.
		/// </summary>
		Int32 SortCol = -1;

		/// <summary>
		/// Pixel inset on every side of a hosted control; with 4, a sub-item at (10,30) sized
		/// 100x20 gets a control at (14,34) sized 92x12.
		/// </summary>
		Int32 padding;

		Brush sortBrush;
		Brush highlightBrush;

		/// <summary>
		/// Holds boxed ControlEntry structs, one for each control added through
		/// AddControlToSubItem; WndProc walks this list to place the controls.
		/// </summary>
		ArrayList controlEntries = new ArrayList();

		public bool UseBackGround = false;

		/// <summary>
		/// True while a column drag-resize or a sort is running; WndProc skips control placement
		/// while it is set.
		/// </summary>
		bool allowEvents = false;

		public IntPtr headerHandle = IntPtr.Zero;

		public EXListView():base()
		{
			padding = 4;
			controlEntries = new ArrayList();
			SortCol = -1;
			sortBrush = SystemBrushes.ControlLight;
			highlightBrush = SystemBrushes.Highlight;

			// Without OwnerDraw the DrawSubItem and DrawColumnHeader handlers below are never
			// raised.
			this.OwnerDraw = true;

			this.FullRowSelect = true;

			this.View = View.Details;

			this.MouseDown += new MouseEventHandler(list_MouseDown);

			this.DrawColumnHeader +=new DrawListViewColumnHeaderEventHandler(EXListView_DrawColumnHeader);
			this.DrawSubItem +=new DrawListViewSubItemEventHandler(EXListView_DrawSubItem);

			this.MouseMove +=new MouseEventHandler(list_MouseMove);

			this.ColumnClick +=new ColumnClickEventHandler(EXListView_ColumnClick);

			// Hidden in-place editor that commits its text on Enter or when focus leaves it.
			textBox1 = new TextBox();
			textBox1.Visible = false;
			this.Controls.Add(textBox1);
			textBox1.Leave += new EventHandler(textBox1_Leave);
			textBox1.KeyPress +=new KeyPressEventHandler(textBox1_KeyPress);
		}
		
		public Int32 ControlPadding
		{
			get
			{
				return padding;
			}
			set
			{
				padding = value;
			}
		}

		public Brush MySortBrush
		{
			set
			{
				sortBrush = value;
			}
			get
			{
				return sortBrush;
			}
				
		}

		public Brush MyHighlightBrush
		{
			set
			{
				highlightBrush = value;
			}
			get
			{
				return highlightBrush;
			}
		}



		/// <summary>
		/// Adds the control as a child of the list, links it to the sub-item, and routes the
		/// control's clicks to the item so clicking the control selects that row. Within this class
		/// the control's bounds are set only in WndProc, after a scroll or wheel message.
		/// </summary>
		public void AddControlToSubItem(Control control, EXControlListViewSubItem subitem, EXListViewItem item)
		{

			this.Controls.Add(control);
			subitem.MyControl = control;
			control.Click +=new EventHandler(item.control_Click);
			ControlEntry msg;
			msg.control = control;
			msg.subItem = subitem;
			controlEntries.Add(msg);
		}

		/// <summary>
		/// Removes the first entry whose sub-item is the same reference, then detaches and disposes
		/// its control; if no entry matches, nothing changes.
		/// </summary>
		public void RemoveControlFromSubItem(EXControlListViewSubItem subitem)
		{
			Control con = subitem.MyControl;
			for(int x = 0; x < controlEntries.Count; x++)
			{
				if( ((ControlEntry)(controlEntries[x])).subItem == subitem)
				{
					controlEntries.RemoveAt(x);
					subitem.MyControl = null;
					this.Controls.Remove(con);
					con.Dispose();
					return;
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The base call runs first so the list has already scrolled and the sub-item Bounds
			// read below are the new positions.
			base.WndProc(ref m);
			switch (m.Msg) 
			{  
				case WM_VSCROLL:
				case WM_MOUSEWHEEL: //To update control position when scrolling  
				{
					if(!allowEvents)
					{
						foreach(ControlEntry msg in controlEntries)
						{
							Rectangle rect = msg.subItem.Bounds;
							// A control is shown only if its sub-item's top is below 10 pixels and
							// above the client height; a sub-item at Y=5 or at
							// Y=ClientRectangle.Height is hidden.
							if( (rect.Y > 10) && (rect.Y < ClientRectangle.Height))
							{
								msg.control.Visible = true;
								msg.control.Bounds = new Rectangle(rect.X + padding, rect.Y+padding, 
									rect.Width - 2*padding,
									rect.Height - 2*padding);

							}
							else
							{
								msg.control.Visible = false;
							}
						}
					}
					break;
				}
			}
		}

		void BeginColumnResize()
		{
			BeginUpdate();
		}

		void EndColumnResize()
		{
			EndUpdate();
		}


		protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
		{
			// Only the first WidthChanging of a drag calls BeginUpdate, so it stays paired with
			// the single EndUpdate in OnColumnWidthChanged.
			if(allowEvents == false)
			{
				allowEvents = true;
				BeginColumnResize();
			}
			base.OnColumnWidthChanging (e);
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			allowEvents = false;
			EndColumnResize();

			base.OnColumnWidthChanged (e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}


		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar== '\r')
			{
				lastsubitem.Text = textBox1.Text;
				textBox1.Visible = false;
				inchange.Tag = null;
			}
		}

		private void textBox1_Leave(object sender, EventArgs e)
		{
			Control a = (Control)sender;
			lastsubitem.Text = a.Text;
			a.Visible = false;
			inchange.Tag = null;

		}

		private void list_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void list_MouseMove(object sender, MouseEventArgs e)
		{
		}


		//<<DrawSubItem handler()>>
		private void EXListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{

			// Columns[e.ColumnIndex] is passed through "as", so DoDraw receives null when that
			// column is not an EXColumnHeader.
			EXListViewSubItemAB item = e.SubItem as EXListViewSubItemAB;
			if(item != null)
			{
				item.DoDraw(e, e.Bounds.X, Columns[e.ColumnIndex] as EXColumnHeader);
			}
			else
			{
				e.DrawDefault = true;
			}
		}

		//<<ColumnClick handler()>>
		private void EXListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Updates are suspended and allowEvents is set for the whole sort; the empty-list exit
			// restores both before returning.
			BeginUpdate();
			allowEvents = true;
			if(Items.Count == 0)
			{
				allowEvents = false;
				EndUpdate();
				return;
			}

			//Determine if clicked column is already the column that is being sorted.
			if(e.Column != SortCol)
			{
				//Set the sort column to the new column.
				SortCol = e.Column;
				//Set the sort order to ascending by default.
				Sorting = SortOrder.Ascending;
				// A new column always starts ascending, and its ImageKey is set to a string
				// decoded by StringCodec.DecodeBase64.
				Columns[e.Column].ImageKey = StringCodec.DecodeBase64("QQBzAGMAZQBuAGQAaQBuAGcA");
			}
			else
			{
				// Determine what the last sort order was and change it.
				if (Sorting == SortOrder.Ascending)
				{
					// Clicking the already sorted column again flips the order and switches its
					// ImageKey.
					Sorting = SortOrder.Descending;
					Columns[e.Column].ImageKey = StringCodec.DecodeBase64("RABlAHMAYwBlAG4AZABpAG4AZwA=");
				}
				else
				{
					Sorting = SortOrder.Ascending;
					Columns[e.Column].ImageKey = StringCodec.DecodeBase64("QQBzAGMAZQBuAGQAaQBuAGcA");
				}
			}
			
			// At this point SortCol equals e.Column in both branches, so the comparer always gets
			// the clicked column and the current Sorting; assigning ListViewItemSorter re-sorts
			// the items.
			if(SortCol == 0)
			{
				ListViewItemSorter = new ListViewItemComparer(0, Sorting);
			}
			else
				ListViewItemSorter = new ListViewItemComparer(e.Column, Sorting);

			allowEvents = false;
			EndUpdate();
		}

		//<<DrawColumnHeader handler()>>
		private void EXListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			// Headers use standard drawing.
			e.DrawDefault = true;
		}


		[DllImport("user32.dll")]
		private static extern bool SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

		// scroll the list content by x, y
		void ScrollList(int x, int y)
		{
			// LVM_SCROLL scrolls the content by x and y pixel amounts.
			SendMessage(this.Handle, LVM_SCROLL, x,y);
		}

		/// <summary>
		/// Pairs a hosted control with the sub-item whose bounds it follows.
		/// </summary>
		struct ControlEntry
		{
			public Control control;
			public EXControlListViewSubItem subItem;
		}

		private const uint LVM_SCROLL = LVM_FIRST + 20;

		[DllImport("User32.dll")]
		public static extern IntPtr GetWindow(IntPtr hwnd, uint lParam);

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		public static extern int GetWindowRect(IntPtr hwnd,ref RECT rc);
	}
}
