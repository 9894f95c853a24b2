/*
 * Holds the arrow kind, I/O type and arrow style of a sheet entry on top of the basic entry. It
 * copies and resets them together with the entry's side.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataSheetEntry : SchDataBasicEntry, ISchDataSheetEntry
    {
        public SchDataSheetEntry(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public TArrowKind GetArrowKind()
        {
            return arrowKind;
        }
        
        public TPortIO GetIOType()
        {
            return portIOType;
        }

        public TPortArrowStyle GetStyle()
        {
            return style;
        }

        public void SetArrowKind(TArrowKind argValue)
        {
            arrowKind = argValue;
        }

        public void SetIOType(TPortIO argValue)
        {
            portIOType = argValue;
        }

        public void SetStyle(TPortArrowStyle argValue)
        {
            style = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            ISchDataSheetEntry target = argDataObject as ISchDataSheetEntry;
            if (target == null)
            {
                return;
            }

            target.SetStyle(style);
            target.SetIOType(portIOType);
            // The side lives in the base class and is read through GetSide, so it is copied here
            // along with this class's own fields.
            target.SetSide(GetSide());
            target.SetArrowKind(arrowKind);
        }

        private TPortIO portIOType;
        private TPortArrowStyle style;
        private TArrowKind arrowKind;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            
            // Assigning 0 gives the I/O type and style each enum's default value, whichever member
            // that is.
            portIOType = 0;
            style = 0;
            SetSide(TLeftRightSide.Left);
            arrowKind = TArrowKind.AK_Normal;
        }

        /// <summary>
        /// Returns true for every sheet entry, whatever its state.
        /// </summary>
        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
