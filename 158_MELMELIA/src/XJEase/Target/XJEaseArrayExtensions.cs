/*
 * Converts XJEaseArray instances of IntValue or StringValue into plain .NET sequences, lists and
 * arrays, running opposite to the ToIntValueArray and ToStringValueArray factories on XJEaseArray.
 * Each IEnumerable method walks indices 0 to Width-1 through the uint indexer and casts each
 * element's Value. The List and array methods only materialise the matching sequence. The
 * sequences are lazy, so elements are read only while the caller enumerates, and Width is read
 * again on every step.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common.XJInteger;

#nullable enable

namespace MELMELIA.XJEase.Target
{
    [PublicAPI]
    public static class XJEaseArrayExtensions
    {
        /// <summary>
        /// Yields in index order, and an empty array of Width 0 yields nothing. The loop stops
        /// below Width, so the indexer's getter, which extends the array for indices past its
        /// width, never grows it here.
        /// </summary>
        public static IEnumerable<int> ToIntIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                // The cast takes Value as it is and makes no range check here; outside a checked
                // context an out-of-range integer keeps only its low 32 bits.
                yield return (int)array[(uint)i].Value;
            }
        }

        public static IEnumerable<uint> ToUintIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                yield return (uint)array[(uint)i].Value;
            }
        }

        public static IEnumerable<long> ToLongIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                yield return (long)array[(uint)i].Value;
            }
        }

        public static IEnumerable<ulong> ToUlongIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                yield return array[(uint)i].Value;
            }
        }

        public static IEnumerable<short> ToShortIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                // Narrowing follows the C# conversion rules, so in an unchecked context only the
                // low 16 bits survive.
                yield return (short)array[(uint)i].Value;
            }
        }

        public static IEnumerable<ushort> ToUshortIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                yield return (ushort)array[(uint)i].Value;
            }
        }

        public static IEnumerable<byte> ToByteIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                // In an unchecked context only the low 8 bits survive, so a Value of 256 becomes
                // 0.
                yield return (byte)array[(uint)i].Value;
            }
        }

        public static IEnumerable<sbyte> ToSbyteIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                // This undoes the sbyte factory: -1 is stored as (uint)(byte)-1 = 255, and in an
                // unchecked context (sbyte)255 gives -1 again, so the round trip holds.
                yield return (sbyte)array[(uint)i].Value;
            }
        }

        public static IEnumerable<bool> ToBoolIEnumerable(this XJEaseArray<IntValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                // Only a Value greater than zero maps to true, and zero maps to false.
                yield return array[(uint)i].Value > 0 ? true : false;
            }
        }

        /// <summary>
        /// Yields each element's Value in index order, with nothing for an empty array.
        /// </summary>
        public static IEnumerable<string> ToStringIEnumerable(this XJEaseArray<StringValue> array)
        {
            for (var i = 0; i < array.Width; ++i)
            {
                yield return array[(uint)i].Value;
            }
        }

        /// <summary>
        /// ToList enumerates fully at once, so the list is a snapshot, and later writes to the
        /// array's slots do not change it.
        /// </summary>
        public static List<int> ToIntList(this XJEaseArray<IntValue> array)
        {
            return array.ToIntIEnumerable().ToList();
        }

        public static List<uint> ToUintList(this XJEaseArray<IntValue> array)
        {
            return array.ToUintIEnumerable().ToList();
        }

        public static List<long> ToLongList(this XJEaseArray<IntValue> array)
        {
            return array.ToLongIEnumerable().ToList();
        }

        public static List<ulong> ToUlongList(this XJEaseArray<IntValue> array)
        {
            return array.ToUlongIEnumerable().ToList();
        }

        public static List<short> ToShortList(this XJEaseArray<IntValue> array)
        {
            return array.ToShortIEnumerable().ToList();
        }

        public static List<ushort> ToUshortList(this XJEaseArray<IntValue> array)
        {
            return array.ToUshortIEnumerable().ToList();
        }

        public static List<byte> ToByteList(this XJEaseArray<IntValue> array)
        {
            return array.ToByteIEnumerable().ToList();
        }

        public static List<sbyte> ToSbyteList(this XJEaseArray<IntValue> array)
        {
            return array.ToSbyteIEnumerable().ToList();
        }

        public static List<bool> ToBoolList(this XJEaseArray<IntValue> array)
        {
            return array.ToBoolIEnumerable().ToList();
        }

        /// <summary>
        /// Holds the same string values the elements had when it was built.
        /// </summary>
        public static List<string> ToStringList(this XJEaseArray<StringValue> array)
        {
            return array.ToStringIEnumerable().ToList();
        }

        /// <summary>
        /// Like the List methods, each array method forces the whole enumeration immediately and
        /// returns an array of exactly Width entries.
        /// </summary>
        public static int[] ToIntArray(this XJEaseArray<IntValue> array)
        {
            return array.ToIntIEnumerable().ToArray();
        }

        public static uint[] ToUintArray(this XJEaseArray<IntValue> array)
        {
            return array.ToUintIEnumerable().ToArray();
        }

        public static long[] ToLongArray(this XJEaseArray<IntValue> array)
        {
            return array.ToLongIEnumerable().ToArray();
        }

        public static ulong[] ToUlongArray(this XJEaseArray<IntValue> array)
        {
            return array.ToUlongIEnumerable().ToArray();
        }

        public static short[] ToShortArray(this XJEaseArray<IntValue> array)
        {
            return array.ToShortIEnumerable().ToArray();
        }

        public static ushort[] ToUshortArray(this XJEaseArray<IntValue> array)
        {
            return array.ToUshortIEnumerable().ToArray();
        }

        public static byte[] ToByteArray(this XJEaseArray<IntValue> array)
        {
            return array.ToByteIEnumerable().ToArray();
        }

        public static sbyte[] ToSbyteArray(this XJEaseArray<IntValue> array)
        {
            return array.ToSbyteIEnumerable().ToArray();
        }

        public static bool[] ToBoolArray(this XJEaseArray<IntValue> array)
        {
            return array.ToBoolIEnumerable().ToArray();
        }

        public static string[] ToStringArray(this XJEaseArray<StringValue> array)
        {
            return array.ToStringIEnumerable().ToArray();
        }
    }
}
