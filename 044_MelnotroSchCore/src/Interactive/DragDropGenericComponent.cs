/*
 * Lets a generic component from a vault be dragged onto a schematic document and placed there. On
 * enter, the drag object's vault and symbol revision GUIDs are checked against the vault manager.
 * Placement parameters are then fetched from the library interface, and a base-class
 * integrated-component drag is started. Leaving the view clears the drawn preview. Dropping places
 * an integrated component modally at the preview component's location. The loaded and drawn flags
 * live on the drag object itself, while DragMode, PlacementSource and the global preview component
 * are state shared with DragDropTargetBase.
 */
using System;
using System.Collections.Generic;
using Melnotro.Edp.Classes.DataHelpers;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.Interfaces.EngineObjects;
using Melnotro.Sch.Interfaces.Sch;
using Basic;
using NLog;
using rt_basic;
using RT_ClientServerInterface;
using RT_DragDrop;
using RT_DragDrop2;
using Rt_EDMS;
using RT_LibraryInterface;
using RT_PerformanceAnalytics;
using Rt_Schematic;
using SCHInterfaces;
using TPlacementMode = Rt_Schematic.TPlacementMode;

namespace Melnotro.Sch.Core.Interactive
{
    public class DragDropGenericComponent : DragDropTargetBase
    {
        public DragDropGenericComponent(ISchDocument schDocument, ISCHPainter painter) : base(schDocument, painter)
        {
        }

