using System.Drawing;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// The net access colours of this extension (NetAccessColours) for the shared JTAG access legend.
    /// </summary>
    internal class MelnotroNetAccessColours : INetAccessColours
    {
        public Color ReadOnly => NetAccessColours.ReadOnly;

        public Color ReadWrite => NetAccessColours.ReadWrite;

        public Color WriteOnly => NetAccessColours.WriteOnly;

        public Color Tap => NetAccessColours.Tap;

        public Color PowerGround => NetAccessColours.PowerGround;

        public Color NoAccess => NetAccessColours.NoAccess;
    }
}
