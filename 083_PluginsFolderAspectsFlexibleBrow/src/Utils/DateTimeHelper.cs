/*
 * Converts date-time strings into local DateTime values and returns null when the text is blank or
 * cannot be read. Parsing first tries a fixed list of exact formats with the invariant culture. It
 * then falls back to a general invariant parse. Both steps use the same whitespace-tolerant
 * styles.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Utils
{
    using System;
    using System.Globalization;

    internal static class DateTimeHelper
    {
        /// <summary>
        /// NoCurrentDateDefault gives a time-only string the date 0001-01-01 instead of today.
        /// AssumeLocal marks a result that has no zone as Local.
        /// </summary>
        private static readonly DateTimeStyles dateTimeParameterStyles = DateTimeStyles.AllowLeadingWhite |
            DateTimeStyles.AllowTrailingWhite |
            DateTimeStyles.AllowInnerWhite |
            DateTimeStyles.NoCurrentDateDefault |
            DateTimeStyles.AssumeLocal;

        /// <summary>
        /// The first matching format wins. Dates are day first, so "03/04/2020" is 3 April. hh with
        /// tt reads a 12-hour clock, while the ISO form uses 24-hour HH.
        /// </summary>
        private static readonly string[] dateTimeParameterStringFormats =
        {
            "dd/MM/yyyy hh:mm:ss tt",
            "dd/MM/yyyy",
            "dd-MM-yyyy hh:mm:ss tt",
            "dd-MM-yyyy",
            "yyyy-MM-dd'T'HH:mm:ss.fff",
            "yyyy-MM-dd"
        };

        private static bool TryParseDelphiLocalDateTime(string localDateTimeInDelphiFormat, out DateTime localDateTime)
        {
            // The out value must be assigned here, because a blank string short-circuits past both
            // parse calls.
            localDateTime = default(DateTime);
            return !String.IsNullOrWhiteSpace(localDateTimeInDelphiFormat) &&
                   (
                       DateTime.TryParseExact(localDateTimeInDelphiFormat,
                                              dateTimeParameterStringFormats,
                                              CultureInfo.InvariantCulture,
                                              dateTimeParameterStyles,
                                              out localDateTime) ||
                       DateTime.TryParse(localDateTimeInDelphiFormat,
                                         CultureInfo.InvariantCulture,
                                         dateTimeParameterStyles,
                                         out localDateTime));
        }

        internal static DateTime? ParseDelphiLocalDateTime(string localDateTimeInDelphiFormat)
        {
            // Maps a failed parse to null instead of DateTime.MinValue, so callers can tell a
            // missing date from a real one.
            return TryParseDelphiLocalDateTime(localDateTimeInDelphiFormat, out DateTime localDateTime) ? localDateTime : default(DateTime?);
        }
    }
}
