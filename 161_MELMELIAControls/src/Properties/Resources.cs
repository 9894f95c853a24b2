using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;

namespace MELMELIA.Controls.Properties
{
    /// <summary>
    /// The part's resources. Its images and cursors are not in the code base: they are blank
    /// placeholders of the usual sizes. Texts come from the (empty) resource table.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager =>
            s_resourceManager ??= new ResourceManager("MELMELIA.Controls.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string All_Boards_Text => ResourceManager.GetString("All_Boards_Text", Culture);
        internal static string EULA => ResourceManager.GetString("EULA", Culture);
        internal static string TooManyUncategorisedDevices => ResourceManager.GetString("TooManyUncategorisedDevices", Culture);

        internal static Bitmap Cut => Blank(16);
        internal static Bitmap Copy => Blank(16);
        internal static Bitmap Paste => Blank(16);
        internal static Bitmap delete_remove => Blank(16);
        internal static Bitmap Magnifier => Blank(16);
        internal static Bitmap zoomplus => Blank(24);
        internal static Bitmap zoomminus => Blank(24);
        internal static Bitmap zoomplus1616 => Blank(16);
        internal static Bitmap zoomminus1616 => Blank(16);
        internal static Bitmap treeview_collapsed => Blank(16);
        internal static Bitmap treeview_expanded => Blank(16);
        internal static Bitmap treeview_subItem => Blank(16);
        internal static Bitmap treeview_lastSubItem => Blank(16);
        internal static Bitmap treeview_noSubItem => Blank(16);
        internal static Bitmap IconSmall_XJLink2_Usb => Blank(16);
        internal static Bitmap IconLarge_XJLink2_Usb => Blank(32);
        internal static Bitmap IconSmall_FaultyOverlay => Blank(16);
        internal static Bitmap IconLarge_FaultyOverlay => Blank(32);

        internal static byte[] Hand => BlankCursor();
        internal static byte[] Grab => BlankCursor();
        internal static byte[] ZoomIn => BlankCursor();
        internal static byte[] ZoomOut => BlankCursor();

        private static Bitmap Blank(int size) => new Bitmap(size, size);

        /// <summary>A transparent 32x32 monochrome .cur file.</summary>
        private static byte[] BlankCursor()
        {
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms))
            {
                const int imageSize = 40 + 8 + 128 + 128;
                w.Write((short)0); w.Write((short)2); w.Write((short)1);
                w.Write((byte)32); w.Write((byte)32); w.Write((byte)0); w.Write((byte)0);
                w.Write((short)0); w.Write((short)0); w.Write(imageSize); w.Write(22);
                w.Write(40); w.Write(32); w.Write(64); w.Write((short)1); w.Write((short)1);
                w.Write(0); w.Write(0); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
                w.Write(0x00000000); w.Write(0x00FFFFFF);
                w.Write(new byte[128]);
                for (int i = 0; i < 128; i++)
                {
                    w.Write((byte)0xFF);
                }
                w.Flush();
                return ms.ToArray();
            }
        }
    }
}
