using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace MELMELIA.Controls.ExtendedListBox
{
   	/// <summary>
   	/// This class is the base class that represents an item for the ExtendedListBox control that
   	/// has a message, an icon/image and a set of buttons at the right-hand edge of the item.
   	/// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteIconButtonListBoxItem))]
    public abstract class IconButtonListBoxItem : IconLinkLabelListBoxItem
    {
        /// <summary>
        /// Extra width each button adds on the left and right of its text.
        /// </summary>
        private static readonly Padding m_buttonPadding = new Padding(10, 0, 10, 0);

        protected readonly List<Button> m_buttons = new List<Button>(1);
        protected readonly List<int> m_buttonWidths = new List<int>(1);

        public override LayoutEngine LayoutEngine { get; } = new IconButtonLayout();

   	    /// <summary>
   	    /// Constructor: create a new item for the ExtendedListBox control with a message (that may include links), and icon and a
   	    /// set of buttons to appear at the item's right edge.
   	    /// </summary>
        /// <param name="icon">The icon to display (or null for none).</param>
        /// <param name="message">The message, it can contain link anchor tags.</param>
        /// <param name="buttons">The set of buttons to display at the right edge of the item.</param>
        /// <param name="tt">The tooltip control to use for the message label.</param>
        protected IconButtonListBoxItem(Bitmap? icon, string message, IEnumerable<Button> buttons, ToolTip? tt) : base(icon, message, tt) {
            foreach (var b in buttons)
            {
                m_buttons.Add(b);
                // Widths are recorded once here, including padding; later size changes to a button
                // are not reflected in layout.
                m_buttonWidths.Add(b.Width + b.Padding.Left + b.Padding.Right);
                Controls.Add(b);
            }
        }

        protected override int GetProposedLabelWidth(int proposedWidth)
        {
            var labelWidth = base.GetProposedLabelWidth(proposedWidth);
            // Buttons take space from the message label, e.g. 400 available with two 80-wide
            // buttons leaves 240.
            return labelWidth - m_buttonWidths.Sum();
        }

        /// <summary>
        /// Get the preferred height of this control given the specified proposed size.
        /// </summary>
        /// <param name="proposedSize">The preferred size.</param>
        /// <returns>The preferred height of the control based on the given proposed size.</returns>
        protected override int GetPreferredControlHeight(Size proposedSize)
        {
            // Max would throw on an empty sequence, so no buttons gives a height of 0.
            var desiredButtonHeight = m_buttons.Count == 0 ? 0 : m_buttons.Select(b => b.GetPreferredSize(proposedSize)).Max(sz => sz.Height);
            // The row is as tall as its tallest button or its label and icon, whichever is larger.
            return Math.Max(desiredButtonHeight, base.GetPreferredControlHeight(proposedSize));
        }

        /// <summary>
        /// Create a button with the given parameters.
        /// </summary>
        /// <param name="text">The text for the button.</param>
        /// <param name="action">The action to perform when the button is clicked.</param>
        /// <returns>The button.</returns>
        protected static Button CreateButton(string text, Action action)
        {
            var button = new Button()
            {
                ForeColor = SystemColors.ControlText,
                Font = SystemFonts.DefaultFont,
                Text = text,
                Padding = m_buttonPadding,
                UseVisualStyleBackColor = true
            };
            // Every click runs the action; the handler keeps the action alive as long as the
            // button.
            button.Click += (o, e) => action();
            return button;
        }

        /// <summary>
        /// This nested class is the LayoutEngine for this control.
        /// </summary>
        protected class IconButtonLayout : LayoutEngine
        {
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                // Only used as this control's LayoutEngine, so the container is always this type.
                var ctrl = (IconButtonListBoxItem) container;

                // Lay out the link label that holds the message
                var nextLocation = ctrl.DisplayRectangle.Location;
                // Shift right past the icon, if any.
                nextLocation.Offset(ctrl.m_linkLabelHorizontalOffset, 0);
                // Lets subclasses place something before the message and move the label start
                // point.
                LayoutMessagePrefixItem(ctrl, ref nextLocation);

                // Uses the size worked out by GetPreferredSize, so that must run before layout.
                ctrl.m_labelMessage.Size = ctrl.m_labelSize;
                ctrl.m_labelMessage.Location = nextLocation;

                // Lay out the buttons needed, starting from the right
                nextLocation = new Point(ctrl.DisplayRectangle.Right + HorizontalPadding, ctrl.DisplayRectangle.Top);
                // Buttons are placed right to left, so the last button sits at the right edge.
                for (int i = ctrl.m_buttons.Count - 1; i >= 0; i--)
                {
                    var b = ctrl.m_buttons[i];
                    nextLocation.X -= ctrl.m_buttonWidths[i];
                    b.Location = nextLocation;
                }

                // False tells the parent that its own layout need not be redone.
                return false;
            }

            /// <summary>
            /// Default places nothing and leaves the location unchanged.
            /// </summary>
            protected virtual void LayoutMessagePrefixItem(IconButtonListBoxItem item, ref Point nextLocation)
            {
            }
        }
    }

    /// <summary>
    /// Provides a concrete version of the IconButtonListBoxItem class for use by the designer.
    /// </summary>
    internal class ConcreteIconButtonListBoxItem : IconButtonListBoxItem
    {
        /// <summary>
        /// Parameterless constructor with no icon, tooltip or buttons, for designer use.
        /// </summary>
        public ConcreteIconButtonListBoxItem() : base(null, "Message appears here...", Enumerable.Empty<Button>(), null)
        {
        }
        public override object? BaseItem { get; }
    }
}
