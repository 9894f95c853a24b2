/*
 * Holds an integer width and height for a group on top of the parametrized group, copying them to
 * rectangular-group targets and resetting them for a given unit system.
 */
using RT_SchDataModel;
using Rt_Schematic;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataRectangularGroup : SchDataParametrizedGroup, ISchDataRectangularGroup
    {
        public SchDataRectangularGroup(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public int GetXSize()
        {
            return groupXSize;
        }

        public int GetYSize()
        {
            return groupYSize;
        }

        public void SetXSize(int argValue)
        {
            groupXSize = argValue;
        }

        public void SetYSize(int argValue)
        {
            groupYSize = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            // Targets of another type still receive the base fields; the size is copied only when
            // the target is also a rectangular group.
            ISchDataRectangularGroup target = argDataObject as ISchDataRectangularGroup;
            if (target == null)
            {
                return;
            }
            
            target.SetXSize(groupXSize);
            target.SetYSize(groupYSize);
        }

        private int groupXSize;
        private int groupYSize;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            // Default sizes are looked up by unit system, so the same object gets different
            // numbers for each unit passed in.
            groupXSize = Consts.cRectangularGroupDefaultXSize[argUnit];
            groupYSize = Consts.cRectangularGroupDefaultYSize[argUnit];
        }
    }
}
