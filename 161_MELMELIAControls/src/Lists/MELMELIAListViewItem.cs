using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls.Lists
{
    /// <summary>
    /// Represents a ListViewItem that has a flagged state, but no other changes.
    /// </summary>
    public class MELMELIAListViewItem : ListViewItem
    {
        /// <summary>
        /// Dimming overrides only the fore colour, so a dimmed item keeps the flagged font and back
        /// colour.
        /// </summary>
        private readonly static Color DimmedColour = Color.FromKnownColor(KnownColor.GrayText);

        private bool m_isFlagged;
        private bool m_isDimmed;

        private MELMELIAListView MELMELIAListView
        {
            get { return ListView as MELMELIAListView; }
        }

        public bool IsDimmed
        {
            get => m_isDimmed;
            set
            {
                m_isDimmed = value;
                RefreshItem();
            }
        }

        /// <summary>
        /// Content to be shown upon mouse hover..
        /// </summary>
        public string ToolTipTitle { get; set; }

        /// <summary>
        /// Creates a new <see cref="MELMELIAListViewItem"/> with the specified item text.
        /// </summary>
        public MELMELIAListViewItem(string item)
            : this(new string[] {item})
        {
        }

        /// <summary>
        /// Creates a new <see cref="MELMELIAListViewItem"/> with the specified items text.
        /// </summary>
        public MELMELIAListViewItem(string[] items)
            : base(items)
        {
        }

        /// <summary>
        /// When set, the item (and it's subitems) will attributed to indicate it's being flagged.
        /// </summary>
        public bool IsFlagged
        {
            get { return m_isFlagged; }
            set
            {
                m_isFlagged = value;
                RefreshItem();
            }
        }

        /// <summary>
        /// Updates this item to represent it's current state (flagged status).
        /// </summary>
        internal virtual void RefreshItem()
        {
            // Items not yet added to a list view, or added to a plain ListView, have no colours to
            // read, so nothing is restyled until the item is refreshed later.
            var xjlView = MELMELIAListView;
            if (xjlView == null)
                return;

            if (m_isFlagged)
            {
                Font = xjlView.FlaggedItemFont;
                BackColor = xjlView.FlaggedItemBackColor;
                ForeColor = xjlView.FlaggedItemForeColor;
            }
            else
            {
                // reset changes to the item that were made by this item
                Font = xjlView.Font;
                BackColor = xjlView.BackColor;
                ForeColor = xjlView.ForeColor;
            }

            // Applied after the flagged or unflagged colours so that dimming always wins over the
            // fore colour chosen above.
            if (m_isDimmed)
            {
                ForeColor = DimmedColour;
            }
        }

        /// <summary>
        /// Create a copy of this item.
        /// </summary>
        /// <param name="other">List item whose attributes will be copied to this object.</param>
        /// <remarks>
        /// Do not use the implicit copy constructor as the base Clone() throws things like the Checked property.
        /// </remarks>
        public virtual void CopyFrom(MELMELIAListViewItem other)
        {
            // Setting IsFlagged restyles the item from the owning view, so the fore colour is
            // copied afterwards to keep the source item's colour.
            IsFlagged = other.IsFlagged;
            Name = other.Name;
            Tag = other.Tag;
            ForeColor = other.ForeColor;
            SubItems.Clear();
            // A cleared SubItems collection may still hold the item's own first subitem, so the
            // first source subitem replaces it instead of being appended; later ones are always
            // appended.
            bool skip = true;
            foreach (ListViewSubItem subitem in other.SubItems)
            {
                if (skip && SubItems.Count > 0)
                    SubItems[0] = subitem;
                else
                    SubItems.Add(subitem);
                skip = false;
            }
        }

        /// <summary>
        /// Override display string to this item's firstly displayed value.
        /// Required for binding to this value.
        /// </summary>
        public override string ToString()
        {
            // Returns the first column's text, so binding and display show that value.
            return Text;
        }
    }
}
