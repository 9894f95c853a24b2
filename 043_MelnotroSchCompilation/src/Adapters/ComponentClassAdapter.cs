/*
 * Groups component adapters into a component class, each added under a caller-given name through
 * AddMember. The class can carry a room: GetRoom returns whatever was assigned to Room, which is
 * null until set.
 */
using Melnotro.Sch.Compilation.Adapters.Extension;
using NextCore.Annotations;
using RT_Workspace;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ComponentClassAdapter : ObjectClassAdapter, IComponentClass, IComponentClassExt
    {
        /// <summary>
        /// Settable after construction; GetRoom exposes it through the IComponentClassExt side.
        /// </summary>
        public RoomAdapter Room { get; set; }
        public ComponentClassAdapter(Layer3Id id, [NotNull] string name, DocumentBaseAdapter ownerDocument) : base(id, name, ownerDocument)
        {
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eComponentClass;
        }

        public void AddComponent(ComponentAdapter component, string componentName)
        {
            AddMember(component, componentName);
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eComponentClass;
        }

        public IRoom GetRoom()
        {
            return Room;
        }
    }
}
