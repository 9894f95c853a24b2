using System;
using System.Collections.Generic;
using System.Linq;

namespace Basic
{
    /// <summary>
    /// Converts between arrays of set members and the packed bit layout of a Delphi set
    /// (bit n of byte n / 8 stands for the member with ordinal n), as held in the RawData
    /// of the set structs and passed to the host.
    /// </summary>
    /// <typeparam name="T">The enum type of the set members</typeparam>
    public static class SetConverter<T> where T : struct, IConvertible
    {
        /// <summary>
        /// Size in bytes of the packed set: one bit per ordinal up to the highest member of T.
        /// A non-enum member type (byte, char) spans the full 256 ordinals a set can hold.
        /// </summary>
        public static readonly int SetSize = GetMaxOrdinal() / 8 + 1;

        private static int GetMaxOrdinal()
        {
            if (!typeof(T).IsEnum)
            {
                return 255;
            }
            var values = Enum.GetValues(typeof(T)).Cast<object>().Select(v => Convert.ToInt32(v)).ToArray();
            return values.Length == 0 ? 0 : values.Max();
        }

        private static int Ordinal(T value)
        {
            return value.ToInt32(null);
        }

        private static T FromOrdinal(int ordinal)
        {
            return typeof(T).IsEnum
                ? (T)Enum.ToObject(typeof(T), ordinal)
                : (T)Convert.ChangeType(ordinal, typeof(T));
        }

        public static byte[] SetToByteArray(T[] values)
        {
            var data = new byte[SetSize];
            if (values != null)
            {
                foreach (T value in values)
                {
                    SetValue(value, ref data);
                }
            }
            return data;
        }

        public static T[] ByteArrayToSet(byte[] data)
        {
            var result = new List<T>();
            if (data != null)
            {
                for (int ordinal = 0; ordinal < data.Length * 8; ordinal++)
                {
                    if (ContainsValue(ordinal, data))
                    {
                        result.Add(FromOrdinal(ordinal));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Adds a member; a missing array is allocated first.
        /// </summary>
        public static void SetValue(T value, ref byte[] data)
        {
            if (data == null)
            {
                data = new byte[SetSize];
            }
            int ordinal = Ordinal(value);
            data[ordinal / 8] |= (byte)(1 << (ordinal % 8));
        }

        /// <summary>
        /// Tells whether the member with the given ordinal is in the packed set.
        /// </summary>
        public static bool ContainsValue(int ordinal, byte[] data)
        {
            if (data == null || ordinal < 0 || ordinal / 8 >= data.Length)
            {
                return false;
            }
            return (data[ordinal / 8] & (1 << (ordinal % 8))) != 0;
        }

        public static bool ContainsValue(T value, byte[] data)
        {
            return ContainsValue(Ordinal(value), data);
        }

        public static int SetToInt32(T[] values)
        {
            return (int)SetToInt64(values);
        }

        public static long SetToInt64(T[] values)
        {
            long result = 0;
            if (values != null)
            {
                foreach (T value in values)
                {
                    result |= 1L << Ordinal(value);
                }
            }
            return result;
        }

        public static T[] Int32ToSet(int value)
        {
            return Int64ToSet((uint)value);
        }

        public static T[] Int64ToSet(long value)
        {
            var result = new List<T>();
            for (int ordinal = 0; ordinal < 64; ordinal++)
            {
                if ((value & (1L << ordinal)) != 0)
                {
                    result.Add(FromOrdinal(ordinal));
                }
            }
            return result.ToArray();
        }
    }

    /// <summary>
    /// A packed set built from its members, convertible to any of the set structs of T
    /// (they take its RawData).
    /// </summary>
    public class SetWrapper<T> where T : struct, IConvertible
    {
        public byte[] RawData;

        public SetWrapper(params T[] values)
        {
            RawData = SetConverter<T>.SetToByteArray(values);
        }
    }
}
