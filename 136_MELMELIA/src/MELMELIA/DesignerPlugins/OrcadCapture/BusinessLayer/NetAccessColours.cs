/*
 * Gives a fixed colour for each kind of net access: read-only, read-write, write-only, tap, power
 * or ground, and none. FromArgb with three arguments sets alpha to 255, so every colour is opaque.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    using System.Drawing;
    using Autofac;
    
    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class NetAccessColours : INetAccessColours
    {
        #region INetAccessColours Members

        public Color ReadOnly => Color.FromArgb(0, 0, 255);

        public Color ReadWrite => Color.FromArgb(0, 255, 0);

        public Color WriteOnly => Color.FromArgb(255, 255, 0);

        public Color Tap => Color.FromArgb(0, 0, 0);

        public Color PowerGround => Color.FromArgb(255, 0, 0);

        public Color NoAccess => Color.FromArgb(128, 128, 128);

        #endregion
    }
}
