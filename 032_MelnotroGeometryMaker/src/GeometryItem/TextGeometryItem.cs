/*
 * Places a single run of text at a transformed anchor point and estimates its extent from the
 * font's glyph metrics. The font and brush are passed through the world transform at construction,
 * and Draw hands the text to I2DGraphics with a cache slot that ClearCache and Dispose release.
 * Bounds are measured from WPF typeface data, not through the graphics surface.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Melnotro.GeometryMaker.GeometryItem;
using Point = System.Windows.Point;
using Matrix = System.Windows.Media.Matrix;


namespace Melnotro.GeometryMaker.GeometryItem
{
    /// <summary>
    ///     15.09.2016
    ///     Класс графичкского объекта - текст
    /// </summary>
    public class TextGeometryItem : GeometryItemBase
    {
        #region Constructors

        public TextGeometryItem(string text, FontInfo font, BrushInfo brush, double x, double y,
            IDrawTransform worldTransform)
        {
            this.text = text;
            // The font and brush are used here without null checks, unlike the pen and brush in
            // the other items.
            this.font = font.Transform(worldTransform);
            this.brush = brush.Transform(worldTransform);
            var tx = x;
            var ty = y;
            worldTransform.ApplyCoordXY(ref tx, ref ty);
            this.x = (float) tx;
            this.y = (float) ty;
        }

        #endregion

        #region Fields

        private readonly string text;
        private FontInfo font;
        private BrushInfo brush;
        private IDisposable drawCache;
        private float x;
        private float y;

        #endregion

        #region Overrides

        #region Methods

        // ReSharper disable once UnusedParameter.Local
        public override void Draw(I2DGraphics graphics, SharpDX.Mathematics.Interop.RawRectangleF drawRect, float zoom)
        {
            graphics.DrawString(text, font, brush, x, y, ref drawCache);
        }

        public override void Dispose()
        {
            // Fields are nulled after disposal, so a later ClearCache finds nothing to release a
            // second time.
            font?.Dispose();
            font = null;
            brush?.Dispose();
            brush = null;
            drawCache?.Dispose();
            drawCache = null;
        }

        #endregion

        public override void MakeTransparent(byte alpha)
        {
            brush.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            brush?.ClearCache();
            font?.ClearCache();
            drawCache?.Dispose();
            drawCache = null;
        }

        #endregion

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = x;
            x2 = x;
            y1 = y;
            y2 = y;
            // Bounds start as a zero-size box at the anchor; empty text, or a font without a glyph
            // typeface, leaves them that way.
            if (text.Length == 0) return;
            var fontWeight = font.Bold ? FontWeights.Bold : FontWeights.Regular;
            var fontStyle = font.Italic ? FontStyles.Italic : FontStyles.Normal;
            var tf = new Typeface(new FontFamily(font.FontName), fontStyle, fontWeight,
                FontStretches.Normal);
            GlyphTypeface gt;
            if (tf.TryGetGlyphTypeface(out gt))
            {
                for (var i = 0; i < text.Length; i++)
                    if (gt.CharacterToGlyphMap.TryGetValue(text[i], out var glyphIndex))
                    {
                        // Advances are in em units, so they are scaled by the transformed font
                        // size.
                        float advanceHeight = (float) gt.AdvanceHeights[glyphIndex]* font.TransformedSize;
                        float advanceWidth = (float) gt.AdvanceWidths[glyphIndex]*font.TransformedSize;
                        // The last glyph's right side bearing is removed: with size 10, two glyphs
                        // of 0.5 em and a final bearing of 0.05 em give x2 = x + 5 + 5 - 0.5 = x +
                        // 9.5.
                        if (i == text.Length - 1) advanceWidth -= (float) gt.RightSideBearings[glyphIndex] * font.TransformedSize;
                        x2 += advanceWidth;
                        // The height grows downward from y by the tallest advance height seen.
                        y2 = Math.Max(y2, advanceHeight + y);
                    }
            }
        }
    }
}
