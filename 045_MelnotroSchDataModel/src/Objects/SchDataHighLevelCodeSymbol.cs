/*
 * A sheet symbol variant whose only change is a fixed area color applied in SetDefault.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataHighLevelCodeSymbol : SchDataSheetSymbol, _RT.ISchDataHighLevelCodeSymbol
    {
        public SchDataHighLevelCodeSymbol(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
        }

        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            // This fixed color replaces whatever area color the sheet symbol defaults set.
            SetAreaColor(16766637u);
        }
    }
}
