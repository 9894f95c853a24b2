/*
 * Holds the solder mask layer's Material property name, valued Material by nameof.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class SolderMaskLayerProperties
    {
        public const string Material = nameof(Material);
    }
}
