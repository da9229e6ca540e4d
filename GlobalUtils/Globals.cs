using System;
using System.IO;

namespace GlobalUtils {
    public class Globals {
        //the download folder, put before a file name, so it ends with a directory separator
        public static string OutDir = Environment.CurrentDirectory + Path.DirectorySeparatorChar;
    }
}
