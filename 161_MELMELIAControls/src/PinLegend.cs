/*
 * Draws a compact legend of coloured swatches with pin names on one row and an optional profile
 * line below it, sizing itself to that content within a caller-given maximum. SetContents,
 * SetMaxSize and DisplayColours each store their input and call ResizeLegend, which sets Height,
 * then Width, then invalidates so OnPaint redraws. The size calculations and OnPaint measure the
 * same strings with the same NameFont and spacing constants, so the drawn layout fits the computed
 * bounds. Until SetMaxSize supplies a non-empty size, m_maxSize is empty and the Math.Min caps
 * hold both dimensions at zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class PinLegend : UserControl
    {
        private const int BorderWidth = 1;
        private const int ColourBoxWidth = 20;
        private const int BorderPadding = 5;
        private const int SpaceBetweenColourAndText = 2;
        /// <summary>
        /// Shared by every instance and used for both measuring and drawing, so computed sizes and
        /// painted text agree.
        /// </summary>
        private static readonly Font NameFont = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
        private string m_profileText;
        private string m_colourText = "Pin Legend";
        private bool m_displayColours = true;
        /// <summary>
        /// Upper bound for Width and Height; it starts as Size.Empty, which caps both to 0.
        /// </summary>
        private Size m_maxSize;
        /// <summary>
        /// Each entry becomes one swatch followed by its name, drawn left to right in list order.
        /// </summary>
        private List<(Color colour, string name)> m_coloursList = new List<(Color colour, string name)>();
        private IContainer components;

        public Brush BorderColour { get; set; } = Brushes.Black;

        /// <summary>
        /// Label shown before the swatches with a trailing colon, or nothing when the label is null
        /// or empty.
        /// </summary>
        private string FullColoursText => !string.IsNullOrEmpty(m_colourText) ? m_colourText + ":" : "";

        private string FullProfileText => !string.IsNullOrEmpty(m_profileText) ? "Displaying Profile: " + m_profileText : "";

        public PinLegend()
        {
            InitializeComponent();
            // The control draws everything itself in OnPaint, with double buffering so repaints
            // don't flicker.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// pinColours is copied with ToList, so later changes to the caller's sequence don't reach
        /// the legend; a null label becomes "" so no label text is drawn, and a null or empty
        /// profile drops the profile row.
        /// </summary>
        public void SetContents(string label, IEnumerable<(Color colour, string name)> pinColours, string profile)
        {
            m_profileText = profile;
            m_colourText = label ?? "";
            m_coloursList = pinColours.ToList();
            ResizeLegend();
        }

        private void ResizeLegend()
        {
            CalculateHeight();
            CalculateWidth();
            Invalidate();
        }

        private void CalculateHeight()
        {
            // One row is the font's measured line height plus padding; the measured string only
            // supplies that height. Example: with a line height of 13 each row counts 18, so both
            // rows give 36, plus 5 padding and 1 border, a height of 42 before the cap.
            int textHeight = TextRenderer.MeasureText("height", NameFont).Height + BorderPadding;
            int height = 0;

            // The swatch row counts only when there are colours and DisplayColours hasn't turned
            // them off.
            if (m_coloursList.Any() && m_displayColours)
            {
                height += textHeight;
            }

            if (!string.IsNullOrEmpty(m_profileText))
            {
                height += textHeight;
            }

            // With no rows the legend collapses to zero height instead of keeping the padding.
            if (height > 0)
            {
                Height = Math.Min(m_maxSize.Height, height + BorderPadding + BorderWidth);
            }
            else
            {
                Height = 0;
            }
        }

        private void CalculateWidth()
        {
            int maxWidth = 0;

            if (m_coloursList.Any() && m_displayColours)
            {
                // Swatch row width is the label text plus padding, then per entry its name width,
                // the 20-wide box, the 2 gap and padding, matching the positions OnPaint uses.
                // Example: a 60-wide label and one 40-wide name give 65 + 67 = 132.
                maxWidth += TextRenderer.MeasureText(FullColoursText, NameFont).Width + BorderPadding;

                foreach ((Color colour, string name) in m_coloursList)
                {
                    string legendText = name;
                    int coloursWidth = TextRenderer.MeasureText(legendText, NameFont).Width;
                    maxWidth += coloursWidth + ColourBoxWidth + SpaceBetweenColourAndText + BorderPadding;
                }
            }

            int profileWidth = 0;

            if (!string.IsNullOrEmpty(m_profileText))
            {
                profileWidth = TextRenderer.MeasureText(FullProfileText, NameFont).Width + BorderPadding;
            }

            if (maxWidth + profileWidth > 0)
            {
                // The wider row sets the width, plus padding and border: a 132 swatch row and a
                // 150-wide profile text (155 with padding) give 155 + 6 = 161, then capped by
                // m_maxSize.
                int width = Math.Max(maxWidth, profileWidth) + BorderPadding + BorderWidth;
                Width = Math.Min(m_maxSize.Width, width);
            }
            else
            {
                Width = 0;
            }
        }

        /// <summary>
        /// An unchanged size returns early, so no resize or repaint happens.
        /// </summary>
        public void SetMaxSize(Size maxSize)
        {
            if (maxSize.Equals(m_maxSize))
            {
                return;
            }

            m_maxSize = maxSize;
            ResizeLegend();
        }

        /// <summary>
        /// Repeating the current setting returns early without resizing or invalidating.
        /// </summary>
        public void DisplayColours(bool display)
        {
            if (display == m_displayColours)
            {
                return;
            }

            m_displayColours = display;
            ResizeLegend();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Despite its name this is the y coordinate of the current row; it starts at the
            // padding and moves down after the swatch row.
            int horizontalOffset = BorderPadding;

            if (m_coloursList.Any() && m_displayColours)
            {
                // x of the right edge of the last thing drawn; each swatch starts BorderPadding
                // beyond it, and it stays 0 when there is no label.
                int colourColvmn = 0;

                if (!string.IsNullOrEmpty(m_colourText))
                {
                    Size textSize = TextRenderer.MeasureText(FullColoursText, NameFont);
                    Point textPosition = new Point(BorderPadding, horizontalOffset);
                    TextRenderer.DrawText(g, FullColoursText, NameFont, textPosition, Color.Black);
                    colourColvmn = textPosition.X + textSize.Width;
                }

                foreach ((Color colour, string name) in m_coloursList)
                {
                    string legendText = name;
                    Size textSize = TextRenderer.MeasureText(legendText, NameFont);

                    // The swatch is as tall as its name's text so the box lines up with it.
                    var position = new Rectangle(colourColvmn + BorderPadding, horizontalOffset, ColourBoxWidth, textSize.Height);
                    using (SolidBrush brush = new SolidBrush(colour))
                    {
                        g.FillRectangle(brush, position);

                        if (brush.Color == BackColor)
                        {
                            //when the user selects a pin/net the colour is the same as the background, so we need to draw
                            //an border so the user can see the colour

                            using (Pen blackPen = new Pen(Color.Black))
                            {
                                g.DrawRectangle(blackPen, position);
                            }
                        }
                    }

                    Point textPosition = new Point(position.Right + SpaceBetweenColourAndText, horizontalOffset);
                    TextRenderer.DrawText(g, legendText, NameFont, textPosition, Color.Black);
                    colourColvmn = textPosition.X + textSize.Width;
                }

                // Steps down to the profile row by one line height plus padding, the same step
                // CalculateHeight counts per row.
                int textHeight = TextRenderer.MeasureText("height", NameFont).Height;
                horizontalOffset += textHeight + BorderPadding;
            }

            if (!string.IsNullOrEmpty(m_profileText))
            {
                Point textPosition = new Point(BorderPadding, horizontalOffset);
                TextRenderer.DrawText(g, FullProfileText, NameFont, textPosition, Color.Black);
            }

            // Only the bottom and right edges get a line, in BorderColour; an empty legend draws
            // neither.
            if (m_coloursList.Any() && m_displayColours || !string.IsNullOrEmpty(m_profileText))
            {
                using (Pen whitePen = new Pen(BorderColour, BorderWidth))
                {
                    g.DrawLine(whitePen, new Point(0, Height - 1), new Point(Width, Height - 1));
                    g.DrawLine(whitePen, new Point(Width - 1, 0), new Point(Width - 1, Height - 1));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // PinColourLegend
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Name = "PinColourLegend";
            ResumeLayout(false);
        }

        #endregion
    }
}
