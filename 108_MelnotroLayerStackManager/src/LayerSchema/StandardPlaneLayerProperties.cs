/*
 * Holds the PullbackDistance property name for plane layers; nameof sets its value.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardPlaneLayerProperties
    {
        public const string PullbackDistance = nameof(PullbackDistance);
    }
}
