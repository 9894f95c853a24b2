/*
 * Holds the prepreg layer Material property name, valued by nameof.
 */
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardPrepregLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
