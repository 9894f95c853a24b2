/*
 * Handles dragging a vault item onto a schematic sheet, in one of two modes that HandleEnter
 * picks. HandleEnter reads the vault and revision GUIDs from the dragged symbol's parameters and
 * looks up the revision. Depending on the revision's content type, it either starts an integrated
 * component drag through the base class or builds a device sheet symbol and starts placing it. The
 * loaded and drawn flags live on the dragged object: HandleLeave reads them to erase and discard
 * what was shown, and HandleDrop reads them to commit it. In sheet mode, the three methods share
 * the deviceSheet field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Basic;
using rt_basic;
using RT_ClientServerInterface;
using RT_DragDrop;
using Rt_EDMS;
using RT_LibraryInterface;
using RT_Workspace;
using RT_Library;
using RT_PerformanceAnalytics;
using Rt_Schematic;
using SCHInterfaces;

using TPlacementMode = Rt_Schematic.TPlacementMode;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.Core.Interactive
{
    public class DragDropVaultComponent : DragDropTargetBase
    {
        /// <summary>
        /// The sheet symbol being placed in DeviceSheet mode. BeginDragVaultManagedSheet creates
        /// it, HandleDrop registers it into the document, HandleLeave destroys it, and both of the
        /// last two reset it to null.
        /// </summary>
        private ISchSheetSymbol deviceSheet;

        public DragDropVaultComponent(ISchDocument schDocument, ISCHPainter painter) : base(schDocument, painter)
        {
        }

        protected override bool GetBoundingRectangle(IDragDropObject dragDropObject, out TCoordRect br)
        {
            // br must be assigned on every path, and it stays default whenever false is returned.
            br = default(TCoordRect);
            IDragDropVaultComponent dragVaultComponent = dragDropObject as IDragDropVaultComponent;
            // Only a vault component whose symbol has been both loaded and drawn has a rectangle
            // to report.
            if (dragVaultComponent == null || !dragVaultComponent.GetSymbolLoaded() || !dragVaultComponent.GetSymbolDrawn())
            {
                return false;
            }

            // The rectangle comes from whichever object the current mode is showing; in any other
            // mode br stays default while true is returned.
            if (DragMode == DragVaultComponentMode.IntegratedComponent)
            {
                ISch_GraphicalObject integratedComponent = GetGlobalSchComponent() as ISch_GraphicalObject;
                br = integratedComponent.BoundingRectangle_Full();
            }
            else if (DragMode == DragVaultComponentMode.DeviceSheet)
            {
                ISch_GraphicalObject deviceSheetObj = deviceSheet as ISch_GraphicalObject;
                br = deviceSheetObj.BoundingRectangle_Full();
            }

            return true;
        }

        /// <summary>
        /// The "== true" comparison turns the null from an object that is not a vault component
        /// into false.
        /// </summary>
        protected override bool GetSymbolLoaded(IDragDropObject dragDropObject) => (dragDropObject as IDragDropVaultComponent)?.GetSymbolLoaded() == true;

        protected override void SetSymbolLoaded(IDragDropObject dragDropObject, bool loaded)
        {
            // Objects of any other kind are ignored, here and in SetSymbolDrawn.
            if (dragDropObject is IDragDropVaultComponent dragDropVaultComponent)
            {
                dragDropVaultComponent.SetSymbolLoaded(loaded);
            }
        }

        protected override bool GetSymbolDrawn(IDragDropObject dragDropObject) => (dragDropObject as IDragDropVaultComponent)?.GetSymbolDrawn() == true;

        protected override void SetSymbolDrawn(IDragDropObject dragDropObject, bool drawn)
        {
            if (dragDropObject is IDragDropVaultComponent dragDropVaultComponent)
            {
                dragDropVaultComponent.SetSymbolDrawn(drawn);
            }
        }

        protected override IGraphicalObject GetGlobalSchComponent()
        {
            // In DeviceSheet mode the sheet symbol stands in as the global component, so code that
            // asks for the global component sees the sheet; otherwise the base class's component
            // is used.
            return DragMode == DragVaultComponentMode.DeviceSheet ? deviceSheet as IGraphicalObject : base.GetGlobalSchComponent();
        }

        /// <summary>
        /// Returns true only when the revision is found and the chosen begin method succeeds; each
        /// earlier failure returns false without touching the loaded flag.
        /// </summary>
        protected override bool HandleEnter(IDragDropObject dragDropObject, IServerDocumentView serverDocumentView)
        {
            IDragDropVaultComponent vaultComponent = dragDropObject as IDragDropVaultComponent;
            if (vaultComponent == null)
            {
                return false;
            }

            IEDMS_VaultManager vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();

            if (GetGlobalSchComponent() == null)
            {
                return false;
            }

            PreProcess();

            // The dragged symbol carries a parameter state string, and its VaultGUID and
            // RevisionGUID entries locate the item.
            Dictionary<string, string> parameters = ParameterUtils.ParseParametersStateString(vaultComponent.GetSymbolParametersSafe());
            LookupStartTimeFromParams(parameters);

            PlacementSource = TPlacementSource.Colaboration;

            // A missing key leaves the out value null, which the IsNullOrEmpty check below rejects
            // just like an empty value.
            parameters.TryGetValue("VaultGUID", out string vaultGuid);
            parameters.TryGetValue("RevisionGUID", out string revisionGuid);
            if (string.IsNullOrEmpty(revisionGuid) || string.IsNullOrEmpty(vaultGuid))
            {
                return false;
            }

            // The vault manager must resolve this GUID; otherwise the drag is refused.
            IEDMS_Vault vault = vaultManager.GetInstalledVaultByGUID(vaultGuid);
            if (vault == null)
            {
                return false;
            }

            // Each COM result is wrapped together with the object it came from, for the span of
            // its using block.
            using (new ComWrapperExt<IEDMS_Vault>(vault, vaultManager))
            {
                TEDMS_VaultFlags flags = new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]);
                IULB_ItemRevisionsResult result = vault.GetItemRevisionsByGUID(revisionGuid, flags, null, null);
                IEDM_RecordResultList resultList = result.GetResult();
                using (new ComWrapperExt<IEDM_RecordResultList>(resultList, result))
                {
                    // A failed revision query refuses the drag.
                    if (!resultList.GetSuccess())
                    {
                        return false;
                    }

                    using (ComWrapperExt<IULB_ItemRevision> itemRevision = new ComWrapperExt<IULB_ItemRevision>(result.GetFirstItemRevision(), result))
                    {
                        // The content type GUID is compared case-insensitively with a fixed value.
                        // A match takes the managed sheet path, and any other type takes the
                        // component path.
                        bool handled = string.Equals(itemRevision.Value.GetContentTypeGUID(), "CB55DA5A-E317-11DF-B822-12313F0024A2", StringComparison.OrdinalIgnoreCase)
                                           ? BeginDragVaultManagedSheet(vault, itemRevision.Value)
                                           : BeginDragVaultComponent(vaultComponent, vaultGuid, revisionGuid);

                        // The outcome is stored on the dragged object so HandleLeave and
                        // HandleDrop know whether there is anything to erase, destroy or place.
                        vaultComponent.SetSymbolLoaded(handled);
                        return handled;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the library for placement parameters of the revision, named by vault and revision
        /// GUID. An empty answer means it cannot be placed; otherwise the raw string and its parsed
        /// map go to the base class's integrated component drag.
        /// </summary>
        private bool BeginDragVaultComponent(IDragDropVaultComponent dragVaultComponent, string vaultGuid, string revisionGuid)
        {
            ILibraryInterface library = IoCProvider.Resolve<ILibraryInterface>();
            string placementParametersString = library.GetComponentPlacementParameters(TLibIdentifierKind.eIKInstalledVaultRevID, vaultGuid, revisionGuid);
            if (string.IsNullOrEmpty(placementParametersString))
            {
                return false;
            }

            Dictionary<string, string> placementParameters = ParameterUtils.ParseParametersStateString(placementParametersString);
            return BeginDragIntegratedComponent(placementParametersString, placementParameters, dragVaultComponent);
        }

        private bool BeginDragVaultManagedSheet(IEDMS_Vault vault, IULB_ItemRevision itemRevision)
        {
            // The mode is switched first so GetGlobalSchComponent and the leave and drop handlers
            // treat the drag as a sheet; it stays switched even if creation below fails.
            DragMode = DragVaultComponentMode.DeviceSheet;

            string vaultGuid = vault.GetVaultGUID();
            string revisionGuid = itemRevision.GetGUID();
            // Keys are case-insensitive. The symbol is typed as a vault managed child sheet, with
            // its source path from GetManagedSheetPath and the item and vault given by HRID and
            // GUID.
            string parameters = ParameterUtils.JoinParametersIntoString(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["SymbolType"] = Consts.cSheetSymbolTypeStrings[TSheetSymbolType.eAsVaultManagedChildSheet],
                ["SourceSheetID"] = GetManagedSheetPath(vaultGuid, revisionGuid),
                ["DesignItemId"] = itemRevision.GetHRID(),
                ["SourceLibraryName"] = vault.GetHRID(),
                ["VaultGUID"] = vaultGuid,
                ["RevisionGUID"] = revisionGuid
            });

            // A created object that is not an ISchSheetSymbol becomes null through the as cast and
            // refuses the drag.
            deviceSheet = SchDataModel.Instance.Helper.CreateDeviceSheet(SchDocument, parameters) as ISchSheetSymbol;

            if (deviceSheet == null)
            {
                return false;
            }

            // The placement started here is ended by FinalizePlacementProcess in HandleLeave or in
            // HandleDrop.
            SchDocument.InitiatePlacementProcess(deviceSheet);

            // Rebuilds the whole-document hot-spot array from the current document's objects and
            // drops redundant locations.
            IHotSpotArray possibleCursorPoints = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument();
            possibleCursorPoints.Reset();
            possibleCursorPoints.AddObjectHotSpots(SchDocument);
            possibleCursorPoints.RemoveRedundantLocations();

            return true;
        }

        private string GetManagedSheetPath(string vaultGuid, string revisionGuid)
        {
            IProject focusedProject = IoCProvider.Resolve<IWorkspace>().DM_FocusedProject();
            // A path is resolved only when a project has focus and that project is not of the
            // schematic document kind; otherwise the source sheet ID is left empty.
            if (focusedProject != null && focusedProject.DM_ObjectKind() != TWorkspaceObjectId.wosSchDoc)
            {
                return SchDataModel.Instance.Helper.GetDocumentRevisionFromGUIDs(vaultGuid,
                                                                                 revisionGuid,
                                                                                 focusedProject.DM_ProjectFullPath(),
                                                                                 string.Empty);
            }

            return string.Empty;
        }

        protected override void HandleLeave(IDragDropObject dragDropObject)
        {
            if (dragDropObject is IDragDropVaultComponent vaultComponent)
            {
                // A drawn symbol is erased by inverting the object that the current mode shows,
                // then marked as not drawn.
                if (vaultComponent.GetSymbolDrawn())
                {
                    if (DragMode == DragVaultComponentMode.IntegratedComponent)
                    {
                        ExportToScreenInvert(GetGlobalSchComponent());
                    }
                    else if (DragMode == DragVaultComponentMode.DeviceSheet)
                    {
                        ExportToScreenInvert(deviceSheet);
                    }

                    vaultComponent.SetSymbolDrawn(false);
                }
                // A sheet created on enter has its placement ended and is destroyed and forgotten,
                // so a sheet dragged off the view is not kept.
                if (DragMode == DragVaultComponentMode.DeviceSheet && vaultComponent.GetSymbolLoaded())
                {
                    SchDocument.FinalizePlacementProcess(deviceSheet);
                    deviceSheet.DestroyObject();
                    deviceSheet = null;
                }
                DragLeavePostProcess();
            }
        }

        protected override void HandleDrop(IDragDropObject dragDropObject)
        {
            IDragDropVaultComponent vaultComponent = dragDropObject as IDragDropVaultComponent;

            if (vaultComponent == null)
            {
                return;
            }

            // A drag whose enter failed only runs the base post-processing.
            if (!vaultComponent.GetSymbolLoaded())
            {
                PostProcess();
                return;
            }

            Dictionary<string, string> parameters = ParameterUtils.ParseParametersStateString(vaultComponent.GetSymbolParametersSafe());

            if (DragMode == DragVaultComponentMode.IntegratedComponent)
            {
                // Convert a Vault component to regular SchLibComponent
                Dictionary<string, string> newStringMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["ModalMode"] = bool.TrueString
                };

                IGraphicalObject schComponent = GetGlobalSchComponent();

                // The component's current location becomes the placement point, written with
                // ToString; for example, X 1000 and Y 2500 give "Location.x"="1000" and
                // "Location.y"="2500".
                TLocation location = schComponent.GetState_Location();
                newStringMap.Add("Location.x", location.X.ToString());
                newStringMap.Add("Location.y", location.Y.ToString());

                // PlacingFromDatabase is forwarded only when the dragged symbol carried it.
                if (parameters.TryGetValue("PlacingFromDatabase", out string placingFromDatabaseValue))
                {
                    newStringMap.Add("PlacingFromDatabase", placingFromDatabaseValue);
                }

                string newParameters = ParameterUtils.JoinParametersIntoString(newStringMap);

                ISCH_DocumentInterface serverDocument = SchDocument.ServerDocument();
                // Placement runs against the document's first graphical view in modal graphical
                // edit mode, with the dragged component as the source. gObject receives the placed
                // object and may stay null.
                using (ComWrapperExt<ISCH_GraphicalViewInterface> schView = new ComWrapperExt<ISCH_GraphicalViewInterface>(serverDocument.GetFirstGraphicalView(), serverDocument))
                {
                    IGraphicalObject gObject = null;
                    ObjectEditor.PlaceObject(TObjectId.eSchComponent, new StringBuilder(newParameters), TPlacementMode.eApplyModalGraphicalEdit, SchDocument, schView.Value, ref gObject, schComponent, 0.0);
                    gObject?.GraphicallyInvalidate();
                }
            }
            else if (DragMode == DragVaultComponentMode.DeviceSheet)
            {
                // Finalize the placement process and insert the graphical object into the document
                parameters.TryGetValue("VaultGuid", out string vaultGuid);
                parameters.TryGetValue("RevisionGuid", out string revisionGuid);
                SchDataModel.Instance.Helper.SendStatisticUseItemRevision(vaultGuid, revisionGuid, string.Empty);
                SchDocument.FinalizePlacementProcess(deviceSheet);
                // Once its placement is finalized, the sheet is registered so it becomes part of
                // the document.
                SchDocument.I_RegisterInDocument(deviceSheet);
                deviceSheet.GraphicallyInvalidate();
                // Clearing the field ends this target's hold on the sheet, which now belongs to
                // the document.
                deviceSheet = null;
            }

            // Post-processing runs after either mode.
            PostProcess();
        }
    }
}
