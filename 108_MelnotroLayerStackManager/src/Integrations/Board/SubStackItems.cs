/*
 * Two mutable value structs pair a display name with an identity: a Guid in one, a LayerId in the
 * other.
 */
using System;

namespace Melnotro.LayerStackManager.Integrations.Board
{
    public struct SubStackItem
    {
        public string DisplayName { get; set; }
        public Guid Identity { get; set; }
    }

    public struct SubStackLayerItem
    {
        public string DisplayName { get; set; }
        public LayerId Identity { get; set; }
    }
}
