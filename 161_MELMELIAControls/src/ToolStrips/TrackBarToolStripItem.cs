/*
 * Exposes a hosted TrackBar's range, step sizes, tick style, size and value as item properties,
 * each reading or writing the TrackBar directly.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MELMELIA.Controls.ToolStrips
{
    /// <summary>
    /// Hosts a trackbar and wraps necessary methods to expose members on itself
    /// to make this easier to use within a toolstrip
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class TrackBarToolStripItem : ToolStripControlHost
    {
        public TrackBarToolStripItem()
            : base(new TrackBar())
        {
        }

        public TrackBar TrackBar
        {
            // The cast holds because the base constructor is given a TrackBar.
            get { return (TrackBar)Control; }
        }

        public TickStyle TickStyle
        {
            get { return TrackBar.TickStyle; }
            set { TrackBar.TickStyle = value; }
        }

        /// <summary>
        /// Separate from the host item's own AutoSize.
        /// </summary>
        public Boolean TrackbarAutoSize
        {
            get { return TrackBar.AutoSize; }
            set { TrackBar.AutoSize = value; }
        }

        public Size TrackBarSize
        {
            get { return TrackBar.Size; }
            set { TrackBar.Size = value; }
        }

        public Int32 Minimum
        {
            get { return TrackBar.Minimum; }
            set { TrackBar.Minimum = value; }
        }

        public Int32 Maximum
        {
            get { return TrackBar.Maximum; }
            set { TrackBar.Maximum = value; }
        }

        public Int32 LargeChange
        {
            get { return TrackBar.LargeChange; }
            set { TrackBar.LargeChange = value; }
        }

        public Int32 SmallChange
        {
            get { return TrackBar.SmallChange; }
            set { TrackBar.SmallChange = value; }
        }

        public Int32 Value
        {
            get { return TrackBar.Value; }
            // TrackBar rejects a value outside Minimum..Maximum with ArgumentOutOfRangeException,
            // which passes through here.
            set { TrackBar.Value = value; }
        }

        /// <summary>
        /// Handlers are attached to the TrackBar itself, so the sender they receive is the
        /// TrackBar, not this item.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add { TrackBar.ValueChanged += value; }
            remove { TrackBar.ValueChanged -= value; }
        }
    }
}
