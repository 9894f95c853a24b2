/*
 * Turns a confidence fraction into a pie-style brush: a wedge whose sweep is proportional to the
 * value, drawn over a background disc. The wedge colour comes from the value scaled to a 0–10
 * score, which GetProgressColor maps to one of the configurable brushes.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Melnotro.Edp.PartSearch.Views.Common.Converters
{
    [ValueConversion(typeof(double), typeof(Brush))]
    public sealed class ConfidenceDrawingBrushConverter : IValueConverter
    {
        public Brush Background { get; set; } = Brushes.DimGray;

        public Brush LowConfidence { get; set; } = Brushes.DarkGray;

        public Brush MediumConfidence { get; set; } = Brushes.DarkGoldenrod;

        public Brush HighConfidence { get; set; } = Brushes.ForestGreen;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double; null or any other type fails the unboxing cast.
            var confidence = (double) value;
            // Rounds to the nearest integer: 0.74 gives 7.4, so the score is 7 and the wedge is
            // HighConfidence.
            var confidenceInt = System.Convert.ToInt32(confidence*10);
            var brushDrawingGroup = new DrawingGroup();

            Geometry wedge;
            // At 1.0 or more the wedge is the whole circle, so no background disc is drawn beneath
            // it.
            if (confidence >= 1.0)
            {
                wedge = new EllipseGeometry(new Point(0, 0), 100, 100);
            }
            else
            {
                brushDrawingGroup.Children.Add(new GeometryDrawing(Background, null, new EllipseGeometry(new Point(0, 0), 100, 100)));

                // Wedges past half the circle need the large-arc flag, or the arc would take the
                // shorter way round.
                var isLargeArc = confidence < 0.5 ? 0 : 1;

                var dValue = confidence*2*Math.PI;

                // The path starts at the bottom point (0,100) and sweeps clockwise. For 0.25 the
                // angle is π/2 and the end is (-100,0), which fills the bottom-left quarter.
                var x = Math.Sin(dValue) * -100;
                var y = Math.Cos(dValue) * 100;

                // Invariant culture with two decimals keeps the path string parseable whatever the
                // current decimal separator is.
                wedge = Geometry.Parse(string.Format(CultureInfo.InvariantCulture, "M0,0 L0,100 A100,100 0 {0} 1 {1:F},{2:F} z", isLargeArc, x, y));
            }

            brushDrawingGroup.Children.Add(new GeometryDrawing(GetProgressColor(confidenceInt), null, wedge));

            return new DrawingBrush(brushDrawingGroup);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        private Brush GetProgressColor(int score)
        {
            switch (score)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    return LowConfidence;

                case 4:
                case 5:
                case 6:
                    return MediumConfidence;

                case 7:
                case 8:
                case 9:
                case 10:
                    return HighConfidence;

                // Scores outside 0–10 paint the wedge with the Background brush, so it blends into
                // the disc.
                default:
                    return Background;
            }
        }
    }
}
