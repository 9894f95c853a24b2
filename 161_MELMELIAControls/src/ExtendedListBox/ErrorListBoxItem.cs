/*
 * A list-box item that shows an error's message, formatted with the error's location, above one
 * indented italic label per error detail. Mouse and click events on the detail labels are passed
 * on to the item, so the whole block acts as one entry. GetPreferredSize measures the message and
 * each detail, caches the result per proposed width, and stores the sizes that MyLayout later uses
 * to stack the labels top to bottom. For those stored sizes to be meaningful, GetPreferredSize has
 * to run before layout does. Double-clicking raises a link click when the error has a location
 * link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using MELMELIA.Errors;

namespace MELMELIA.Controls.ExtendedListBox
{
    public class ErrorListBoxItem : LinkLabelListBoxItem
    {
        public ErrorBase Error { get; }

        /// <summary>
        /// Builds the item around a sample error with one detail and no tooltip.
        /// </summary>
        ErrorListBoxItem() : this(GetStubError(), null) { }

        static ErrorBase GetStubError()
        {
            var error = new Error($"Error message appears here...");
            error.AddDetail(new ErrorDetail("Detail appears here..."));
            return error;
        }

        /// <summary>
        /// Parallel to m_detailsSize: entry i of that list holds the size measured for label i
        /// here.
        /// </summary>
        readonly List<Label> m_details = new List<Label>();
        readonly List<Size> m_detailsSize = new List<Size>();
        readonly LayoutEngine m_layout = new MyLayout();

        public ErrorListBoxItem(ErrorBase error, ToolTip tt) : base(error.Message, tt)
        {
            Error = error;
            InitializeComponent();

            // The override ignores this argument and reads Error, so Error must already be set at
            // this point.
            FormatMessage(error.RawMessage);

            AddDetails(error);
        }

        public override object BaseItem => Error;

        protected override void FormatMessage(FormattableString message)
        {
            // Override the inherited format -- use copy of error with location included
            message = ErrorBase.IncludeLocationAsArgument(Error);

            base.FormatMessage(message);
        }

        void AddDetails(ErrorBase error)
        {
            foreach (var detail in error.Details)
            {
                var lblDetail = new Label
                {
                    Text = detail.FullMessage,
                    ForeColor = ForeColor,
                    Dock = DockStyle.Fill,
                    Padding = new Padding(10, 0, 0, 0),
                    AutoSize = false,
                    UseMnemonic = false,
                };
                lblDetail.Font = new Font(lblDetail.Font, FontStyle.Italic);
                // Forwarding the label's mouse and click events makes clicks on a detail line
                // reach the item's own handlers.
                lblDetail.MouseDown += (_, e) => OnMouseDown(e);
                lblDetail.MouseMove += (_, e) => OnMouseMove(e);
                lblDetail.MouseUp += (_, e) => OnMouseUp(e);
                lblDetail.Click += (_, e) => OnClick(e);
                lblDetail.DoubleClick += (_, e) => OnDoubleClick(e);

                m_details.Add(lblDetail);
                // Starts empty so the two lists keep the same count; GetPreferredSize fills it in.
                m_detailsSize.Add(Size.Empty);
                Controls.Add(lblDetail);
            }
        }

        public override StringBuilder ToClipboardText(StringBuilder buf)
        {
            // For message "M" with details "a" and "b", this appends "M", a newline, then a tab
            // before each detail and a newline after it.
            return Error.Details.Aggregate(buf.Append(Error.Message).Append(Environment.NewLine),
                    (sb, detail) => sb.Append("\t").Append(detail.FullMessage).Append(Environment.NewLine));
        }

        protected override void SetToolTip(string text)
        {
            base.SetToolTip(text);

            // The same tooltip text goes on every detail label, so hovering a detail shows what
            // hovering the message shows.
            if (m_toolTip is ToolTip tt)
                foreach (var _ in m_details)
                    tt.SetToolTip(_, text);
        }

        public override LayoutEngine LayoutEngine => m_layout;

        protected override void UpdateFont()
        {
            foreach (var lbl in m_details)
                lbl.ForeColor = ForeColor;

            base.UpdateFont();
        }

        int m_lastProposedWidth;
        Size m_preferredSize;

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The result depends only on width, so a call with a new height but the same width
            // returns the cached size.
            if (m_lastProposedWidth == proposedSize.Width)
                return m_preferredSize;
            
            // With the designer padding of 4 on each side, a proposed width of 200 gives an inner
            // width of 192.
            var specifiedWidth = proposedSize.Width - Padding.Left - Padding.Right;
            var innerSize = new Size(specifiedWidth, proposedSize.Height);
            m_labelSize = m_labelMessage.GetPreferredSize(innerSize);

            var size = m_labelSize;
            size.Height += Padding.Top + Padding.Bottom;
            // The height is measured at the wrapped width, then the stored width is stretched so
            // the label fills the inner area.
            m_labelSize.Width = specifiedWidth;

            for (int i = 0; i < m_details.Count; i++)
            {
                var detail = m_details[i];
                innerSize.Width = specifiedWidth;
                var sz = detail.GetPreferredSize(innerSize);

                size.Height += sz.Height;
                sz.Width = specifiedWidth;
                m_detailsSize[i] = sz;
            }
            // The item always reports the full proposed width; only the height grows with the
            // number and wrapping of the details.
            size.Width = proposedSize.Width;

            m_preferredSize = size;
            m_lastProposedWidth = proposedSize.Width;

            return size;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (Error.HasLocationLink)
                OnLinkClicked(new ListBoxLinkClickedEventArgs(Error.Location.ToLink()));
            base.OnDoubleClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Clears the tooltip from the message and from every detail label.
                SetToolTip(null);
            }
            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;

        class MyLayout : LayoutEngine
        {
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                // Uses the sizes that GetPreferredSize stored; the labels' own preferred sizes are
                // not consulted here.
                var me = container as ErrorListBoxItem;
                var location = new Point(0, 0);
                location.Offset(me.Padding.Left, me.Padding.Top);

                me.m_labelMessage.Location = location;
                me.m_labelMessage.Size = me.m_labelSize;
                location.Y += me.m_labelMessage.Height;

                for (int i = 0; i < me.m_details.Count; i++)
                {
                    me.m_details[i].Location = location;
                    me.m_details[i].Size = me.m_detailsSize[i];
                    location.Y += me.m_detailsSize[i].Height;
                }

                // Returning false tells the caller that the container's parent need not be laid
                // out again.
                return false;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ErrorListBoxItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ErrorListBoxItem";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(181, 70);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
