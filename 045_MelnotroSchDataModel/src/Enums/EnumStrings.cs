using System;
using System.Collections.Generic;
using System.Linq;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Enums
{
    /// <summary>
    /// The text the version 5 file format writes for enumerations stored as strings. Reading
    /// ignores case; unknown text gives the caller's default.
    /// </summary>
    public static class EnumStrings
    {
        private static readonly IReadOnlyList<KeyValuePair<TArrowKind, string>> ArrowKinds = new[]
        {
            new KeyValuePair<TArrowKind, string>(TArrowKind.eArrowKind_Arrow, "Arrow"),
            new KeyValuePair<TArrowKind, string>(TArrowKind.eArrowKind_Triangle, "Triangle"),
            new KeyValuePair<TArrowKind, string>(TArrowKind.eArrowKind_ArrowTail, "Arrow Tail"),
            new KeyValuePair<TArrowKind, string>(TArrowKind.eArrowKind_RectAndTri, "Block & Triangle"),
        };

        private static readonly IReadOnlyList<KeyValuePair<TSheetSymbolType, string>> SheetSymbolTypes = new[]
        {
            new KeyValuePair<TSheetSymbolType, string>(TSheetSymbolType.eSheetSymbolType_Normal, "Normal"),
            new KeyValuePair<TSheetSymbolType, string>(TSheetSymbolType.eSheetSymbolType_DeviceSheet, "DeviceSheet"),
            new KeyValuePair<TSheetSymbolType, string>(TSheetSymbolType.eSheetSymbolType_DesignItem, "DesignItem"),
            new KeyValuePair<TSheetSymbolType, string>(TSheetSymbolType.eVHRDL, "VHDL"),
        };

        private static readonly IReadOnlyList<KeyValuePair<TBusTextStyle, string>> BusTextStyles = new[]
        {
            new KeyValuePair<TBusTextStyle, string>(TBusTextStyle.eBusTextStyle_Full, "Full"),
            new KeyValuePair<TBusTextStyle, string>(TBusTextStyle.eBusTextStyle_Prefix, "Prefix"),
            new KeyValuePair<TBusTextStyle, string>(TBusTextStyle.eBusTextStyle_Short, "Short"),
        };

        public static string ArrowKindToString(this TArrowKind value) => ToText(ArrowKinds, value);

        public static TArrowKind StringToArrowKind(this string text, TArrowKind defaultValue) => FromText(ArrowKinds, text, defaultValue);

        public static string SheetSymbolTypeToString(this TSheetSymbolType value) => ToText(SheetSymbolTypes, value);

        public static TSheetSymbolType StringToSheetSymbolType(this string text, TSheetSymbolType defaultValue) => FromText(SheetSymbolTypes, text, defaultValue);

        public static string BusTextStyleToString(this TBusTextStyle value) => ToText(BusTextStyles, value);

        public static TBusTextStyle StringToBusTextStyle(this string text, TBusTextStyle defaultValue) => FromText(BusTextStyles, text, defaultValue);

        /// <summary>
        /// Values outside the table are written as their number, which reading maps back.
        /// </summary>
        private static string ToText<T>(IReadOnlyList<KeyValuePair<T, string>> table, T value) where T : struct, Enum
        {
            foreach (var pair in table)
            {
                if (EqualityComparer<T>.Default.Equals(pair.Key, value))
                    return pair.Value;
            }
            return Convert.ToInt32(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static T FromText<T>(IReadOnlyList<KeyValuePair<T, string>> table, string text, T defaultValue) where T : struct, Enum
        {
            if (string.IsNullOrWhiteSpace(text))
                return defaultValue;
            text = text.Trim();
            foreach (var pair in table)
            {
                if (string.Equals(pair.Value, text, StringComparison.OrdinalIgnoreCase))
                    return pair.Key;
            }
            if (int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int number)
                && Enum.IsDefined(typeof(T), number))
            {
                return (T)Enum.ToObject(typeof(T), number);
            }
            return defaultValue;
        }
    }
}
