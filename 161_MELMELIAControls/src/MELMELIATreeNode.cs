/*
 * Tree node that switches between a flagged and a non-flagged display style, each made of a font,
 * a back colour and a fore colour. Every constructor calls BaseConstuction to seed both styles.
 * Each style setter and FlagItem call RefreshItem, which copies whichever style is active onto
 * NodeFont, BackColor and ForeColor.
 */
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class MELMELIATreeNode : TreeNode
    {
        public MELMELIATreeNode()
        {
            BaseConstuction();
        }

        public MELMELIATreeNode(string text)
            : base(text)
        {
            BaseConstuction();
        }

        public MELMELIATreeNode(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
            BaseConstuction();
        }

        public MELMELIATreeNode(string text, int imageIndex, int selectedImageIndex)
            : base(text, imageIndex, selectedImageIndex)
        {
            BaseConstuction();
        }

        /// <summary>
        /// Both back colours and the non-flagged fore colour come from the node's current colours,
        /// so by default flagging changes only the fore colour, to blue, and the font, to a regular
        /// copy of the default font. RefreshItem is not called here, so nothing is applied to the
        /// node until a setter or FlagItem runs.
        /// </summary>
        void BaseConstuction()
        {
            this.m_nonFlaggedItemBackColor = this.BackColor;
            this.m_flaggedItemBackColor = this.BackColor;

            this.m_nonFlaggedItemForeColor = this.ForeColor;
            this.m_flaggedItemForeColor = Color.Blue;

            this.m_nonFlaggedItemFont = SystemFonts.DefaultFont;
            this.m_flaggedItemFont = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
        }

        public Font NonFlaggedItemFont
        {
            get { return this.m_nonFlaggedItemFont; }
            set { this.m_nonFlaggedItemFont = value; this.RefreshItem(); }
        }

        public Color NonFlaggedItemBackColor
        {
            get { return this.m_nonFlaggedItemBackColor; }
            set { this.m_nonFlaggedItemBackColor = value; this.RefreshItem(); }
        }

        public Color NonFlaggedItemForeColor
        {
            get { return this.m_nonFlaggedItemForeColor; }
            set { this.m_nonFlaggedItemForeColor = value; this.RefreshItem(); }
        }

        public Font FlaggedItemFont
        {
            get { return this.m_flaggedItemFont; }
            set { this.m_flaggedItemFont = value; this.RefreshItem(); }
        }

        public Color FlaggedItemBackColor
        {
            get { return this.m_flaggedItemBackColor; }
            set { this.m_flaggedItemBackColor = value; this.RefreshItem(); }
        }

        public Color FlaggedItemForeColor
        {
            get { return this.m_flaggedItemForeColor; }
            set { this.m_flaggedItemForeColor = value; this.RefreshItem(); }
        }

        /// <summary>
        /// Setting the same value again still calls RefreshItem and reapplies the active style.
        /// </summary>
        public bool FlagItem
        {
            get { return this.m_flagItem; }
            set
            {
                this.m_flagItem = value;
                this.RefreshItem();
            }
        }

        /// <summary>
        /// Writes all three properties of the active style, so setting any style property, even one
        /// of the inactive style, overwrites changes made directly to BackColor or ForeColor.
        /// Inside a ConfigurableTreeView, RemovePaintFromNodes and PaintNodesRecursive also write
        /// these colours and replace the style until the next refresh.
        /// </summary>
        private void RefreshItem()
        {
            if (this.m_flagItem)
            {
                this.NodeFont = this.FlaggedItemFont;
                this.BackColor = this.FlaggedItemBackColor;
                this.ForeColor = this.FlaggedItemForeColor;
            }
            else
            {
                this.NodeFont = this.NonFlaggedItemFont;
                this.BackColor = this.NonFlaggedItemBackColor;
                this.ForeColor = this.NonFlaggedItemForeColor;
            }
        }

        private bool m_flagItem;
        private Font m_flaggedItemFont;
        private Color m_flaggedItemForeColor;
        private Color m_flaggedItemBackColor;
        private Font m_nonFlaggedItemFont;
        private Color m_nonFlaggedItemForeColor;
        private Color m_nonFlaggedItemBackColor;
    }
}
