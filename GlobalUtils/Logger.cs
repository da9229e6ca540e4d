/*
 * Writes each log message as one line to the registered Trace listeners.
 */
using System.Diagnostics;

namespace GlobalUtils {
    public class Logger {
        public static void log(string message) {
            Trace.WriteLine(message);
        }
    }
}
