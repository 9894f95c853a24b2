/*
 * Adds a line width to the rectangular group and gives entry containers their own default size,
 * border colour and fill colour.
 */
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;
using TSize = Rt_Schematic.TSize;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataRectangularEntryContainer : SchDataRectangularGroup, ISchDataRectangularEntryContainer
    {
        public SchDataRectangularEntryContainer(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public TSize GetLineWidth()
        {
            return lineWidth;
        }

        public void SetLineWidth(TSize argValue)
        {
            lineWidth = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            // When the target is not an entry container, it receives only the group-level fields
            // copied by the base call.
            ISchDataRectangularEntryContainer target = argDataObject as ISchDataRectangularEntryContainer;
            if (target == null)
            {
                return;
            }

            target.SetLineWidth(lineWidth);
        }

        private TSize lineWidth;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            lineWidth = 0;
            // These sheet-symbol sizes overwrite the group sizes that base.SetDefault has just
            // written, so the base call must come first.
            SetXSize(Consts.cDefaultSheetSymbolXSize[argUnit]);
            SetYSize(Consts.cDefaultSheetSymbolYSize[argUnit]);
            // Colours are read from the shared colour preferences at the moment defaults are
            // applied.
            SetColor(SchDataColorPreferences.Instance.GetEntryContainerBorder());
            SetAreaColor(SchDataColorPreferences.Instance.GetEntryContainerFill());
        }
    }
}
