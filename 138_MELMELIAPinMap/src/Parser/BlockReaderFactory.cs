/*
 * Wraps a stream in a BlockReader that fills a char array. Get first checks for a byte order mark
 * and consumes it, or rewinds if there is none. It then picks a raw byte copy, a guessed encoding
 * or the given code page, and returns the Read method of a StreamReader over the stream. The
 * stream must support Seek.
 */
using System.Text;
using System.IO;

namespace MELMELIA.PinMap.Parser
{
    /// <summary>
    /// Matches TextReader.Read(char[], int, int): stores up to number chars starting at index and
    /// returns how many were stored, 0 at end of stream.
    /// </summary>
    public delegate int BlockReader(char[] block, int index, int number);

    public static class BlockReaderFactory
	{
		public static BlockReader Raw(Stream stream) {
			return (char[] block, int index, int number) => {
				var raw = new byte[number];
				var len = stream.Read(raw, 0, number);
				// Each byte becomes the char with the same value, so 0xE9 gives U+00E9; multi-byte
				// sequences are not decoded.
				for (int i = 0, j = index; i < len; i++, j++)
					block[j] = (char)raw[i];
				return len;
				};
		}

		public static BlockReader Get(Stream stream, int fallbackCodePage)
        {
            Encoding encoding;
            var cp = Preamble(stream);
            if (cp != 0)
            {
                encoding = Encoding.GetEncoding(cp);
            }
            else
            {
                // With no byte order mark, -1 selects the raw byte copy and -2 a guess; any other
                // value is used as a code page number.
                if (fallbackCodePage == -1) 
					return Raw(stream);
				else if (fallbackCodePage == -2)
                {
                    var g = new Guesser(stream);
                    var guess = g.GuessCodePage();
                    stream.Seek(0, SeekOrigin.Begin);
                    switch (guess)
                    {
                        case -1:
                            encoding = Encoding.ASCII;
                            break;
                        case 65001:
                            encoding = Encoding.UTF8;
                            break;
                        default:
                            encoding = Encoding.Default;
                            break;
                    }
                }
                else
                {
                    encoding = Encoding.GetEncoding(fallbackCodePage);
                }
            }
            var reader = new StreamReader(stream, encoding);
            return reader.Read;
        }

        private static int Preamble(Stream stream)
        {
            var b0 = stream.ReadByte();
            var b1 = stream.ReadByte();

            if (b0 == 0xfe && b1 == 0xff)
            {
                return 1201;
            }
            else if (b0 == 0xff && b1 == 0xfe)
            {
                return 1200;
            }
            else
            {
                var b2 = stream.ReadByte();
                if (b0 == 0xef && b1 == 0xbb && b2 == 0xbf)
                {
                    return 65001;
                }
            }
            stream.Seek(0, SeekOrigin.Begin);
            return 0;
        }
    }
}
