/*
 * List box item that hosts an XJLinkLabel as its message. FormatMessage builds the label text and
 * LinkLabel.Link objects from a format and arguments through LinkFormatter, handing it IsLabelLink
 * as its IsLink test. Links follow LinksEnabled. A left click on a link goes through
 * FireLinkClicked to OnLinkClicked, and a plain click on the label is re-raised as the item's own
 * Click. UpdateFont copies the item's font and colours onto the label.
 * ConcreteLinkLabelListBoxItem is the non-abstract type the designer is pointed at.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Core.Properties;
using MELMELIA.Collections;   // for ForEach for LINQ

namespace MELMELIA.Controls
{
    /// <summary>
    /// Represents a label that contains optional hyperlinks in a listbox.
    /// The hyperlink text exists on the label message directly, with the link data
    /// stored in a LinkLabel.Link object, similar to the XJLinkLabel class.
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteLinkLabelListBoxItem))]
    public abstract class LinkLabelListBoxItem : ExtendedListBoxItem
    {
        internal const string BaseMessage = "Message appears here...";
        protected readonly ToolTip m_toolTip;

        public LinkLabelListBoxItem() : base(BaseMessage)
        { }

        /// <summary>
        /// The tooltip may be null, as ConcreteLinkLabelListBoxItem passes; SetToolTip then does
        /// nothing. InitializeComponent must run before UpdateFont, which writes to m_labelMessage.
        /// </summary>
        protected LinkLabelListBoxItem(string message, ToolTip tt) : base(message)
        {
            m_toolTip = tt;
            InitializeComponent();
            UpdateFont();
        }

        /// <summary>
        /// The setter pushes the new value onto every link already on the label; links added later
        /// by FormatMessage take the value current at that time.
        /// </summary>
        public override bool LinksEnabled
        {
            set
            {
                base.LinksEnabled = value;
                m_labelMessage.Links.Cast<LinkLabel.Link>().ForEach(l => l.Enabled = value);
            }
            get
            {
                return base.LinksEnabled;
            }
        }

        internal LinkLabel.LinkCollection Links => m_labelMessage.Links;

        /// <summary>
        /// The point is in the item's client coordinates and is converted through screen
        /// coordinates into the label's. With the label at its designer location (4, 4), item point
        /// (10, 10) becomes label point (6, 6).
        /// </summary>
        public virtual LinkLabel.Link GetLinkAtPoint(Point point)
        {
            Point pt = PointToScreen(point);
            Point inPt = m_labelMessage.PointToClient(pt);
            return m_labelMessage.GetLinkAtPoint(inPt);
        }

        public override string ToString()
        {
            return m_labelMessage.Text;
        }

        /// <summary>
        /// DisabledLinkColor equals ForeColor, so disabled links look like plain text, and visited
        /// links keep the normal link colour. The base call comes last.
        /// </summary>
        protected override void UpdateFont()
        {
            m_labelMessage.Font = Font;
            m_labelMessage.ForeColor = ForeColor;
            m_labelMessage.DisabledLinkColor = ForeColor;
            m_labelMessage.LinkColor = m_labelMessage.VisitedLinkColor = LinkColor;

            base.UpdateFont();
        }

        protected Size m_labelSize = Size.Empty;

        /// <summary>
        /// Text and links are cleared first so old link ranges never point into the new text; each
        /// new link gets the current LinksEnabled state.
        /// </summary>
        protected virtual void FormatMessage(string messageFormat, List<object> args)
        {
            m_labelMessage.Text = "";
            m_labelMessage.Links.Clear();

            LinkFormatter formatter = new LinkFormatter(messageFormat, args);
            formatter.IsLink = IsLabelLink;
            m_labelMessage.Text = formatter.Message;

            foreach (LinkLabel.Link link in formatter.Links)
            {
                link.Enabled = LinksEnabled;
                m_labelMessage.Links.Add(link);
            }
        }

        /// <summary>
        /// A PinDescriptor counts as a link only when its Device is non-null, while any other
        /// IDescriptor always counts. Every FileLocation counts. Anything else, including null,
        /// does not: a pin with no device gives false.
        /// </summary>
        protected virtual bool IsLabelLink(object linkData)
        {
            if (linkData is IDescriptor)
            {
                PinDescriptor pd = linkData as PinDescriptor;
                if (pd == null || pd.Device != null)
                {
                    return true;
                }
            }
            else if (linkData is FileLocation)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set on both the item and the label, because the label covers part of the item and a
        /// tooltip is registered per control.
        /// </summary>
        protected virtual void SetToolTip(string text)
        {
            if (m_toolTip != null)
            {
                m_toolTip.SetToolTip(this, text);
                m_toolTip.SetToolTip(m_labelMessage, text);
            }
        }

        protected virtual void FireLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            OnLinkClicked(e);
        }

        private void m_labelMessage_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// Only left-button clicks are forwarded as link clicks.
        /// </summary>
        private void m_labelMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FireLinkClicked(e);
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_labelMessage = new XJLinkLabel();
            SuspendLayout();
            // 
            // m_labelMessage
            // 
            m_labelMessage.AutoSize = true;
            m_labelMessage.Location = new Point(4, 4);
            m_labelMessage.Name = "m_labelMessage";
            m_labelMessage.Size = new Size(96, 13);
            m_labelMessage.TabIndex = 0;
            m_labelMessage.TabStop = true;
            m_labelMessage.Text = "Link label text here";
            m_labelMessage.LinkClicked += m_labelMessage_LinkClicked;
            m_labelMessage.Click += m_labelMessage_Click;
            // 
            // LinkLabelListBoxItem
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_labelMessage);
            Name = "LinkLabelListBoxItem";
            Size = new Size(182, 70);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        /// <summary>
        /// Protected so derived items can reach the label directly.
        /// </summary>
        protected XJLinkLabel m_labelMessage;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }

    /// <summary>
    /// Because the designer doesn't support abstract classes at design time, specify this derived class instead.
    /// </summary>
    class ConcreteLinkLabelListBoxItem : LinkLabelListBoxItem
    {
        /// <summary>
        /// Passes a null tooltip, so tooltips do nothing in this type.
        /// </summary>
        public ConcreteLinkLabelListBoxItem() : base(BaseMessage, null)
        {
        }

        public override object BaseItem => null; // not required, but ConcreteClass attribute is picky
    }
}
