/*
 * Names the surface finish properties Material and Process; nameof makes each value its
 * identifier.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardSurfaceFinishLayerProperties
    {
        public const string Material = nameof(Material);
        public const string Process = nameof(Process);
    }
}
