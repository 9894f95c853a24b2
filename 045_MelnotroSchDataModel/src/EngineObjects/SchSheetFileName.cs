/*
 * Wraps the sheet-file-name text field of a sheet symbol as an engine object, built through Create
 * so Init runs right after construction. When defaults are applied to an object not built from
 * stored data, the text starts as "File Name" and, inside a sheet symbol, the field sits at that
 * symbol's location. SplitIntoDocumentNames turns the semicolon-separated text into one name per
 * line.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using TLocation = rt_basic.TLocation;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchSheetFileName : SchComplexText, ISheetFileName, Rt_Schematic.ISch_SheetFileName
    {
        protected SchSheetFileName(SchDataSheetFileName dataObject) : base(dataObject)
        {
        }

        public static SchSheetFileName Create(SchDataSheetFileName dataObject)
        {
            var result = new SchSheetFileName(dataObject);
            result.Init();
            return result;
        }

        public string SplitIntoDocumentNames()
        {
            // Trim runs before the replace, so only outer whitespace is removed: " a;b " gives
            // "a\r\nb", while "a; b" keeps the space before b.
            return GetState_Text().Trim().Replace(";", "\r\n");
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eSheetFileName;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            if (!byDataObject)
            {
                SetState_Text("File Name");

                if (Container is ISchSheetSymbol sheetSymbol)
                {
                    sheetSymbol.SetOwnerContainerForFieldObjects();
                    // Placed exactly at the symbol's location, the same spot
                    // SchSheetSymbol.SetState_Default gives the file-name field.
                    MoveToXY(sheetSymbol.GetState_Location().X, sheetSymbol.GetState_Location().Y);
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
