/*
 * Holds the isolation layer Material property name as a string.
 */
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardIsolationLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
