// Example host for the three parts: downloads the watch links given on its command line into a folder,
// showing each download in an EXListView and a TransfersInfoPanel. It closes once every download has ended.
// Usage: mono Example.exe OUTDIR LINK...
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BLib1;
using GlobalUtils;

namespace Example {
    /// <summary>
    /// Worker threads never touch the controls. Every manager call runs on the UI thread: from the
    /// constructor, Shown, the WinForms timer, or events marshalled by OnDownloadEvent.
    /// </summary>
    public class MainForm : Form {
        // the header texts that DownloadStatusManager matches: Title, Status, Size, Progress, Resume Support, Download Speed, Left
        static readonly string[] Headers = {
            "VABpAHQAbABlAA==", "UwB0AGEAdAB1AHMA", "UwBpAHoAZQA=", "UAByAG8AZwByAGUAcwBzAA==",
            "UgBlAHMAdQBtAGUAIABTAHUAcABwAG8AcgB0AA==", "RABvAHcAbgAgAFMAcABlAGUAZAA=", "TABlAGYAdAA=" };
        /// <summary>
        /// Index of the sub item that holds a progress bar; it must match the fourth entry of
        /// Headers and is used both to build rows and to attach the bar.
        /// </summary>
        const int ProgressColumn = 3;

        private readonly EXListView list = new EXListView();
        private readonly TransfersInfoPanel panel = new TransfersInfoPanel();
        private readonly DownloadStatusManager manager;
        private readonly ArrayList videos = new ArrayList();
        /// <summary>
        /// One Hashtable handed to every downloader thread; nothing in this form adds to it.
        /// </summary>
        private readonly Hashtable cancelEvents = new Hashtable();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        [STAThread]
        public static void Main(string[] args) {
            // args[0] is the output folder and must be given. GetFullPath plus the separator keeps
            // OutDir ending with a separator, as Globals expects.
            Globals.OutDir = Path.GetFullPath(args[0]) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Globals.OutDir);
            string[] links = new string[args.Length - 1];
            // Everything after the folder is a link, so with only a folder the list starts empty.
            Array.Copy(args, 1, links, 0, links.Length);
            Application.Run(new MainForm(YouTubeLinkParser.ParseYouTubeLinks(links)));
        }

        public MainForm(YouTubeWrapper[] wrappers) {
            ClientSize = new Size(860, 480);
            GeneralOptions options = new GeneralOptions(Application.ProductName);
            options.Load();
            // A stored Width of 0 means no saved bounds, so the default size and position are
            // kept.
            if (options.Width > 0) {
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle(options.X, options.Y, options.Width, options.Height);
                if (options.FullScreen)
                    WindowState = FormWindowState.Maximized;
            }
            // Saves through a second GeneralOptions built from this form, so the bounds and window
            // state at closing are what get written.
            FormClosing += delegate { new GeneralOptions(this, Application.ProductName).Save(); };

            list.Dock = DockStyle.Fill;
            foreach (string header in Headers)
                list.Columns.Add(new EXColumnHeader { Text = StringCodec.DecodeBase64(header), Width = 120 });
            panel.Dock = DockStyle.Bottom;
            panel.Height = 240;
            Controls.Add(list);
            Controls.Add(panel);
            manager = new DownloadStatusManager(list, panel);

            foreach (YouTubeWrapper wrapper in wrappers) {
                // Null wrappers and null VideoInfo results are skipped and get no row.
                VideoInfo video = wrapper == null ? null : new VideoTitle(wrapper.VideoTitle, wrapper.YouTubePage, "").CreateVideoInfo();
                if (video != null)
                    AddVideo(video);
            }

            timer.Interval = 1000;
            timer.Tick += delegate { manager.CalculateSpeed(); };
            timer.Start();
            // Downloads start on Shown so the rows and bars exist and the window handle is created
            // before any worker thread calls BeginInvoke, which needs that handle.
            Shown += delegate { StartDownloads(); };
        }

        private void AddVideo(VideoInfo video) {
            EXListViewItem item = new EXListViewItem(video.Title) { Tag = video };
            // Column 0 is the item's own text, so sub items are added for columns 1 to 6. Only
            // ProgressColumn gets an EXControlListViewSubItem, the type AddControlToSubItem takes.
            for (int i = 1; i < Headers.Length; i++)
                item.SubItems.Add(i == ProgressColumn ? new EXControlListViewSubItem() : new ListViewItem.ListViewSubItem());
            list.Items.Add(item);
            item.Selected = list.Items.Count == 1;
            list.AddControlToSubItem(new ProgressBar(), (EXControlListViewSubItem)item.SubItems[ProgressColumn], item);
            manager.tableVideosInfo[video.FileName] = video;
            videos.Add(video);
        }

        private void StartDownloads() {
            foreach (VideoInfo video in videos) {
                // A fresh local per iteration, so each thread's delegate captures its own video.
                VideoInfo toDownload = video;
                manager.UpdateVideoInfo(video);
                FileDownloader downloader = new FileDownloader();
                downloader.StateChanged += OnDownloadEvent;
                downloader.ProgressChanged += OnDownloadEvent;
                downloader.FileDownloaded += OnDownloadEvent;
                downloader.CorruptionOcured += OnDownloadEvent;
                // Download blocks until the transfer ends, so each runs on its own thread.
                // IsBackground lets the process exit when the form closes while threads still run.
                new Thread(delegate() { downloader.Download(toDownload.URL, toDownload.FullFileName, cancelEvents); }) { IsBackground = true }.Start();
            }
        }

        // hands each event of a download thread to the manager on the UI thread
        private void OnDownloadEvent(object sender, DownloadEventArgs e) {
            // BeginInvoke queues the work on the UI thread without waiting, so the download thread
            // is not held up by drawing.
            BeginInvoke(new MethodInvoker(delegate {
                manager.UpdateStatus(e);
                CloseWhenAllEnded();
            }));
        }

        /// <summary>
        /// Returns at the first video not yet Finished or Failed. Once all have ended, it prints
        /// each file's status and closes the form, which also saves the options. With no videos no
        /// events arrive, so the form stays open.
        /// </summary>
        private void CloseWhenAllEnded() {
            foreach (VideoInfo video in videos) {
                if (video.Status != EnumStatus.Finished && video.Status != EnumStatus.Failed)
                    return;
            }
            foreach (VideoInfo video in videos)
                Console.WriteLine(video.FullFileName + ": " + EnumStatusStrings.GetString(video.Status));
            Close();
        }
    }
}
