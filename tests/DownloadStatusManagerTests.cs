/*
 * Tests DownloadStatusManager against a list with the seven expected headers, a
 * TransfersInfoPanel, and the local server of the StandIn fixture. Each test builds a fresh form
 * with one row for the video "first", whose file is kept in the fixture's temp OutDir. The tests
 * check the row's column texts, its progress bar value and the panel's label texts. The Collection
 * attribute keeps xUnit from running these in parallel with other tests of that collection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using BLib1;
using GlobalUtils;
using Xunit;
using YouTubeStandIn;

[Collection("stand-in")]
public class DownloadStatusManagerTests : IDisposable {
    // the header texts that the manager matches: Title, Status, Size, Progress, Resume Support, Download Speed, Left
    static readonly string[] Headers = {
        "VABpAHQAbABlAA==", "UwB0AGEAdAB1AHMA", "UwBpAHoAZQA=", "UAByAG8AZwByAGUAcwBzAA==",
        "UgBlAHMAdQBtAGUAIABTAHUAcABwAG8AcgB0AA==", "RABvAHcAbgAgAFMAcABlAGUAZAA=", "TABlAGYAdAA=" };

    private readonly StandIn standIn;
    private readonly Form form = new Form();
    private readonly EXListView list = new EXListView();
    private readonly TransfersInfoPanel panel = new TransfersInfoPanel();
    private readonly DownloadStatusManager manager;
    private readonly VideoInfo info;
    private readonly ListViewItem item;

    /// <summary>
    /// xUnit passes in the collection's shared StandIn fixture.
    /// </summary>
    public DownloadStatusManagerTests(StandIn standIn) {
        this.standIn = standIn;
        foreach (string header in Headers)
            list.Columns.Add(new EXColumnHeader { Text = StringCodec.DecodeBase64(header), Width = 80 });
        form.Controls.Add(list);
        form.Controls.Add(panel);
        form.Show();
        manager = new DownloadStatusManager(list, panel);
        Globals.OutDir = StandIn.TempFolder();
        info = new VideoTitle("first", new Uri(StandInServer.WatchLink("first")), "").CreateVideoInfo();
        item = AddRow(info);
    }

    /// <summary>
    /// Builds a row the same way MainForm does, with column 3 holding the progress bar, and
    /// registers the video under its FileName.
    /// </summary>
    private ListViewItem AddRow(VideoInfo video) {
        EXListViewItem row = new EXListViewItem(video.Title) { Tag = video };
        for (int i = 1; i < Headers.Length; i++)
            row.SubItems.Add(i == 3 ? new EXControlListViewSubItem() : new ListViewItem.ListViewSubItem());
        list.Items.Add(row);
        list.AddControlToSubItem(new ProgressBar(), (EXControlListViewSubItem)row.SubItems[3], row);
        manager.tableVideosInfo[video.FileName] = video;
        return row;
    }

    private string Column(int index) {
        return item.SubItems[index].Text;
    }

    private int Progress() {
        return ((ProgressBar)((EXControlListViewSubItem)item.SubItems[3]).MyControl).Value;
    }

    private string[] PanelTexts() {
        return panel.Controls.Cast<Control>().Select(c => c.Text).ToArray();
    }

    public void Dispose() {
        form.Dispose();
    }

    /// <summary>
    /// Worked example: size 400000 with 100000 bytes on disk leaves 300000, so progress is 100000 /
    /// 400000 = 25 percent on both the bar and the VideoInfo. A PartialContent code shows one
    /// resume text, and OK shows another. Because the row is selected, the panel must show the
    /// bytes left, the file path and the URL.
    /// </summary>
    [Fact]
    public void UpdateVideoInfoShowsAPartlyDownloadedFile() {
        info.Size = 400000;
        info.StatusCode = HttpStatusCode.PartialContent;
        File.WriteAllBytes(info.FullFileName, new byte[100000]);
        item.Selected = true;
        manager.UpdateVideoInfo(info);

        Assert.Equal(DownloadStatusManager.GetSizeString(400000), Column(2));
        Assert.Equal(DownloadStatusManager.GetSizeString(300000), Column(6));
        Assert.Equal(StringCodec.DecodeBase64("UwB1AHAAcABvAHIAdABlAGQA"), Column(4));
        Assert.Equal(25, Progress());
        Assert.Equal(25, info.Percents);
        Assert.Contains(DownloadStatusManager.GetSizeString(300000), PanelTexts());
        Assert.Contains(info.FullFileName, PanelTexts());
        Assert.Contains(info.URL, PanelTexts());

        info.StatusCode = HttpStatusCode.OK;
        manager.UpdateVideoInfo(info);
        Assert.Equal(StringCodec.DecodeBase64("TgBvAHQAIABTAHUAcABwAG8AcgB0AGUAZAA="), Column(4));
    }

    /// <summary>
    /// Download runs synchronously, so every event is handled on this thread and the row's status
    /// is recorded after each one. The first recorded status must be Downloading and the last
    /// Finished, with the bar at 100.
    /// </summary>
    [Fact]
    public void DownloadEventsTakeTheRowToFinished() {
        FileDownloader downloader = new FileDownloader();
        ArrayList seen = new ArrayList();
        DownloadProgressHandler update = delegate(object sender, DownloadEventArgs e) {
            manager.UpdateStatus(e);
            seen.Add(manager.GetStatusFromItem(item));
        };
        downloader.StateChanged += update;
        downloader.ProgressChanged += update;
        downloader.FileDownloaded += update;
        downloader.CorruptionOcured += update;
        item.Selected = true;

        downloader.Download(info.URL, info.FullFileName, new Hashtable());
        Assert.Equal(EnumStatus.Downloading, seen[0]);
        Assert.Equal(EnumStatus.Finished, seen[seen.Count - 1]);
        Assert.Equal(EnumStatus.Finished, info.Status);
        Assert.Equal(100, Progress());
        Assert.Contains(EnumStatusStrings.GetString(EnumStatus.Finished), PanelTexts());

        // An unknown id fails, but its events name the .tmp file, which has no row, so the row
        // stays Finished. The next failure names the row's own file and turns the row to Failed.
        downloader.Download(info.URL.Replace("first", "unknown"), info.FullFileName + ".tmp", new Hashtable());
        Assert.Equal(EnumStatus.Finished, seen[seen.Count - 1]);
        File.Delete(info.FullFileName);
        downloader.Download(info.URL.Replace("first", "unknown"), info.FullFileName, new Hashtable());
        Assert.Equal(EnumStatus.Failed, seen[seen.Count - 1]);
    }

    /// <summary>
    /// Worked example: the 10 percent event sets the row up with 1000 bytes on disk; appending 5000
    /// makes 6000. One CalculateSpeed call must then show 10000 - 6000 = 4000 bytes left and move
    /// ElapsedTime from 0 to 1. Four seconds left matches 4000 bytes at the shown 1000 per second.
    /// </summary>
    [Fact]
    public void CalculateSpeedShowsSpeedAndWhatIsLeft() {
        info.Size = 10000;
        info.Status = EnumStatus.Downloading;
        info.ElapsedTime = 0;
        File.WriteAllBytes(info.FullFileName, new byte[1000]);
        manager.UpdateStatus(new DownloadEventArgs(10, info.FullFileName));
        item.Selected = true;
        using (FileStream file = new FileStream(info.FullFileName, FileMode.Append)) {
            file.Write(new byte[5000], 0, 5000);
        }
        manager.CalculateSpeed();

        Assert.Equal(DownloadStatusManager.GetSizeString(1000) + StringCodec.DecodeBase64("LwAgAHMAZQBjAA=="), Column(5));
        Assert.Equal(DownloadStatusManager.GetSizeString(4000), Column(6));
        Assert.Equal(6000, info.Downloaded);
        Assert.Equal(1, info.ElapsedTime);
        Assert.Contains(DownloadStatusManager.GetTimeString(4), PanelTexts());
        Assert.Contains(DownloadStatusManager.GetTimeString(1), PanelTexts());
    }

    [Fact]
    public void SetItemStatusGetStatusFromItemAndFindItemAgree() {
        // FindItem matches the row title and returns null for a title with no row.
        Assert.Same(item, manager.FindItem(info.Title));
        Assert.Null(manager.FindItem("nothing"));
        Assert.Equal(EnumStatus.None, manager.GetStatusFromItem(item));
        foreach (EnumStatus status in Enum.GetValues(typeof(EnumStatus))) {
            // SetItemStatus given "fi:rst" is expected to reach the row titled "first". Each
            // status must also survive a round trip through EnumStatusStrings.
            manager.SetItemStatus("fi:rst", status);
            Assert.Equal(status, manager.GetStatusFromItem(manager.FindItem("first")));
            Assert.Equal(status, EnumStatusStrings.GetStatus(EnumStatusStrings.GetString(status)));
        }
        info.ElapsedTime = 5;
        // Setting Finished on the VideoInfo is expected to reset its ElapsedTime to 0.
        manager.SetItemStatus(info, EnumStatus.Finished);
        Assert.Equal(0, info.ElapsedTime);
    }

    [Fact]
    public void SizeAndTimeStringsGiveTheirUnits() {
        // Each size shows a whole number with a unit suffix: 3 × 1048576 gives 3 and 2048 gives 2,
        // while 0 gives a text with no number at all.
        Assert.Equal("3" + StringCodec.DecodeBase64("IABNAGIA"), DownloadStatusManager.GetSizeString(3 * 1048576));
        Assert.Equal("2" + StringCodec.DecodeBase64("IABLAGIA"), DownloadStatusManager.GetSizeString(2048));
        Assert.Equal("5" + StringCodec.DecodeBase64("IABiAA=="), DownloadStatusManager.GetSizeString(5));
        Assert.Equal(StringCodec.DecodeBase64("LQA="), DownloadStatusManager.GetSizeString(0));
        // 3661 s is 1 h 1 min 1 s, and 2 days 3 h 7 s gives 2 and 3. In both only the two leading
        // units appear and the seconds are dropped; a negative time gives an empty string.
        Assert.Equal("1" + StringCodec.DecodeBase64("aAAgAA==") + "1" + StringCodec.DecodeBase64("bQAgAA=="), DownloadStatusManager.GetTimeString(3661));
        Assert.Equal("2" + StringCodec.DecodeBase64("ZAAgAA==") + "3" + StringCodec.DecodeBase64("aAAgAA=="), DownloadStatusManager.GetTimeString(2 * 86400 + 3 * 3600 + 7));
        Assert.Equal("", DownloadStatusManager.GetTimeString(-1));
    }
}
