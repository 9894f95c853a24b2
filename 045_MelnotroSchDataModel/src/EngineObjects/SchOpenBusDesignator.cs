/*
 * Presents a parameter object as an open bus designator. Create builds it and runs Init, which
 * after the base setup makes it a string parameter named "Designator" in the system read-only
 * state. Init then applies the default state in the preferred unit system. The physical designator
 * is read straight from the parameter text.
 */
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchOpenBusDesignator : SchParameter, ISch_Designator, IOpenBusDesignator
    {
        protected SchOpenBusDesignator(SchDataOpenBusDesignator dataObject)
            : base(dataObject)
        {
        }

        public static SchOpenBusDesignator Create(SchDataOpenBusDesignator dataObject)
        {
            var netLabel = new SchOpenBusDesignator(dataObject);
            netLabel.Init();
            return netLabel;
        }

        protected override void Init()
        {
            base.Init();

            SetState_ParamType(TParameterType.eParameter_String);
            SetState_Name("Designator");
            SetState_ReadOnlyState(TParameter_ReadOnlyState.eReadOnlyState_System);

            // Runs after type, name and read-only state are set; CreatedByDataObject tells new
            // objects apart from ones built from existing data.
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eOpenBusDesignator;
        }

        /// <summary>
        /// Returns the same value as GetState_Text.
        /// </summary>
        public string GetState_PhysicalDesignator()
        {
            return GetState_Text();
        }

        public void SetState_PhysicalDesignator(string value)
        {
        }
    }
}
