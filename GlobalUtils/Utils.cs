/*
 * Static helpers that start a file or link through the shell, shorten notification text, check and
 * abort threads, and read a text file. It also imports two user32 window functions alongside the
 * insert-after handle values they take.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace GlobalUtils {
    public class Utils {
        #region Window Always On Top

        static IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        static IntPtr HWND_TOPMOST = new IntPtr(-1);
        static int gFlags = 1;
        [DllImport("user32.dll")]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
        [DllImport("user32.dll")]
        public static extern int BringWindowToTop(IntPtr hwnd);

        #endregion

        #region File run

        public static void StartProcessTopMost(string file) {
            System.Diagnostics.Process startProc = new System.Diagnostics.Process();
            startProc.StartInfo.FileName = file;        
            startProc.Start();            
        }
        #endregion

        /// <summary>
        /// A string of 64 or more characters is cut to its first 58 and given a decoded suffix. A
        /// 63-character string comes back unchanged, while a 70-character one comes back as 58
        /// characters plus the suffix. A null value throws at Length.
        /// </summary>
        public static string TruncateNotifyTextOnDemand(string value) {
            if (value.Length >= 64) {
                value = value.Substring(0, 58);
                value += StringCodec.DecodeBase64("IAAuAC4ALgAgAA==");
            }
            return value;
        }

        public static bool IsThreadRunning(Thread thread) {
            // Masking out the Background bit lets a running background thread count as running;
            // null, or any other state bit such as WaitSleepJoin, gives false.
            return thread != null && (thread.ThreadState & ~ThreadState.Background) == ThreadState.Running;

        }

        /// <summary>
        /// When a thread aborts itself, Abort throws here and ResetAbort cancels it, so the caller
        /// carries on; other exceptions propagate.
        /// </summary>
        public static void AbortThread(Thread thread) {
            try {
                thread.Abort();
            } catch (ThreadAbortException) {
                Thread.ResetAbort();
            }

        }

        public static void VisitLink(LinkLabel link) {
            VisitLink(link, false);
        }

        /// <summary>
        /// Opens the tag's text or the label's text with Process.Start and marks the link visited
        /// only if that succeeds; any failure, a null Tag included, is logged instead of thrown.
        /// </summary>
        public static void VisitLink(LinkLabel link, bool useTagAsLink) {
            try {
                string str = useTagAsLink ? link.Tag.ToString() : link.Text;
                System.Diagnostics.Process.Start(str);
                link.LinkVisited = true;
            }catch (Exception) {
                Logger.log(StringCodec.DecodeBase64("VQBuAGEAYgBsAGUAIAB0AG8AIABvAHAAZQBuACAAbABpAG4AawAgAHQAaABhAHQAIAB3AGEAcwAgAGMAbABpAGMAawBlAGQALgA="));
            }
        }

        /// <summary>
        /// Reads the whole file with StreamReader's default UTF-8 decoding; closing the reader also
        /// closes the FileStream.
        /// </summary>
        public static string FileToString(string file) {
            FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
            StreamReader rs = new StreamReader(fs);
            string retVal = rs.ReadToEnd();
            rs.Close();
            return retVal;
        }
    }
}
