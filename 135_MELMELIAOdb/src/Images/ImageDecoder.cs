/*
 * Identifies an image's format from its leading signature bytes and reads only its pixel width and
 * height. GetInfo reads one byte at a time into a buffer as long as the longest signature in
 * m_formats. As soon as the bytes read so far begin with a known signature, it hands the reader,
 * now positioned just past that signature, to the matching Decoder. Each decoder skips to its
 * format's size fields and reads them in that format's byte order. Running out of data, even
 * inside a decoder, ends in an ImageFormatException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.Odb.Images
{
    // Decodes image header information for supported formats and returns the
    // width and height.  Other image information is ignored.
    internal static class ImageDecoder
    {
        /// <summary>
        /// JPEG marker bytes: each marker is 0xFF followed by a code byte, and restart markers D0
        /// to D7 are matched by masking with MarkerRstMask, e.g. 0xD5 &amp; 0xF8 = 0xD0.
        /// </summary>
        private const byte MarkerIndicator = 0xFF;
        private const byte MarkerSoi = 0xD8;
        private const byte MarkerEoi = 0xD9;
        private const byte MarkerSof0 = 0xC0;
        private const byte MarkerRstn = 0xD0;
        private const byte MarkerRstMask = 0xF8;

        public static Size GetDimensions(Stream stream)
        {
            var (_, size) = GetInfo(stream);
            return size;
        }

        // Decodes an image from a stream to determine format and dimensions.
        public static (ImageFormat Format, Size Size) GetInfo(Stream stream)
        {
            // Disposing the reader also disposes the caller's stream, so the stream cannot be
            // reused after this returns.
            using (var reader = new BinaryReader(stream))
            {
                return GetInfo(reader);
            }
        }

        private static (ImageFormat Format, Size Size) GetInfo(BinaryReader reader)
        {
            // With the current table this is 8, the length of the PNG signature.
            int maxHeaderLength = m_formats.Keys.Select(x => x.Length).Max();
            var buffer = new byte[maxHeaderLength];

            try
            {
                for (int i = 0; i < maxHeaderLength; ++i)
                {
                    // Checking after every byte lets the 2-byte BM and FF D8 signatures match
                    // without reading further, so their decoders start right after them; a longer
                    // signature is compared against still-zero buffer slots, and no signature
                    // contains a zero byte, so it cannot match early.
                    buffer[i] = reader.ReadByte();

                    foreach (var (expectedBytes, info) in m_formats)
                    {
                        // The decoder runs inside the try, so an EndOfStreamException it raises
                        // also becomes the unrecognised-format exception below.
                        if (buffer.StartsWith(expectedBytes))
                            return (info.Format, info.Decoder(reader));
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }

            // Reached when the full buffer matches no signature or the stream ends first.
            throw new ImageFormatException("Unrecognised image format");
        }

        private static bool StartsWith(
            this byte[] thisBytes,
            byte[] thatBytes)
        {
            for (int i = 0; i < thatBytes.Length; ++i)
            {
                // Indexing thisBytes is in range because the buffer is sized to the longest key.
                if (thisBytes[i] != thatBytes[i])
                    return false;
            }

            return true;
        }

        private static UInt16 ReadLittleEndianUInt16(this BinaryReader reader)
        {
            // Reads the high byte first, so bytes 0x01 0x20 give 0x0120 = 288; this is the order
            // used for JPEG lengths and sizes.
            return (UInt16)(reader.ReadByte() << 8 | reader.ReadByte());
        }

        private static int ReadLittleEndianInt32(this BinaryReader reader)
        {
            // Bytes are stored in reverse before BitConverter.ToInt32, which uses the machine's
            // byte order; on a little-endian machine this reads the most significant byte first,
            // so 00 00 01 00 gives 256.
            var bytes = new byte[4];
            for (int i = 0; i < 4; ++i)
                bytes[3 - i] = reader.ReadByte();

            return BitConverter.ToInt32(bytes, 0);
        }

        private static void SkipBytes(this BinaryReader reader, int count)
        {
            // ReadBytes returns fewer bytes at the end of the stream instead of throwing, so this
            // check raises the exception that GetInfo relies on.
            var bytes = reader.ReadBytes(count);
            if (bytes.Length < count)
                throw new EndOfStreamException();
        }

        /// <summary>
        /// Maps each signature to a format and decoder; GIF has two entries for its two version
        /// strings, decoded the same way.
        /// </summary>
        private static readonly Dictionary<byte[], (ImageFormat Format, Decoder Decoder)> m_formats =
            new Dictionary<byte[], (ImageFormat Format, Decoder Decoder)>
        {
            { new byte[] { (byte)'B', (byte)'M' }, (ImageFormat.Bitmap, DecodeBitmap) },

            { new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'7', (byte)'a' }, (ImageFormat.GIF, DecodeGif) },
            { new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' }, (ImageFormat.GIF, DecodeGif) },

            { new byte[] { 137, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, (ImageFormat.PNG, DecodePng) },

            { new byte[] { 0xFF, 0xD8 }, (ImageFormat.JPEG, DecodeJfif) },
        };

        private delegate Size Decoder(BinaryReader reader);

        // Extracts dimensions from a bitmap, which is stored little endian for
        // size and positive-Y downwards.
        private static Size DecodeBitmap(BinaryReader reader)
        {
            // After the 2-byte signature, skipping 16 bytes reaches offset 18, where width and
            // height follow as little-endian Int32 values read by BinaryReader.
            reader.SkipBytes(16);

            var width = reader.ReadInt32();
            var height = reader.ReadInt32();

            return new Size(width, height);
        }

        // Extracts dimensions from a GIF, which is stored little endian.
        private static Size DecodeGif(BinaryReader reader)
        {
            // Width and height directly follow the 6-byte signature as 16-bit values, which
            // BinaryReader reads little endian.
            var width = (int)reader.ReadInt16();
            var height = (int)reader.ReadInt16();

            return new Size(width, height);
        }

        // Extracts dimensions from a PNG, which is stored big endian.
        private static Size DecodePng(BinaryReader reader)
        {
            // Skips the 4-byte chunk length and 4-byte chunk type after the signature, leaving the
            // first chunk's width and height.
            reader.SkipBytes(8);

            var width = reader.ReadLittleEndianInt32();
            var height = reader.ReadLittleEndianInt32();

            return new Size(width, height);
        }

        // Extracts dimensions from a JFIF JPEG, which is stored big endian.
        private static Size DecodeJfif(BinaryReader reader)
        {
            bool IsRestartMarker(byte marker)
            {
                return (marker & MarkerRstMask) == MarkerRstn;
            }

            // Starts just after FF D8, and each iteration consumes one marker; a byte other than
            // 0xFF between segments ends the loop and reports the header as unrecognisable.
            while (reader.ReadByte() == MarkerIndicator)
            {
                byte marker = reader.ReadByte();
                // SOI, EOI and restart markers carry no length field, so only other markers read
                // one.
                if ((marker != MarkerSoi) && (marker != MarkerEoi) && !IsRestartMarker(marker))
                {
                    var length = reader.ReadLittleEndianUInt16();
                    // Every start-of-frame marker in C0-CF except DHT (C4), JPG (C8) and DAC (CC).
                    if ((marker & 0xF0) == MarkerSof0 && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        // Skips the sample precision byte; height precedes width in every SOFn.
                        reader.ReadByte();
                        int height = reader.ReadLittleEndianUInt16();
                        int width = reader.ReadLittleEndianUInt16();
                        return new Size(width, height);
                    }

                    // The length counts its own two bytes, so a length of 16 skips 14 more bytes
                    // to the next marker.
                    reader.SkipBytes(length - 2);
                }
            }

            throw new ImageFormatException("Unrecognisable JPEG image header");
        }
    }

    /// <summary>
    /// Signals that the bytes match no supported format or that the header could not be read;
    /// LayerImage converts it to an OdbException.
    /// </summary>
    [Serializable]
    internal class ImageFormatException : Exception
    {
        public ImageFormatException()
        {
        }

        public ImageFormatException(string message) : base(message)
        {
        }

        public ImageFormatException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ImageFormatException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
