/*
 * Builds the open-bus pin group, a container engine object, around its data object. Create
 * constructs it and then calls Init, which runs the container's base setup before applying default
 * state.
 */
using Melnotro.Sch.Base.DataModel.EngineHandles;
using Melnotro.Sch.DataModel.Compatibility;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Autofac;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchOpenBusPinGroup : SchBasicContainer, IOpenBus_PinGroup, IOpenBusPinGroup
    {
        protected SchOpenBusPinGroup(SchDataOpenBusPinGroup dataObject)
            : base(dataObject)
        {
        }

        public static SchOpenBusPinGroup Create(SchDataOpenBusPinGroup dataObject)
        {
            SchOpenBusPinGroup newObject = new SchOpenBusPinGroup(dataObject);
            newObject.Init();
            return newObject;
        }

        protected override void Init()
        {
            base.Init();
            // Along with the preferred unit system, the default-state call passes a fixed true and
            // the object's CreatedByDataObject value.
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public override TObjectId GetState_ObjectId()
        {
            // Identifies this object as the open-bus pin-group kind.
            return TObjectId.eOpenBusPinGroup;
        }
    }
}
