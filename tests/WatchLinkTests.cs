using System;
using System.Collections;
using System.IO;
using GlobalUtils;
using Xunit;
using YouTubeStandIn;

[Collection("stand-in")]
public class WatchLinkTests {
    private readonly StandIn standIn;

    public WatchLinkTests(StandIn standIn) {
        this.standIn = standIn;
    }

    [Fact]
    public void WatchLinksBecomeWrappersAndOtherSitesNull() {
        YouTubeWrapper[] wrappers = YouTubeLinkParser.ParseYouTubeLinks(
            StandInServer.WatchLink("first") + Environment.NewLine + StandInServer.WatchLink("second"));
        // One wrapper per line, in the order given.
        Assert.Equal(2, wrappers.Length);
        Assert.Equal("first.flv", wrappers[0].VideoTitle);
        Assert.Equal("first", wrappers[0].IDSimple);
        Assert.Equal("second.flv", wrappers[1].VideoTitle);
        Assert.Equal(new Uri(StandInServer.WatchLink("second")), wrappers[1].YouTubePage);

        Assert.Null(YouTubeLinkParser.ParseYouTubeLink("http://example.org/watch?v=first"));
        Assert.Null(YouTubeLinkParser.ParseYouTubeLink(StandInServer.WatchLink("unknown")));

        // pages that lack the watch page's markers, or whose part between them lacks the id, the size or the title
        string start = StringCodec.DecodeBase64("LABjAG8AbgB0AGUAbgB0ACwA"), end = StringCodec.DecodeBase64("OwA=");
        string id = StringCodec.DecodeBase64("IgA=") + "first" + StringCodec.DecodeBase64("JgA=");
        string size = StringCodec.DecodeBase64("IAA=") + "1" + StringCodec.DecodeBase64("JgB0AA==") + "first" + StringCodec.DecodeBase64("JgA=");
        // Each page is served once on loopback and fed straight to GetVideoUrl, which must return
        // null for all five.
        foreach (string page in new[] { "<p></p>", start + id, start + end, start + id + end, start + id + size + end })
            Assert.Null(UrlManager.GetVideoUrl(StandIn.ServeOnce(page)));
    }

    [Fact]
    public void VideoInfoUrlDownloadsTheVideo() {
        // Points the static OutDir at a fresh temp folder before the video info is built.
        Globals.OutDir = StandIn.TempFolder();
        VideoTitle title = new VideoTitle("first", new Uri(StandInServer.WatchLink("first")), "");
        VideoInfo info = title.CreateVideoInfo();
        Assert.Equal("first", info.ID);

        new FileDownloader().Download(info.URL, info.FullFileName, new Hashtable());
        Assert.Equal(standIn.First, File.ReadAllBytes(info.FullFileName));

        Assert.Null(new VideoTitle("x", new Uri(StandInServer.WatchLink("unknown")), "").CreateVideoInfo());
    }

    [Fact]
    public void FileNamesAreTitlesWithTheExtensionAdded() {
        string title = "a <b>: c.d";
        string file = FileChecker.ToFile(title);
        Assert.Equal(FileChecker.DeleteInvalidChars(title), FileChecker.FromFile(file));
        // The cleaned title plus four characters for the added extension.
        Assert.Equal(FileChecker.DeleteInvalidChars(title).Length + 4, file.Length);
    }
}
