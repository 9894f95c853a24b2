using System.IO;

namespace CSharpPlugin.Properties
{
    /// <summary>
    /// The editor's embedded resources (the resource file is not in the code base): the hand
    /// cursor is a blank 32x32 placeholder cursor.
    /// </summary>
    public static class Resources
    {
        public static byte[] MBA_Cursors_Hand => BlankCursor(16, 16);

        private static byte[] BlankCursor(short hotspotX, short hotspotY)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                const int size = 32, maskBytes = size * size / 8, imageBytes = 40 + 8 + 2 * maskBytes;
                writer.Write((short)0); writer.Write((short)2); writer.Write((short)1);
                writer.Write((byte)size); writer.Write((byte)size); writer.Write((byte)2); writer.Write((byte)0);
                writer.Write(hotspotX); writer.Write(hotspotY); writer.Write(imageBytes); writer.Write(22);
                writer.Write(40); writer.Write(size); writer.Write(size * 2); writer.Write((short)1); writer.Write((short)1);
                writer.Write(0); writer.Write(2 * maskBytes); writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0);
                writer.Write(0); writer.Write(0x00FFFFFF);
                writer.Write(new byte[maskBytes]);
                for (var i = 0; i < maskBytes; i++)
                    writer.Write((byte)0xFF);
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
