/*
 * Names two layer properties, Material and ComponentPlacement; each string value equals its
 * constant's identifier.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PEConductiveLayerProperties
    {
        public const string Material = nameof(Material);
        public const string ComponentPlacement = nameof(ComponentPlacement);
    }
}
