using System.Drawing;

namespace MELMELIA.LayoutViewer.Properties
{
    /// <summary>
    /// The part's images and icons. They are not in the code base: they are blank placeholders of
    /// the usual sizes.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap component_type => Blank(16);
        internal static Bitmap net_type => Blank(16);
        internal static Bitmap pin_type => Blank(16);
        internal static Bitmap any_type => Blank(16);
        internal static Bitmap point_type => Blank(16);
        internal static Bitmap pageup => Blank(16);
        internal static Bitmap pagedown => Blank(16);
        internal static Bitmap left => Blank(16);
        internal static Bitmap right => Blank(16);
        internal static Bitmap flip_vertical_20x20px => Blank(20);
        internal static Bitmap flip_horizontal_20x20px => Blank(20);
        internal static Bitmap rotate_left => Blank(16);
        internal static Bitmap rotate_right => Blank(16);
        internal static Bitmap fit_to_bounds => Blank(16);
        internal static Bitmap Warnings => Blank(16);
        internal static Bitmap bottom_view => Blank(16);
        internal static Bitmap clear_selection => Blank(16);
        internal static Bitmap edit_redo => Blank(16);
        internal static Bitmap edit_undo => Blank(16);
        internal static Bitmap home => Blank(16);
        internal static Bitmap measure_mode => Blank(16);
        internal static Bitmap multiple_selection => Blank(16);
        internal static Bitmap openFile => Blank(16);
        internal static Bitmap openFolder => Blank(16);
        internal static Bitmap pan_mode => Blank(16);
        internal static Bitmap select_mode => Blank(16);
        internal static Bitmap tracking_mode => Blank(16);
        internal static Bitmap zoom_in => Blank(16);
        internal static Bitmap zoom_mode => Blank(16);
        internal static Bitmap zoom_out => Blank(16);
        internal static Bitmap zoom_to_selection => Blank(16);
        internal static Icon IconPrint => Icon.FromHandle(Blank(16).GetHicon());

        private static Bitmap Blank(int size) => new Bitmap(size, size);
    }
}
