using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Media;

namespace Melnotro.Controls.Wpf
{
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }

    /// <summary>Compares strings so that runs of digits compare by their number ("A2" before "A10").</summary>
    public class AlphaNumericComparator : IComparer, IComparer<string>, IComparer<object>
    {
        private static readonly Regex Chunks = new Regex(@"\d+|\D+", RegexOptions.Compiled);

        public int Compare(object x, object y) => Compare(x?.ToString(), y?.ToString());

        int IComparer<object>.Compare(object x, object y) => Compare(x, y);

        public int Compare(string x, string y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            var a = Chunks.Matches(x);
            var b = Chunks.Matches(y);
            for (var i = 0; i < a.Count && i < b.Count; i++)
            {
                var left = a[i].Value;
                var right = b[i].Value;
                int result;
                if (char.IsDigit(left[0]) && char.IsDigit(right[0]))
                {
                    var l = left.TrimStart('0');
                    var r = right.TrimStart('0');
                    result = l.Length != r.Length ? l.Length.CompareTo(r.Length) : string.CompareOrdinal(l, r);
                    if (result == 0)
                        result = left.Length.CompareTo(right.Length);
                }
                else
                {
                    result = string.Compare(left, right, StringComparison.CurrentCultureIgnoreCase);
                }
                if (result != 0)
                    return result;
            }
            return a.Count.CompareTo(b.Count);
        }
    }

    /// <summary>Names a property copied to the clipboard, and its column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClipboardAttribute : Attribute
    {
        public ClipboardAttribute(int order)
        {
            Order = order;
        }

        public ClipboardAttribute(string name, int order)
        {
            Name = name;
            Order = order;
        }

        public string Name { get; }

        public int Order { get; }
    }

    /// <summary>A WinForms control hosted in WPF.</summary>
    public class WinFormsHost : WindowsFormsHost
    {
        public System.Windows.Forms.Control ChildControl
        {
            get => Child;
            set => Child = value;
        }
    }

    /// <summary>A button that looks like a hyperlink; it stays checked while its menu is open.</summary>
    public class LinkButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public LinkButton()
        {
            Cursor = System.Windows.Input.Cursors.Hand;
        }
    }

    /// <summary>A toggle button that opens a popup.</summary>
    public class PopupButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            nameof(PopupContent), typeof(object), typeof(PopupButton));

        public object PopupContent
        {
            get => GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }
    }
}

namespace Melnotro.Controls.Wpf.Converters
{
    /// <summary>Base of converters giving a Visibility; the parameter "Invert" swaps the result and "Hidden" hides instead of collapsing.</summary>
    public abstract class VisibilityConverterBase
    {
        protected static Visibility ToVisibility(bool visible, object parameter)
        {
            var options = parameter as string ?? string.Empty;
            if (options.IndexOf("Invert", StringComparison.OrdinalIgnoreCase) >= 0)
                visible = !visible;
            if (visible)
                return Visibility.Visible;
            return options.IndexOf("Hidden", StringComparison.OrdinalIgnoreCase) >= 0 ? Visibility.Hidden : Visibility.Collapsed;
        }
    }

    public class SolidColorBrushToUIntConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>The colour as 0xAARRGGBB.</summary>
        public static uint ConvertToUint(Color color) => ((uint)color.A << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;

        public static Color ConvertToColor(uint value) => Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is SolidColorBrush brush ? ConvertToUint(brush.Color) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is uint number ? new SolidColorBrush(ConvertToColor(number)) : null;
        }
    }
}
