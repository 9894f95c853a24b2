/*
 * Lays out a single line of text with DirectWrite so it fits inside a bounds rectangle. The font
 * starts at the smaller of a maximum size and 60 percent of the allowed height, and shrinks in
 * proportion when the measured width is too wide. Each instance creates and owns its own
 * DirectWrite factory and disposes it together with the layout.
 */
using System;
using SharpDX;
using SharpDX.DirectWrite;
using SDXDW = SharpDX.DirectWrite;

namespace MELMELIA.LayoutViewer.Shapes
{
    class Text : IDisposable
    {

        #region Constructors ----------------------------------------------------------------------

        public Text(string text, Vector2 location, RectangleF bounds, float maxTextSize = 2.0f, bool isVertical = true)
        {
            Value = text;
            Location = location;
            Bounds = bounds;
            MaxTextSize = maxTextSize;
            // Field initialisers run before this body, so the DirectWrite factory already exists
            // when the layout is built.
            Layout = GetTextLayout(isVertical);
        }

        #endregion

        #region Properties ------------------------------------------------------------------------

        public TextLayout Layout { get; }

        public Vector2 Location { get; }

        public string Value { get; }

        public RectangleF Bounds { get; }

        public float MaxTextSize { get; }

        #endregion

        #region Private Methods -------------------------------------------------------------------
        
        private TextLayout GetTextLayout(bool isVertical)
        {
            // isVertical chooses which side of Bounds limits the width and which limits the
            // height; Abs allows negative sizes.
            float maxTextWidth = Math.Abs((isVertical ? Bounds.Width : Bounds.Height) * m_RelativeSize);
            float maxTextHeight = Math.Abs((isVertical ? Bounds.Height : Bounds.Width) * m_RelativeSize);
            var fontSize = Math.Min(MaxTextSize, maxTextHeight);
            TextLayout result = CreateTextLayout(Value, fontSize);

            if (result.Metrics.Width > maxTextWidth)
            {
                // Scales in proportion to the overflow. For example, bounds of 10 by 1 with
                // isVertical give a width limit of 6 and a font of 0.6, and a measured width of 9
                // cuts the font to 0.4.
                fontSize *= maxTextWidth / result.Metrics.Width;
                result.Dispose();
                result = CreateTextLayout(Value, fontSize);
            }

            return result;
        }

        private TextLayout CreateTextLayout(string text, float fontSize)
        {
            // Clamped so that a zero or negative size from empty or flat bounds still yields a
            // valid format.
            fontSize = Math.Max(m_MinFontSize, fontSize);
            var format = new SDXDW.TextFormat(m_directWriteFactory, m_Font, fontSize)
            {
                TextAlignment = SDXDW.TextAlignment.Center,
                ParagraphAlignment = SDXDW.ParagraphAlignment.Far,
                WordWrapping = WordWrapping.NoWrap
            };
            // The layout box is zero by zero and wrapping is off, so the text is one line
            // positioned by the alignments relative to the box's origin.
            return new TextLayout(m_directWriteFactory, text, format, 0f, 0f);
        }

        #endregion

        #region IDisposable Methods ---------------------------------------------------------------

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed && disposing)
            {
                Layout.Dispose();
                m_directWriteFactory.Dispose();
                m_disposed = true;
            }
        }
        #endregion

        #region Fields ----------------------------------------------------------------------------

        private readonly SDXDW.Factory m_directWriteFactory = new SDXDW.Factory();
        private bool m_disposed = false;
        private const float m_RelativeSize = 0.6f;
        #endregion

        private const string m_Font = "Arial";
        private const float m_MinFontSize = 0.001f;
    }
}
