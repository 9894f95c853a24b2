using System;
using System.IO;
using System.Text;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    /// <summary>
    /// The FILEGROUPDESCRIPTORW clipboard format (files dragged out of mail programs and the
    /// like): a count, then one FILEDESCRIPTORW per file.
    /// </summary>
    public class FileGroupDescriptorW
    {
        // FILEDESCRIPTORW: flags, CLSID, SIZEL, POINTL, attributes, three FILETIMEs, the size and
        // a 260-character file name.
        private const int DescriptorSize = 4 + 16 + 8 + 8 + 4 + 8 + 8 + 8 + 4 + 4 + Shell.MaxPath * 2;
        private const int NameOffset = DescriptorSize - Shell.MaxPath * 2;
        private const int SizeHighOffset = NameOffset - 8;

        public uint cItems;

        public FileDescriptorW[] fgd;

        public static FileGroupDescriptorW Deserialise(Stream stream)
        {
            using (var reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                var result = new FileGroupDescriptorW { cItems = reader.ReadUInt32() };
                result.fgd = new FileDescriptorW[result.cItems];
                for (int i = 0; i < result.cItems; i++)
                {
                    byte[] bytes = reader.ReadBytes(DescriptorSize);
                    string name = Encoding.Unicode.GetString(bytes, NameOffset, Shell.MaxPath * 2);
                    int end = name.IndexOf('\0');
                    result.fgd[i] = new FileDescriptorW
                    {
                        dwFlags = BitConverter.ToUInt32(bytes, 0),
                        nFileSizeHigh = BitConverter.ToUInt32(bytes, SizeHighOffset),
                        nFileSizeLow = BitConverter.ToUInt32(bytes, SizeHighOffset + 4),
                        cFileName = end < 0 ? name : name.Substring(0, end),
                    };
                }
                return result;
            }
        }

        public struct FileDescriptorW
        {
            public uint dwFlags;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public string cFileName;
        }
    }
}
