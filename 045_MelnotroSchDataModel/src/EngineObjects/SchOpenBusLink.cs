/*
 * Builds the open-bus link engine object, a Bezier-based shape, around its data object. Create
 * constructs it, then Init runs the base setup and resets its state to defaults in the preferred
 * unit system.
 */
using Rt_Schematic;
using SCHInterfaces;
using CoordianteSystem;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Compatibility;
using Melnotro.Sch.DataModel.Preferences;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchOpenBusLink : SchBezier, IOpenBus_Link, IOpenBusLink
    {
        protected SchOpenBusLink(SchDataOpenBusLink dataObject)
            : base(dataObject)
        {
        }

        public static SchOpenBusLink Create(SchDataOpenBusLink dataObject)
        {
            SchOpenBusLink newObject = new SchOpenBusLink(dataObject);
            // Init runs after the constructor returns, so the overridden setup acts on a fully
            // built object.
            newObject.Init();
            return newObject;
        }

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem());
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eOpenBusLink;
        }
    }
}
