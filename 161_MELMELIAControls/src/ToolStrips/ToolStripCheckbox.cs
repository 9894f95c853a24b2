/*
 * Hosts a CheckBox as a tool strip or status strip item, exposing its state as Checked and
 * re-raising its change notification as CheckChanged with this item as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MELMELIA.Controls.ToolStrips
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip |
                                       ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripCheckbox : ToolStripControlHost
    {
        private CheckBox m_checkbox;

        public event EventHandler CheckChanged;

        public ToolStripCheckbox()
            : base(new CheckBox())
        {
            m_checkbox = Control as CheckBox;
            // Transparent so the strip's own background shows behind the check box.
            BackColor = Color.Transparent;
        }

        private void OnCheckedChanged(Object sender, EventArgs e)
        {
            CheckChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Called when the control is attached; the matching unsubscribe detaches the handler so a
        /// detached check box no longer raises CheckChanged.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            CheckBox checkBox = (CheckBox)control;
            checkBox.CheckedChanged += OnCheckedChanged;
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            CheckBox checkBox = (CheckBox)control;
            checkBox.CheckedChanged -= OnCheckedChanged;
        }

        public bool Checked
        {
            get {return m_checkbox.Checked; }
            set {m_checkbox.Checked = value;}
        }
    }
}
