/*
 * Extends VideoTitle with the download details of one video, and Percents starts at 0. Like its
 * base it is Serializable, so these public fields are part of the serialized state.
 */
using System;
using System.Net;

namespace GlobalUtils {
    [Serializable]
    public class VideoInfo : VideoTitle {
        public VideoInfo(Uri youTubePage,string url, string title,long size,string ID, HttpStatusCode code, string description)
            : base(title, youTubePage,description) {
            this.URL = url;
            this.Size = size;
            this.ID = ID;
            StatusCode = code;
        }

        public long Downloaded;
        public HttpStatusCode StatusCode;
        public string URL;
        public long Size;
        public string ID;
        public int Percents = 0;
    }
}
