/*
 * Names the dielectric layer properties; nameof makes each constant's string equal its identifier,
 * such as LossTangent.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class DielectricLayerProperties
    {
        public const string DielectricConstant = nameof(DielectricConstant);
        public const string LossTangent = nameof(LossTangent);
        public const string Frequency = nameof(Frequency);
    }
}
