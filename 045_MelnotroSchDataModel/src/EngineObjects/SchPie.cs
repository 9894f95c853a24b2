/*
 * Pie engine object built on the arc object: it reports ePie and adds a solid-fill flag, stored on
 * SchDataPie, to parameter parsing, to the field hash and to its getter and setter. Create runs
 * Init after construction.
 */
using System.Collections.Generic;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Serializers;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchPie : SchArc, ISch_Pie
    {
        private SchDataPie DataObject { get; }

        protected SchPie(SchDataPie dataObject) : base(dataObject)
        {
            // When the argument is null, falls back to the base container's DataObject cast to
            // SchDataPie; if that cast fails the property is null.
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataPie;
        }

        public static SchPie Create(SchDataPie dataObject)
        {
            var item = new SchPie(dataObject);
            item.Init();
            return item;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ePie;
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | lets every key be processed; the result is true if any step
            // reports a change.
            return base.SetFromParameters(parameters) |
                ParameterUtils.Process(parameters, "AreaColor", SetState_AreaColor) |
                ParameterUtils.Process(parameters, "IsSolid", DataObject.SetIsSolid, DataObject.GetIsSolid);
        }

        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            this.AddFieldToHash(parameters, "IsSolid", DataObject.GetIsSolid());
        }

        public bool GetState_IsSolid()
        {
            return DataObject.GetIsSolid();
        }

        public void SetState_IsSolid(bool value)
        {
            DataObject.SetIsSolid(value);
        }
    }
}
