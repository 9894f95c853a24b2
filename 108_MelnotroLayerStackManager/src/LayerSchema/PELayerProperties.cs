/*
 * Holds one property name constant, Material, valued by nameof.
 */
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PELayerProperties
    {
        public const string Material = nameof(Material);
    }
}
