/*
 * Rectangle extended with one collapsed flag. SetDefault clears it after the base defaults, and
 * CopyFieldsTo copies it only to targets implementing ISchDataCollapsibleRectangle.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Interfaces;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;

    public class SchDataCollapsibleRectangle : SchDataRectangle, ISchDataCollapsibleRectangle
    {
        /// <summary>
        /// Starts false through the field default and is cleared again by every SetDefault call.
        /// </summary>
        private bool collapsed;

        public SchDataCollapsibleRectangle(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (argDataObject is ISchDataCollapsibleRectangle rectangle)
            {
                rectangle.SetCollapsed(this.collapsed);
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
