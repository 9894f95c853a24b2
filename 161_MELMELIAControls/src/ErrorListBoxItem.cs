/*
 * Shows errors in a list box. ErrorListBox turns links off and builds one ErrorListBoxItem per
 * ErrorBase, passing in the list's tool tip. Each item shows the error message, prefixed by its
 * location when there is one, with one italic label per detail below it. GetPreferredSize measures
 * these labels at the proposed width and caches their sizes. The private layout engine then stacks
 * the labels using the cached sizes, so layout depends on measurement having run first. Clicks on
 * detail labels count as clicks on the item, and double-clicks raise a click that carries the
 * error location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using MELMELIA.Errors;

namespace MELMELIA.Controls
{
    [NonDesignable] // NOTE: remove this if we need a render (UI) test.
    public class ErrorListBox : ExtendedListBox<ErrorBase>
    {
        public ErrorListBox()
        {
            LinksEnabled = false;
        }

        internal override ExtendedListBoxItem CreateControl(ErrorBase item) => new ErrorListBoxItem(item, this.ToolTip);
    }

    public class ErrorListBoxItem : LinkLabelListBoxItem
    {
        public ErrorBase Error { get; }
        #region Design-time constructors
        // These are required by the Designer

        private ErrorListBoxItem() : this(GetStubError(), null)
        {
        }

        /// <summary>
        /// Builds a placeholder error with one detail for the designer-only parameterless
        /// constructor.
        /// </summary>
        private static ErrorBase GetStubError()
        {
            var error = new Error("Error message appears here...");
            error.AddDetail(new Errors.ErrorDetail("Detail appears here..."));
            return error;
        }

        #endregion
        #region Run-time constructor(s)

        /// <summary>
        /// Kept parallel to m_detailsSize: index i in both lists refers to the same detail, so the
        /// two are always added to together.
        /// </summary>
        private readonly List<Label> m_details = new List<Label>();
        private readonly List<Size> m_detailsSize = new List<Size>();
        private readonly LayoutEngine m_layout = new MyLayout();

        public ErrorListBoxItem(ErrorBase error, ToolTip tt) : base(error.Message, tt)
        {
            this.Error = error;

            InitializeComponent();

            // MessageArgs is copied into a new list because FormatMessage may append the location
            // to it.
            FormatMessage(Error.MessageFormat, Error.MessageArgs.ToList());

            AddDetails(error);
        }

        public override object BaseItem => Error;

        protected override void FormatMessage(string messageFormat, List<Object> args)
        {
            if (!Error.Location.IsEmpty)
            {
                // With two existing args and the format "Bad {0} {1}", the format becomes "{2}:
                // Bad {0} {1}" and the location is appended as argument 2, so it is shown first.
                messageFormat = "{" + args.Count.ToString() + "}: " + messageFormat;
                // A location with a link is passed as the object itself; otherwise only its string
                // form is passed.
                if (Error.HasLocationLink)
                {
                    args.Add(Error.Location);
                }
                else
                {
                    args.Add(Error.Location.ToString());
                }
            }
            base.FormatMessage(messageFormat, args);
        }

        private void AddDetails(ErrorBase error)
        {
            foreach (var errorDetail in error.Details)
            {
                // Each detail label fills its slot and is indented 10 pixels on the left. AutoSize
                // is off because its size comes from GetPreferredSize and the layout engine.
                var label = new Label
                {
                    Text = errorDetail.FormattedMessage,
                    ForeColor = ForeColor,
                    Dock = DockStyle.Fill,
                    Padding = new Padding(10, 0, 0, 0),
                    AutoSize = false,
                };
                label.Font = new Font(label.Font, FontStyle.Italic);
                label.Click += Label_Click;
                label.DoubleClick += Label_DoubleClick;
                m_details.Add(label);
                m_detailsSize.Add(Size.Empty);
                this.Controls.Add(label);
            }
        }

        public override System.Text.StringBuilder ToClipboardText(System.Text.StringBuilder buf)
        {
            buf.Append(Error.Message).Append(System.Environment.NewLine);
            // Writes the message line, then each detail on its own line prefixed by a tab.
            return Error.Details.Aggregate(buf, (sb, detail) => sb.Append("\t").Append(detail.FormattedMessage).Append(System.Environment.NewLine));
        }

        #endregion

        #region Overriden Methods
        protected override void SetToolTip(string text)
        {
            base.SetToolTip(text);
            // Detail labels get the same tip text as the item.
            if(m_toolTip != null)
            {
                foreach (var label in m_details)
                {
                    this.m_toolTip.SetToolTip(label, text);
                }
            }
        }
        
        public override LayoutEngine LayoutEngine => m_layout;

        protected override void UpdateFont()
        {
            foreach (var c in m_details)
            {
                c.ForeColor = ForeColor;
            }

            base.UpdateFont();
        }

        System.Drawing.Size m_preferredSize;
        int m_lastProposedWidth;
        /// <summary>
        /// Results are cached by proposed width alone, so a call with the same width but a
        /// different height returns the earlier size.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            //proposedSize.Width holds the current width of the tab the listbox sits in. 
            if(m_lastProposedWidth == proposedSize.Width)
            {
                //if this has been called multiple times with the same proposed size, it doesn't need to calculate the sizes again.
                return m_preferredSize;
            }
            Size establishedSize = proposedSize;

            // With a proposed width of 300 and the designer padding of 4 on each side, the labels
            // are measured 292 wide.
            establishedSize.Width -= Padding.Left + Padding.Right;
            Size labelProposedSize = new Size(establishedSize.Width, proposedSize.Height);
            m_labelSize = m_labelMessage.GetPreferredSize(labelProposedSize);
            Size result = m_labelSize;
            // Vertical padding is counted once, on top of the message height, and detail heights
            // are added below it.
            result.Height += (Padding.Top + Padding.Bottom);
            // Stored widths are stretched to the full inner width, so each label fills the row
            // rather than just its text.
            m_labelSize.Width = establishedSize.Width;
            for (int i = 0; i < m_details.Count; i++)
            {
                Label detail = m_details[i];
                labelProposedSize.Width = establishedSize.Width;
                var detailsSize = detail.GetPreferredSize(labelProposedSize);
                result.Height += detailsSize.Height;
                detailsSize.Width = establishedSize.Width;
                m_detailsSize[i] = detailsSize;
            }

            // The width reported always equals the proposed width; only the height depends on the
            // content.
            result.Width = proposedSize.Width;
            m_preferredSize = result;
            m_lastProposedWidth = proposedSize.Width;

            return result;
        }
        #endregion

        #region Events
        private void Label_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Double-clicking the item body raises Click with the error location before the normal
        /// DoubleClick.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            this.OnClick(new LabelLinkClickedEventArgs(Error.Location));
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Unlike a double-click on the item, a double-click on a detail raises only the location
        /// click, not DoubleClick.
        /// </summary>
        private void Label_DoubleClick(object sender, EventArgs e)
        {
            this.OnClick(new LabelLinkClickedEventArgs(Error.Location));
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Goes through this class's override, so the detail labels also get a null tip.
                SetToolTip(null); // workaround to catch leak
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components;
        private System.Drawing.Size m_labelSize;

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

        #region Layout
        /// <summary>
        /// Places the message label at the top-left padding corner and stacks each detail directly
        /// beneath it, using sizes cached by GetPreferredSize. Returning false tells the parent
        /// that no further layout is needed.
        /// </summary>
        private class MyLayout : LayoutEngine
        {
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                var c = container as ErrorListBoxItem;
                Point nextLocation = new Point(0, 0);
                nextLocation.Offset(c.Padding.Left, c.Padding.Top);
                c.m_labelMessage.Location = nextLocation;
                c.m_labelMessage.Size = c.m_labelSize;

                nextLocation.Y += c.m_labelMessage.Height;
                for (int i = 0; i < c.m_details.Count; i++)
                {
                    c.m_details[i].Location = nextLocation;
                    c.m_details[i].Size = c.m_detailsSize[i];

                    nextLocation.Y += c.m_detailsSize[i].Height;
                }

                return false;
            }
        }

        #endregion

        #endregion
    }
}
