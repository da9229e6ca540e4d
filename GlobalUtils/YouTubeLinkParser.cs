/*
 * Turns page links into YouTubeWrapper objects by resolving each one through UrlManager. A link
 * yields a wrapper only when it contains the encoded marker and resolves; otherwise its result is
 * null. Both batch methods return exactly one entry per input link, in input order.
 */
using System;

namespace GlobalUtils {
    public class YouTubeLinkParser {

        public static YouTubeWrapper ParseYouTubeLink(string url){
            if (url != null &&url.Contains(StringCodec.DecodeBase64("eQBvAHUAdAB1AGIAZQAuAGMAbwBtAC8AdwBhAHQAYwBoAA=="))){
                VideoUrls vinfo = UrlManager.GetVideoUrl(url);
                if (vinfo != null) { 
                    // RealUrl is replaced with the original link, so Create builds the wrapper's
                    // page Uri from it; new Uri throws if the link is not an absolute URI.
                    vinfo.RealUrl = url;
                    return Create(vinfo);
                }
            }
            return null;            
        }

        private static YouTubeWrapper Create(VideoUrls vUrls) {
            YouTubeWrapper yWrapper = new YouTubeWrapper();
            yWrapper.VideoTitle = vUrls.Title;
            yWrapper.YouTubePage = new Uri(vUrls.RealUrl);
            yWrapper.IDSimple = vUrls.Vid;
            return yWrapper;
        }

        public static YouTubeWrapper[] ParseYouTubeLinks(string[] links) {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            for (int i = 0; i < links.Length; ++i) {
                list.Add(ParseYouTubeLink(links[i]));
            }
            return (YouTubeWrapper[])list.ToArray(typeof(YouTubeWrapper));
        }

        public static YouTubeWrapper[] ParseYouTubeLinks(string linksRange) {            
            // StringSplitOptions.None keeps empty lines, and each one gives a null entry; a null
            // linksRange throws.
            string[] links = linksRange.Split(new String[]{Environment.NewLine},StringSplitOptions.None);
            return ParseYouTubeLinks(links);
        }
    }
}
