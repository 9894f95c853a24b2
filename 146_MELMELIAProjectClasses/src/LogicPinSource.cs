/*
 * A bus access source for a specific pin that is also tied to a logic block. The PinSource base
 * holds and checks the pin, while this class wraps the NCLogicBlock or LogicBlockInfo in a
 * LogicBlockSource. Two instances are equal only when the base comparison and the block sources
 * both match, and the hash combines the same two parts.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public class LogicPinSource : PinSource, IEquatable<LogicPinSource>, IHasLogicBlock
    {
        public override BusAccessSourceType BusAccessSourceType => BusAccessSourceType.LogicPin;

        public LogicPinSource(PinRef pin, NCLogicBlock block)
            : base(pin)
        {
            LogicBlock = new LogicBlockSource(block);
        }

        public LogicPinSource(PinRef pin, LogicBlockInfo blockInfo)
            : base(pin)
        {
            LogicBlock = new LogicBlockSource(blockInfo);
        }

        public LogicBlockSource LogicBlock { get; }

        public override string ToString()
        {
            return string.Format("Logic Pin: {0}", this.Pin);
        }

        public override bool Equals(object obj)
        {
            // The as-cast turns any argument that is not a LogicPinSource into null, which the
            // typed overload reports as unequal.
            return Equals(obj as LogicPinSource);
        }

        public bool Equals(LogicPinSource other)
        {
            if (other == null)
            {
                return false;
            }

            return base.Equals(other) &&
                    LogicBlock.Equals(other.LogicBlock);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), LogicBlock.GetHashCode());
        }
    }
}
