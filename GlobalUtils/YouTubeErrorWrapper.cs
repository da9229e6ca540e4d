/*
 * A YouTubeWrapper that carries an error message. VideoTitle returns the message given to the
 * constructor, and the other text properties declared here all return empty strings.
 */
namespace GlobalUtils {
    public class YouTubeErrorWrapper : YouTubeWrapper {
        private string message;

        public YouTubeErrorWrapper(string message) : base(){
            this.message = message;
        }
        public string VideoTitle {
            get { return this.message; }
        }

        public string VideoThumbnailUrl {
            get { return ""; }
        }

        public string Description {
            get { return ""; }
        }

        public string Published {
            get { return ""; }
        }

        public string Author {
            get { return ""; }
        }

        public string NumberOfViews {
            get { return ""; }
        }
    }
}
