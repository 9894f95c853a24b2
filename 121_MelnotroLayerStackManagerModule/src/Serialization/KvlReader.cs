/*
 * Parses a flat text of |key=value pairs into a string dictionary when constructed, then converts
 * single values into typed properties on demand. ReadProperty and GetProperty both go through
 * ConvertFromString, which picks a conversion strategy by target type. Dispose does nothing, so
 * the caller still owns the TextReader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using Melnotro.Data.Dimensional;

// (alias moved into the namespace: here it would be hidden by the Melnotro.LayerStackManager.Module.Properties namespace)

namespace Melnotro.LayerStackManager.Module.Serialization
{
    using Properties = System.Collections.Generic.IReadOnlyDictionary<System.String, System.String>;

    internal class KvlReader : IDisposable
    {
        private readonly Dictionary<String, String> dictionary;

        public KvlReader(TextReader reader)
        {
            this.dictionary = this.Parse(reader);
        }

        public void Dispose()
        {
        }

        public Properties Properties => this.dictionary;

        /// <summary>
        /// Returns false if the key is missing, or if its value is blank for a non-string type, and
        /// applies defaultValue then only when it is non-null; an empty String value still counts
        /// as present. Otherwise it converts the value and calls the setter.
        /// </summary>
        public bool ReadProperty<TProperty>(String key, Action<TProperty> setter, object defaultValue = null)
        {
            String value;

            if (!this.Properties.TryGetValue(key, out value) ||
                value == null ||
                typeof(TProperty) != typeof(String) && String.IsNullOrWhiteSpace(value))
            {
                if (defaultValue != null)
                {
                    setter((TProperty)defaultValue);
                }

                return false;
            }

            TProperty newValue = (TProperty)this.ConvertFromString(value, typeof(TProperty), defaultValue);
            setter(newValue);

            return true;
        }

        /// <summary>
        /// Unlike ReadProperty, a present key is always converted, and a blank value yields
        /// defaultValue through ConvertFromString.
        /// </summary>
        public TProperty GetProperty<TProperty>(String key, TProperty defaultValue = default(TProperty))
        {
            String value;
            return this.Properties.TryGetValue(key, out value) ? ((TProperty)this.ConvertFromString(value, typeof(TProperty), defaultValue)) : defaultValue;
        }

        public object ConvertFromString(String s, Type type, object defaultValue = null)
        {
            if (s == null || type != typeof(String) && String.IsNullOrWhiteSpace(s))
            {
                return defaultValue;
            }

            // Trimming comes after the blank check, so the string " a " becomes "a" while an empty
            // string stays empty.
            s = s.Trim();

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // The inner call gets no defaultValue, which does not matter because s is already
                // known to be non-blank.
                return this.ConvertFromString(s, Nullable.GetUnderlyingType(type));
            }
            else if (type.IsPrimitive)
            {
                return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            }
            else if (type.IsEnum)
            {
                return Enum.Parse(type, s);
            }
            else if (typeof(IDimValue).IsAssignableFrom(type))
            {
                Dimension? dimension = default(Dimension?);

                if (DimUnitRepository.DescriptorsByType.TryGetValue(type, out IDimDescriptor descriptor))
                {
                    dimension = descriptor.Dimension;
                }
                else if (DimUnitRepository.UnitsByType.TryGetValue(type, out IDimUnit unit))
                {
                    dimension = unit.Dimension;
                }

                // The descriptor or unit registered for the type fixes the dimension to parse
                // with; if neither exists, the text alone decides it.
                DimValue dimValue = dimension.HasValue ? DimValue.Parse(s, dimension.Value) : DimValue.Parse(s);

                // Other IDimValue types are produced from the parsed DimValue via
                // IConvertible.ToType.
                return type != typeof(DimValue) ? ((IConvertible)dimValue).ToType(type, CultureInfo.InvariantCulture) : dimValue;
            }
            else
            {
                var converter = System.ComponentModel.TypeDescriptor.GetConverter(type);

                if (converter != null && converter.CanConvertFrom(typeof(String)))
                {
                    return converter.ConvertFromInvariantString(s);
                }
                else
                {
                    // Last resort: a public Parse(string) on the type, invoked with no target, so
                    // it has to be static.
                    var parse = type.GetMethod("Parse", new Type[]
                    {
                        typeof(String)
                    });

                    return parse.Invoke(null, new object[]
                    {
                        s
                    });
                }
            }
        }

        private Dictionary<String, String> Parse(TextReader reader)
        {
            var dict = new Dictionary<String, String>();

            var key = new StringBuilder();
            var value = new StringBuilder();

            var isKeyRead = true;

            while (true)
            {
                var charValue = reader.Read();

                var isEof = charValue == -1; //EOF symbol

                // At end of stream Read returns -1; the resulting char is never used, because
                // isEof is tested alongside it.
                var symbol = (Char)charValue;

                if (symbol == '|' || isEof) //New property or end stream.
                {
                    // Pairs with an empty key are dropped, including the empty segment before the
                    // first '|', and a repeated key keeps its last value: "|a=1|b=2|a=3" gives a=3
                    // and b=2.
                    if (key.Length > 0)
                    {
                        dict[key.ToString()] = value.ToString();

                        key.Clear();
                        value.Clear();
                    }

                    if (isEof)
                    {
                        break;
                    }
                    else
                    {
                        isKeyRead = true;
                    }
                }
                else if (symbol == '=') //split char between key and value.
                {
                    // Later '=' signs also land here and are dropped rather than kept, so "k=a=b"
                    // stores key k with value "ab".
                    isKeyRead = false;
                }
                else if (isKeyRead)
                {
                    key.Append(symbol);
                }
                else
                {
                    value.Append(symbol);
                }
            }

            return dict;
        }
    }
}
