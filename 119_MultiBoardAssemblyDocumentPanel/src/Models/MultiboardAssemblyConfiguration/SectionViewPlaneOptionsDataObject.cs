/*
 * Holds one section plane's options; MultiboardAssemblyPlaneRepository writes back only IsEnabled
 * and IsFlipped.
 */
namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration
{
    public class SectionViewPlaneOptionsDataObject
    {
        public bool IsEnabled { get; set; }

        public string Name { get; set; }

        public bool CanDisable { get; set; }

        public bool IsFlipped { get; set; }
    }
}
