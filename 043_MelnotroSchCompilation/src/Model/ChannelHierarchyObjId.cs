/*
 * Pairs a hierarchy object id with a channel index to form a value-type key. Both constructors end
 * in the same two field assignments. Equals, the operators and GetHashCode all use exactly those
 * two fields, so equal instances hash alike and can serve as dictionary or set keys.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Interfaces;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.Model
{
    //
    // Id for a channel object within a sheet in a compiled design
    //
    // NOTE: this class must have a valid implementation of the Equal method
    //
    public struct ChannelHierarchyObjId : IEquatable<ChannelHierarchyObjId>
    {
        /// <summary>
        /// Compared with its own == operator, so key equality follows however HierarchyObjId
        /// defines it.
        /// </summary>
        public readonly HierarchyObjId HierarchyObjId;
        public readonly int ChannelIndex;

        public ChannelHierarchyObjId(Layer2Id id, HierarchyPath hierarchyPath, int channelIndex)
            : this(new HierarchyObjId(id, hierarchyPath), channelIndex)
        {
        }

        public ChannelHierarchyObjId(HierarchyObjId hierarchyObjId, int channelIndex)
        {
            HierarchyObjId = hierarchyObjId;
            ChannelIndex = channelIndex;
        }

        public static bool operator == (ChannelHierarchyObjId channelHierarchyObjId1, ChannelHierarchyObjId channelHierarchyObjId2)
        {
            return channelHierarchyObjId1.HierarchyObjId == channelHierarchyObjId2.HierarchyObjId
                   && channelHierarchyObjId1.ChannelIndex == channelHierarchyObjId2.ChannelIndex;
        }
        
        public static bool operator !=(ChannelHierarchyObjId channelHierarchyObjId1, ChannelHierarchyObjId channelHierarchyObjId2)
        {
          return !(channelHierarchyObjId1 == channelHierarchyObjId2);
        }

        public override bool Equals(object obj)
        {
            return obj is ChannelHierarchyObjId objId && Equals(objId);
        }

        public bool Equals(ChannelHierarchyObjId other)
        {
            return HierarchyObjId == other.HierarchyObjId
                && ChannelIndex == other.ChannelIndex;
        }

        /// <summary>
        /// Example: with field hash h and channel 2, the result is (19*31 + h)*31 + 2 = (589 +
        /// h)*31 + 2; unchecked lets the multiplications wrap instead of throwing on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 19;
                hash = hash * 31 + HierarchyObjId.GetHashCode();
                hash = hash * 31 + ChannelIndex;
                return hash;
            }
        }
    }
}
