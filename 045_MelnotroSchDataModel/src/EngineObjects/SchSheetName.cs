/*
 * Wraps the sheet-name text field of a sheet symbol as an engine object, built through Create so
 * Init runs after construction. When defaults are applied to an object not built from stored data,
 * the text becomes "Designator". Inside a sheet symbol, the field is placed at the symbol's
 * location shifted in Y by the unit's default sheet-file-name offset, matching where
 * SchSheetSymbol.SetState_Default puts it.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchSheetName : SchComplexText, ISheetName, Rt_Schematic.ISch_SheetName
    {
        protected SchSheetName(SchDataSheetName dataObject) : base(dataObject)
        {
        }

        public static SchSheetName Create(SchDataSheetName dataObject)
        {
            var result = new SchSheetName(dataObject);
            result.Init();
            return result;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eSheetName;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            if (!byDataObject)
            {
                SetState_Text("Designator");

                if (Container is ISchSheetSymbol sheetSymbol)
                {
                    sheetSymbol.SetOwnerContainerForFieldObjects();
                    var loc = sheetSymbol.GetState_Location();
                    // The offset table is indexed by the unit passed in, not by the owner
                    // document's unit system.
                    loc.Y += Consts.cDefaultSheetFileNamePosition[unit];
                    MoveToXY(loc.X, loc.Y);
                }
            }
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            return base.SetFromParameters(parameters) |
                   Utils.ParameterUtils.Process(parameters, "isHidden", SetState_IsHidden, GetState_IsHidden);
        }
    }
}
