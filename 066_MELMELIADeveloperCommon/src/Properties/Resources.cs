using System.Drawing;

namespace MELMELIA.DeveloperCommon.Properties
{
    /// <summary>
    /// The part's resources. Its images are not in the code base: they are blank placeholders of the
    /// editor margin's size.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap CodeEditorArrow => new Bitmap(16, 16);
        internal static Bitmap CodeEditorSubframeArrow => new Bitmap(16, 16);
        internal static Bitmap CodeEditorBreakpoint => new Bitmap(16, 16);
        internal static Bitmap CodeEditorBreakpointSelected => new Bitmap(16, 16);
        internal static Bitmap CodeEditorBreakpointSubframeArrow => new Bitmap(16, 16);
        internal static Bitmap edit => new Bitmap(16, 16);
        internal static Bitmap additional_code_file => new Bitmap(16, 16);
        internal static Bitmap goto_code => new Bitmap(16, 16);

        // The name of the categorise devices screen's group in the project settings file.
        internal static string CategoriseDevicesScreenSettings => "CategoriseDevicesScreenSettings";
        internal static string SuggestCategorisationDialog_WarnConfigNotSet =>
            "The configuration of some of the test devices to be assigned is not complete.\n\nDo you want to assign them anyway?";
        internal static string SuggestCategorisationDialog_WarnConfigNotSetTitle => "Configuration Not Complete";
    }
}
