/*
 * Names three layer properties, Material, Thickness and Note; nameof gives each constant its own
 * identifier as its string value.
 */
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using static System.String;
using SystemUnits = Melnotro.Infrastructure.Units;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class PhysicalLayerProperties
    {
        public const string Material = nameof(Material);
        public const string Thickness = nameof(Thickness);
        public const string Note = nameof(Note);
    }
}
