/*
 * Builds the multi-line popup text shown for harness objects and harness definitions. For a
 * harness object, it first checks that the object qualifies, then adds its harness type's
 * definition entries, a compilation-mask note and any displayed error. An empty string means there
 * is nothing to show.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Utils;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class HarnessUtils
    {
        public static string GetHarnessDefinitionPopupString(IHarnessDefinition harnessDefinition, string harnessTypeName)
        {
            // A null definition yields an empty string rather than a header with no entries.
            if (harnessDefinition == null)
                return string.Empty;

            var statusString = "Harness Type  " + harnessTypeName;

            int count = harnessDefinition.DM_GetState_EntryCount();
            for (int i = 0; i < count; ++i)
            {
                var entryString = harnessDefinition.DM_GetState_Entry(i);
                // Entries recognised as harness id strings are shown as the instance name followed
                // by the id in braces. Any other entry is shown as it is.
                if (RtWorkspaceExt.IsHarnessIdString(entryString))
                {
                    string harnessId;
                    string harnessInstanceName;
                    RtWorkspaceExt.ExtractHarnessIdAndInstanceName(entryString, out harnessId, out harnessInstanceName);
                    // The doubled braces in the interpolated string produce literal braces; for id
                    // "H1" and instance "A" the line ends "A {H1}".
                    statusString += $"\n                     -  {harnessInstanceName} {{{harnessId}}}";
                }
                else
                {
                    statusString += "\n                     -  " + entryString;
                }
            }

            return statusString;
        }

        public static string GetHarnessObjectPopupString(SCHInterfaces.IGraphicalObject obj, string objectName)
        {
            Rt_Schematic.IHarnessTypeHolder harnessTypeHolder;
            ISignalHarnessProject ownerHarnessProject;
            // Returns empty unless the object is non-null, is a connective object, is a harness
            // type holder flagged as a harness object, and belongs to a signal-harness project.
            // The assignments inside the condition leave harnessTypeHolder and ownerHarnessProject
            // set for the code below.
            if (obj == null ||
                !RtSchematicExt.ConnectiveObjectsSet.Contains(obj.GetState_ObjectId()) ||
                !((harnessTypeHolder = (obj as Rt_Schematic.IHarnessTypeHolder)) != null &&
                      harnessTypeHolder.GetState_IsHarnessObject()) ||
                !((ownerHarnessProject = (RtSchematicExt.Sch_GetOwnerProject((Rt_Schematic.ISch_BasicContainer)obj) as ISignalHarnessProject)) != null))
            {
                return string.Empty;
            }

            IHarnessDefinitionList harnessDefinitionList = ownerHarnessProject.DM_GetHarnessDefinitionList();
            if (harnessDefinitionList == null)
                return string.Empty;

            // The first line is the object kind's display name followed by objectName.
            var statusString = $"{RtSchematicExt.GetStateStringObjectId[(int) obj.GetState_ObjectId()]} {objectName}";

            var harnessType = harnessTypeHolder.GetState_HarnessType();
            //  harness type could be empty if the unit is not compiled
            if (string.IsNullOrEmpty(harnessType))
            {
                // As a fallback, the type is read from the harness net that this object belongs
                // to.
                var harnessNet = SchDataModel.Instance.Helper.GetHarnessNetFromHarnessNetObject(obj as Rt_Schematic.ISch_GraphicalObject);
                if (harnessNet != null)
                    harnessType = harnessNet.DM_HarnessType();
            }

            if (!string.IsNullOrEmpty(harnessType))
            {
                // Definitions are loaded before the lookup by type. An unknown type adds no
                // definition text.
                harnessDefinitionList.DM_LoadHarnessDefinitions();
                var harnessDefinition = harnessDefinitionList.DM_GetState_HarnessDefinition_ByType(harnessType);
                if (harnessDefinition != null)
                {
                    statusString += "\n" + GetHarnessDefinitionPopupString(harnessDefinition, harnessType);
                }
            }

            if (obj.GetState_CompilationMasked())
            {
                statusString += "\nRemoved by Compilation Mask";
            }

            // Error text is appended only when there is an error kind, error display is on for the
            // object, and the error string is non-empty.
            if (obj.GetState_ErrorKind() == TErrorKind.eNoError || !obj.GetState_DisplayError() || string.IsNullOrEmpty(obj.GetState_ErrorString()))
                return statusString;

            return statusString + "\n" + obj.GetState_ErrorString();
        }
    }
}
