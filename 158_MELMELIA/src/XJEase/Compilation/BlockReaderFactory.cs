using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    ///     Used by antlr-cs as an interface to allow buffering of files.
    /// </summary>
    public static class BlockReaderFactory
    {
        /// <summary>
        /// Each byte becomes the char with the same code, 0 to 255, so no multi-byte decoding takes
        /// place. Get uses this when the fallback code page is -1.
        /// </summary>
        public static BlockReader Raw(Stream stream)
            => new BlockReader((char[] block, int index, int number) =>
            {
                // Need to convert into bytes first as we can't read directly into char buffers
                var bytes = new byte[number];
                // Fewer than number bytes may come back. Only n chars are stored, starting at
                // index, and 0 signals end of stream.
                var n = stream.Read(bytes, 0, number);

                // And then convert the bytes read into chars
                var blockSpace = index;
                for (var i = 0; i < n; ++i)
                {
                    // Storing each byte as a single char directly into the buffer
                    block[blockSpace++] = (char)bytes[i];
                }

                return n;
            });

        public static BlockReader Get(Stream stream, int fallbackCodePage)
        {
            // Leaves the stream just after a recognised byte-order mark, or back at the start when
            // none is found.
            var codePage = Preamble(stream);

            Encoding encoding;
            if (codePage == 0)
            {
                // No preamble in this file, use the provided fallback code page
                // (either -1 (ASCII), -2 (auto-detect) or an actual codepage.
                if (fallbackCodePage == -1) { return Raw(stream); }

                // Encoding.GetEncoding throws for a code page the platform does not know.
                if (fallbackCodePage != -2) { encoding = Encoding.GetEncoding(fallbackCodePage); }
                else
                {
                    // Auto-detect
                    var guesser = new Guesser(stream);
                    // The guess reads from the stream, so the seek below must return to the start
                    // before decoding.
                    var codePageGuess = guesser.GuessCodePage();

                    // Reset stream pointer, we want to decode the whole of the file as it'll
                    // also get parsed & rendered
                    stream.Seek(0, SeekOrigin.Begin);

                    // Fall back onto the system default ANSI versions
                    if (codePageGuess == -1)
                    {
                        // No extra bytes are ASCII
                        encoding = Encoding.ASCII;
                    }
                    else if (codePageGuess == 65001)
                    {
                        // procode suggests UTF8
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        // Probably ANSI in local system code page
                        encoding = Encoding.Default;
                    }
                }
            }
            else { encoding = Encoding.GetEncoding(codePage); }

            var streamReader = new StreamReader(stream, encoding);
            // StreamReader.Read(char[], int, int) matches the block delegate: it fills from index
            // and returns the count read.
            return new BlockReader(streamReader.Read);
        }

        /// <summary>
        ///     Inspects the stream's first bytes to see if a known preamble is present. If found,
        ///     returns the code page that should be used for this file, or 0 if no preamble was found.
        /// </summary>
        /// <param name="stream"> The stream to inspect for a preamble. </param>
        /// <returns>
        ///     The code page that should be used to read the stream, or
        ///     0 if no preamble is found.
        /// </returns>
        private static int Preamble(Stream stream)
        {
            // The stream must be seekable, because the bytes read are given back when no mark
            // matches. ReadByte returns -1 at end of stream, so very short files match no mark.
            var byte1 = stream.ReadByte();
            var byte2 = stream.ReadByte();

            if (byte1 == 0xFE && byte2 == 0xFF)
            {
                // Big endian Unicode-16
                return 1201;
            }

            if (byte1 == 0xFF && byte2 == 0xFE)
            {
                // Little endian Unicode-16
                return 1200;
            }

            // Read only after both UTF-16 checks, so a UTF-16 mark consumes exactly two bytes.
            var byte3 = stream.ReadByte();

            if (byte1 == 0xEF && byte2 == 0xBB && byte3 == 0xBF)
            {
                // UTF-8
                return 65001;
            }

            // No known preamble, reset the stream and let procode guess.
            stream.Seek(0, SeekOrigin.Begin);

            return 0;
        }
    }
}
