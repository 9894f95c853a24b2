using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// List item whose font and colours come from its owning MELMELIAListView's flagged styles, with
    /// dimmed overriding the text colour.
    /// </summary>
    public class MELMELIAListViewItem : ListViewItem
    {
        // static
        private static readonly Color DimmedColour = Color.FromKnownColor(KnownColor.GrayText);

        // vars
        private bool m_isFlagged;
        /// <summary>
        /// Flagged and dimmed are independent; dimming changes only ForeColor, so a flagged dimmed
        /// item keeps the flagged font and back colour.
        /// </summary>
        private bool m_isDimmed;

        // props
        private MELMELIAListView MELMELIAListView => ListView as MELMELIAListView;

        public bool IsDimmed
        {
            get { return m_isDimmed; }
            set
            {
                m_isDimmed = value;
                RefreshItem();
            }
        }

        /// <summary>
        /// Title of the row's tool tip.
        /// </summary>
        public string ToolTipTitle { get; set; }

        public bool IsFlagged
        {
            get { return m_isFlagged; }
            set
            {
                m_isFlagged = value;
                RefreshItem();
            }
        }

        // methods
        internal virtual void RefreshItem()
        {
            var listView = this.MELMELIAListView;
            if (listView == null)
            {
                // Outside a MELMELIAListView nothing is restyled; the collection calls RefreshItem
                // again once the item is added.
                return;
            }
            if (m_isFlagged)
            {
                Font = listView.FlaggedItemFont;
                BackColor = listView.FlaggedItemBackColor;
                ForeColor = listView.FlaggedItemForeColor;
            }
            else
            {
                Font = listView.Font;
                BackColor = listView.BackColor;
                ForeColor = listView.ForeColor;
            }
            if (m_isDimmed)
            {
                // Dimmed is applied last so it always wins over the flagged or normal text colour.
                ForeColor = DimmedColour;
            }
        }

        // c'tors

        public MELMELIAListViewItem(string item) :
            this(new[] { item })
        {
        }

        public MELMELIAListViewItem(string[] items) :
            base(items)
        {
        }

        public virtual void CopyFrom(MELMELIAListViewItem other)
        {
            // ForeColor is copied after IsFlagged so it replaces the colour that RefreshItem just
            // set.
            IsFlagged = other.IsFlagged;
            Name = other.Name;
            Tag = other.Tag;
            ForeColor = other.ForeColor;

            // SubItems.Clear keeps a first sub-item for the item's own text, so the first source
            // sub-item replaces it rather than being added after it.
            SubItems.Clear();
            bool first = true;
            foreach (ListViewSubItem subItem in other.SubItems)
            {
                if (first && SubItems.Count > 0)
                {
                    SubItems[0] = subItem; //replace text on item (first subitem is the item itself)
                }
                else
                {
                    SubItems.Add(subItem);
                }
                first = false;
            }
        }
    }
}
