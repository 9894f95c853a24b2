/*
 * Extends the circle with a second radius, carries that radius through CopyFieldsTo, and in
 * SetDefault replaces the circle's radius and style with ellipse-specific defaults.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataEllipse : SchDataCircle, _RT.ISchDataEllipse
    {
        public SchDataEllipse(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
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
        /// Copies the secondary radius only when the target is an ellipse; other targets get just
        /// the base fields.
        /// </summary>
        public override void CopyFieldsTo(_RT.ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            _RT.ISchDataEllipse item = argDataObject as _RT.ISchDataEllipse;
            if (item == null) return;
            item.SetSecondaryRadius(secondaryRadius);
        }

        /// <summary>
        /// Both radii come from ellipse tables indexed by the unit system, and the ellipse defaults
        /// to a small solid outline after the base defaults run.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            secondaryRadius = Rt_Schem.Consts.cDefaultEllipseSecondaryRadius[argUnit];
            SetRadius(Rt_Schem.Consts.cDefaultEllipseRadius[argUnit]);
            SetLineWidth(Rt_Schem.TSize.eSmall);
            SetIsSolid(true);
        }
        
        private int secondaryRadius;
    }
}
