/*
 * Names four foil layer properties: Material, Process, Weight and CopperOrientation. Each value is
 * its identifier, so CopperOrientation holds that string, not an enum value.
 */
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using static System.String;
using SystemUnits = Melnotro.Infrastructure.Units;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardFoilLayerProperties
    {
        public const string Material = nameof(Material);
        public const string Process = nameof(Process);
        public const string Weight = nameof(Weight);
        public const string CopperOrientation = nameof(CopperOrientation);
    }
}
