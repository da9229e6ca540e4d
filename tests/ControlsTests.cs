/*
 * xUnit tests of the list view, picture box and Utils helpers, run without a user. Protected On
 * methods are called by reflection to fake clicks and mouse input. The list tests show a real
 * form, so handles exist and owner drawing can run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GlobalUtils;
using Xunit;

public class ControlsTests {
    /// <summary>
    /// Finds the non-public instance method whose single parameter is exactly e's runtime type. If
    /// the name or type does not match, GetMethod returns null and the Invoke call throws.
    /// </summary>
    private static void Raise(Control control, string method, EventArgs e) {
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
            .Invoke(control, new object[] { e });
    }

    /// <summary>
    /// The texts of one column in the list's current row order.
    /// </summary>
    private static string[] Column(ListView list, int column) {
        return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
    }

    [Fact]
    public void ColumnClicksSortAscendingThenDescending() {
        using (Form form = new Form()) {
            EXListView list = new EXListView { Dock = DockStyle.Fill };
            list.Columns.Add(new EXColumnHeader { Text = "a" });
            list.Columns.Add(new EXColumnHeader { Text = "b" });
            foreach (string[] row in new[] { new[] { "1", "m" }, new[] { "2", "z" }, new[] { "3", "a" } })
                list.Items.Add(new EXListViewItem(row[0]) { SubItems = { row[1] } });
            form.Controls.Add(list);
            form.Show();

            // The first click on column 1 sorts ascending and the second sorts descending, and the
            // header's image key must change between them. Clicking column 0 afterwards sorts that
            // column ascending.
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "a", "m", "z" }, Column(list, 1));
            string ascending = list.Columns[1].ImageKey;
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "z", "m", "a" }, Column(list, 1));
            Assert.NotEqual(ascending, list.Columns[1].ImageKey);
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "1", "2", "3" }, Column(list, 0));
        }
    }

    [Fact]
    public void ControlsSitOverTheirSubItems() {
        using (Form form = new Form()) {
            EXListView list = new EXListView { Dock = DockStyle.Fill };
            list.Columns.Add(new EXColumnHeader { Text = "a", Width = 60 });
            list.Columns.Add(new EXColumnHeader { Text = "b", Width = 100 });
            EXListViewItem item = new EXListViewItem("x");
            EXControlListViewSubItem subItem = new EXControlListViewSubItem();
            item.SubItems.Add(subItem);
            list.Items.Add(item);
            form.Controls.Add(list);
            form.Show();

            ProgressBar bar = new ProgressBar();
            list.AddControlToSubItem(bar, subItem, item);
            // Refresh and DoEvents let the owner draw pass run DoDraw, which is what sets the
            // bar's bounds.
            list.Refresh();
            Application.DoEvents();
            Assert.Same(bar, subItem.MyControl);
            Assert.Contains(bar, list.Controls.Cast<Control>());
            Rectangle bounds = subItem.Bounds;
            // Worked example: the bar is expected 4 px inside each edge of the sub item, so the
            // list's ControlPadding is 4 and 2 × 4 = 8 comes off the width and height.
            Assert.Equal(new Rectangle(bounds.X + 4, bounds.Y + 4, bounds.Width - 8, bounds.Height - 8), bar.Bounds);

            // Removing must clear MyControl and take the bar out of the list's controls.
            list.RemoveControlFromSubItem(subItem);
            Assert.Null(subItem.MyControl);
            Assert.DoesNotContain(bar, list.Controls.Cast<Control>());
        }
    }

    [Fact]
    public void PictureBoxCustomRaisesEventsFromItsParts() {
        // The three parts are sized 10×20, 7×8 after the resize below, and 3×3.
        PictureBoxCustom box = new PictureBoxCustom { ImageFirst = new Bitmap(10, 20), ImageSecond = new Bitmap(5, 5), ImageThird = new Bitmap(3, 3) };
        Control first = box.Controls[0], second = box.Controls[1], third = box.Controls[2];
        second.Size = new Size(7, 8);
        int clicks = 0;
        Point down = Point.Empty, move = Point.Empty;
        box.Click += delegate { clicks++; };
        box.MouseDown += delegate(object sender, MouseEventArgs e) { down = e.Location; };
        box.MouseMove += delegate(object sender, MouseEventArgs e) { move = e.Location; };

        Raise(third, "OnClick", EventArgs.Empty);
        Assert.Equal(1, clicks);
        // The same point (1,2) is expected back shifted by the summed size of the parts before the
        // one raising it: unchanged on the first, +10,+20 on the second, and +17,+28 (10+7, 20+8)
        // on the third.
        Raise(first, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 2, 0));
        Assert.Equal(new Point(1, 2), down);
        Raise(second, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 2, 0));
        Assert.Equal(new Point(11, 22), down);
        Raise(third, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 2, 0));
        Assert.Equal(new Point(18, 30), move);
    }

    [Fact]
    public void UtilsHelpers() {
        // 70 characters must come back shorter than 64 and still start with the first 58, while a
        // short text is returned unchanged.
        string truncated = Utils.TruncateNotifyTextOnDemand(new string('x', 70));
        Assert.True(truncated.Length < 64);
        Assert.StartsWith(new string('x', 58), truncated);
        Assert.Equal("short", Utils.TruncateNotifyTextOnDemand("short"));

        string file = Path.GetTempFileName();
        File.WriteAllText(file, "line one\nline two");
        Assert.Equal("line one\nline two", Utils.FileToString(file));

        StringWriter trace = new StringWriter();
        TextWriterTraceListener listener = new TextWriterTraceListener(trace);
        Trace.Listeners.Add(listener);
        LinkLabel link = new LinkLabel();
        // With true, the link is expected to stay unvisited and something must be written to
        // Trace.
        Utils.VisitLink(link, true);
        Trace.Listeners.Remove(listener);
        Assert.False(link.LinkVisited);
        Assert.NotEqual("", trace.ToString());

        bool stop = false;
        // stop is never set, so only AbortThread can end this loop. The spin below waits until the
        // thread is actually Running before checking it.
        Thread thread = new Thread(delegate() { while (!stop) { } });
        thread.Start();
        while (thread.ThreadState != System.Threading.ThreadState.Running) { }
        Assert.True(Utils.IsThreadRunning(thread));
        Utils.AbortThread(thread);
        Assert.True(thread.Join(5000));
        Assert.False(Utils.IsThreadRunning(thread));
        Assert.False(Utils.IsThreadRunning(null));
    }
}
