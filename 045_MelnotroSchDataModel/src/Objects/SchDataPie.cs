/*
 * An arc that adds a solid-fill flag, which CopyFieldsTo copies along with the arc fields and
 * which defaults to true after the arc defaults run.
 */
using RT_SchDataModel;
using Rt_Schematic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataPie : SchDataArc, ISchDataPie
    {
        public SchDataPie(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }

        public bool GetIsSolid()
        {
            return isSolid;
        }

        public void SetIsSolid(bool argValue)
        {
            isSolid = argValue;
        }

        /// <summary>
        /// A target that is not a pie receives only the arc fields.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            var iSchDataPie = argDataObject as ISchDataPie;
            if (iSchDataPie == null)
            {
                return;
            }
            iSchDataPie.SetIsSolid(isSolid);
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            isSolid = true;
        }

        private bool isSolid;
    }
}
