/*
 * Converts packed uint colors to opaque SolidColorBrush objects and back. Both directions are kept
 * in static caches shared by all instances, so a repeated value reuses one brush and a cached
 * brush returns its exact uint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;

namespace MultiBoardAssembly.DocumentPanel.Converters
{
    public class BrushToPcbColorConverter : IValueConverter
    {
        private static readonly Dictionary<uint, SolidColorBrush> brushes = new Dictionary<uint, SolidColorBrush>();
        private static readonly Dictionary<Color, uint> pcbColors = new Dictionary<Color, uint>();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var color = (uint)value;
            if (brushes.ContainsKey(color))
                return brushes[color];

            // Bytes 0-2 in machine byte order become R, G and B, and alpha is forced to opaque; on
            // a little-endian machine 0x00332211 gives R=0x11, G=0x22, B=0x33.
            var colBytes = BitConverter.GetBytes(color);
            Color c = Color.FromArgb(0xff, colBytes[0], colBytes[1], colBytes[2]);
            var brush = new SolidColorBrush(c);
            brushes[color] = brush;
            pcbColors[c] = color;
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var brush = (SolidColorBrush)value;
            var color = brush.Color;

            if (pcbColors.ContainsKey(color))
                return pcbColors[color];

            // An uncached brush is packed the same way with a zero fourth byte, so its alpha is
            // dropped.
            var colorAsBytes = new[] { color.R, color.G, color.B, (byte)0 };
            var pcbColor = BitConverter.ToUInt32(colorAsBytes, 0);
            brushes[pcbColor] = brush;
            pcbColors[color] = pcbColor;
            return pcbColor;
        }
    }
}