        /// <summary>
        /// Succeeds only for a generic-component drag object whose symbol is both loaded and drawn.
        /// The full bounding rectangle is read from the global preview component only in integrated
        /// mode; in other modes br stays a default rectangle but true is still returned.
        /// </summary>
        protected override bool GetBoundingRectangle(IDragDropObject dragDropObject, out TCoordRect br)
        {
            br = new TCoordRect();
            if (dragDropObject is IDragDropGenericComponentObject dragGenericComponent && dragGenericComponent.GetSymbolLoaded() &&
                dragGenericComponent.GetSymbolDrawn())
            {
                if (DragMode == DragVaultComponentMode.IntegratedComponent)
                {
                    var schComponent = GetGlobalSchComponent() as ISch_GraphicalObject;
                    br = schComponent.BoundingRectangle_Full();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// This and the next three overrides only forward to the drag object's own flags, so the
        /// loaded and drawn state travels with the object between enter, leave and drop; other
        /// object types read as false and their writes are ignored.
        /// </summary>
        protected override bool GetSymbolLoaded(IDragDropObject dragDropObject)
        {
            if (dragDropObject is IDragDropGenericComponentObject dragGenericComponent)
            {
                return dragGenericComponent.GetSymbolLoaded();
            }

            return false;
        }

        protected override void SetSymbolLoaded(IDragDropObject dragDropObject, bool loaded)
        {
            if (dragDropObject is IDragDropGenericComponentObject dragGenericComponent)
            {
                dragGenericComponent.SetSymbolLoaded(loaded);
            }
        }

        protected override bool GetSymbolDrawn(IDragDropObject dragDropObject)
        {
            if (dragDropObject is IDragDropGenericComponentObject dragGenericComponent)
            {
                return dragGenericComponent.GetSymbolDrawn();
            }

            return false;
        }

        protected override void SetSymbolDrawn(IDragDropObject dragDropObject, bool drawn)
        {
            if (dragDropObject is IDragDropGenericComponentObject dragGenericComponent)
            {
                dragGenericComponent.SetSymbolDrawn(drawn);
            }
        }

        /// <summary>
        /// Every early return before PreProcess leaves no trace. After PreProcess, a missing GUID,
        /// an unknown vault or a failed revision lookup returns false without calling
        /// BeginDragVaultComponent, so the loaded flag is not set by this call.
        /// </summary>
        protected override bool HandleEnter(IDragDropObject dragDropObject, IServerDocumentView serverDocumentView)
        {
            if (!(dragDropObject is IDragDropGenericComponentObject dragGenericComponent))
            {
                return false;
            }

            var vaultManager = new VaultHelperService().GetVaultManager();
            if (vaultManager == null)
            {
                return false;
            }

            // The `using var` wrappers here and below release their COM objects when the method
            // returns, whichever return path is taken.
            using var vaultManagerWrapper = new ComWrapper<IEDMS_VaultManager>(vaultManager);

            if (GetGlobalSchComponent() == null)
            {
                return false;
            }

            // PreProcess runs only once a vault manager and a global preview component exist,
            // which are the two checks that need no drag data.
            PreProcess();

            // The object's parameter string is parsed into a dictionary that
            // LookupStartTimeFromParams receives, and the placement source is set before any drag
            // begins.
            var dictState = ParameterUtils.ParseParametersStateString(dragGenericComponent.GetParameters());
            LookupStartTimeFromParams(dictState);
            PlacementSource = TPlacementSource.eTPlacementSource_DX;

            string vaultGuid = dragGenericComponent.GetVaultGUID();
            string revisionGuid = dragGenericComponent.GetSymbolRevisionGUID();

            // Both GUIDs are required, because the vault is found by the first and the item
            // revision by the second.
            if (string.IsNullOrEmpty(revisionGuid) || string.IsNullOrEmpty(vaultGuid))
            {
                return false;
            }

            IEDMS_Vault vault = vaultManager.GetInstalledVaultByGUID(vaultGuid);

            if (vault == null)
            {
                return false;
            }

            using var vaultWrapper = new ComWrapper<IEDMS_Vault>(vault);

            // The revision is requested by GUID only, and the drag proceeds only if the returned
            // record list reports success.
            var flags = new TEDMS_VaultFlags(new[] { TEDMS_VaultFlag.eTEDMS_VaultGetByGUID });
            var async = vault.GetItemRevisionsByGUID(revisionGuid, flags, null, null);
            var result = async.GetResult();

            using var resultsWrapper = new ComWrapper<IEDM_RecordResultList>(result);

            if (result.GetSuccess() == false)
            {
                return false;
            }

            using var revisionWrapper = new ComWrapper<IULB_ItemRevision>(async.GetFirstItemRevision());

            // The outcome is written back to the drag object so GetSymbolLoaded and HandleDrop can
            // later see whether the drag really started.
            var loaded = BeginDragVaultComponent(dragGenericComponent, vaultGuid, revisionGuid);
            dragGenericComponent.SetSymbolLoaded(loaded);

            return loaded;
        }

        /// <summary>
        /// Reads the GUIDs, footprint revision, template and parameters again from the drag object
        /// rather than from its own arguments. An empty parameter string from the library interface
        /// means there is nothing to place, so it returns false. Otherwise the raw and parsed
        /// parameters go to the base drag start.
        /// </summary>
        private bool BeginDragVaultComponent(IDragDropGenericComponentObject dragGenericComponent, string vaultGuid, string revisionGuid)
        {
            ILibraryInterface libraryInterface = EDP.Utils.GetLibraryInterface();

            using var libraryInterfaceWrapper = new ComWrapper<ILibraryInterface>(libraryInterface);

            string currentParams = libraryInterface.GetGenericComponentPlacementParameters(dragGenericComponent.GetVaultGUID(),
                dragGenericComponent.GetSymbolRevisionGUID(), dragGenericComponent.GetFootprintRevisionGUID(),
                dragGenericComponent.GetTemplateGUID(), dragGenericComponent.GetParameters());

            if (string.IsNullOrEmpty(currentParams))
            {
                return false;
            }

            Dictionary<string, string> dictState = ParameterUtils.ParseParametersStateString(currentParams);

            return BeginDragIntegratedComponent(currentParams, dictState, dragGenericComponent);
        }

        /// <summary>
        /// In integrated mode, a preview that was drawn is passed to ExportToScreenInvert before
        /// the drawn flag is cleared. DragLeavePostProcess runs for any generic-component object,
        /// drawn or not.
        /// </summary>
        protected override void HandleLeave(IDragDropObject dragDropObject)
        {
            if ((dragDropObject is IDragDropGenericComponentObject dragGenericComponent))
            {
                if (dragGenericComponent.GetSymbolDrawn())
                {
                    if (DragMode == DragVaultComponentMode.IntegratedComponent)
                    {
                        ExportToScreenInvert(GetGlobalSchComponent());
                    }

                    dragGenericComponent.SetSymbolDrawn(false);
                }

                DragLeavePostProcess();
            }
        }

        /// <summary>
        /// PostProcess runs on every path past the type check. If the symbol never loaded, it is
        /// the only step taken.
        /// </summary>
        protected override void HandleDrop(IDragDropObject dragDropObject)
        {
            var dragGenericComponent = dragDropObject as IDragDropGenericComponentObject;
            if (dragGenericComponent == null)
            {
                return;
            }

            if (!dragGenericComponent.GetSymbolLoaded())
            {
                PostProcess();
                return;
            }

            Dictionary<string, string> dictState = ParameterUtils.ParseParametersStateString(dragGenericComponent.GetParameters());

            switch (DragMode)
            {
                case DragVaultComponentMode.IntegratedComponent:
                    // The placement options are case-insensitive keys: modal placement plus the
                    // preview's location. For example, a preview at X=100, Y=200 adds
                    // "Location.x"="100" and "Location.y"="200".
                    var dictLocal = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {{"ModalMode", "True"}};

                    IGraphicalObject schComponent = GetGlobalSchComponent();

                    TLocation tl = schComponent.GetState_Location();
                    dictLocal.Add("Location.x", tl.X.ToString());
                    dictLocal.Add("Location.y", tl.Y.ToString());

                    // Propagate 'PlacingFromDatabase' flag to indicate that the IC will be drop from SCH Database panel.
                    if (dictState.TryGetValue("PlacingFromDatabase", out string placingFromDatabase))
                    {
                        dictLocal.Add("PlacingFromDatabase", placingFromDatabase);
                    }

                    // The joined option string is handed to PlaceObject in a StringBuilder, along
                    // with the first graphical view of the server document and the preview
                    // component.
                    string s = ParameterUtils.JoinParametersIntoString(dictLocal);

                    using (var serverDocumentViewWrapper = new ComWrapper<ISCH_GraphicalViewInterface>(SchDocument.ServerDocument().GetFirstGraphicalView()))
                    {
                        IGraphicalObject newObject = null;
                        ObjectEditor.PlaceObject(TObjectId.eIntegratedComponentObject, new System.Text.StringBuilder(s),
                            TPlacementMode.ePlacementMode_Modal, SchDocument, serverDocumentViewWrapper.Value, ref newObject,
                            schComponent, 0.0);

                        // PlaceObject may leave newObject null, so the redraw request is made only
                        // when an object was created.
                        if (newObject != null)
                        {
                            newObject.GraphicallyInvalidate();
                        }
                    }

                    break;
                // The non-integrated and None modes place nothing and fall through to PostProcess.
                case DragVaultComponentMode.NonIntegratedComponent:
                    break;
                case DragVaultComponentMode.None:
                    break;
            }

            PostProcess();
        }
    }
}
