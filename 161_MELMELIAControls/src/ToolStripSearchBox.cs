/*
 * Tool strip item hosting a private SearchControl: a bordered panel with a borderless
 * TransparentTextBox filling it and a magnifier image painted at its right edge. Setting Size also
 * records an explicit size, whose width GetPreferredSize returns. Height is at least the text
 * box's preferred height plus 2, and OnLayout pads top and bottom to centre the text box. Key
 * events from the text box are re-raised by the panel, and gaining focus selects all text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Controls.Properties;

namespace MELMELIA.Controls
{
    public class ToolStripSearchBox : ToolStripControlHost
    {
        public new Size Size
        {
            get => base.Size;
            set
            {
                base.Size = value;
                if (Control as SearchControl is SearchControl searchControl)
                {
                    // Storing the explicit size makes later preferred-size queries return this
                    // width instead of the proposed one.
                    searchControl.ExplicitSize = value;
                }
            }
        }

        /// <summary>
        /// Reports the inner text box's focus, because SearchControl.Focused is overridden to read
        /// it.
        /// </summary>
        public override bool Focused => Control?.Focused ?? false;

        public ToolStripSearchBox() : base(new SearchControl())
        {
        }

        public AsyncSuggestionTextBoxAdapter EnableAsyncSuggestionSource()
        {
            return ((SearchControl)Control).EnableAsyncSuggestionSource();
        }

        public void SelectAll()
        {
            ((SearchControl)Control).SelectAll();
        }

        private class SearchControl : UserControl
        {
            public override string Text { get => m_textBox.Text; set => m_textBox.Text = value; }
            public Size ExplicitSize { get => m_explicitSize; set => Size = m_explicitSize = value; }
            public override bool Focused => m_textBox.Focused;

            public SearchControl()
            {
                AutoScaleMode = AutoScaleMode.None;
                BackColor = SystemColors.Window;
                BorderStyle = BorderStyle.FixedSingle;
                DoubleBuffered = true;
                ExplicitSize = new Size(181, 38);

                m_textBox = new TransparentTextBox
                {
                    BorderStyle = BorderStyle.None,
                    Dock = DockStyle.Fill,
                    Multiline = false,
                    ScrollBars = RichTextBoxScrollBars.None,
                    Name = nameof(m_textBox)
                };
                // Key events are raised again from the hosted panel, so handlers attached to it
                // see typing in the text box.
                m_textBox.KeyDown += delegate (object _, KeyEventArgs e) { OnKeyDown(e); };
                m_textBox.KeyUp += delegate (object _, KeyEventArgs e) { OnKeyUp(e); };
                m_textBox.KeyPress += delegate (object _, KeyPressEventArgs e) { OnKeyPress(e); };
                // Selecting all on focus makes new typing replace the previous search.
                m_textBox.GotFocus += delegate { m_textBox.SelectAll(); };

                Controls.Add(m_textBox);

                m_backgroundImage = Resources.Magnifier;
            }

            public AsyncSuggestionTextBoxAdapter EnableAsyncSuggestionSource()
            {
                return new AsyncSuggestionTextBoxAdapter(m_textBox);
            }

            public void SelectAll()
            {
                m_textBox.SelectAll();
            }

            /// <summary>
            /// Also stores m_preferredHeight, which OnLayout reads and which is 0 until this runs.
            /// Example: text box height 20 gives 22, so proposed (100, 16) with explicit size
            /// 181x38 returns (181, 22).
            /// </summary>
            public override Size GetPreferredSize(Size proposedSize)
            {
                m_preferredHeight = m_textBox.GetPreferredSize(default).Height + 2;
                return new Size(m_explicitSize.IsEmpty ? proposedSize.Width : m_explicitSize.Width, Math.Max(proposedSize.Height, m_preferredHeight));
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
                base.OnPaintBackground(e);
                DrawMagnifier(e);
            }

            private void DrawMagnifier(PaintEventArgs e)
            {
                // Right-aligned one border width in from the edge and centred vertically; a
                // 16-pixel-wide image in a 181-wide control is drawn at x = 164.
                var location = new Point(Width - m_backgroundImage.Width - BorderWidth, (Height - m_backgroundImage.Height) / 2);
                e.Graphics.DrawImage(m_backgroundImage, location);
            }

            protected override void OnLayout(LayoutEventArgs e)
            {
                base.OnLayout(e);
                // Height 38 with preferred height 22 gives 8 pixels of padding above and below; a
                // negative result is clamped to 0.
                var padding = (Height - m_preferredHeight) / 2;
                if (padding < 0) padding = 0;
                Padding = new Padding(BorderWidth, padding, BorderWidth, padding);
            }

            private const int BorderWidth = 1;

            private readonly TransparentTextBox m_textBox;
            private readonly Image m_backgroundImage;

            private int m_preferredHeight;
            private Size m_explicitSize;
        }
    }
}
