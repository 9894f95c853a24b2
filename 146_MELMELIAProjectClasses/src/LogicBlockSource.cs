using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A logic block named by its pins, so a bus access through it can be saved and found again on
    /// a newly built circuit. Two sources are equal when they name the same set of pins.
    /// </summary>
    public class LogicBlockSource : IEquatable<LogicBlockSource>
    {
        public LogicBlockSource(NCLogicBlock block)
        {
            PinRefs = block.AllPins.Select(p => p.ToDescriptor().ToPinRef()).ToList();
            NodeDisplayNames = block.Nodes.Select(n => n.DisplayName).ToList();
        }

        public LogicBlockSource(LogicBlockInfo blockInfo)
        {
            PinRefs = blockInfo.PinRefs.ToList();
            NodeDisplayNames = blockInfo.NodeDisplayNames.ToList();
        }

        public IReadOnlyList<PinRef> PinRefs { get; }

        /// <summary>Names of the block's nodes, for display; replaced when the block is matched again.</summary>
        public IEnumerable<string> NodeDisplayNames { get; set; }

        public bool Equals(LogicBlockSource other) => other != null && PinRefs.IsSameSet(other.PinRefs);

        public override bool Equals(object obj) => Equals(obj as LogicBlockSource);

        public override int GetHashCode() => PinRefs.Aggregate(0, (hash, pin) => hash ^ pin.GetHashCode());

        public override string ToString() => string.Join(", ", PinRefs);
    }
}
