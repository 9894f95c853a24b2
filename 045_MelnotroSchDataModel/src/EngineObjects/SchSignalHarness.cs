/*
 * Engine object for a signal harness, built on the bus object and created through Create so Init
 * runs after construction. Its harness type and popup text come from the harness net that the
 * data-model helper finds for this object. The popup starts with the object-type label. When the
 * owner document belongs to a signal-harness project with a definition list, it adds the full net
 * name and the matching harness definition's popup text, followed by compilation-mask and error
 * lines.
 */
using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchSignalHarness : SchBus, ISchSignalHarness
    {
        public static SchSignalHarness Create(SchDataSignalHarness dataObject)
        {
            var result = new SchSignalHarness(dataObject);
            result.Init();
            return result;
        }

        protected SchSignalHarness(SchDataSignalHarness dataObject) : base(dataObject)
        {
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eSignalHarness;
        }

        public string GetState_HarnessType()
        {
            // Empty when the helper finds no net or the net's harness type is null.
            return SchDataModel.Instance.Helper.GetHarnessNetFromHarnessNetObject(this)?.DM_HarnessType() ?? string.Empty;
        }

        public override string GetState_PopupString()
        {
            var result = RtSchematicExt.GetStateStringObjectId[(int) GetState_ObjectId()];

            var doc = GetOwnerDocumentExt();
            // The workspace is resolved optionally; without it, or without an owner document, the
            // popup is just the type label, and the mask and error lines are skipped too.
            var projectManager = IoCProvider.ResolveOptional<RT_Workspace.IWorkspace>();
            if (doc == null || projectManager == null)
            {
                return result;
            }
            
            // Looks up the workspace document by the server document's name to reach its project;
            // a missing document or project also returns just the label.
            var doc2 = projectManager.DM_GetDocumentFromPath(doc.ServerDocument().GetDocumentName());
            var project = doc2?.DM_Project();
            if (project == null)
            {
                return result;
            }

            if (project is RT_Workspace.ISignalHarnessProject harnessProject)
            {
                var list = harnessProject.DM_GetHarnessDefinitionList();
                if (list != null)
                {
                    var isch_Net = SchDataModel.Instance.Helper.GetHarnessNetFromHarnessNetObject(this);
                    if (isch_Net != null)
                    {
                        // The full net name is appended only when the net has at least one net
                        // label.
                        if (isch_Net.DM_NetLabelCount() > 0)
                        {
                            result = result + " " + isch_Net.DM_FullNetName();
                        }

                        var harnessType = isch_Net.DM_HarnessType();
                        if (!string.IsNullOrEmpty(harnessType))
                        {
                            // Definitions are loaded before the lookup by type; a type with no
                            // definition adds nothing.
                            list.DM_LoadHarnessDefinitions();
                            var harnessDefinition = list.DM_GetState_HarnessDefinition_ByType(harnessType);
                            if (harnessDefinition != null)
                            {
                                var harnessDefinitionPopupString = HarnessUtils.GetHarnessDefinitionPopupString(harnessDefinition, harnessType);
                                result = result + Environment.NewLine + harnessDefinitionPopupString;
                            }
                        }
                    }
                }
            }

            if (GetState_CompilationMasked())
            {
                result = result + Environment.NewLine + "Removed by Compilation Mask";
            }

            // Appended only for a non-Ok error kind with error display on and a non-empty error
            // string.
            if (GetState_ErrorKind() != RT_Workspace.TErrorKind.Ok && GetState_DisplayError() && 
                !string.IsNullOrEmpty(GetState_ErrorString()))
            {
                result = result + Environment.NewLine + GetState_ErrorString();
            }

            return result;
        }
    }
}
