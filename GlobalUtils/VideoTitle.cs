/*
 * Holds a video's title, page link, description, status and elapsed time, derives output file
 * names from the title, and averages download speed over the last five samples. Each time Title is
 * set, the value goes through FileChecker before it is stored, so the file names come from the
 * cleaned text. The speed buffer is not serialized and is rebuilt on first use after
 * deserialization. CreateVideoInfo builds a VideoInfo from the page link, or returns null when the
 * link cannot be resolved.
 */
using System;

namespace GlobalUtils {
    [Serializable]
    public class VideoTitle {
        #region Private params

        private const int bufferSize = 5;

        private Uri  _youTubePage;
        private  string _title = "";
        private string _description = "";
        private long _elapsedTime = -1;
        private EnumStatus _status = EnumStatus.None;

        //buffer
        [NonSerialized]
        private int[] seconds = new int[bufferSize];
        /// <summary>
        /// After deserialization currentIndex is 0 and seconds is null, which is why CalculateSpeed
        /// checks seconds first.
        /// </summary>
        [NonSerialized]
        private int currentIndex = 0;

        #endregion

        #region Constructors and functions

        public VideoTitle(string title, Uri youTubePage,string description) {
            Title = title;
            YouTubePage = youTubePage;
            Description = description;
        }

        public string Description {
            get {
                return _description;
            }
            set {
                _description = value;
            }
        }

        public Uri YouTubePage {
            get {
                return _youTubePage;
            }
            set {
                _youTubePage = value;
            }
        }

        public string Title {
            get {
                return _title;
            }
            set {
                _title = FileChecker.DeleteInvalidChars(value);
            }
        }

        public string FileName {
            get {
                return FileChecker.ToFile(Title);
            }
        }

        public string FullFileName {
            get {
                // Plain string concatenation, so any path separator must already end
                // Globals.OutDir.
                return (Globals.OutDir + FileName);
            }
        }

        public long ElapsedTime {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }

        public EnumStatus Status {
            get {
                return _status;
            }
            set {
                _status = value;
            }
        }

        public VideoInfo CreateVideoInfo() {
            VideoUrls res = UrlManager.GetVideoUrl(YouTubePage.ToString());
            VideoInfo vi=null;            
            if (res != null) {
                // The page link stays the page, the resolved URL goes to URL and the Vid to ID,
                // with size -1 and status code 0.
                vi = new VideoInfo(YouTubePage, res.RealUrl, Title, -1, res.Vid, 0, Description);
            }
            return vi;
        }

        /// <summary>
        /// Stores the given speed sample and returns the average of the buffered samples.
        /// </summary>
        public int CalculateSpeed(int perSecond) {
            if (seconds == null)
                seconds = new int[bufferSize];

            seconds[GetNextIndex()] = perSecond;
            return GetBufferAverage();
        }

        /// <summary>
        /// Increments before wrapping, so the first sample goes into slot 1 and slot 0 is filled on
        /// the fifth call; any index outside 0 to 4 resets to 0.
        /// </summary>
        private int GetNextIndex(){
            currentIndex++;
            if (currentIndex < 0 || currentIndex >= bufferSize) {
                currentIndex = 0;
            }
            return currentIndex;
        }

        /// <summary>
        /// Always divides by five and counts empty slots as zero, with integer truncation; a first
        /// sample of 100 gives 20, and samples 100 and 101 give 40.
        /// </summary>
        private int GetBufferAverage() {
            int sum = 0;
            for (int i = 0; i < bufferSize; ++i) {
                sum += seconds[i];
            }
            sum /= bufferSize;
            return sum;
        }
        #endregion
    }
}
