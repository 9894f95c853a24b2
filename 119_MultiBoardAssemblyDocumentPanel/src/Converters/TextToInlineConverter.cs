/*
 * Splits a text into Run inlines so that every case-insensitive occurrence of a filter string gets
 * HighlightRunStyle, for multi-bindings whose first value is the text and whose second is the
 * filter. Unset values count as empty, and an empty filter yields the whole text as one plain run.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;

// ReSharper disable once CheckNamespace
namespace MultiBoardAssembly.DocumentPanel.Converters
{
    public class TextToInlineConverter : IMultiValueConverter
    {
        /// <summary>
        /// One DoNothing per bound value, so ConvertBack leaves both sources untouched.
        /// </summary>
        private static readonly object[] DoNothing = new object[] { Binding.DoNothing, Binding.DoNothing };
        public Style HighlightRunStyle { get; set; }
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            string originalText = value[0] == DependencyProperty.UnsetValue ? string.Empty : (string)value[0];
            string filterText = value[1] == DependencyProperty.UnsetValue ? string.Empty : (string)value[1];
            ObservableCollection<Inline> results = new ObservableCollection<Inline>();

            if (string.IsNullOrEmpty(filterText))
            {
                results.Add(new Run(originalText));
            }
            else
            {
                int pos = 0;
                int prevPos = 0;
                int len = filterText.Length;

                // Matches never overlap because the search resumes after each one, and highlighted
                // runs keep the source casing: text "Board1board" with filter "board" gives
                // highlighted "Board", plain "1", then highlighted "board".
                while ((pos = originalText.IndexOf(filterText, pos, StringComparison.InvariantCultureIgnoreCase)) >= 0)
                {
                    if (pos != prevPos)
                    {
                        results.Add(new Run(originalText.Substring(prevPos, pos - prevPos)));
                    }

                    results.Add(new Run(originalText.Substring(pos, len))
                    {
                        Style = HighlightRunStyle
                    });

                    pos += len;
                    prevPos = pos;
                }
                // Any text after the last match becomes a final plain run.
                if (prevPos != originalText.Length)
                {
                    results.Add(new Run(originalText.Substring(prevPos, originalText.Length - prevPos)));
                }
            }

            return results;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return DoNothing;
        }
    }
}
