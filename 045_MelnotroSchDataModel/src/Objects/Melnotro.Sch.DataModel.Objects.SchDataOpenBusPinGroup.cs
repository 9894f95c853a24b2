/*
 * A container that adds two strings, designator and harness type, to SchDataContainer.
 * CopyFieldsTo copies both after the base fields, and SetDefault sets both to empty strings.
 */
using RT_SchDataModel;
using Rt_Schematic;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataOpenBusPinGroup : SchDataContainer, ISchDataOpenBusPinGroup, ISchDataContainer, ISchDataObject
    {
        /// <summary>
        /// Null on a new instance until SetDefault or a setter assigns it.
        /// </summary>
        private string designator;

        private string harnessType;

        public SchDataOpenBusPinGroup(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public string GetDesignator()
        {
            return this.designator;
        }

        public string GetHarnessType()
        {
            return this.harnessType;
        }

        public void SetDesignator(string argValue)
        {
            this.designator = argValue;
        }

        public void SetHarnessType(string argValue)
        {
            this.harnessType = argValue;
        }

        /// <summary>
        /// Both strings are copied only when the destination is an ISchDataOpenBusPinGroup; any
        /// other destination receives only the base fields.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (!(argDataObject is ISchDataOpenBusPinGroup schDataOpenBusPinGroup))
            {
                return;
            }

            schDataOpenBusPinGroup.SetDesignator(this.designator);
            schDataOpenBusPinGroup.SetHarnessType(this.harnessType);
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.designator = string.Empty;
            this.harnessType = string.Empty;
        }

        /// <summary>
        /// Reporting true makes container owners create and destroy a handle for this object along
        /// with their children.
        /// </summary>
        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
