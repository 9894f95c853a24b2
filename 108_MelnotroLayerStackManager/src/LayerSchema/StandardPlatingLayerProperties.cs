/*
 * Names the plating layer properties Material and Weight, each valued by its own identifier.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardPlatingLayerProperties
    {
        public const string Material = nameof(Material);
        public const string Weight = nameof(Weight);
    }
}
