/*
 * Attaches a sheet file name text to its sheet symbol when the text has no owner container yet.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataSheetFileName : SchDataComplexText, ISchDataSheetFileName
    {
        public SchDataSheetFileName(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public override void UpdateOwner(ISchDataObjectList argList)
        {
            if (GetOwnerContainer() == null)
            {
                ISchDataSheetSymbol symbol = GetOwnerFromList(argList) as ISchDataSheetSymbol;
                if (symbol != null)
                {
                    // The old file name's handle is destroyed first, because its reference is gone
                    // once SetSheetFileName runs; afterwards the symbol updates the owners of its
                    // field objects.
                    symbol.GetSheetFileName()?.DestroyHandle();
                    symbol.SetSheetFileName(this);
                    symbol.SetOwnerContainerForFieldObjects();
                }
            }
        }
    }
}
