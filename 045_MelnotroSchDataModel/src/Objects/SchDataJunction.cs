/*
 * A junction dot with a size and a locked flag. The constructor gives it a fixed colour, while
 * SetDefault sets zero size, locked and the junction colour from preferences.
 */
using RT_SchDataModel;

using Rt_Schematic;

using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataJunction : SchDataGraphicalObject, ISchDataJunction
    {
        private bool locked;
        private TSize size;

        public SchDataJunction(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.SetColor(0x00000080);
        }

        public bool GetLocked()
        {
            return this.locked;
        }

        public TSize GetSize()
        {
            return this.size;
        }

        public void SetLocked(bool argValue)
        {
            this.locked = argValue;
        }

        public void SetSize(TSize argValue)
        {
            this.size = argValue;
        }

        /// <summary>
        /// Only locked junctions attach to an owner on load; unlocked ones skip base.UpdateOwner
        /// entirely.
        /// </summary>
        public override void UpdateOwner(ISchDataObjectList argList)
        {
            if (this.locked)
            {
                base.UpdateOwner(argList);
            }
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            ISchDataJunction junction = argDataObject as ISchDataJunction;
            if (junction == null)
            {
                return;
            }
            junction.SetSize(this.size);
            junction.SetLocked(this.locked);
        }

        /// <summary>
        /// The constructor leaves locked false, but SetDefault sets it true, so default-created
        /// junctions do link to their owner.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.size = TSize.eZeroSize;
            this.locked = true;
            this.SetColor(SchDataColorPreferences.Instance.GetJunction());
        }
    }
}
