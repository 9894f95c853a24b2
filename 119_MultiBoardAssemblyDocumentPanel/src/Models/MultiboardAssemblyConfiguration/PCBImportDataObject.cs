/*
 * Holds PCB import settings: whether free 3D bodies are imported, and an optional component height
 * limit.
 */
namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration
{
    public class PCBImportDataObject
    {
        public bool ImportFree3DBodies { get; set; }

        public bool ImportUseComponentHeightLimit { get; set; }

        public int ImportComponentHeightLimit { get; set; }
    }
}
