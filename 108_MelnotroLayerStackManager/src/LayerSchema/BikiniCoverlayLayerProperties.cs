/*
 * Names the coverlay expansion layer property; nameof makes its string value CoverlayExpansion.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class BikiniCoverlayLayerProperties
    {
        public const string CoverlayExpansion = nameof(CoverlayExpansion);
    }
}
