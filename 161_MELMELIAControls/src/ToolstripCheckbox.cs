/*
 * Hosts a CheckBox on a ToolStrip or StatusStrip and exposes its Checked state. The checkbox's
 * CheckedChanged is re-raised as this item's CheckChanged, with the item as sender. The subscribe
 * and unsubscribe overrides attach and detach that forwarding as the host connects to or releases
 * its control.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace MELMELIA.Controls
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripCheckbox : ToolStripControlHost
    {
        CheckBox m_checkbox;

        public event System.EventHandler CheckChanged;

        public ToolStripCheckbox() : base(new CheckBox())
        {
            m_checkbox = Control as CheckBox;

            // A transparent back color lets the strip's background show behind the item.
            BackColor = Color.Transparent;
        }

        void OnCheckedChanged(object sender, System.EventArgs e)
        {
            if(CheckChanged != null)
            {
                CheckChanged(this, e);
            }
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            // Call the base so the base events are connected.
            base.OnSubscribeControlEvents(control);

            CheckBox checkbox = (CheckBox)control;
            checkbox.CheckedChanged += new System.EventHandler(OnCheckedChanged);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            // Call the base method so the basic events are unsubscribed.
            base.OnUnsubscribeControlEvents(control);

            CheckBox checkbox = (CheckBox)control;
            // Removing a newly built delegate works because delegates for the same method and
            // target compare equal.
            checkbox.CheckedChanged -= new System.EventHandler(OnCheckedChanged);
        }

        public bool Checked { get { return m_checkbox.Checked; } set { m_checkbox.Checked = value; } }
    }
}
