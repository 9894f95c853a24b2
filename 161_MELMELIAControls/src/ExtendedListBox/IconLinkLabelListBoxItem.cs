using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace MELMELIA.Controls.ExtendedListBox
{
   	/// <summary>
   	/// This class is the base class that represents an item for the IconLinkLabelListBoxItem control that
   	/// has a message, an icon/image displayed at the left edge of the item.
   	/// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteIconLinkLabelListBoxItem))]
    public abstract class IconLinkLabelListBoxItem : LinkLabelListBoxItem
    {
        /// <summary>
        /// Gap in pixels between the icon and the message, also used at the right edge before the
        /// buttons.
        /// </summary>
        protected const int HorizontalPadding = 5;

        protected readonly int m_linkLabelHorizontalOffset;
        protected Bitmap? Icon { get; }
        private Size m_preferredSize;
        private string? m_preferredSizeText;
        private Font? m_preferredSizeFont;

        public override LayoutEngine LayoutEngine { get; } = new IconLinkLabelLayout();

   	    /// <summary>
   	    /// Constructor: create a new item for the ExtendedListBox control with a message (that may include links), and icon.
   	    /// </summary>
        /// <param name="icon">The icon to display (or null for none).</param>
        /// <param name="message">The message, it can contain link anchor tags.</param>
        /// <param name="tt">The tooltip control to use for the message label.</param>
        protected IconLinkLabelListBoxItem(Bitmap? icon, string message, ToolTip? tt) : base(message, tt) {
            Icon = icon;
            // With a 16-wide icon the label starts 21 pixels in; with no icon it starts at the
            // left edge.
            m_linkLabelHorizontalOffset = Icon == null ? 0 : Icon.Width + HorizontalPadding;
        }

        /// <summary>
        /// Get the preferred size of this control given the specified proposed size.
        /// </summary>
        /// <param name="proposedSize">The preferred size.</param>
        /// <returns>The preferred size of the control based on the given proposed size.</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Cached by width, message text and font; a change in height alone at the same width
            // returns the old size.
            if (m_preferredSize.Width == proposedSize.Width
                && m_preferredSizeText == m_labelMessage.Text
                && Equals(m_preferredSizeFont, m_labelMessage.Font))
            {
                return m_preferredSize;
            }

            var proposedLabelWidth = GetProposedLabelWidth(proposedSize.Width);
            var proposedLabelSize = new Size(proposedLabelWidth, proposedSize.Height);

            // Stores the label size for the layout engine to apply later.
            m_labelSize = m_labelMessage.GetPreferredSize(proposedLabelSize);
            var desiredHeight = GetPreferredControlHeight(proposedLabelSize);
            // Vertical padding is added to the content height to give the row height.
            desiredHeight += Padding.Top + Padding.Bottom;

            // The width asked for is always used as is; only the height is computed.
            m_preferredSize = new Size(proposedSize.Width, desiredHeight);
            m_preferredSizeText = m_labelMessage.Text;
            m_preferredSizeFont = m_labelMessage.Font;
            return m_preferredSize;
        }

        /// <summary>
        /// Get the width to use for the link label given the overall width available.
        /// </summary>
        /// <param name="proposedWidth">The available width.</param>
        /// <returns>The actual width to use.</returns>
        protected virtual int GetProposedLabelWidth(int proposedWidth)
        {
            // Horizontal padding and the icon offset come off the available width.
            return proposedWidth - Padding.Left - Padding.Right - m_linkLabelHorizontalOffset;
        }

        /// <summary>
        /// Get the preferred height of this control given the specified proposed size.
        /// </summary>
        /// <param name="proposedSize">The preferred size.</param>
        /// <returns>The preferred height of the control based on the given proposed size.</returns>
        protected virtual int GetPreferredControlHeight(Size proposedSize)
        {
            // The row must fit both the label and the icon.
            return Math.Max(m_labelSize.Height, Icon?.Height ?? 0);
        }

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e) {
            if (Icon != null)
            {
                // Draw the icon
                if (Enabled)
                {
                    // The icon is drawn directly rather than as a child control, at the top-left
                    // of the display area.
                    e.Graphics.DrawImage(Icon, DisplayRectangle.Location);
                }
                else
                {
                    // Greyed icon when the item is disabled, drawn against the current background.
                    ControlPaint.DrawImageDisabled(e.Graphics, Icon, DisplayRectangle.Location.X, DisplayRectangle.Location.Y, BackColor);
                }
            }

            // Base painting runs after the icon so anything it draws sits over it.
            base.OnPaint(e);
        }

        /// <summary>
        /// This nested class is the LayoutEngine for this control.
        /// </summary>
        protected class IconLinkLabelLayout : LayoutEngine
        {
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                var ctrl = (IconLinkLabelListBoxItem) container;

                // Lay out the link label that holds the message
                var nextLocation = ctrl.DisplayRectangle.Location;
                // Start the label past the icon.
                nextLocation.Offset(ctrl.m_linkLabelHorizontalOffset, 0);

                ctrl.m_labelMessage.Size = ctrl.m_labelSize;
                ctrl.m_labelMessage.Location = nextLocation;

                // False tells the parent that its own layout need not be redone.
                return false;
            }
        }
    }

    /// <summary>
    /// Provides a concrete version of the IconLinkLabelListBoxItem class for use by the designer.
    /// </summary>
    internal class ConcreteIconLinkLabelListBoxItem : IconLinkLabelListBoxItem
    {
        /// <summary>
        /// Parameterless constructor with no icon or tooltip, for designer use.
        /// </summary>
        public ConcreteIconLinkLabelListBoxItem() : base(null, "Message appears here...", null)
        {
        }
        public override object? BaseItem { get; }
    }
}
