/*
 * Holds a layer property name constant whose value is its own identifier, Comment.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class AbstractLayerProperties
    {
        public const string Comment = nameof(Comment);
    }
}
