/*
 * A composite control that hosts three PictureBox children and raises their clicks, mouse moves
 * and mouse presses as its own events. Moves and presses over the second or third child are raised
 * again with coordinates shifted by the sizes of the children before it. Those over the first
 * child pass through unchanged. The first and third children take the size of any non-null image
 * assigned to them. The second shows its image as a background and keeps whatever size it has. All
 * three children start at zero width and height, so their size comes only from images, docking or
 * limits set later.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace GlobalUtils {
    public class PictureBoxCustom : Control {
        public PictureBoxCustom() {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the control with the given container before the children are built; a null
        /// container throws at the Add call.
        /// </summary>
        public PictureBoxCustom(System.ComponentModel.IContainer container) {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// All three children share this handler, so the sender is ignored and a click on any of
        /// them becomes one Click of this control.
        /// </summary>
        protected void pictureBox_Click(object sender, EventArgs e) {
            OnClick(e);
        }

        /// <summary>
        /// MouseEventArgs coordinates are read-only, so a new instance is built; only X and Y
        /// change, while button, click count and wheel delta are copied.
        /// </summary>
        protected void pictureBoxThird_MouseMove(object sender, MouseEventArgs e) {
            int x = 0;
            int y = 0;
            GetRealPointsThird(e, ref x, ref y);
            OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
        }

        protected void pictureBoxSecond_MouseMove(object sender, MouseEventArgs e) {
            int x = 0;
            int y = 0;
            GetRealPointsSecond(e, ref x, ref y);
            OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
        }

        /// <summary>
        /// Moves over the first child keep their own coordinates, since no child comes before it.
        /// </summary>
        protected void pictureBoxFirst_MouseMove(object sender, MouseEventArgs e) {
            OnMouseMove(e);
        }

        protected void pictureBoxThird_MouseDown(object sender, MouseEventArgs e) {
            int x = 0;
            int y = 0;
            GetRealPointsThird(e, ref x, ref y);
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
        }

        protected void pictureBoxSecond_MouseDown(object sender, MouseEventArgs e) {
            int x = 0;
            int y = 0;
            GetRealPointsSecond(e, ref x, ref y);
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
        }

        protected void pictureBoxFirst_MouseDown(object sender, MouseEventArgs e) {
            OnMouseDown(e);
        }

        /// <summary>
        /// Adds the first child's width to X and its height to Y; a first child of 100 by 50 and a
        /// point (10, 5) on the second child give (110, 55).
        /// </summary>
        private void GetRealPointsSecond(MouseEventArgs e, ref int x, ref int y) {
            x = pictureBoxFirst.Width + e.X; ;
            y = pictureBoxFirst.Height + e.Y;
        }

        /// <summary>
        /// Adds the widths and the heights of both earlier children; a first child of 100 by 50, a
        /// second of 200 by 30 and a point (1, 2) on the third give (301, 82).
        /// </summary>
        private void GetRealPointsThird(MouseEventArgs e, ref int x, ref int y) {
            x = pictureBoxFirst.Width + pictureBoxSecond.Width + e.X; ;
            y = pictureBoxFirst.Height + pictureBoxSecond.Height + e.Y;
        }

        /// <summary>
        /// Field initializers run before either constructor body, so the three boxes already exist
        /// when InitializeComponent sizes and adds them.
        /// </summary>
        private PictureBox pictureBoxFirst = new PictureBox();
        private PictureBox pictureBoxSecond = new PictureBox();
        private PictureBox pictureBoxThird = new PictureBox();

        /// <summary>
        /// Only the components container is released here; the child boxes are in Controls, and the
        /// base Control.Dispose disposes them.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A non-null image resizes the first box to the image's width and height; assigning null
        /// clears the picture but keeps the last size.
        /// </summary>
        public Image ImageFirst {
            get {
                return pictureBoxFirst.Image;
            }
            set {
                pictureBoxFirst.Image = value;
                if (value != null) {
                    pictureBoxFirst.Width = value.Width;
                    pictureBoxFirst.Height = value.Height;
                }
            }
        }

        /// <summary>
        /// Uses BackgroundImage and does not resize, so this box's size is left to docking,
        /// ImageSecondMaximumSize or the caller.
        /// </summary>
        public Image ImageSecond {
            get {
                return pictureBoxSecond.BackgroundImage;
            }
            set {
                pictureBoxSecond.BackgroundImage = value;                
            }
        }

        /// <summary>
        /// Follows the same resizing rule as ImageFirst, applied to the third box.
        /// </summary>
        public Image ImageThird {
            get {
                return pictureBoxThird.Image;
            }
            set {
                pictureBoxThird.Image = value;
                if (value != null) {
                    pictureBoxThird.Width = value.Width;
                    pictureBoxThird.Height = value.Height;
                }
            }
        }
       
        /// <summary>
        /// No size mode is exposed for the second box, because its picture is a background image.
        /// </summary>
        public PictureBoxSizeMode ImageSizeModeFirst {
            get {
                return pictureBoxFirst.SizeMode;
            }
            set {
                pictureBoxFirst.SizeMode = value;                
            }
        }

        public PictureBoxSizeMode ImageSizeModeThird {
            get {
                return pictureBoxThird.SizeMode;
            }
            set {
                pictureBoxThird.SizeMode = value;
            }
        }


        public Size ImageSecondMaximumSize {
            get {
                return pictureBoxSecond.MaximumSize;
            }
            set {
                pictureBoxSecond.MaximumSize = value;
            }
        }


        /// <summary>
        /// Docking applies to each child separately, and the children were added to Controls in
        /// first, second, third order, which affects how docked children are laid out.
        /// </summary>
        public DockStyle DockFirst {
            get {
                return pictureBoxFirst.Dock;
            }
            set {
                pictureBoxFirst.Dock = value;
            }
        }

        public DockStyle DockSecond {
            get {
                return pictureBoxSecond.Dock;
            }
            set {
                pictureBoxSecond.Dock = value;
            }
        }

        public DockStyle DockThird {
            get {
                return pictureBoxThird.Dock;
            }
            set {
                pictureBoxThird.Dock = value;
            }
        }

        

        /// <summary>
        /// Zeroes each box's size and adds the boxes in order. Then it wires one Click handler
        /// shared by all three, plus a move handler and a press handler for each box. Last, it
        /// creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent() {
            //
            // pictureBoxFirst
            //
            pictureBoxFirst.Width = 0; 
            pictureBoxFirst.Height = 0;

            //
            // pictureBoxSecond
            //
            pictureBoxSecond.Width = 0;
            pictureBoxSecond.Height = 0;


            //
            // pictureBoxThird
            //           
            pictureBoxThird.Width = 0; 
            pictureBoxThird.Height = 0;


            //
            // Control
            //
            Controls.Add(this.pictureBoxFirst);
            Controls.Add(this.pictureBoxSecond);
            Controls.Add(this.pictureBoxThird);            

            //assign events
            this.pictureBoxFirst.Click += new System.EventHandler(pictureBox_Click);
            this.pictureBoxSecond.Click += new System.EventHandler(pictureBox_Click);
            this.pictureBoxThird.Click += new System.EventHandler(pictureBox_Click);
            this.pictureBoxFirst.MouseMove += new System.Windows.Forms.MouseEventHandler(pictureBoxFirst_MouseMove);
            this.pictureBoxSecond.MouseMove += new System.Windows.Forms.MouseEventHandler(pictureBoxSecond_MouseMove);
            this.pictureBoxThird.MouseMove += new System.Windows.Forms.MouseEventHandler(pictureBoxThird_MouseMove);
            this.pictureBoxFirst.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxFirst_MouseDown);
            this.pictureBoxSecond.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxSecond_MouseDown);
            this.pictureBoxThird.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxThird_MouseDown);

            InitializeContainer();
        }

        private void InitializeContainer() {
            components = new System.ComponentModel.Container();
        }
    }
}
