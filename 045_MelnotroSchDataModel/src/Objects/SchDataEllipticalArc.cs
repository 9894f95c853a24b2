/*
 * Extends the arc with a secondary radius, copying it through CopyFieldsTo and setting it from a
 * per-unit default table in SetDefault.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataEllipticalArc : SchDataArc, _RT.ISchDataEllipticalArc
    {
        public SchDataEllipticalArc(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
        }

        public int GetSecondaryRadius()
        {
            return secondaryRadius;
        }

        public void SetSecondaryRadius(int argValue)
        {
            secondaryRadius = argValue;
        }

        /// <summary>
        /// The secondary radius is copied only when the target is an elliptical arc; other targets
        /// keep just the base fields.
        /// </summary>
        public override void CopyFieldsTo(_RT.ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            _RT.ISchDataEllipticalArc item = argDataObject as _RT.ISchDataEllipticalArc;
            if (item == null) return;
            item.SetSecondaryRadius(secondaryRadius);
        }

        /// <summary>
        /// Base arc defaults run first, then only the secondary radius is set from its unit table.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            secondaryRadius = Rt_Schem.Consts.cDefaultEllipticalArcSecondaryRadius[argUnit];
        }
        
        private int secondaryRadius;
    }
}
