/*
 * Extends ComboBox so that, when opted in, Enter accepts the text that auto-complete appended in
 * an editable combo, rather than being treated as a command key.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls {
    public class XJComboBox : System.Windows.Forms.ComboBox {

        private System.ComponentModel.IContainer components;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue(false)]
        public bool EnterAcceptsAutoComplete { get; set; }

        public XJComboBox() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Return is taken over only when all three conditions hold. It is then fed through
        /// ProcessKeyEventArgs as an ordinary key event and reported as handled, so it is not
        /// processed further as a command or dialog key. Other keys and configurations go to base.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData) {

            if (this.AutoCompleteMode == AutoCompleteMode.Append &&
                this.DropDownStyle == ComboBoxStyle.DropDown &&
                this.EnterAcceptsAutoComplete) {

                if (keyData == Keys.Return) {
                    this.ProcessKeyEventArgs(ref msg);
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
