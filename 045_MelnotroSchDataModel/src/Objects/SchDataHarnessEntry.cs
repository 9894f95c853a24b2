/*
 * Represents a harness entry as a basic entry whose default outline and text share the harness
 * entry color from preferences.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataHarnessEntry : SchDataBasicEntry, _RT.ISchDataHarnessEntry
    {
        public SchDataHarnessEntry(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
        }
        
        /// <summary>
        /// Base defaults run first, then the color and text color are both set to the same
        /// preference value.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            SetColor(SchDataColorPreferences.Instance.GetHarnessEntry());
            SetTextColor(SchDataColorPreferences.Instance.GetHarnessEntry());
        }
    }
}
