/*
 * Holds the Weight property name for adhesive layers, valued by nameof.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardAdhesiveLayerProperties
    {
        public const string Weight = nameof(Weight);
    }
}
