/*
 * Builds a WPF Typeface from the designer's font style, mapping the Italic and Bold decoration
 * flags to WPF style and weight.
 */
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions
{
    public static class FontStyleExtensions
    {
        public static Typeface ToTypeface(this Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle font)
        {
            // Stretch is always normal, and a fixed fallback family is passed for glyphs the named
            // family lacks.
            return new Typeface(new FontFamily(font.FamilyName),
                            (font.Decorations & FontDecorations.Italic) != 0 ? FontStyles.Italic : FontStyles.Normal,
                            (font.Decorations & FontDecorations.Bold) != 0 ? FontWeights.Bold : FontWeights.Normal,
                            FontStretches.Normal, new FontFamily("Times New Roman"));
        }
    }
}
