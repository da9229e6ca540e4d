/*
 * Event data that carries a single VideoInfo, passed in through the constructor.
 */
using System;

namespace GlobalUtils {
   public class VideoInfoFileEventsArg : EventArgs {
      public VideoInfo videoInfo;
      
      public VideoInfoFileEventsArg(VideoInfo _videoInfo) {
         this.videoInfo = _videoInfo;
      }
   }
}
