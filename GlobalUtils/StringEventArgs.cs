/*
 * Event data that carries one text message, set by the constructor.
 */
using System;

namespace GlobalUtils {
    public class StringEventArgs : EventArgs {
        public string Message;

        public StringEventArgs(string message) {
            this.Message = message;
        }
    }
}
