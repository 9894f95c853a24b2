/*
 * Holds the Material property name, whose string value is Material.
 */
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PEIsolationLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
