/*
 * Runs an item manager action over selected BOM items and splits them by kind. Items not marked
 * custom go to the workspace item manager as one command string, built from the project, a
 * resolved document and each item's unique-name parameter. Custom items are handled here, where
 * only updating vault items to their latest revision is supported. BOM document notifications are
 * suspended for the whole run, and the BOM is refreshed before they resume.
 */
using Melnotro.Edp.Classes;
using Melnotro.Edp.Classes.DataHelpers;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.BOM;
using ItemManagerLib;
using Rt_EDMS;
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    public static class ItemManager
    {
        public static async System.Threading.Tasks.Task Run(ItemManagerAction action, IList<ViewModels.BomItem> bomItems)
        {
            // Nothing happens for an empty list, when the user declines the read-only device sheet
            // prompt, or when the current view is not owned by an ActiveBomServerDocument.
            if (bomItems.Count == 0)
                return;
            if (!ConfirmDeviceSheetComponents(bomItems))
                return;
            IServerDocumentView bomView = DXP.GlobalVars.Client.GetCurrentView();

            if (!(bomView?.GetOwnerDocument() is ActiveBomServerDocument bomDocument))
                return;

            bomDocument.SuspendNotification = true;
            try
            {
                var customBomItems = bomItems.Where(item => item.IsCustom).ToList();
                var edpBomItems = bomItems.Where(item => !item.IsCustom).ToList();
                if (edpBomItems.Count > 0)
                {
                    RunEdpItemManagerCommand(bomView, action, edpBomItems);
                }
                if (customBomItems.Count > 0)
                {
                    PerformBomCustomItemsAction(action, customBomItems);
                }
            }
            finally
            {
                // The refresh runs in finally, so the BOM is reloaded even when an action throws.
                // Resuming on the captured context before clearing SuspendNotification keeps
                // notifications off until the refresh completes.
                await bomDocument.Bom.RefreshAsync().OnException(ViewModels.BillOfMaterials.OnRefreshException)
                    .ConfigureAwait(true);
                bomDocument.SuspendNotification = false;
            }
        }

        private static void RunEdpItemManagerCommand(IServerDocumentView bomView, ItemManagerAction action,
            IList<ViewModels.BomItem> bomItems)
        {
            // Stops without a message when no project or document can be resolved.
            IProject project = GetProject(bomItems);
            if (project == null)
                return;
            IDocument document = GetDocument(project, bomItems);
            if (document == null)
                return;
            string parameterString = ToParameters(project, document, action, bomItems);
            // The built string is passed by reference, together with the BOM view, to the
            // WorkspaceManager:RunItemManager command.
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:RunItemManager", ref parameterString, bomView);
        }

        private static void PerformBomCustomItemsAction(ItemManagerAction action, List<ViewModels.BomItem> bomItems)
        {
            if (bomItems.Any(item => !item.IsCustom))
            {
                throw new ArgumentException("Operation can be performed on custom Bom items only.");
            }
            switch (action)
            {
                case ItemManagerAction.UpdateToLatestRevision:
                    UpdateToLatestRevision(bomItems);
                    break;
                case ItemManagerAction.ChooseManually:
                    // Only an empty list passes here. Run never calls this with an empty list, so
                    // choosing manually for custom items throws.
                    if (bomItems.Count == 0)
                        break;
                    throw new NotSupportedException($"{action} for BOM custom items is not supported.");
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        private static void UpdateToLatestRevision(IEnumerable<ViewModels.BomItem> items)
        {
            foreach (ViewModels.BomItem bomItem in items)
            {
                // Items not from the vault are skipped. For the others, the stored revision GUID
                // is discarded and replaced by the GUID of the latest revision, found by vault
                // path and item GUID.
                if (!bomItem.IsFromVault)
                    continue;
                bomItem.CatalogItem.GetVaultGuids(out string vaultPath, out string itemGuid, out _);
                IULB_ItemRevision latestRevision =
                    new VaultHelperService().GetLatestItemRevisionByItemGuid(vaultPath, itemGuid);
                bomItem.CatalogItem.SetVaultGuids(vaultPath, itemGuid, latestRevision.GetGUID());
            }
        }

        private static bool ConfirmDeviceSheetComponents(IList<ViewModels.BomItem> bomItems)
        {
            // The prompt appears only if some item has components from a read-only device sheet,
            // and answering Yes continues the run.
            if (!bomItems.Any(bomItem => bomItem.HasComponentsFromReadOnlyDeviceSheet()))
                return true;
            return
                DXP.Utils.ConfirmNoYes(
                    "There are one or more components referenced from read only device sheet that can not be changed, do you want to continue?");
        }

        private static string ToParameters(IProject project, IDocument document, ItemManagerAction action,
            IList<ViewModels.BomItem> bomItems)
        {
            var list = new List<string>();
            list.Add("Project=" + project.DM_ProjectFullPath());
            list.Add("Document=" + document.DM_FullPath());
            list.Add("Mode=Silent");
            list.Add("Action=" + action.AsString());
            var uniqueIds = new List<string>();
            foreach (ViewModels.BomItem bomItem in bomItems)
            {
                if (!bomItem.Component.Parameters.TryGet("SubPartsUniqueNames", out string bomItemUniqueId))
                {
                    // Any item without SubPartsUniqueNames aborts the run before a command is
                    // built, so no partial update is sent.
                    throw new InvalidOperationException(
                        $"{bomItem} has no {"SubPartsUniqueNames"} parameter and can't be updated to latest revision using Workspace ItemManager.");
                }
                uniqueIds.Add(bomItemUniqueId);
            }
            list.Add("UniqueIdNames=" + string.Join(",", uniqueIds));
            return string.Join("|", list);
        }

        private static IProject GetProject(IList<ViewModels.BomItem> bomItems)
        {
            // All items are taken to share the first item's BOM, and therefore its project.
            return bomItems.First().Bom.Project;
        }

        private static IDocument GetDocument(IProject project, IList<ViewModels.BomItem> bomItems)
        {
            Melnotro.BOM.Repository.IBomRepository repository = ((IBomManager)bomItems.First().Bom.Manager).Repository;
            string documentFullPath = repository.DocumentFullPath;
            string documentKind = repository.DocumentKind;
            // When the repository path is the project itself, the result is the first
            // MultiBoardAssembly document for that kind. Otherwise it is the flattened document,
            // compiled first if it is missing or the project needs compiling. Any other path is
            // looked up in the workspace.
            if (documentFullPath.Equals(project.DM_ProjectFullPath()))
            {
                if (documentKind == "MultiBoardAssembly")
                    return project.LogicalDocuments("MultiBoardAssembly").FirstOrDefault().Validate();
                IDocument document = project.DM_DocumentFlattened();
                if (document == null || project.DM_NeedsCompile())
                {
                    project.DM_Compile();
                    document = project.DM_DocumentFlattened();
                }
                return document.Validate();
            }
            return EDP.GlobalVars.EDPWorkspace.DM_GetDocumentFromPath(documentFullPath).Validate();
        }

        private static IDocument Validate(this IDocument document)
        {
            if (document == null)
                return null;
            // An unloaded document is loaded, and a failed load throws with the document's path.
            if (!document.DM_DocumentIsLoaded())
                if (!document.DM_LoadDocument())
                    throw new Exception("Cannot load document \"" + document.DM_FullPath() + "\".");
            if (DM_NeedsCompile(document))
                document.DM_Compile();
            return document;
        }

        private static bool DM_NeedsCompile(this IDocument document)
        {
            // Only PCB and MultiBoardAssembly documents count, and only when they need a scrap
            // compile.
            string documentKind = document.DM_DocumentKind();
            return (documentKind == "PCB" || documentKind == "MultiBoardAssembly") &&
                   document.DM_NeedsScrapCompile();
        }
    }
}
