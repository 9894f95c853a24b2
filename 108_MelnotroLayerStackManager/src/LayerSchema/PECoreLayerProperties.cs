/*
 * Holds the Material property name; nameof makes its value the string Material.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PECoreLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
