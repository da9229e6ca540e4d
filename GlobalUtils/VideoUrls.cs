/*
 * Plain holder for a resolved video URL, its Vid and its title, all set by the constructor.
 */
namespace GlobalUtils {
    public class VideoUrls {
        public string RealUrl;
        public string Vid;
        public string Title;

        public VideoUrls(string realUrl, string vid, string title) {
            RealUrl = realUrl;
            Vid = vid;
            Title = title;
        }
    }
}
