/*
 * Marks errors as a directive variant whose only change is taking its default color from the
 * directive color preference.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataErrorMarker : SchDataDirective, _RT.ISchDataErrorMarker
    {
        public SchDataErrorMarker(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
        }
        
        /// <summary>
        /// The color is set after the base defaults, so it overrides any color the directive
        /// defaults assigned.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            SetColor(SchDataColorPreferences.Instance.GetDirective());
        }
    }
}
