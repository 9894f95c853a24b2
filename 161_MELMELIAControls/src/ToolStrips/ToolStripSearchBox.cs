/*
 * Provides a search field for tool strips. The hosted control is a bordered panel holding a
 * borderless text box that fills it. It draws a magnifier image at its right edge and centres the
 * text box vertically through padding. The host passes its size on as an explicit size and
 * forwards focus, select-all and suggestion setup to the inner text box.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    public class ToolStripSearchBox : ToolStripControlHost
    {
        public ToolStripSearchBox()
            : base(new SearchControl())
        {
        }

        public new Size Size
        {
            get { return base.Size; }
            set
            {
                // ExplicitSize also sizes the control and fixes the preferred width that
                // GetPreferredSize reports.
                base.Size = value;

                if (Control is SearchControl control)
                {
                    control.ExplicitSize = value;
                }
            }
        }

        /// <summary>
        /// Focus lives in the inner text box, so it is reported from there.
        /// </summary>
        public override bool Focused => Control?.Focused ?? false;

        /// <summary>
        /// Each call builds a new adapter over the same text box.
        /// </summary>
        public AsyncSuggestionTextBoxAdapter EnableAsyncSuggestionSource()
            => ((SearchControl)Control).EnableAsyncSuggestionSource();

        public void SelectAll()
            => ((SearchControl)Control).SelectAll();

        private class SearchControl : UserControl
        {
            private const Int32 BorderWidth = 1;
            private readonly TransparentTextBox m_textBox;
            private readonly Image m_backgroundImage;
            private Int32 m_preferredHeight;
            private Size m_explicitSize;

            public override string Text
            {
                get { return m_textBox.Text; }
                set { m_textBox.Text = value; }
            }

            public Size ExplicitSize
            {
                get { return m_explicitSize; }
                set { Size = m_explicitSize = value; }
            }

            public override Boolean Focused => m_textBox.Focused;

            public SearchControl()
            {
                AutoScaleMode = AutoScaleMode.None;

                BackColor = SystemColors.Window;
                BorderStyle = BorderStyle.FixedSingle;
                DoubleBuffered = true;
                // Starts at 181 by 38 until the host sets a size.
                ExplicitSize = new Size(181, 38);

                m_textBox = new TransparentTextBox
                {
                    BorderStyle = BorderStyle.None,
                    Dock = DockStyle.Fill,
                    Multiline = false,
                    ScrollBars = RichTextBoxScrollBars.None,
                    Name = nameof(m_textBox)
                };

                // Key events from the text box are re-raised on this control so handlers attached
                // to it see typing in the field.
                m_textBox.KeyDown += (_, e) => OnKeyDown(e);
                m_textBox.KeyUp += (_, e) => OnKeyUp(e);
                m_textBox.KeyPress += (_, e) => OnKeyPress(e);
                // Focusing the field selects all its text, so typing replaces the previous search.
                m_textBox.GotFocus += (_, e) => m_textBox.SelectAll();
                Controls.Add(m_textBox);

                m_backgroundImage = Properties.Resources.Magnifier;
            }

            public AsyncSuggestionTextBoxAdapter EnableAsyncSuggestionSource()
                => new AsyncSuggestionTextBoxAdapter(m_textBox);

            public void SelectAll()
            {
                m_textBox.SelectAll();
            }

            public override Size GetPreferredSize(Size proposedSize)
            {
                // Cached for OnLayout. A text box preferred height of 20 gives 22; a proposed
                // height of 38 keeps 38, and an empty ExplicitSize takes the proposed width.
                m_preferredHeight = m_textBox.GetPreferredSize(default(Size)).Height + 2 * BorderWidth;
                return new Size(
                    m_explicitSize.IsEmpty ? proposedSize.Width : m_explicitSize.Width,
                    Math.Max(proposedSize.Height, m_preferredHeight));
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
                base.OnPaintBackground(e);
                DrawMagnifier(e);
            }

            private void DrawMagnifier(PaintEventArgs e)
            {
                // Right-aligned inside the one-pixel border and centred vertically, drawn as part
                // of the background beneath the child text box.
                var pos = new Point(Width - m_backgroundImage.Width - BorderWidth, (Height - m_backgroundImage.Height) / 2);
                e.Graphics.DrawImage(m_backgroundImage, pos);
            }

            protected override void OnLayout(LayoutEventArgs e)
            {
                base.OnLayout(e);
                // Splits spare height evenly: height 38 with preferred 22 gives 8 pixels above and
                // below, and a shorter control gets 0. m_preferredHeight is set only by
                // GetPreferredSize and is zero before its first call.
                var verticalBorder = (Height - m_preferredHeight) / 2;
                if (verticalBorder < 0)
                {
                    verticalBorder = 0;
                }

                Padding = new Padding(BorderWidth, verticalBorder, BorderWidth, verticalBorder);
            }
        }
    }
}
