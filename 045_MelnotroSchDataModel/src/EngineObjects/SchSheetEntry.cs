using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// An entry on the border of a sheet symbol.
    /// </summary>
    public class SchSheetEntry : SchBasicEntry, ISchSheetEntry, Rt_Schematic.ISch_SheetEntry
    {
        private uint harnessColor;

        private SchDataSheetEntry DataObject { get; }

        protected SchSheetEntry(SchDataSheetEntry dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? GetDataObject() as SchDataSheetEntry;
        }

        public static SchSheetEntry Create(SchDataSheetEntry dataObject)
        {
            var entry = new SchSheetEntry(dataObject);
            entry.Init();
            return entry;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eSheetEntry;

        public void SetState_Style(TPortArrowStyle value) => DataObject.SetStyle(value);
        public TPortArrowStyle GetState_Style() => DataObject.GetStyle();
        public void SetState_ArrowKind(TArrowKind value) => DataObject.SetArrowKind(value);
        public TArrowKind GetState_ArrowKind() => DataObject.GetArrowKind();
        public void SetState_IOType(TPortIO value) => DataObject.SetIOType(value);
        public TPortIO GetState_IOType() => DataObject.GetIOType();
        public void SetState_HarnessColor(uint value) => harnessColor = value;
        public uint GetState_HarnessColor() => harnessColor;

        public ISchSheetSymbol GetState_OwnerSheetSymbol() => GetState_Container() as ISchSheetSymbol;
        public ISch_SheetSymbol GetState_OwnerSchSheetSymbol() => GetState_Container() as ISch_SheetSymbol;
    }
}
