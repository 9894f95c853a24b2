/*
 * Detects a Unicode byte-order mark at the start of a stream or byte array, and reports how many
 * bytes the mark occupies so callers can skip it. Identify reads at most four bytes with a single
 * Read call and leaves the stream positioned after them, without rewinding.
 */
using System;
using System.IO;
using MELMELIA.Common;

namespace MELMELIA.IO
{
    public static class ByteOrderMark
    {
        public static EncodingBom Identify(Stream stream)
        {
            byte[] data = new byte[4];

            int numBytesRead = stream.Read(data, 0, data.Length);
            // Any mark is at least two bytes long, so a shorter read cannot hold one.
            if (numBytesRead < 2)
                return EncodingBom.None;

            // A leading 0xef can only begin the three-byte UTF-8 mark, so if the rest does not
            // match, no other mark is tried.
            if (numBytesRead >= 3 && data[0] == 0xef)
            {
                if (data[1] == 0xbb && data[2] == 0xbf)
                    return EncodingBom.UTF8;
                return EncodingBom.None;
            }

            // UTF-32 is tested before UTF-16 because the little-endian UTF-32 mark begins with the
            // same ff fe pair.
            if (numBytesRead >= 4)
            {
                if (data[0] == 0 && data[1] == 0 && data[2] == 0xfe && data[3] == 0xff)
                    return EncodingBom.UTF32BigEndian;
                if (data[0] == 0xff && data[1] == 0xfe && data[2] == 0 && data[3] == 0)
                    return EncodingBom.UTF32LittleEndian;
            }

            if (data[0] == 0xfe && data[1] == 0xff)
                return EncodingBom.UTF16BigEndian;
            if (data[0] == 0xff && data[1] == 0xfe)
                return EncodingBom.UTF16LittleEndian;

            return EncodingBom.None;
        }

        public static EncodingBom Identify(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
                return Identify(stream);
        }

        /// <summary>
        /// Gets the number of bytes taken by the byte-order-mark.
        /// </summary>
        /// <param name="bom">The byte-order-mark.</param>
        /// <returns>The number of bytes.</returns>
        public static int Length(this EncodingBom bom)
        {
            switch (bom)
            {
                case EncodingBom.UTF8:
                    return 3;
                case EncodingBom.UTF16LittleEndian:
                case EncodingBom.UTF16BigEndian:
                    return 2;
                case EncodingBom.UTF32LittleEndian:
                case EncodingBom.UTF32BigEndian:
                    return 4;
                case EncodingBom.None:
                    return 0;
                default:
                    throw new ArgumentException("Unrecognised EncodingBom value");
            }
        }
    }
}
