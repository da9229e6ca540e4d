/*
 * Holds a parsed video link: its title, watch page Uri and a simple ID string. MainForm turns each
 * holder into a VideoTitle and then a VideoInfo, passing only the title and page.
 */
using System;

namespace GlobalUtils {
    public class YouTubeWrapper {
        private string videoTitle;
        private Uri youTubePage;
        private string idSimple;

        public string VideoTitle {
            get { return this.videoTitle; }
            set { this.videoTitle = value; }
        }

        public Uri YouTubePage {
            get { return this.youTubePage; }
            set { this.youTubePage = value; }
        }

        public string IDSimple {
            get { return this.idSimple; }
            set { this.idSimple = value; }
        }
    }
}
