namespace Melnotro.Controls.Wpf.Resources
{
    /// <summary>Keys of the library's shared resources (Resources/Common.xaml) that code looks up.</summary>
    public static class ResourceKeys
    {
        /// <summary>The opacity of a disabled (dimmed) control.</summary>
        public const string ControlDisabledOpacityKey = "ControlDisabledOpacityKey";
    }
}
