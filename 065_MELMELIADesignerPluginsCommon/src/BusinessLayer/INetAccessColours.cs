/*
 * Supplies one colour per net access kind: read-only, read-write, write-only, TAP, power/ground
 * and no access.
 */
using System.Drawing;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface INetAccessColours {
        Color ReadOnly { get; }
        Color ReadWrite { get; }
        Color WriteOnly { get; }
        Color Tap { get; }
        Color PowerGround { get; }
        Color NoAccess { get; }
    }
}
