/*
 * Task holder graphical object that only reports its object id and applies preference-based
 * defaults when it is created.
 */
using System.Diagnostics.CodeAnalysis;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchTaskHolder : SchGraphicalObject
    {
        protected SchTaskHolder(SchDataTaskHolder dataObject) : base(dataObject) { }

        [ExcludeFromCodeCoverage]
        public static SchTaskHolder Create(SchDataTaskHolder dataObject)
        {
            var result = new SchTaskHolder(dataObject);
            result.Init();
            return result;
        }

        /// <summary>
        /// New task holders take the preferred unit system, which is applied by the default logic.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), isNewObject: true, byDataObject: CreatedByDataObject);
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eTaskHolder;
    }
}
