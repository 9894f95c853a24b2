using Melnotro.Data.Dimensional;

namespace Melnotro.MaterialLibrary.Settings
{
    /// <summary>The material views' settings: the unit preferences values are shown with.</summary>
    public class MaterialLibrarySettings
    {
        public DimPreferences DimPreferences { get; set; }
    }
}
