/*
 * Splits the first bound value into inline Runs. Every case-insensitive match of the trimmed
 * second value gets HighlightRunStyle, and the text between matches keeps the default style; the
 * binding only works one way.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;


namespace CSharpPlugin.DocumentPanel
{
    public class TextToInlineConverter : IMultiValueConverter
    {
        public Style HighlightRunStyle { get; set; }

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var mainText = (string)value[0];
            // An unset, null or non-text second value means no highlight. Surrounding whitespace
            // in the search text is ignored.
            var highlightText = (value[1] as string ?? string.Empty).Trim();
            var result = new ObservableCollection<Inline>();

            if (string.IsNullOrEmpty(highlightText))
            {
                result.Add(new Run(mainText));
            }
            else
            {
                int searchStart = 0;
                int lastInsert = 0;
                int highlightLength = highlightText.Length;

                int index;
                // Matches never overlap, because the next search starts after the previous match:
                // highlighting "aa" in "aaa" gives one styled Run, then "a".
                while ((index = mainText.IndexOf(highlightText, searchStart, StringComparison.InvariantCultureIgnoreCase)) >= 0)
                {
                    if (index != lastInsert)
                    {
                        result.Add(new Run(mainText.Substring(lastInsert, index - lastInsert)));
                    }
                    // The styled Run takes its text from mainText, so the original casing is kept.
                    // For example, "BoardTop" with "top" gives Run "Board", then styled "Top";
                    // searchStart becomes 8, IndexOf returns -1, and no tail Run is added because
                    // lastInsert equals the length.
                    result.Add(new Run(mainText.Substring(index, highlightLength)) { Style = HighlightRunStyle });

                    searchStart = index + highlightLength;
                    lastInsert = searchStart;
                }


                if (lastInsert != mainText.Length)
                {
                    result.Add(new Run(mainText.Substring(lastInsert, mainText.Length - lastInsert)));
                }
            }

            return result;
        }

        /// <summary>
        /// Holds one Binding.DoNothing per source binding, so ConvertBack updates no source.
        /// </summary>
        private static readonly object[] DoNothing = new[] { Binding.DoNothing, Binding.DoNothing };

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DoNothing;
        }
    }
}
