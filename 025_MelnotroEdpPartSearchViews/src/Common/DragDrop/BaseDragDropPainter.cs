/*
 * Shared layout constants and a text factory for the painters that render drag images as rows of
 * 11pt black text on white.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    internal abstract class BaseDragDropPainter
    {
        /// <summary>
        /// Each row is TextWidth by TextHeight; the painters size their bitmaps from these two
        /// values.
        /// </summary>
        protected const double TextWidth = 200.0;
        protected const double TextHeight = 22.0;
        protected const double FontSize = 11.0;
        protected const double TextMargin = 2.0;

        protected static readonly Typeface Typeface = new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
        protected static readonly Brush Background = Brushes.White;
        protected static readonly Brush Foreground = Brushes.Black; 

        /// <summary>
        /// Text longer than the 200 by 22 box is cut with an ellipsis, so each row keeps a fixed
        /// size.
        /// </summary>
        protected FormattedText CreateText(string text)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, Typeface, FontSize, Foreground)
            {
                Trimming = TextTrimming.CharacterEllipsis,
                MaxTextWidth = TextWidth,
                MaxTextHeight = TextHeight
            };
        }
    }
}
