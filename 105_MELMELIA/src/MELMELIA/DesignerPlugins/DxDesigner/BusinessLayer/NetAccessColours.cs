/*
 * Maps each net access category to a fixed drawing colour for this host. For example, read-only is
 * blue, read-write is pure green (0,255,0), write-only is yellow (255,240,0) and no access is
 * light grey (192,192,192).
 */
using System.Drawing;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
    class NetAccessColours : INetAccessColours
    {
        #region INetAccessColours implementation

        public Color ReadOnly { get { return Color.Blue; } }
        public Color ReadWrite { get { return Color.FromArgb(0, 255, 0); } }
        public Color WriteOnly { get { return Color.FromArgb(255, 240, 0); } }
        public Color Tap { get { return Color.Black; } }
        public Color PowerGround { get { return Color.Red; } }
        public Color NoAccess { get { return Color.FromArgb(192, 192, 192); } }

        #endregion
    }
}
