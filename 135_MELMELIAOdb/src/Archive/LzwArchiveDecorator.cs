using System;
using System.Collections.Generic;
using System.IO;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// Lets a job's files be stored compressed with Unix compress (NAME.Z): a file missing under
    /// its own name is read from NAME.Z and expanded.
    /// </summary>
    public class LzwArchiveDecorator : IArchive
    {
        private readonly IArchive m_inner;

        public LzwArchiveDecorator(IArchive inner)
        {
            m_inner = inner;
        }

        private string CompressedName(string filename)
        {
            if (m_inner.FileExists(filename))
            {
                return null;
            }
            string compressedName = filename + ".Z";
            return m_inner.FileExists(compressedName) ? compressedName : null;
        }

        public bool FileExists(string filename) => m_inner.FileExists(filename) || m_inner.FileExists(filename + ".Z");

        public FileContents GetFileContents(string filename)
        {
            string compressedName = CompressedName(filename);
            if (compressedName == null)
            {
                return m_inner.GetFileContents(filename);
            }
            using (var compressed = m_inner.GetFileContents(compressedName))
            {
                return new FileContents(Expand(compressed, filename));
            }
        }

        public Stream OpenFile(string filename)
        {
            string compressedName = CompressedName(filename);
            if (compressedName == null)
            {
                return m_inner.OpenFile(filename);
            }
            using (var compressed = m_inner.GetFileContents(compressedName))
            {
                return new MemoryStream(Expand(compressed, filename), false);
            }
        }

        public bool IsWriteable => m_inner.IsWriteable;

        public void WriteFile(string filename, Action<TextWriter> write) => m_inner.WriteFile(filename, write);

        public void WriteFile(string filename, Stream contents) => m_inner.WriteFile(filename, contents);

        public void DeleteFile(string filename)
        {
            m_inner.DeleteFile(filename);
            if (m_inner.FileExists(filename + ".Z"))
            {
                m_inner.DeleteFile(filename + ".Z");
            }
        }

        public void Dispose() => m_inner.Dispose();

        public override string ToString() => m_inner.ToString();

        /// <summary>
        /// Expands compress (.Z) data: codes of 9 bits upwards, least significant bit first, read
        /// in groups of eight that restart on a byte boundary whenever the code width grows or
        /// the table is cleared.
        /// </summary>
        private static byte[] Expand(FileContents data, string filename)
        {
            const int InitBits = 9;
            const int Clear = 256;

            if (data.Length < 3 || data[0] != 0x1F || data[1] != 0x9D)
            {
                throw new OdbException($"{filename}.Z is not a compressed file");
            }

            int maxBits = data[2] & 0x1F;
            bool blockMode = (data[2] & 0x80) != 0;
            if (maxBits < InitBits || maxBits > 16)
            {
                throw new OdbException($"{filename}.Z uses an unsupported code width");
            }

            int maxMaxCode = 1 << maxBits;
            var prefix = new int[maxMaxCode];
            var suffix = new byte[maxMaxCode];
            for (int i = 0; i < 256; i++)
            {
                suffix[i] = (byte)i;
            }

            var output = new List<byte>(data.Length * 3);
            var stack = new Stack<byte>();
            long totalBits = (long)(data.Length - 3) * 8;
            long bitPos = 0;
            long groupStart = 0;
            int nBits = InitBits;
            int maxCode = (1 << nBits) - 1;
            int freeEnt = blockMode ? 257 : 256;
            int oldCode = -1;
            byte finChar = 0;

            while (true)
            {
                if (freeEnt > maxCode)
                {
                    bitPos = Align(bitPos, groupStart, nBits);
                    groupStart = bitPos;
                    nBits++;
                    maxCode = nBits == maxBits ? maxMaxCode : (1 << nBits) - 1;
                }

                if (bitPos + nBits > totalBits)
                {
                    break;
                }

                int code = ReadCode(data, bitPos, nBits);
                bitPos += nBits;

                if (oldCode == -1)
                {
                    if (code >= 256)
                    {
                        throw new OdbException($"{filename}.Z is corrupt");
                    }
                    finChar = (byte)code;
                    oldCode = code;
                    output.Add(finChar);
                    continue;
                }

                if (code == Clear && blockMode)
                {
                    bitPos = Align(bitPos, groupStart, nBits);
                    groupStart = bitPos;
                    nBits = InitBits;
                    maxCode = (1 << nBits) - 1;
                    freeEnt = 256;
                    continue;
                }

                int inCode = code;
                if (code >= freeEnt)
                {
                    if (code > freeEnt)
                    {
                        throw new OdbException($"{filename}.Z is corrupt");
                    }
                    stack.Push(finChar);
                    code = oldCode;
                }

                while (code >= 256)
                {
                    stack.Push(suffix[code]);
                    code = prefix[code];
                }

                finChar = suffix[code];
                stack.Push(finChar);
                while (stack.Count > 0)
                {
                    output.Add(stack.Pop());
                }

                if (freeEnt < maxMaxCode)
                {
                    prefix[freeEnt] = oldCode;
                    suffix[freeEnt] = finChar;
                    freeEnt++;
                }

                oldCode = inCode;
            }

            return output.ToArray();
        }

        private static long Align(long bitPos, long groupStart, int nBits)
        {
            long groupBits = nBits * 8L;
            long used = bitPos - groupStart;
            return groupStart + (used + groupBits - 1) / groupBits * groupBits;
        }

        private static int ReadCode(FileContents data, long bitPos, int nBits)
        {
            int code = 0;
            for (int i = 0; i < nBits; i++)
            {
                long bit = bitPos + i;
                if ((data[3 + (int)(bit >> 3)] & (1 << (int)(bit & 7))) != 0)
                {
                    code |= 1 << i;
                }
            }
            return code;
        }
    }
}
