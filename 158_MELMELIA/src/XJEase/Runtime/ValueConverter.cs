/*
 * Converts runtime values between types through a fixed table of one-step conversions keyed by the
 * exact source and destination type pair. TryConvertTo is the core: it strips a by-ref type to its
 * element type, maps null to the destination's DefaultValue(), passes a value of the destination
 * type through unchanged, and otherwise applies the table entry for the value's runtime type,
 * failing when none exists. ConvertTo and the generic overloads wrap it, and ConvertTo throws on
 * failure. Supports answers the same question from the two types alone.
 */
using System;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Reflection;

namespace MELMELIA.XJEase.Runtime
{
    internal static class ValueConverter
    {
        /// <summary>
        /// Equality and hashing use both types, so each ordered pair names one table entry and (A,
        /// B) is a different key from (B, A).
        /// </summary>
        private struct ConversionKey : IEquatable<ConversionKey>
        {
            public readonly Type From;
            public readonly Type To;

            public ConversionKey(Type from, Type to)
            {
                From = from;
                To = to;
            }

            public override int GetHashCode() => HashCode.Combine(From, To);

            public override bool Equals(object obj)
            {
                if (obj is ConversionKey key)
                    return Equals(key);
                return false;
            }

            public bool Equals(ConversionKey other) =>
                From == other.From && To == other.To;
        }

        private class Conversion
        {
            private readonly Func<object, object> m_converter;

            public readonly Type From;
            public readonly Type To;

            private Conversion(Type from, Type to, Func<object, object> converter)
            {
                From = from;
                To = to;
                m_converter = converter;
            }

            public object Apply(object value) => m_converter(value);

            /// <summary>
            /// Wraps the typed delegate so the table can hold every conversion as object to object;
            /// the cast to TFrom holds because entries are looked up by the value's exact runtime
            /// type.
            /// </summary>
            public static Conversion Create<TFrom, TTo>(Func<TFrom, TTo> converter) =>
                new Conversion(typeof(TFrom), typeof(TTo), x => converter((TFrom) x));
        }

        /// <summary>
        /// Lookups match exact runtime types, so a subclass of a listed type finds no entry.
        /// Casting a builder to object before the null test compares references, so a null builder
        /// yields default(IntValue), default(StringValue) or an empty string without reaching the
        /// cast operators.
        /// </summary>
        private static readonly KeyedCollection<ConversionKey, Conversion> FieldConversions
            = new KeyedCollection<ConversionKey, Conversion>(c => new ConversionKey(c.From, c.To))
              {
                  Conversion.Create((IntValue x) => (IntValueBuilder) x),
                  Conversion.Create((IntValueBuilder x) => (object) x != null ? (IntValue) x : default(IntValue)),
                  Conversion.Create((StringValue x) => (StringValueBuilder) x),
                  Conversion.Create((StringValueBuilder x) => (object) x != null ? (StringValue) x : default(StringValue)),
                  Conversion.Create((StringValue x) => x.Value),
                  Conversion.Create((string x) => (StringValue) x),
                  Conversion.Create((string x) => (StringValueBuilder) x),
                  Conversion.Create((StringValueBuilder x) => (object) x == null ? "" : x.Value)
              };

        public static bool Supports(Type sourceType, Type destType)
        {
            if (sourceType == destType) return true;
            return FieldConversions.ContainsKey(new ConversionKey(sourceType, destType));
        }

        public static T ConvertTo<T>(object value) =>
            (T) ConvertTo(typeof(T), value);

        public static object ConvertTo(Type type, object value)
        {
            if (TryConvertTo(type, value, out object result))
                return result;
            // value is not null here, because TryConvertTo succeeds for null and this line runs
            // only after it fails.
            throw new InvalidOperationException($"Unsupported conversion: {value.GetType()} to {type}");
        }

        public static bool TryConvertTo<T>(
            object value,
            out T result)
        {
            bool mapped = TryConvertTo(typeof(T), value, out object res);
            result = mapped ? (T) res : default;
            return mapped;
        }

        public static bool TryConvertTo(
            Type type,
            object value,
            out object result)
        {
            Guard.AgainstNull(type, nameof(type));

            if (type.IsByRef)
                type = type.GetElementType();

            if (value == null)
            {
                result = type.DefaultValue();
                return true;
            }

            if (type == value.GetType())
            {
                result = value;
                return true;
            }

            // A pair with no entry comes back as null and is reported as a failed conversion; for
            // example a StringValue asked for as string finds the entry that returns its Value.
            var conversion = FieldConversions[new ConversionKey(value.GetType(), type)];
            if (conversion == null)
            {
                result = null;
                return false;
            }

            result = conversion.Apply(value);
            return true;
        }
    }
}
