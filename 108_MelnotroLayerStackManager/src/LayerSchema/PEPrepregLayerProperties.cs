/*
 * Holds the Material property name; its value equals its identifier.
 */
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PEPrepregLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
