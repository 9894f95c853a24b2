/*
 * Keeps two lookup tables for a project: the list of hierarchy paths under which each schematic id
 * appears, and room details keyed by a schematic id paired with one of those paths. Both are
 * filled by the Add methods and read back by key.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using System.Collections.Generic;

namespace Melnotro.Sch.SignalCreator.Project
{
    public class ProjectHierarchies
    {
        private readonly Dictionary<Layer2Id, List<HierarchyPath>> hierarchies = new Dictionary<Layer2Id, List<HierarchyPath>>();
        private readonly Dictionary<HierarchyObjId, RoomDetails> hierarchyToRoomDetails = new Dictionary<HierarchyObjId, RoomDetails>();

        /// <summary>
        /// Dictionary.Add throws if the same schematic id is added twice, and the caller's list is
        /// stored by reference.
        /// </summary>
        public void Add(Layer2Id schematicId, List<HierarchyPath> schematicHierarchies)
        {
            hierarchies.Add(schematicId, schematicHierarchies);
        }

        /// <summary>
        /// Returns null for an id that was never added.
        /// </summary>
        public IReadOnlyList<HierarchyPath> GetAllHierarchy(Layer2Id schematicId)
        {
            hierarchies.TryGetValue(schematicId, out var result);
            return result;
        }

        /// <summary>
        /// GetAllHierarchy returns null for an unknown id, so this throws for it; for a known id it
        /// is true when two or more paths reach the schematic.
        /// </summary>
        public bool IsSchematicInMultiPath(Layer2Id schematicId)
        {
            return GetAllHierarchy(schematicId).Count > 1;
        }

        public void AddRoomDetails(Layer2Id schematicId, HierarchyPath hierarchyPath, RoomDetails roomDetails)
        {
            var id = new HierarchyObjId(schematicId, hierarchyPath);
            this.hierarchyToRoomDetails.Add(id, roomDetails);
        }

        /// <summary>
        /// Yields RoomDetails' default value when nothing was stored for this id and path pair.
        /// </summary>
        public RoomDetails GetRoomDetails(Layer2Id schematicId, HierarchyPath hierarchyPath)
        {
            var hierarchyObjId = new HierarchyObjId(schematicId, hierarchyPath);
            this.hierarchyToRoomDetails.TryGetValue(hierarchyObjId, out RoomDetails rd);
            return rd;
        }
    }
}
