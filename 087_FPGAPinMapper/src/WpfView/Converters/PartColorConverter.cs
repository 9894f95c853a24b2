/*
 * Chooses one of three brushes for a part from its placement and external-data state. The brushes
 * are properties that are expected to be set where the converter is declared.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using FPGA.PinMapper.ViewModel;

namespace FPGA.PinMapper.WpfView.Converters
{
    public class PartColorConverter : IValueConverter
    {
        public SolidColorBrush PlacedNoDiffs { get; set; }
        public SolidColorBrush PlacedWithDiffs { get; set; }
        public SolidColorBrush NotPlaced { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PartViewModel part)
            {
                if (!part.Part.Placed)
                {
                    return this.NotPlaced;
                }

                // A placed part counts as not placed when it has no component view model or that
                // component has no external pin data. Only then are its diffs checked.
                if (part.ComponentViewModel?.ExternalPinData == null)
                {
                    return this.NotPlaced;
                }
                else if (!part.HasDiffs)
                {
                    return this.PlacedNoDiffs;
                }
                else
                {
                    return this.PlacedWithDiffs;
                }
            }

            // Null and any value that is not a PartViewModel also get the not-placed brush.
            return this.NotPlaced;
        }

        /// <summary>
        /// ConvertBack returns its input unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            { return value; }
    }
}
