using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Help;

namespace MELMELIA.Controls.ExtendedListBox
{
   	/// <summary>
   	/// This class is the base class that is to be used to supply custom items to the
   	/// ExtendedListBox class that appear in the list.
   	/// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteExtendedListBoxItem))]
    public abstract class ExtendedListBoxItem : UserControl
    {
        /// <summary>
        /// The list's own object behind this row.
        /// </summary>
        public abstract object? BaseItem { get; }

        /// <summary>
        /// Position of this row in the owning list.
        /// </summary>
        internal int Index { get; set; }
        public virtual bool LinksEnabled { get; set; }

        public override Color ForeColor
        {
            // While selected, text uses the highlight text colour; the stored colour is kept for
            // when selection ends.
            get => m_selected ? SystemColors.HighlightText : m_foreColor;
            set { m_foreColor = value; UpdateFont(); }
        }

        public Color LinkColor
        {
            // While selected, links use the highlight link colour so they stay readable on the
            // highlight background.
            get => m_selected ? MelmeliaColours.HighlightLink : m_linkColor;
            set { m_linkColor = value; UpdateFont(); }
        }

        public override Color BackColor
        {
            get => base.BackColor;
            // Only the remembered colour changes while selected; the visible colour is restored
            // from it when selection ends.
            set { m_backColor = value; if (!m_selected) { base.BackColor = value; } }
        }

        public override Font Font
        {
            get => base.Font;
            set { base.Font = value; UpdateFont(); }
        }

        private bool m_selected = false;
        private Color m_foreColor;
        private Color m_linkColor;
        private Color? m_backColor;
        internal bool Selected
        {
            get => m_selected;
            set
            {
                // Only record the background when coming from the unselected state, otherwise the
                // highlight colour would be captured and kept after deselection.
                if (!m_selected)
                {
                    // Capture the current backed colour before doing the swap
                    m_backColor = BackColor;
                }
                m_selected = value;
                UpdateFont();
                // Relies on m_backColor having been set, either in the constructor or by the
                // capture above.
                base.BackColor = value ? MelmeliaColours.HighlightBackground : m_backColor!.Value;
            }
        }

        public virtual HelpTopic? HelpTopic => null;

        public event EventHandler<ListBoxLinkClickedEventArgs>? LinkClicked;

        protected ExtendedListBoxItem(string message)
        {
            Text = message;
            // Seed the remembered background so deselecting an item that was never selected has a
            // value to restore.
            m_backColor = BackColor;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Set the text version of the content of this item.
        /// </summary>
        /// <param name="buf">The text builder to add to.</param>
        public virtual StringBuilder ToClipboardText(StringBuilder buf) => buf.Append(ToString()).Append(Environment.NewLine);

        /// <summary>
        /// Update the font on this control for its current state.
        /// </summary>
        protected virtual void UpdateFont() { }

        /// <summary>
        /// Raise a LinkClicked event for the given source.
        /// </summary>
        protected virtual void OnLinkClicked(ListBoxLinkClickedEventArgs e) => LinkClicked?.Invoke(this, e);

        public override string ToString() => Text;

    }

    /// <summary>
    /// Provides a concrete version of the ExtendedListBoxItem class for use by the designer.
    /// </summary>
    internal class ConcreteExtendedListBoxItem : ExtendedListBoxItem
    {
        /// <summary>
        /// Parameterless constructor so the designer can create an instance of the abstract base.
        /// </summary>
        public ConcreteExtendedListBoxItem() : base("Message appears here")
        {
        }
        public override object? BaseItem { get; }
    }
}
