/*
 * Resolves a video page link into a VideoUrls record by posting to the page and cutting pieces out
 * of the returned text. GetVideoUrl forwards to GetVideoUrlInCustomWay, which calls GetPage and
 * then searches the text for a chain of encoded markers. If any marker is missing, the method
 * returns null instead of throwing. GetPage does not throw either: on failure it returns a decoded
 * prefix followed by the exception message. ReadFully stands apart and reads a whole stream into a
 * byte array.
 */
using System;
using System.IO;
using System.Net;

namespace GlobalUtils {
    public class UrlManager {
        public static VideoUrls GetVideoUrl(string videoURL) {
            return GetVideoUrlInCustomWay(videoURL);
        }

        private static VideoUrls GetVideoUrlInCustomWay(string origLink) {
            string strPage = GetPage(origLink);
            // A page that contains the encoded error marker yields null without being parsed.
            if (strPage.IndexOf(StringCodec.DecodeBase64("RQByAHIAbwByADoA")) < 0) {
                #region StringToVid

                int startIndex = 0, endIndex = 0;
                string startMarker = StringCodec.DecodeBase64("LABjAG8AbgB0AGUAbgB0ACwA");
                string otherStartMarker = StringCodec.DecodeBase64("LABjAG8AbgB0AGUAbgB0AD0A");

                string endMarker = StringCodec.DecodeBase64("OwA=");
                
                // Looks for the first start marker and falls back to the second, ignoring case in
                // both searches; the end marker is searched only from the start that was found.
                startIndex = strPage.IndexOf(startMarker,StringComparison.CurrentCultureIgnoreCase);
                if (startIndex == -1) startIndex = strPage.IndexOf(otherStartMarker,StringComparison.CurrentCultureIgnoreCase);
                if (startIndex == -1) return null;
                endIndex = strPage.IndexOf(endMarker, startIndex, StringComparison.CurrentCultureIgnoreCase);
                if (endIndex == -1) return null;

                // The section always skips startMarker's length, including when it was the second
                // start marker that matched.
                string videoPart = strPage.Substring(startIndex + startMarker.Length, endIndex - (startIndex + startMarker.Length));

                // The ID starts at the first occurrence of one marker, with that marker included,
                // and stops just before the next separator marker after it. The included marker is
                // removed again when the Vid is built below.
                if (videoPart.IndexOf(StringCodec.DecodeBase64("IgA=")) < 0 || videoPart.IndexOf(StringCodec.DecodeBase64("JgA="), videoPart.IndexOf(StringCodec.DecodeBase64("IgA="))) < 0) return null;
                string realVideoID = videoPart.Substring(videoPart.IndexOf(StringCodec.DecodeBase64("IgA=")), (videoPart.IndexOf(StringCodec.DecodeBase64("JgA="), videoPart.IndexOf(StringCodec.DecodeBase64("IgA="))) - (videoPart.IndexOf(StringCodec.DecodeBase64("IgA=")))));
                
                // The next two pieces are cut the same way. Each starts at its own marker and ends
                // before the first separator found at least one character after that start, so a
                // piece cannot end at its own first character.
                if (videoPart.IndexOf(StringCodec.DecodeBase64("IAA=")) < 0 || videoPart.IndexOf(StringCodec.DecodeBase64("JgA="), videoPart.IndexOf(StringCodec.DecodeBase64("IAA=")) + 1) < 0) return null;
                string fmtid = videoPart.Substring(videoPart.IndexOf(StringCodec.DecodeBase64("IAA=")), (videoPart.IndexOf(StringCodec.DecodeBase64("JgA="), videoPart.IndexOf(StringCodec.DecodeBase64("IAA=")) + 1) - (videoPart.IndexOf(StringCodec.DecodeBase64("IAA=")))));
                if (videoPart.IndexOf(StringCodec.DecodeBase64("JgB0AA==")) < 0 || videoPart.IndexOf(StringCodec.DecodeBase64("JgA="), videoPart.IndexOf(StringCodec.DecodeBase64("JgB0AA==")) + 1) < 0) return null;
                string sqid = videoPart.Substring(videoPart.IndexOf(StringCodec.DecodeBase64("JgB0AA==")), (videoPart.IndexOf(StringCodec.DecodeBase64("JgA="), videoPart.IndexOf(StringCodec.DecodeBase64("JgB0AA==")) + 1) - videoPart.IndexOf(StringCodec.DecodeBase64("JgB0AA=="))));

                #region Get title
                // The title begins 7 characters after its marker and runs to the end of the
                // section, with the section's last character dropped.
                int pos = videoPart.IndexOf(StringCodec.DecodeBase64("LABhAG0AcABwAD0A"));
                if (pos < 0) return null;
                string title = videoPart.Substring(pos + 7);
                title = title.Substring(0, title.Length - 1);
                #endregion

                // Joins a decoded base with the ID, fmtid and sqid pieces in that order; here the
                // ID still carries its leading marker.
                string realUrl = StringCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwB5AG8AdQB0AHUAYgBlAC4AYwBvAG0ALwBnAGUAdABfAHYAaQBkAGUAbwA/AA==") + realVideoID + fmtid + sqid;

                #endregion

                return new VideoUrls(realUrl, realVideoID.Replace(StringCodec.DecodeBase64("IgA="), ""), title);
            }
            return null;
        }

        /// <summary>
        /// Sends a POST with a fixed body and an encoded content type, and returns the whole
        /// response as text.
        /// </summary>
        private static string GetPage(string link) {
            string strPage;
            try {
                string poststr = StringCodec.DecodeBase64("dwBoAGUAcgBlAD0ANAA2ADAAMwA4AA==");
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(link);
                webRequest.Method = StringCodec.DecodeBase64("UABPAFMAVAA=");
                // ContentLength must be set before GetRequestStream is called; here it is the
                // body's character count.
                webRequest.ContentLength = poststr.Length;
                webRequest.ContentType = StringCodec.DecodeBase64("YQBwAHAAbABpAGMAYQB0AGkAbwBuAC8AeAAtAHcAdwB3AC0AZgBvAHIAbQAtAHUAcgBsAGUAbgBjAG8AZABlAGQA");

                // Disposing the writer closes the request stream, which must happen before
                // GetResponse sends the request.
                using (StreamWriter requestWriter = new StreamWriter(webRequest.GetRequestStream()))
                    requestWriter.Write(poststr);

                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse()) {
                    Stream webStream = webResponse.GetResponseStream();
                    using (StreamReader responseReader = new StreamReader(webStream))
                        strPage = responseReader.ReadToEnd();
                }
            }catch (Exception ex) {
                // Any exception, including a WebException that GetResponse throws for an HTTP
                // error status, becomes a decoded prefix plus the exception's message.
                strPage = StringCodec.DecodeBase64("RQByAHIAbwByADoAIAA=") + ex.Message.ToString();
            }
            return strPage;
        }

        /// <summary>
        /// Needs a stream that reports Length, and reads from its current position until the buffer
        /// is full or Read returns 0. If the stream ends early, the rest of the buffer stays zero.
        /// For example, a 10-byte stream read as 4 bytes and then 6 bytes ends with offset 10.
        /// </summary>
        public static Byte[] ReadFully(Stream stream) {
            Byte[] buffer = new Byte[stream.Length];
            int offset = 0, read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
                offset += read;
            return buffer;            
        }
    }
}
