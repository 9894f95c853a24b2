/*
 * Holds one unique ID change, from old to new, for an object type; its values are fixed at
 * construction and compared by reference.
 */
using Rt_Schematic;

namespace Melnotro.Sch.Core.Model.ConsistencyStrategy
{
    public class UniqueIdMappingInfo
    {
        public string OldUniqueId { get; }
        public string NewUniqueId { get; }

        public TObjectId ObjectType { get; }

        public UniqueIdMappingInfo(string oldUniqueId, string newUniqueId, TObjectId objectType)
        {
            OldUniqueId = oldUniqueId;
            NewUniqueId = newUniqueId;
            ObjectType = objectType;
        }
    }
}
