/*
 * An empty user control that scales with its font and owns a components container, which is
 * disposed when Dispose runs with disposing true.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace GlobalUtils {
    public class ProxyOptionsControl : UserControl {

        private System.ComponentModel.IContainer components = null;

        public ProxyOptionsControl() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
