/*
 * Holds the core layer Material property name, equal to its identifier.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardCoreLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
