/*
 * Holds one system color option with two packed uint colors, filled and written back by
 * MultiboardAssemblySystemColorRepository.
 */
namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration
{
    public class SystemColorDataObject
    {
        public bool IsEnabled { get; set; }

        public bool IsChecked { get; set; }

        public uint Color { get; set; }

        public uint Color2 { get; set; }

        public bool IsSingleColor { get; set; }

        public string Name { get; set; }
    }
}
