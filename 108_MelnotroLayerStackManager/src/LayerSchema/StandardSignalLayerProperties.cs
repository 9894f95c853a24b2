/*
 * Holds the ComponentPlacement property name for signal layers; its value is that string.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class StandardSignalLayerProperties
    {
        public const string ComponentPlacement = nameof(ComponentPlacement);
    }
}
