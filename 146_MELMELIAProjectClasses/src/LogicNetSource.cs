/*
 * A bus access source for a net driven by a logic block, identified solely by its
 * LogicBlockSource. The constructors take an existing block source or wrap an NCLogicBlock or
 * LogicBlockInfo in a new one. Equality and hash code both delegate to that block source, so two
 * instances over equal blocks compare equal and hash alike.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public class LogicNetSource : BusAccessSource, IEquatable<LogicNetSource>, IHasLogicBlock
    {
        public override BusAccessSourceType BusAccessSourceType => BusAccessSourceType.LogicNet;

        public LogicNetSource(LogicBlockSource logicBlock)
        {
            LogicBlock = logicBlock;
        }

        public LogicNetSource(NCLogicBlock block)
        {
            LogicBlock = new LogicBlockSource(block);
        }

        public LogicNetSource(LogicBlockInfo blockInfo)
        {
            LogicBlock = new LogicBlockSource(blockInfo);
        }

        public LogicBlockSource LogicBlock { get; }

        public bool Equals(LogicNetSource other)
        {
            if (other == null)
            {
                return false;
            }

            return LogicBlock.Equals(other.LogicBlock);
        }

        public override bool Equals(object obj)
        {
            // Any other type, including other bus access source kinds, compares unequal.
            if (obj is LogicNetSource obj2)
            {
                return Equals(obj2);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return LogicBlock.GetHashCode();
        }

        /// <summary>
        /// There is no pin or device to look up, so resolving returns null, meaning no error.
        /// </summary>
        public override Error Resolve(Project project)
        {
            return null;
        }

        public override string ToString()
        {
            return "Logic Net";
        }
    }
}
