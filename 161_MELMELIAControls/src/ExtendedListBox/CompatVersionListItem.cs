/*
 * Shows one release version as a list-box row: a version label, the description to its right, and
 * one italic label for each sub item stacked below. GetPreferredSize measures the labels for a
 * given width and stores their sizes in fields. The nested layout engine then places the labels
 * using those stored sizes, so a measure must come before a layout for positions to be current.
 * Clicks on any child label are raised as the row's own Click, and the clipboard text follows the
 * same nesting using tabs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using MELMELIA.Preamble;

namespace MELMELIA.Controls.ExtendedListBox
{
    public class CompatVersionListItem : ExtendedListBoxItem
    {
        public CompatVersionListItem(ReleaseVersionInfo info) : base(info.ReleaseVersion.ToString())
        {
            m_info = info;

            InitializeComponent();
            VersionColor = Color.Black;
                
            // The argument list is empty and the base FormatMessage ignores it, so the version
            // label simply reads, for example, "v1.2:".
            FormatMessage(string.Format("v{0}:", info.ReleaseVersion), new List<object> {  });

            // Set description
            m_labelDescription.Text = info.Item.Description;

            // Set sub items
            AddDetails(info.Item);
        }

        /// <summary>
        /// Returning the custom engine means the designer locations set in InitializeComponent are
        /// overwritten at every layout.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                return m_layout;
            }
        }

        public override object BaseItem
        {
            get
            {
                return m_info; 
            }
        }

        [Category("Appearance")]
        public Color VersionColor
        {
            get
            {
                return m_labelVersion.ForeColor;
            }
            set
            {
                m_labelVersion.ForeColor = value;
            }
        }

        public override StringBuilder ToClipboardText(StringBuilder buf)
        {
            buf = base.ToClipboardText(buf);
            // The description goes after whatever the base wrote, indented one tab, and each sub
            // item is indented two tabs.
            buf.Append("\t").AppendLine(m_info.Item.Description);
            foreach (string detail in m_info.Item.SubItems)
            {
                buf.Append("\t\t").AppendLine(detail);
            }
            return buf;
        }
        private void AddDetails(CompatVersionInfo item)
        {
            foreach (string str in item.SubItems)
            {
                XJLabel details = new XJLabel
                {
                    Text = str,
                    Padding = new Padding(10, 0, 0, 0),
                    AutoSize = false,
                    UseMnemonic = false,
                };

                // make it italic
                details.Font = new Font(details.Font, FontStyle.Italic);
                details.Click += Label_Click;

                m_details.Add(details);
                // m_detailsSize stays index-aligned with m_details; the empty size is only a
                // placeholder until GetPreferredSize fills it.
                m_detailsSize.Add(Size.Empty);
                Controls.Add(details);
            }
        }
        protected virtual void FormatMessage(string messageFormat, List<object> args)
        {
            m_labelVersion.Text = messageFormat;
        }
        public override Size GetPreferredSize(Size proposedSize)
        {
            // The cache is keyed only on width, so a different proposed height returns the stored
            // size unchanged. Since m_lastProposedWidth starts at 0, a first call with width 0
            // returns the default zero size.
            if (m_lastProposedWidth == proposedSize.Width)
            {
                return m_preferredSize;
            }

            int remoteWidth = proposedSize.Width - Padding.Left - Padding.Right;
            // With width 300, padding 4 on each side and a version label 40 wide, remoteWidth is
            // 292 and labels are measured against 252.
            Size remoteProposedSize = new Size(remoteWidth - m_labelVersion.PreferredWidth, proposedSize.Height);

            // get the description size
            m_descriptionSize = m_labelDescription.GetPreferredSize(remoteProposedSize);

            // calc the whole size
            Size size = new Size(proposedSize.Width, m_descriptionSize.Height + Padding.Top + Padding.Bottom);
            for (int i = 0; i < m_details.Count; i++)
            {
                Label details = m_details[i];
                Size detailsPreferredSize = details.GetPreferredSize(remoteProposedSize);
                size.Height += detailsPreferredSize.Height;
                // Details are measured at the narrower width for their height but are then given
                // the full width after padding (292 in the example), starting from the left edge.
                detailsPreferredSize.Width = remoteWidth;
                m_detailsSize[i] = detailsPreferredSize;
            }

            size.Width = proposedSize.Width;
            m_preferredSize = size;
            m_lastProposedWidth = proposedSize.Width;

            return size;
        }

        /// <summary>
        /// Lets a click on any label act as a click on the whole row.
        /// </summary>
        private void Label_Click(Object sender, EventArgs e)
        {
            OnClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_labelVersion = new XJLabel();
            m_labelDescription = new XJLabel();
            SuspendLayout();
            // 
            // m_labelVersion
            // 
            m_labelVersion.AutoSize = true;
            m_labelVersion.Location = new Point(18, 21);
            m_labelVersion.Name = "m_labelVersion";
            m_labelVersion.Size = new Size(42, 13);
            m_labelVersion.TabIndex = 0;
            m_labelVersion.Text = "Version";
            m_labelVersion.UseMnemonic = false;
            m_labelVersion.Click += Label_Click;
            // 
            // m_labelDescription
            // 
            m_labelDescription.AutoSize = true;
            m_labelDescription.Location = new Point(80, 21);
            m_labelDescription.Name = "m_labelDescription";
            m_labelDescription.Size = new Size(60, 13);
            m_labelDescription.TabIndex = 1;
            m_labelDescription.Text = "Description";
            m_labelDescription.UseMnemonic = false;
            m_labelDescription.Click += Label_Click;
            // 
            // CompatVersionListItem
            // 
            Controls.Add(m_labelDescription);
            Controls.Add(m_labelVersion);
            Margin = new Padding(0);
            Name = "CompatVersionListItem";
            Padding = new Padding(4);
            ResumeLayout(false);
            PerformLayout();
        }

        private class CustomLayout : LayoutEngine
        {
            /// <summary>
            /// Depends on m_descriptionSize and m_detailsSize from the last GetPreferredSize call;
            /// before that call they are empty sizes.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                CompatVersionListItem panel = container as CompatVersionListItem;

                Point pt = new Point(panel.Padding.Left, panel.Padding.Top);
                panel.m_labelVersion.Location = pt;
                panel.m_labelVersion.Size = panel.m_labelVersion.PreferredSize;

                Point ptDesc = new Point(pt.X + panel.m_labelVersion.PreferredWidth, pt.Y);
                panel.m_labelDescription.Location = ptDesc;
                panel.m_labelDescription.Size = panel.m_descriptionSize;

                // Details start below the description's height rather than the version label's, at
                // the left padding.
                Point ptDetails = new Point(panel.Padding.Left, pt.Y + panel.m_labelDescription.Height);
                for (int i = 0; i < panel.m_details.Count; i++)
                {
                    panel.m_details[i].Location = ptDetails;
                    panel.m_details[i].Size = panel.m_detailsSize[i];
                    ptDetails.Y += panel.m_detailsSize[i].Height;
                }

                // Returning false tells WinForms that the parent container does not need to lay
                // itself out again.
                return false;
            }
        }

        private readonly List<Label> m_details = new List<Label>();
        private readonly List<Size> m_detailsSize = new List<Size>();
        private readonly LayoutEngine m_layout = new CustomLayout();
        private Size m_descriptionSize = Size.Empty;
        private readonly ReleaseVersionInfo m_info;

        private Size m_preferredSize;
        private int m_lastProposedWidth;
        private IContainer components;
        private XJLabel m_labelVersion;
        private XJLabel m_labelDescription;
    }
}
