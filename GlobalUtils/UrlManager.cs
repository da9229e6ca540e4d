using System;
using System.IO;
using System.Net;

namespace GlobalUtils {
    public class UrlManager {
        public static VideoUrls GetVideoUrl(string videoURL) {
            VideoUrls vUrl = GetVideoUrlInCustomWay(videoURL);
            return vUrl;
        }

        private static VideoUrls GetVideoUrlInCustomWay(string origLink) {
            string toReturn="";
            string strPage = GetPage(origLink);
            if (strPage.IndexOf(StringCodec.DecodeBase64("RQByAHIAbwByADoA")) < 0) {
                #region StringToVid

                int startIndex = 0, len = 0;
                string a = StringCodec.DecodeBase64("LABjAG8AbgB0AGUAbgB0ACwA");
                string b = StringCodec.DecodeBase64("LABjAG8AbgB0AGUAbgB0AD0A");

                string end = StringCodec.DecodeBase64("OwA=");
                
                startIndex = strPage.IndexOf(a,StringComparison.CurrentCultureIgnoreCase);
                if (startIndex == -1) startIndex = strPage.IndexOf(b,StringComparison.CurrentCultureIgnoreCase);
                if (startIndex == -1) return null;
                len = strPage.IndexOf(end, startIndex, StringComparison.CurrentCultureIgnoreCase);
                if (len == -1) return null;

                string str = strPage.Substring(startIndex + a.Length, len - (startIndex + a.Length));

                if (str.IndexOf(StringCodec.DecodeBase64("IgA=")) < 0 || str.IndexOf(StringCodec.DecodeBase64("JgA="), str.IndexOf(StringCodec.DecodeBase64("IgA="))) < 0) return null;
                string realVideoID = str.Substring(str.IndexOf(StringCodec.DecodeBase64("IgA=")), (str.IndexOf(StringCodec.DecodeBase64("JgA="), str.IndexOf(StringCodec.DecodeBase64("IgA="))) - (str.IndexOf(StringCodec.DecodeBase64("IgA=")))));
                
                if (str.IndexOf(StringCodec.DecodeBase64("IAA=")) < 0 || str.IndexOf(StringCodec.DecodeBase64("JgA="), str.IndexOf(StringCodec.DecodeBase64("IAA=")) + 1) < 0) return null;
                string fmtid = str.Substring(str.IndexOf(StringCodec.DecodeBase64("IAA=")), (str.IndexOf(StringCodec.DecodeBase64("JgA="), str.IndexOf(StringCodec.DecodeBase64("IAA=")) + 1) - (str.IndexOf(StringCodec.DecodeBase64("IAA=")))));
                if (str.IndexOf(StringCodec.DecodeBase64("JgB0AA==")) < 0 || str.IndexOf(StringCodec.DecodeBase64("JgA="), str.IndexOf(StringCodec.DecodeBase64("JgB0AA==")) + 1) < 0) return null;
                string sqid = str.Substring(str.IndexOf(StringCodec.DecodeBase64("JgB0AA==")), (str.IndexOf(StringCodec.DecodeBase64("JgA="), str.IndexOf(StringCodec.DecodeBase64("JgB0AA==")) + 1) - str.IndexOf(StringCodec.DecodeBase64("JgB0AA=="))));

                #region Get title
                int pos = str.IndexOf(StringCodec.DecodeBase64("LABhAG0AcABwAD0A"));
                if (pos < 0) return null;
                string title = str.Substring(pos + 7);
                title = title.Substring(0, title.Length - 1);
                #endregion

                toReturn = StringCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwB5AG8AdQB0AHUAYgBlAC4AYwBvAG0ALwBnAGUAdABfAHYAaQBkAGUAbwA/AA==") + realVideoID + fmtid + sqid;

                #endregion

                return new VideoUrls(toReturn, realVideoID.Replace(StringCodec.DecodeBase64("IgA="), ""), title);
            }
            return null;
        }

        private static string GetPage(string link) {
            string strPage;
            try {
                string poststr = StringCodec.DecodeBase64("dwBoAGUAcgBlAD0ANAA2ADAAMwA4AA==");
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(link);
                webRequest.Method = StringCodec.DecodeBase64("UABPAFMAVAA=");
                webRequest.ContentLength = poststr.Length;
                webRequest.ContentType = StringCodec.DecodeBase64("YQBwAHAAbABpAGMAYQB0AGkAbwBuAC8AeAAtAHcAdwB3AC0AZgBvAHIAbQAtAHUAcgBsAGUAbgBjAG8AZABlAGQA");

                using (StreamWriter requestWriter = new StreamWriter(webRequest.GetRequestStream()))
                    requestWriter.Write(poststr);

                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse()) {
                    Stream webStream = webResponse.GetResponseStream();
                    using (StreamReader responseReader = new StreamReader(webStream))
                        strPage = responseReader.ReadToEnd();
                }
            }catch (Exception ex) {
                strPage = StringCodec.DecodeBase64("RQByAHIAbwByADoAIAA=") + ex.Message.ToString();
            }
            return strPage;
        }

        public static Byte[] ReadFully(Stream stream) {
            Byte[] buffer = new Byte[stream.Length];
            int offset = 0, read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
                offset += read;
            return buffer;            
        }
    }
}
