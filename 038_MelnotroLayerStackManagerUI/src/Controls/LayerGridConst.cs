/*
 * Exposes one fixed Guid as SurfaceFinishEntityTypeId, built once and returned unchanged on every
 * read.
 */
using System;

namespace Melnotro.LayerStackManager.UI.Controls
{
    public static class LayerGridConst
    {
        public static Guid SurfaceFinishEntityTypeId { get; } = new Guid("c3befca0-1ed4-44c1-bd65-1f78fc15dd56");
    }
}
