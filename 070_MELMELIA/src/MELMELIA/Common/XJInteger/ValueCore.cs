/*
 * Storage core for an integer value of Width bits, held in 32-bit words. A value that needs at
 * most two words lives in the inline Builtin store and leaves Buffer null. A wider value uses a
 * heap array of one word per started 32 bits. Serialization writes the value as a byte array plus
 * Width. Deserialization sizes the storage from the byte count and then restores Width.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Common.XJInteger
{
    [Serializable]
    internal partial struct ValueCore : ISerializable
    {
        public uint Width;

        public BuiltinWordStore Builtin;

        public uint[] Buffer;

        public const int BuiltinWords = 2;

        /// <summary>
        /// Size reports 2 whenever Buffer is null, even when fewer words are needed. For example,
        /// width 10 needs one word, but Size is still 2.
        /// </summary>
        public uint Size => ((Buffer == null) ? 2 : (uint)Buffer.Length);

        /// <summary>
        /// Storage is first sized at eight bits per stored byte. Width is then overwritten with the
        /// serialized width, which can be smaller.
        /// </summary>
        public ValueCore(SerializationInfo info, StreamingContext context)
        {
            byte[] array = (byte[])info.GetValue("Bytes", typeof(byte[]));
            Initialise((uint)(array.Length * 8));
            SetByteArrayValue(array, true);
            Width = info.GetUInt32("Width");
        }

        /// <summary>
        /// In the wide case the array reference is kept, not copied. In the narrow case at most its
        /// first two elements are copied into Builtin.
        /// </summary>
        public ValueCore(uint[] data, uint width)
        {
            Width = width;
            if (width == 0 || ((width - 1) >> 5) + 1 <= 2)
            {
                Buffer = null;
                if (data.Length > 0)
                {
                    Builtin[0] = data[0];
                    if (data.Length > 1)
                    {
                        Builtin[1] = data[1];
                    }
                }
            }
            else
            {
                Buffer = data;
                Builtin[0] = 0;
                Builtin[1] = 0;
            }
        }

        public ValueCore(uint width)
        {
            Initialise(width);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Bytes", GetByteArrayValue());
            info.AddValue("Width", Width);
        }

        public static uint CalculateWords(uint width)
        {
            // Rounds up to whole 32-bit words: widths 1 to 32 give 1, 33 gives 2, 65 gives 3, and
            // width 0 needs no words.
            return (width == 0) ? 0 : (((width - 1) >> 5) + 1);
        }

        public static void ThrowOutOfMemoryException(ulong width)
        {
            throw new XJIntegerException($"Not enough memory for variable of width {width}");
        }

        private void Initialise(uint width)
        {
            Width = width;
            if (width == 0 || ((width - 1) >> 5) + 1 <= 2)
            {
                Buffer = null;
            }
            else
            {
                try
                {
                    Buffer = new uint[((width - 1) >> 5) + 1];
                }
                catch (OutOfMemoryException)
                {
                    // A failed allocation is turned into an XJIntegerException that names the
                    // requested width.
                    ThrowOutOfMemoryException(width);
                }
            }
            // Both paths zero the inline words, so a wide value never carries stale Builtin
            // contents.
            Builtin[0] = 0;
            Builtin[1] = 0;
        }
    }
}
