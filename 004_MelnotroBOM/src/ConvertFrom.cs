/*
 * Converts values of type TInput to other types through delegates that are built as expression
 * trees and compiled once for each pair of input and output types. The static constructor
 * registers factories. An enum input gets casts to the eight integer types and a name lookup to
 * string, any other input gets System.Convert calls for fifteen built-in types, and both get a
 * boxing conversion to object. ConverterCache holds one lazily compiled delegate per output type,
 * and ToType adds enum outputs on demand. Converting to a type with no registered factory throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Melnotro.BOM
{
    public static class ConvertFrom<TInput>
    {
        #region Constructors
        /// <summary>
        /// Runs once for each TInput before any member is used, so the registrations are in place
        /// before ToType reads ConverterCache.
        /// </summary>
        static ConvertFrom()
        {
            if (typeof(TInput).IsEnum)
            {
                AddEnumTypeConverters();
            }
            else
            {
                AddBuiltinTypeConverters();
            }
            // Registered for every input, enum or not.
            AddConverterToObject();
        }
        #endregion
        #region Available Conversions
        /// <summary>
        /// Each ToX method is ToType with a fixed output type, and it throws when that pair has no
        /// registered converter.
        /// </summary>
        public static bool ToBoolean(TInput value)
        {
            return ToType<bool>(value);
        }
        public static byte ToByte(TInput value)
        {
            return ToType<byte>(value);
        }
        public static char ToChar(TInput value)
        {
            return ToType<char>(value);
        }
        public static DateTime ToDateTime(TInput value)
        {
            return ToType<DateTime>(value);
        }
        public static decimal ToDecimal(TInput value)
        {
            return ToType<decimal>(value);
        }
        public static double ToDouble(TInput value)
        {
            return ToType<double>(value);
        }
        public static short ToInt16(TInput value)
        {
            return ToType<short>(value);
        }
        public static int ToInt32(TInput value)
        {
            return ToType<int>(value);
        }
        public static long ToInt64(TInput value)
        {
            return ToType<long>(value);
        }
        public static sbyte ToSByte(TInput value)
        {
            return ToType<sbyte>(value);
        }
        public static float ToSingle(TInput value)
        {
            return ToType<float>(value);
        }
        public static string ToString(TInput value)
        {
            return ToType<string>(value);
        }
        public static ushort ToUInt16(TInput value)
        {
            return ToType<ushort>(value);
        }
        public static uint ToUInt32(TInput value)
        {
            return ToType<uint>(value);
        }
        public static ulong ToUInt64(TInput value)
        {
            return ToType<ulong>(value);
        }
        #endregion

        public static TOutput ToType<TOutput>(TInput value)
        {
            // Enum outputs cannot be listed ahead of time, so a converter is registered the first
            // time a given enum type is requested.
            if (!ConverterCache<TOutput>.ConverterExists && typeof(TOutput).IsEnum)
            {
                AddConvertersToEnum<TOutput>();
            }

            return ConverterCache<TOutput>.Convert(value);
        }

        /// <summary>
        /// Returns defaultValue whenever conversion throws, including when no converter is
        /// registered.
        /// </summary>
        public static TOutput ToType<TOutput>(TInput value, TOutput defaultValue)
        {
            TOutput outputValue;
            return TryToType(value, out outputValue) ? outputValue : defaultValue;
        }

        /// <summary>
        /// Any exception, such as FormatException, OverflowException or the missing-converter
        /// error, becomes false, with outputValue set to default.
        /// </summary>
        public static bool TryToType<TOutput>(TInput value, out TOutput outputValue)
        {
            try
            {
                outputValue = ToType<TOutput>(value);
                return true;
            }
            catch
            {
                outputValue = default(TOutput);
                return false;
            }
        }

        #region Add Converters

        /// <summary>
        /// Each call looks up the Convert method name right away, so every type listed here must be
        /// in convertMethods or the static constructor throws; only compilation waits for first
        /// use.
        /// </summary>
        private static void AddBuiltinTypeConverters()
        {
            AddConverterTo<bool>();
            AddConverterTo<byte>();
            AddConverterTo<char>();
            AddConverterTo<DateTime>();
            AddConverterTo<decimal>();
            AddConverterTo<double>();
            AddConverterTo<short>();
            AddConverterTo<int>();
            AddConverterTo<long>();
            AddConverterTo<sbyte>();
            AddConverterTo<float>();
            AddConverterTo<string>();
            AddConverterTo<ushort>();
            AddConverterTo<uint>();
            AddConverterTo<ulong>();
        }

        private static void AddEnumTypeConverters()
        {
            AddConverterEnumTo<byte>();
            AddConverterEnumTo<sbyte>();
            AddConverterEnumTo<short>();
            AddConverterEnumTo<ushort>();
            AddConverterEnumTo<int>();
            AddConverterEnumTo<uint>();
            AddConverterEnumTo<long>();
            AddConverterEnumTo<ulong>();
            AddConverterEnumToString();
        }

        /// <summary>
        /// A string input is parsed by member name or EnumMember value; any other input is cast to
        /// the enum.
        /// </summary>
        private static void AddConvertersToEnum<TOutput>()
        {
            if (typeof(TInput) == typeof(string))
            {
                AddConverterStringToEnum<TOutput>();
            }
            else
            {
                AddConverterToEnum<TOutput>();
            }
        }

        private static void AddConverterTo<TOutput>()
        {
            AddConverterFactory<TOutput>(ConverterFactory.ConvertTo<TOutput>());
        }

        private static void AddConverterToObject()
        {
            AddConverterFactory<object>(ConverterFactory.ToObject());
        }

        private static void AddConverterToEnum<TOutput>()
        {
            AddConverterFactory<TOutput>(ConverterFactory.CastTo<TOutput>());
        }

        private static void AddConverterEnumTo<TOutput>()
        {
            AddConverterFactory<TOutput>(ConverterFactory.CastTo<TOutput>());
        }

        private static void AddConverterStringToEnum<TOutput>()
        {
            AddConverterFactory<TOutput>(ConverterFactory.StringToEnum<TOutput>());
        }

        private static void AddConverterEnumToString()
        {
            AddConverterFactory<string>(ConverterFactory.EnumToString());
        }

        /// <summary>
        /// Replaces any factory already set for this output type; the factory itself is not run
        /// here.
        /// </summary>
        private static void AddConverterFactory<TOutput>(Func<Converter<TInput, TOutput>> converterFactory)
        {
            ConverterCache<TOutput>.SetConverterFactory(converterFactory);
        }

        #endregion

        /// <summary>
        /// Exists once for each TInput and TOutput pair, because a nested generic static class is
        /// closed over both type arguments.
        /// </summary>
        private static class ConverterCache<TOutput>
        {
            /// <summary>
            /// Null until a factory is set; Lazy runs the factory at most once and caches the
            /// compiled delegate.
            /// </summary>
            private static Lazy<Converter<TInput, TOutput>> converter;

            public static bool ConverterExists { get { return converter != null; } }

            public static void SetConverterFactory(Func<Converter<TInput, TOutput>> converterFactory)
            {
                converter = new Lazy<Converter<TInput, TOutput>>(converterFactory);
            }

            public static TOutput Convert(TInput value)
            {
                if (!ConverterExists)
                {
                    throw new Exception(string.Format("Type converter is not defined: {0} => {1}.", typeof(TInput), typeof(TOutput)));
                }

                return converter.Value(value);
            }
        }

        private static class ConverterFactory
        {
            /// <summary>
            /// Maps each output type to the name of the System.Convert method that produces it;
            /// ConvertTo throws for a type not in this table.
            /// </summary>
            private static Dictionary<Type, string> convertMethods = new Dictionary<Type, string>
            {
                { typeof(bool), "ToBoolean" },
                { typeof(byte), "ToByte" },
                { typeof(char), "ToChar" },
                { typeof(DateTime), "ToDateTime" },
                { typeof(decimal), "ToDecimal" },
                { typeof(double), "ToDouble" },
                { typeof(short), "ToInt16" },
                { typeof(int), "ToInt32" },
                { typeof(long), "ToInt64" },
                { typeof(sbyte), "ToSByte" },
                { typeof(float), "ToSingle" },
                { typeof(string), "ToString" },
                { typeof(ushort), "ToUInt16" },
                { typeof(uint), "ToUInt32" },
                { typeof(ulong), "ToUInt64" },
            };

            public static Func<Converter<TInput, TOutput>> ConvertTo<TOutput>()
            {
                // When input and output types are the same, an identity delegate is built and no
                // Convert call is made.
                if (typeof(TInput) == typeof(TOutput))
                {
                    return Assign<TOutput>();
                }

                string convertMethodName;
                if(!convertMethods.TryGetValue(typeof(TOutput), out convertMethodName))
                {
                    throw new Exception(string.Format("Method not found for conversion: {0} => {1}.", typeof(TInput), typeof(TOutput)));
                }

                return ConvertTo<TOutput>(convertMethodName);
            }

            public static Func<Converter<TInput, TOutput>> ConvertTo<TOutput>(string convertMethodName)
            {
                return () =>
                {
                    ParameterExpression p = Expression.Parameter(typeof(TInput));
                    Expression body = p;
                    // The overload that takes an IFormatProvider is preferred, so parsing and
                    // formatting use InvariantCulture; a null result sends the build to the
                    // one-argument overload.
                    MethodInfo convertMethodInfo = TypeHelper.GetMethodExt(typeof(Convert), convertMethodName, new[] { typeof(TInput), typeof(IFormatProvider) });
                    if (convertMethodInfo != null)
                    {
                        if (typeof(TInput) == typeof(string))
                        {
                            // String input first passes through StringToInvariantForType. To
                            // double, "1,5" becomes "1.5" and converts to 1.5; to int, "1,234"
                            // becomes "1234" and converts to 1234.
                            body = Expression.Call(typeof(ConverterFactory).GetMethod("StringToInvariantForType", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(typeof(TOutput)), body);
                        }
                        body = Expression.Call(convertMethodInfo, body, Expression.Constant(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        convertMethodInfo = typeof(Convert).GetMethod(convertMethodName, new[] { typeof(TInput) });
                        body = Expression.Call(convertMethodInfo, body);
                    }
                    return Expression.Lambda<Converter<TInput, TOutput>>(body, p).Compile();
                };
            }

            /// <summary>
            /// A null value is returned unchanged, and only double and int targets are rewritten;
            /// every other target gets the text as it is.
            /// </summary>
            private static string StringToInvariantForType<T>(string value)
            {
                if (value == null)
                {
                    return value;
                }
                if (typeof(T) == typeof(double))
                {
                    // A comma is read as the decimal point, and upper-case NAN becomes NaN, which
                    // the invariant culture parses as double.NaN.
                    return value.Replace(',', '.').Replace("NAN", "NaN");
                }
                if (typeof(T) == typeof(int))
                {
                    // remove the group separator so that the number parses fine
                    return value.Replace(",", "");
                }
                return value;
            }

            public static Func<Converter<TInput, TOutput>> Assign<TOutput>()
            {
                return () =>
                {
                    ParameterExpression p = Expression.Parameter(typeof(TInput));
                    // The parameter is its own body, which gives p => p.
                    return Expression.Lambda<Converter<TInput, TOutput>>(p, p).Compile();
                };
            }

            public static Func<Converter<TInput, TOutput>> CastTo<TOutput>()
            {
                return () =>
                {
                    ParameterExpression p = Expression.Parameter(typeof(TInput));
                    // Expression.Convert is unchecked like a plain C# cast, so a value too large
                    // for the target wraps: an underlying int of 300 cast to byte gives 44.
                    Expression body = Expression.Convert(p, typeof(TOutput));
                    return Expression.Lambda<Converter<TInput, TOutput>>(body, p).Compile();
                };
            }

            public static Func<Converter<TInput, object>> ToObject()
            {
                return () =>
                {
                    // A plain lambda is enough here; value types are boxed on return.
                    return value => value;
                };
            }

            public static Func<Converter<TInput, TOutput>> StringToEnum<TOutput>()
            {
                return () =>
                {
                    ParameterExpression p = Expression.Parameter(typeof(TInput));
                    // The binding flags include only NonPublic, so GetMethod finds the private
                    // StringToEnum(string) and not the public factory of the same name.
                    Expression body = Expression.Call(
                        typeof(ConverterFactory).GetMethod("StringToEnum", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(typeof(TOutput)),
                        p);
                    return Expression.Lambda<Converter<TInput, TOutput>>(body, p).Compile();
                };
            }

            public static Func<Converter<TInput, string>> EnumToString()
            {
                return () =>
                {
                    var type = typeof(TInput);
                    ParameterExpression p = Expression.Parameter(type);
                    // The same lookup as in StringToEnum, here selecting the private EnumToString
                    // and closing it over TInput.
                    Expression body = Expression.Call(
                        typeof(ConverterFactory).GetMethod("EnumToString", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(type),
                        p);
                    return Expression.Lambda<Converter<TInput, string>>(body, p).Compile();
                };
            }

            private static T StringToEnum<T>(string value) where T : struct
            {
                var enumType = typeof(T);
                if (!enumType.IsEnum)
                {
                    throw new Exception(string.Format("Type {0} is not enumeration type.", enumType));
                }

                // With DataContract on the enum, the value is matched without regard to case
                // against each member's EnumMember value, or its name when it has none. Red marked
                // [EnumMember(Value = "r")] matches "R" but not "Red", and numeric text never
                // matches.
                var dataContractAttribute = ((DataContractAttribute[])enumType.GetCustomAttributes(typeof(DataContractAttribute), true)).FirstOrDefault();

                if (dataContractAttribute != null)
                {
                    var enumNames = Enum.GetNames(enumType);
                    foreach (var enumName in enumNames)
                    {
                        var enumMemberAttribute = ((EnumMemberAttribute[])enumType.GetField(enumName).GetCustomAttributes(typeof(EnumMemberAttribute), true)).FirstOrDefault();
                        if ((enumMemberAttribute != null ? enumMemberAttribute.Value : enumName).Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            return (T)Enum.Parse(enumType, enumName);
                        }
                    }
                }
                else
                {
                    T result;
                    // Enum.TryParse with ignoreCase accepts member names in any case and numeric
                    // text such as "2".
                    if (Enum.TryParse(value, true, out result))
                    {
                        return result;
                    }
                }

                // Reached when nothing matched, which includes a null value.
                throw new Exception(string.Format("Cannot convert \"{0}\" string value to {1}.", value, enumType));
            }

            private static string EnumToString<T>(T value) where T : struct
            {
                var enumType = typeof(T);
                if (!enumType.IsEnum)
                {
                    throw new Exception(string.Format("Type {0} is not enumeration type.", enumType));
                }

                // A value with no defined member has no name and is returned as its text.
                var result = Enum.GetName(enumType, value);
                if (result == null)
                {
                    return value.ToString();
                }

                // With DataContract on the enum, a member's EnumMember value replaces its name; a
                // member without EnumMember keeps its name.
                var dataContractAttribute = ((DataContractAttribute[])enumType.GetCustomAttributes(typeof(DataContractAttribute), true)).FirstOrDefault();
                if (dataContractAttribute != null)
                {
                    var enumMemberAttribute = ((EnumMemberAttribute[])enumType.GetField(result).GetCustomAttributes(typeof(EnumMemberAttribute), true)).FirstOrDefault();
                    if (enumMemberAttribute != null)
                    {
                        result = enumMemberAttribute.Value;
                    }
                }

                return result;
            }
        }
    }
}
