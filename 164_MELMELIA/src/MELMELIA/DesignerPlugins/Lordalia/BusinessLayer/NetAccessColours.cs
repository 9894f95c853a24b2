/*
 * Gives each net access kind a fixed RGB colour for the shared net-colouring code; every property
 * builds a new opaque Color from constant components on each read.
 */
using System.Drawing;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DI;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    [Lifetime(Lifetime.Global, LifetimeScope.SwIntegration)]
    public class NetAccessColours : INetAccessColours
    {
        public Color ReadOnly { get { return Color.FromArgb(21, 53, 255); } }
        public Color ReadWrite { get { return Color.FromArgb(148, 233, 129); } }
        public Color WriteOnly { get { return Color.FromArgb(255, 252, 23); } }
        /// <summary>
        /// Tap is black, with all three components zero.
        /// </summary>
        public Color Tap { get { return Color.FromArgb(0, 0, 0); } }
        public Color PowerGround { get { return Color.FromArgb(246, 34, 23); } }
        public Color NoAccess { get { return Color.FromArgb(199, 199, 197); } }
    }
}
