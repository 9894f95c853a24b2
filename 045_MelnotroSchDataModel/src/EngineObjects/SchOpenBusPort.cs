/*
 * Builds the open-bus port, a graphical engine object, around its data object. Create constructs
 * it and then runs Init, which finishes base setup before defaults in the preferred unit system
 * are applied.
 */
using Melnotro.Sch.DataModel.Compatibility;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchOpenBusPort : SchGraphicalObject, IOpenBus_Port, IOpenBusPort
    {

        /// <summary>
        /// Protected, so outside callers go through Create, which makes sure Init has run.
        /// </summary>
        protected SchOpenBusPort(SchDataOpenBusPort dataObject)
            : base(dataObject)
        {
        }

        public static SchOpenBusPort Create(SchDataOpenBusPort dataObject)
        {
            SchOpenBusPort newObject = new SchOpenBusPort(dataObject);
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
            return TObjectId.eOpenBusPort;
        }
    }
}
