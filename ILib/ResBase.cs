/*
 * Exposes images from the library's compiled resources as static read-only properties, so callers
 * can get a bitmap by property name without referring to ILib.Properties.Resources directly. Each
 * getter forwards to exactly one resource property and keeps no cache, state or call order of its
 * own. The images fall into a few sets: icons, text and title backgrounds, Frame pieces, Label
 * pieces and NavPanel pieces. Within each set the property names follow the position words of the
 * resource they return.
 */
using System.Drawing;

namespace ILib
{
    public class ResBase
    {
        /// <summary>
        /// Returns Icon16x16Bitmap; unlike the other properties this name starts in lowercase, and
        /// callers must use that exact casing.
        /// </summary>
        public static Bitmap icon16x16
        {
            get
            {
                return ILib.Properties.Resources.Icon16x16Bitmap;
            }
        }

        public static System.Drawing.Bitmap YouTube_icon
        {
            get
            {
                return ILib.Properties.Resources.YouTubeIconBitmap;
            }
        }
        /// <summary>
        /// TextBackground and Titlebackground return the text and title background images; note the
        /// lowercase b in Titlebackground.
        /// </summary>
        public static System.Drawing.Bitmap TextBackground
        {
            get
            {
                return ILib.Properties.Resources.TextBackgroundBitmap;
            }
        }
        public static System.Drawing.Bitmap Titlebackground
        {
            get
            {
                return ILib.Properties.Resources.TitleBackgroundBitmap;
            }
        }

        /// <summary>
        /// The D-prefixed properties return the Frame resources: the bottom row comes first here,
        /// then the left side, then the right side, with the top row declared further down.
        /// </summary>
        public static Bitmap DBottomLeft
        {
            get
            {
                return ILib.Properties.Resources.FrameBottomLeftBitmap;
            }
        }

        public static Bitmap DBottomMiddle
        {
            get
            {
                return ILib.Properties.Resources.FrameBottomMiddleBitmap;
            }
        }

        public static Bitmap DBottomRight
        {
            get
            {
                return ILib.Properties.Resources.FrameBottomRightBitmap;
            }
        }

        /// <summary>
        /// The left side has two pieces, DLeftDown and DLeftMiddle, while the right side has only
        /// the single DRight.
        /// </summary>
        public static Bitmap DLeftDown
        {
            get
            {
                return ILib.Properties.Resources.FrameLeftDownBitmap;
            }
        }

        public static Bitmap DLeftMiddle
        {
            get
            {
                return ILib.Properties.Resources.FrameLeftMiddleBitmap;
            }
        }

        public static Bitmap DRight
        {
            get
            {
                return ILib.Properties.Resources.FrameRightBitmap;
            }
        }

        /// <summary>
        /// LLeft, LMiddle and LRight return the three Label pieces in left, middle and right order.
        /// </summary>
        public static Bitmap LLeft
        {
            get
            {
                return ILib.Properties.Resources.LabelLeftBitmap;
            }
        }

        public static Bitmap LMiddle
        {
            get
            {
                return ILib.Properties.Resources.LabelMiddleBitmap;
            }
        }

        public static Bitmap LRight
        {
            get
            {
                return ILib.Properties.Resources.LabelRightBitmap;
            }
        }

        /// <summary>
        /// These are the top row of the Frame set, declared apart from the bottom row above.
        /// </summary>
        public static Bitmap DTopLeft
        {
            get
            {
                return ILib.Properties.Resources.FrameTopLeftBitmap;
            }
        }

        public static Bitmap DTopMiddle
        {
            get
            {
                return ILib.Properties.Resources.FrameTopMiddleBitmap;
            }
        }

        public static Bitmap DTopRight
        {
            get
            {
                return ILib.Properties.Resources.FrameTopRightBitmap;
            }
        }

        /// <summary>
        /// The NP-prefixed properties return the NavPanel resources: the bottom row first, then the
        /// left and right pieces, then the top row.
        /// </summary>
        public static Bitmap NPDownLeft
        {
            get
            {
                return ILib.Properties.Resources.NavPanelDownLeftBitmap;
            }
        }

        public static Bitmap NPDownMiddle
        {
            get
            {
                return ILib.Properties.Resources.NavPanelDownMiddleBitmap;
            }
        }

        public static Bitmap NPDownRight
        {
            get
            {
                return ILib.Properties.Resources.NavPanelDownRightBitmap;
            }
        }

        public static Bitmap NPLeft
        {
            get
            {
                return ILib.Properties.Resources.NavPanelLeftBitmap;
            }
        }

        /// <summary>
        /// Returns NavPanelLeftDownBitmap and is the second left-side piece alongside NPLeft.
        /// </summary>
        public static Bitmap NPLeftDownl
        {
            get
            {
                return ILib.Properties.Resources.NavPanelLeftDownBitmap;
            }
        }

        public static Bitmap NPRight
        {
            get
            {
                return ILib.Properties.Resources.NavPanelRightBitmap;
            }
        }

        public static Bitmap NPTopLeft
        {
            get
            {
                return ILib.Properties.Resources.NavPanelTopLeftBitmap;
            }
        }

        public static Bitmap NPTopMiddle
        {
            get
            {
                return ILib.Properties.Resources.NavPanelTopMiddleBitmap;
            }
        }

        public static Bitmap NPTopRight
        {
            get
            {
                return ILib.Properties.Resources.NavPanelTopRightBitmap;
            }
        }

        /// <summary>
        /// Returns BrowserBitmap, which stands apart from the frame, label and panel sets.
        /// </summary>
        public static Bitmap Browser
        {
            get
            {
                return ILib.Properties.Resources.BrowserBitmap;
            }
        }
    }
}
