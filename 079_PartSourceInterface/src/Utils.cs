/*
 * Stateless static helpers that quote and split dotted string pairs, test whether text or a
 * runtime type is numeric, and build a failed PartItemResult. The type tests map a type to its
 * TypeCode and, for Nullable<T>, recurse on the underlying type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PartSource.Interface
{
    public static class Utils
    {
        /// <summary>
        /// Custom format with one required digit and many optional decimals, so doubles print
        /// without an exponent and trailing zeros drop: 1.50 gives 1.5, and 2.0 gives 2.
        /// </summary>
        public const string DoubleFixedPoint = "0.###################################################################################################################################################################################################################################################################################################################################################";

        public static string EscapingStrings(IEnumerable<string> strings)
        {
            // Quotes each string and joins them with dots, so [a, b] becomes "a"."b".
            return string.Join(".", strings.Select(s => string.Format(@"""{0}""", s)));
        }

        public static IEnumerable<string> DeEscapingStrings(string escapedString)
        {
            // Matches a whole string of two quoted parts split by a dot. For "a"."b", group 1 is a
            // and group 2 is b, and the first branch lets group 1 hold a quoted pair such as
            // "x"."y".
            Match match = Regex.Match(escapedString, @"^""("".*?""."".*?""|.*?)""\.""(.*?)""$");

            // Group 0 is the whole match, so only groups 1 onward are returned.
            List<string> result = new List<string>(match.Groups.Count - 1);

            for (int i = 1; i < match.Groups.Count; i++)
                result.Add(match.Groups[i].Value);

            return result;
        }

        public static bool IsNumeric(string value)
        {
            // Either parse succeeding counts, using the current culture, so "12" and "1e3" pass
            // while "abc" fails.
            return long.TryParse(value, out _)
                || double.TryParse(value, out _);
        }

        public static bool IsFloatType(Type type)
        {
            if (type == null)
            {
                return false;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Single:
                    return true;
                // Nullable<T> reports TypeCode Object, so float? is unwrapped and tested again;
                // other object types give false.
                case TypeCode.Object:
                    // a nullable type
                    return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsFloatType(Nullable.GetUnderlyingType(type));
            }

            return false;
        }

        public static bool IsDoubleType(Type type)
        {
            if (type == null)
            {
                return false;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Double:
                    return true;
                case TypeCode.Object:
                    // a nullable type
                    return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsDoubleType(Nullable.GetUnderlyingType(type));
            }

            return false;
        }

        public static bool IsNumericType(Type type)
        {
            if (type == null)
            {
                return false;
            }

            switch (Type.GetTypeCode(type))
            {
                // All eight integer types plus decimal, double and float qualify. Enums report
                // their underlying code and so pass too, while char and bool do not.
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                case TypeCode.Object:
                    // a nullable type
                    return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsNumericType(Nullable.GetUnderlyingType(type));
            }

            return false;
        }

        /// <summary>
        /// Returns IsSuccess false with the message. A given identifier is kept and is also echoed
        /// into a stub PartItem with its PartId, Mpn and manufacturer name.
        /// </summary>
        public static Data.PartItemResult CreateFailedSupplierItem(Data.PartChoiceIdentifier partChoiceIdentifier, string errorMessage)
        {
            var item = new Data.PartItemResult
            {
                Identifier = partChoiceIdentifier,
                IsSuccess = false,
                ErrorMessage = errorMessage
            };

            // A null identifier leaves Result null.
            if (partChoiceIdentifier != null)
            {
                item.Result = new Data.PartItem() {
                    PartId = partChoiceIdentifier.PartId,
                    Mpn = partChoiceIdentifier.Mpn,
                    ManufacturerName = partChoiceIdentifier.ManufacturerName
                };
            }

            return item;
        }
    }
}
