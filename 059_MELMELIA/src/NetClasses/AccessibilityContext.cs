/*
 * Groups the state for one walk over nets and logic blocks: the caller's pending-checks
 * collection, a new set of nets already visited, and a new map from visited logic blocks to a
 * bool.
 */
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public struct AccessibilityContext
    {
        public AccessibilityContext(PendingChecksCollection<NCNetBase> pending)
            : this()
        {
            Pending = pending;
            SeenNets = new System.Collections.Generic.HashSet<NCNetBase>();
            SeenBlocks = new System.Collections.Generic.Dictionary<NCLogicBlock, bool>();
        }

        public PendingChecksCollection<NCNetBase> Pending { get; }
        public System.Collections.Generic.ICollection<NCNetBase> SeenNets { get; }
        public System.Collections.Generic.IDictionary<NCLogicBlock, bool> SeenBlocks { get; }
    }
}
