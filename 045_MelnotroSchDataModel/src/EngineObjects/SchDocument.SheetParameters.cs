using System;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchDocument
    {
        /// <summary>
        /// Shows the compiled document's value of a title block parameter (Title, Revision,
        /// DrawnBy) on the sheet parameter of the same name, as an override of its display string;
        /// a value equal to the sheet's own text clears the override. Other kinds are ignored.
        /// </summary>
        private void UpdateSheetParameterString(IDocument document, TSystemParameterKind kind)
        {
            string name = SheetParameterName(kind);
            if (document == null || name == null)
            {
                return;
            }

            string value = null;
            int count = document.DM_ParameterCount();
            for (int i = 0; i < count && value == null; i++)
            {
                var parameter = document.DM_Parameters(i);
                if (parameter != null && string.Equals(parameter.DM_Name(), name, StringComparison.OrdinalIgnoreCase))
                {
                    value = parameter.DM_Value() ?? string.Empty;
                }
            }
            if (value == null)
            {
                return;
            }

            foreach (var schParameter in DataObject.GetObjects<ISchParameter>(TLookupDepth.eLookupFirstLevel, TObjectId.eParameter))
            {
                if (!string.Equals(schParameter.GetState_Name(), name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string display = string.Equals(value, schParameter.GetState_Text(), StringComparison.Ordinal) ? string.Empty : value;
                if (!string.Equals(display, schParameter.GetState_OverrideDisplayString(), StringComparison.Ordinal))
                {
                    schParameter.SetState_OverrideDisplayString(display);
                    schParameter.GraphicallyInvalidate();
                }
            }
        }

        private static string SheetParameterName(TSystemParameterKind kind)
        {
            switch (kind)
            {
                case TSystemParameterKind.SystemParameterKind_Title: return "Title";
                case TSystemParameterKind.SystemParameterKind_Revision: return "Revision";
                case TSystemParameterKind.SystemParameterKind_DrawnBy: return "DrawnBy";
                default: return null;
            }
        }
    }
}
