/*
 * Converts a TPCB_3DKeyFrameInterpolationMethod to its Int32 value for binding and back.
 * ConvertBack unboxes an Int32, narrows it to Byte and casts that to the enum, so anything other
 * than a boxed Int32 fails the cast.
 */
using RT_PCB3DMovieMakerInterface;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.PCB.DocumentViews.Converters
{
    [ValueConversion(typeof(TPCB_3DKeyFrameInterpolationMethod), typeof(Int32))]
    public class InterpolationMethodConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return (Int32)(TPCB_3DKeyFrameInterpolationMethod)value;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return (TPCB_3DKeyFrameInterpolationMethod)((Byte)(Int32)value);
        }
    }
}
