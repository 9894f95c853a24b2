/*
 * Gives a hierarchy object a value identity made of a Layer2Id and a HierarchyPath, where two
 * values are equal only when both parts match.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.SignalCreator.Model
{
    public struct HierarchyObjId : System.IEquatable<HierarchyObjId>
    {
        public readonly Layer2Id Id;
        public readonly HierarchyPath HierarchyPath;

        public HierarchyObjId(Layer2Id id, HierarchyPath hierarchyPath)
        {
            this.Id = id;
            this.HierarchyPath = hierarchyPath;
        }

        public static bool operator ==(HierarchyObjId hierarchyObjId1, HierarchyObjId hierarchyObjId2)
        {
            // Id is compared with its == operator and HierarchyPath with Equals;
            // Equals(HierarchyObjId) repeats this rule, so both must change together.
            return hierarchyObjId1.Id == hierarchyObjId2.Id && hierarchyObjId1.HierarchyPath.Equals(hierarchyObjId2.HierarchyPath);
        }

        public static bool operator !=(HierarchyObjId hierarchyObjId1, HierarchyObjId hierarchyObjId2)
        {
            return !(hierarchyObjId1 == hierarchyObjId2);
        }

        public override bool Equals(object obj)
        {
            return obj is HierarchyObjId id && Equals(id);
        }

        public bool Equals(HierarchyObjId other)
        {
            return Id == other.Id && HierarchyPath.Equals(other.HierarchyPath);
        }

        public override int GetHashCode()
        {
            // Mixes the two field hashes with seed 19 and multiplier 31; for example, hashes 2 and
            // 5 give (589 + 2) * 31 + 5 = 18326.
            return ((19 * 31) + Id.GetHashCode()) * 31 + HierarchyPath.GetHashCode();
        }
    }
}
