/*
 * Holds the Material property name as a compile-time string constant.
 */
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PENonConductiveLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
