using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// Signal-creator view of a schematic object, extending the base identity with bus, harness and
    /// repeat data; all three take part in equality and hashing.
    /// </summary>
    public class ObjectInfo : BaseObjectInfo, IEquatable<ObjectInfo>
    {
        /// <summary>
        /// Gets the index of a signal in a bus (-1 means signal from a bus)
        /// </summary>
        public int? BusSignalIndex { get; }

        /// <summary>
        /// Gets the harness entries path
        /// </summary>
        public HarnessEntriesPath HarnessEntriesPath { get; }

        /// <summary>
        /// Gets the number of repeatings of the value within this entier node. 
        /// This helps to create the hierarchy structure with the only one header.
        /// The value is NULL for single node. 
        /// </summary>
        public int? RepeatValue { get; }

        public ObjectInfo(Layer3Id id,
            TObjectId type,
            CoreObject value,
            HierarchyPath hierarchyPath,
            int? busSignalIndex = null,
            HarnessEntriesPath harnessEntriesPath = null,
            int? repeatValue = null) : base(id, type, value, hierarchyPath)
        {
            BusSignalIndex = busSignalIndex;
            HarnessEntriesPath = harnessEntriesPath;
            RepeatValue = repeatValue;
        }

        public bool IsObjectFromBusSignal()
        {
            // Only the sentinel -1 counts; a null index or any real bus position returns false.
            return BusSignalIndex.HasValue && BusSignalIndex.Value == -1;
        }

        public override bool Equals(Object obj)
        {
            if (obj is ObjectInfo objectInfo)
                return Equals(objectInfo);
            return false;
        }

        public bool Equals(ObjectInfo other)
        {
            // Full equality requires both the base identity (including hierarchy path) and the
            // extra bus, harness and repeat fields to match.
            return base.Equals(other) && EqualsInternal(other);
        }

        // exactly like the Equals(object), but ignores the HierarchyPath
        public bool EqualsWithoutHierarchy(ObjectInfo other)
        {
            return base.EqualsWithoutHierarchy(other) && EqualsInternal(other);
        }

        private bool EqualsInternal(ObjectInfo other)
        {
            // Two null bus indexes are equal; a null against a value is not. The
            // HarnessEntriesPath check treats two nulls as equal and otherwise defers to its own
            // Equals.
            bool objectInfoEquals = other != null &&
                   ((!BusSignalIndex.HasValue && !other.BusSignalIndex.HasValue) ||
                    (BusSignalIndex.HasValue == other.BusSignalIndex.HasValue && BusSignalIndex.Value == other.BusSignalIndex.Value)) &&
                   ((HarnessEntriesPath == null && other.HarnessEntriesPath == null) ||
                    (HarnessEntriesPath != null && HarnessEntriesPath.Equals(other.HarnessEntriesPath)));

            if (!objectInfoEquals)
                return false;

            // RepeatValue follows the same rule as BusSignalIndex: null equals only null,
            // otherwise the numbers must match.
            if ((!RepeatValue.HasValue && !other.RepeatValue.HasValue) ||
                (RepeatValue.HasValue == other.RepeatValue.HasValue && RepeatValue.Value == other.RepeatValue.Value))
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // Null optional fields are skipped rather than mixed in, so objects that differ only
            // by a null field share the base hash, which is still consistent with Equals.
            int hash = base.GetHashCode();
            if (BusSignalIndex.HasValue)
                hash = hash * 31 + BusSignalIndex.Value.GetHashCode();
            if (HarnessEntriesPath != null)
                hash = hash * 31 + HarnessEntriesPath.GetHashCode();
            if (RepeatValue.HasValue)
                hash = hash * 31 + RepeatValue.Value.GetHashCode();
            return hash;
        }
    }
}
