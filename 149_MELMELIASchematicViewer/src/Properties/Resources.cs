using System.Drawing;

namespace MELMELIA.SchematicViewer.Properties
{
    /// <summary>
    /// The viewer's tool images; the image files are not in the code base, so each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Cyan => Blank();
        internal static Bitmap MelmeliaTestPassedGreen => Blank();
        internal static Bitmap MelmeliaYellow => Blank();
        internal static Bitmap Print_menu => Blank();
        internal static Bitmap hand => Blank();
        internal static Bitmap left => Blank();
        internal static Bitmap open_menu => Blank();
        internal static Bitmap pagedown => Blank();
        internal static Bitmap pageup => Blank();
        internal static Bitmap right => Blank();
        internal static Bitmap rotate_left => Blank();
        internal static Bitmap rotate_right => Blank();
        internal static Bitmap textselection => Blank();
        internal static Bitmap zoomin => Blank();
        internal static Bitmap zoomminus => Blank();
        internal static Bitmap zoomplus => Blank();

        private static Bitmap Blank() => new Bitmap(16, 16);
    }
}
