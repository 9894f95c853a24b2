/*
 * Supplies a frozen, more transparent copy of Brush in XAML. The source brush is cloned, so it
 * stays unchanged, and its existing opacity is multiplied: 0.8 with the default factor 0.5 gives
 * 0.4.
 */
using System.Windows.Markup;
using System.Windows.Media;
using System;

namespace Melnotro.ActiveBOM.Server.Common.Utils
{
    public class FadedBrush : MarkupExtension
    {
        public Brush Brush { get; set; }

        public double FadeFactor { get; set; } = 0.5;

        public FadedBrush() { }

        public FadedBrush(Brush brush)
        {
            Brush = brush;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var result = Brush.Clone();
            result.Opacity *= FadeFactor;
            result.Freeze();
            return result;
        }
    }
}
