/*
 * Straight polygon extended with one collapsed flag. SetDefault clears the flag after the base
 * defaults, and CopyFieldsTo carries it across after the base fields only when the target
 * implements ISchDataCollapsiblePolygon.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Interfaces;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;

    public class SchDataCollapsiblePolygon : SchDataStraightPolygon, ISchDataCollapsiblePolygon
    {
        private bool collapsed;

        public SchDataCollapsiblePolygon(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            // Targets without the collapsible interface keep only the base fields copied above.
            if (argDataObject is ISchDataCollapsiblePolygon polygon)
            {
                polygon.SetCollapsed(this.collapsed);
            }
        }

        public bool GetCollapsed() => 
            this.collapsed;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.collapsed = false;
        }

        public void SetCollapsed(bool argValue)
        {
            this.collapsed = argValue;
        }
    }
}
