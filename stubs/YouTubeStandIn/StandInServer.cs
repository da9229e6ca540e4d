// STAND-IN for YouTube's server, which can't be reached from here; not part of the product.
// It serves the video files of one folder. A watch link with ?v=ID gets a page built from the file
// whose name without extension is ID, in the form that UrlManager.GetVideoUrlInCustomWay parses;
// the get_video link that UrlManager builds from that page gets the file's bytes (206 for a Range).
// Anything else gets 404. Clients reach it as youtube.com with http_proxy=http://127.0.0.1:PORT.
// Usage: mono YouTubeStandIn.exe FOLDER [PORT]   (it prints the watch link of each file)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace YouTubeStandIn {
    public class StandInServer {
        // UrlManager's own markers, read through the same decoder
        static readonly string PageStart = StringCodec.DecodeBase64("LABjAG8AbgB0AGUAbgB0ACwA");
        static readonly string PageEnd = StringCodec.DecodeBase64("OwA=");
        static readonly string IdMark = StringCodec.DecodeBase64("IgA=");
        static readonly string PartEnd = StringCodec.DecodeBase64("JgA=");
        static readonly string FormatMark = StringCodec.DecodeBase64("IAA=");
        static readonly string TokenMark = StringCodec.DecodeBase64("JgB0AA==");
        static readonly string TitleMark = StringCodec.DecodeBase64("LABhAG0AcABwAD0A");
        static readonly string VideoPath = new Uri(StringCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwB5AG8AdQB0AHUAYgBlAC4AYwBvAG0ALwBnAGUAdABfAHYAaQBkAGUAbwA/AA==")).AbsolutePath;
        static readonly string WatchPath = new Uri(WatchLink("")).AbsolutePath;

        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public StandInServer(string folder, int port) {
            this.folder = folder;
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public static void Main(string[] args) {
            int port = args.Length > 1 ? int.Parse(args[1]) : 8642;
            new StandInServer(args[0], port).Start();
            Console.WriteLine("YouTube stand-in on port " + port + ", serving:");
            foreach (string file in Directory.GetFiles(args[0]))
                Console.WriteLine(WatchLink(Path.GetFileNameWithoutExtension(file)));
            Thread.Sleep(Timeout.Infinite);
        }

        // the watch link of a file of the folder, as a client asks for it
        public static string WatchLink(string id) {
            return Uri.UriSchemeHttp + Uri.SchemeDelimiter + StringCodec.DecodeBase64("eQBvAHUAdAB1AGIAZQAuAGMAbwBtAC8AdwBhAHQAYwBoAA==") + "?v=" + id;
        }

        public void Start() {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop() {
            listener.Close();
        }

        private void Listen() {
            while (listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = listener.GetContext();
                } catch (Exception) {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
            }
        }

        private void Answer(HttpListenerContext context) {
            HttpListenerResponse response = context.Response;
            try {
                Uri url = context.Request.Url;
                string query = Uri.UnescapeDataString(url.Query);
                string file = url.AbsolutePath == WatchPath ? FindFile(context.Request.QueryString["v"]) : null;
                if (file != null) {
                    SendPage(response, Path.GetFileNameWithoutExtension(file), file);
                } else if (url.AbsolutePath == VideoPath && query.IndexOf(IdMark) >= 0 && query.IndexOf(FormatMark) > query.IndexOf(IdMark)) {
                    int start = query.IndexOf(IdMark) + IdMark.Length;
                    file = FindFile(query.Substring(start, query.IndexOf(FormatMark) - start));
                    if (file == null)
                        response.StatusCode = 404;
                    else
                        SendFile(response, file, context.Request.Headers["Range"]);
                } else {
                    response.StatusCode = 404;
                }
                response.Close();
            } catch (Exception) {
                response.Abort(); // the client went away, or the file can't be read
            }
        }

        // the file of the folder whose name without extension is id
        private string FindFile(string id) {
            if (string.IsNullOrEmpty(id))
                return null;
            foreach (string file in Directory.GetFiles(folder)) {
                if (Path.GetFileNameWithoutExtension(file) == id)
                    return file;
            }
            return null;
        }

        // the page names the video's id, its size, a token and its title (the file's name)
        private void SendPage(HttpListenerResponse response, string id, string file) {
            string page = PageStart + IdMark + id + PartEnd + FormatMark + new FileInfo(file).Length + TokenMark + id + PartEnd
                + TitleMark + IdMark + Path.GetFileName(file) + IdMark + PageEnd;
            byte[] bytes = Encoding.UTF8.GetBytes(page);
            response.ContentType = "text/html; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private void SendFile(HttpListenerResponse response, string file, string range) {
            byte[] bytes = File.ReadAllBytes(file);
            long start = 0;
            if (range != null && range.StartsWith("bytes=")) {
                start = long.Parse(range.Substring(6).Split('-')[0]);
                if (start >= bytes.Length) {
                    response.StatusCode = 416;
                    return;
                }
                response.StatusCode = 206;
                response.AddHeader("Content-Range", "bytes " + start + "-" + (bytes.Length - 1) + "/" + bytes.Length);
            }
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length - start;
            response.OutputStream.Write(bytes, (int)start, (int)(bytes.Length - start));
        }
    }
}
