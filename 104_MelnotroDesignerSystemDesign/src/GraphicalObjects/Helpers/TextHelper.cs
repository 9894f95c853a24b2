/*
 * Measures the rendered width and height of a string in a given font using WPF FormattedText.
 */
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    public static class TextHelper
    {
        public static System.Windows.Size GetSize(string text, Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle font, Color color)
        {
            // Null or empty text measures as zero size without building formatted text.
            if (string.IsNullOrEmpty(text))
            {
                return default(Size);
            }

            // Layout uses the current culture and left-to-right flow, and the brush has no effect
            // on the measured size.
            var formattedText = new System.Windows.Media.FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, font.ToTypeface(), font.Size, Brushes.Black);
            return new System.Windows.Size(formattedText.Width, formattedText.Height);
        }
    }
}
