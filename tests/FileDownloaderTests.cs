using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GlobalUtils;
using Xunit;
using YouTubeStandIn;

[Collection("stand-in")]
public class FileDownloaderTests {
    private readonly StandIn standIn;
    private readonly string url;
    private readonly string file = StandIn.TempFolder() + "first.swf";
    /// <summary>
    /// Keyed by the target's bare file name (here first.swf), as the cancel test shows; left empty,
    /// nothing cancels.
    /// </summary>
    private readonly Hashtable cancels = new Hashtable();
    private readonly FileDownloader downloader = new FileDownloader();
    private readonly List<int> percents = new List<int>();
    private readonly List<StatusChangingID> events = new List<StatusChangingID>();

    public FileDownloaderTests(StandIn standIn) {
        this.standIn = standIn;
        url = UrlManager.GetVideoUrl(StandInServer.WatchLink("first")).RealUrl;
        downloader.ProgressChanged += delegate(object sender, DownloadEventArgs e) { percents.Add(e.PercentDone); };
        downloader.StateChanged += delegate(object sender, DownloadEventArgs e) { events.Add(e.ID); };
        downloader.FileDownloaded += delegate(object sender, DownloadEventArgs e) { events.Add(e.ID); };
        downloader.CorruptionOcured += delegate(object sender, DownloadEventArgs e) {
            Assert.Equal(file, e.Filename);
            events.Add(e.ID);
        };
    }

    [Fact]
    public void DownloadsAWholeFile() {
        downloader.Download(url, file, cancels);
        Assert.Equal(standIn.First, File.ReadAllBytes(file));
        Assert.Equal(new[] { StatusChangingID.StartDownload, StatusChangingID.Downloaded }, events.ToArray());
        Assert.True(percents[0] < 5);
        Assert.Equal(100, percents[percents.Count - 1]);
    }

    [Fact]
    public void ResumesAPartialFile() {
        byte[] part = new byte[200000];
        System.Array.Copy(standIn.First, part, part.Length);
        File.WriteAllBytes(file, part);
        downloader.Download(url, file, cancels);
        Assert.Equal(standIn.First, File.ReadAllBytes(file));
        // 200000 of 300000 bytes already on disk is about 66.7 percent, so the first report must
        // count them rather than restart from zero.
        Assert.True(percents[0] >= 66, "the first progress counts the bytes that were there");
        Assert.Equal(StatusChangingID.Downloaded, events[events.Count - 1]);
    }

    [Fact]
    public void ACancelEventStopsTheDownload() {
        ManualResetEvent cancel = new ManualResetEvent(false);
        cancels[Path.GetFileName(file)] = cancel;
        // Sets the event on the first progress report, so the download stops early: no Downloaded
        // event, and a file shorter than 300000 bytes.
        downloader.ProgressChanged += delegate { cancel.Set(); };
        downloader.Download(url, file, cancels);
        Assert.Equal(new[] { StatusChangingID.StartDownload }, events.ToArray());
        Assert.True(new FileInfo(file).Length < standIn.First.Length);
    }

    [Fact]
    public void AMissingFileOrServerOrACutAnswerFails() {
        downloader.Download(url.Replace("first", "unknown"), file, cancels);
        downloader.Download("http://127.0.0.1:" + StandIn.FreePort() + "/first.flv", file, cancels);
        // Serves four bytes under a declared length of eight and then aborts, so this download
        // starts before failing, while the first two fail without starting.
        downloader.Download(StandIn.ServeOnce("half", 8), file, cancels);
        Assert.Equal(new[] { StatusChangingID.Failed, StatusChangingID.Failed, StatusChangingID.StartDownload, StatusChangingID.Failed }, events.ToArray());
        Assert.Equal(StatusChangingID.Failure, events[0]);
    }
}
