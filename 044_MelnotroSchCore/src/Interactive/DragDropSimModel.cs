/*
 * Handles dragging a vault simulation model onto a schematic document. HandleEnter asks the
 * library interface for placement parameters and starts an integrated-component drag through the
 * base class. The drag object's loaded flag records whether that start succeeded, and HandleDrop
 * reads the flag later. HandleLeave removes a drawn preview and clears the drawn flag. HandleDrop
 * places a component at the preview's location only when the symbol is loaded and the drag mode is
 * IntegratedComponent. Every flag accessor treats a drag object that is not an
 * IDragDropServerModel as not loaded and not drawn, and ignores sets on it.
 */
using System;
using System.Collections.Generic;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Classes.DataHelpers;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Utils.UnitsSystem;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects.DocumentData;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.Graphical;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.Graphical.Child;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.Graphical.Parent;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.Interfaces;
using Basic;
using RT_ClientServerInterface;
using RT_DragDrop;
using RT_DragDrop2;
using Rt_EDMS;
using RT_InteractiveProcess;
using RT_LibraryInterface;
using RT_PerformanceAnalytics;
using Rt_Schematic;
using rt_basic;
using TPlacementMode = Rt_Schematic.TPlacementMode;

namespace Melnotro.Sch.Core.Interactive
{
    public class DragDropSimModel : DragDropTargetBase
    {
        public DragDropSimModel(SCHInterfaces.ISchDocument schDocument, SCHInterfaces.ISCHPainter painter) : base(
            schDocument, painter)
        {
        }

        /// <summary>
        /// Returns true only for a server model whose symbol is both loaded and drawn. The
        /// rectangle is filled from the global component's full bounds only in IntegratedComponent
        /// mode; in any other mode it stays a default rectangle even though the method still
        /// returns true.
        /// </summary>
        protected override bool GetBoundingRectangle(IDragDropObject dragDropObject, out TCoordRect br)
        {
            br = new TCoordRect();
            var dragServerModel = dragDropObject as IDragDropServerModel;
            if (dragServerModel != null && dragServerModel.GetSymbolLoaded() && dragServerModel.GetSymbolDrawn())
            {
                if (DragMode == DragVaultComponentMode.IntegratedComponent)
                {
                    var graphicalObject = GetGlobalSchComponent() as ISch_GraphicalObject;
                    br = graphicalObject.BoundingRectangle_Full();
                }
                return true;
            }
            return false;
        }

        protected override bool GetSymbolLoaded(IDragDropObject dragDropObject)
        {
            var iDragDropServerModel = dragDropObject as IDragDropServerModel;
            return iDragDropServerModel != null && iDragDropServerModel.GetSymbolLoaded();
        }

        /// <summary>
        /// A set on a drag object of another type is silently ignored, so its loaded state keeps
        /// reading false.
        /// </summary>
        protected override void SetSymbolLoaded(IDragDropObject dragDropObject, bool loaded)
        {
            var iDragDropServerModel = dragDropObject as IDragDropServerModel;
            if (iDragDropServerModel != null)
            {
                iDragDropServerModel.SetSymbolLoaded(loaded);
            }
        }

        protected override bool GetSymbolDrawn(IDragDropObject dragDropObject)
        {
            var iDragDropServerModel = dragDropObject as IDragDropServerModel;
            return iDragDropServerModel != null && iDragDropServerModel.GetSymbolDrawn();
        }

        protected override void SetSymbolDrawn(IDragDropObject dragDropObject, bool drawn)
        {
            var iDragDropServerModel = dragDropObject as IDragDropServerModel;
            if (iDragDropServerModel != null)
            {
                iDragDropServerModel.SetSymbolDrawn(drawn);
            }
        }

        /// <summary>
        /// The early false returns leave the loaded flag untouched. Once the vault manager and
        /// global component exist, the loaded flag is set to the result of BeginDragVaultComponent,
        /// and HandleDrop checks that flag before placing anything.
        /// </summary>
        protected override bool HandleEnter(
            IDragDropObject dragDropObject,
            IServerDocumentView serverDocumentView)
        {
            var serverModel = dragDropObject as IDragDropServerModel;
            if (serverModel == null)
            {
                return false;
            }

            // The vault manager is only checked for availability here; the ComWrapper scopes it to
            // the block below.
            IEDMS_VaultManager vaultManager = new VaultHelperService().GetVaultManager();
            if (vaultManager == null)
            {
                return false;
            }
            using (new ComWrapper<IEDMS_VaultManager>(vaultManager))
            {
                var globalSchComponent = GetGlobalSchComponent();
                if (globalSchComponent == null)
                {
                    return false;
                }

                // PreProcess runs only after the global component check passes, so a missing
                // component returns without it.
                PreProcess();

                // The drag object's own parameter state string is parsed here only so
                // LookupStartTimeFromParams can read from it.
                Dictionary<string, string> parametersDictionary =
                    ParameterUtils.ParseParametersStateString(serverModel.GetParameters());
                LookupStartTimeFromParams(parametersDictionary);
                // The placement source is set before the drag begins so the base drag logic sees
                // it.
                PlacementSource = TPlacementSource.VAULT_DRAG_DROP;
                bool flag = BeginDragVaultComponent(serverModel);
                serverModel.SetSymbolLoaded(flag);
                return flag;
            }
        }

        /// <summary>
        /// Builds placement parameters from the dragged item's vault GUID, HRID, revision, offline
        /// flag and original parameters. It returns whatever the base BeginDragIntegratedComponent
        /// returns.
        /// </summary>
        private bool BeginDragVaultComponent(IDragDropServerModel dragServerModel)
        {
            ILibraryInterface libraryInterface = EDP.Utils.GetLibraryInterface();
            using (new ComWrapper<ILibraryInterface>(libraryInterface))
            {
                string parameters = libraryInterface.GetParametersForPlaceSimModelIntoSchematic(
                    dragServerModel.GetVaultGUID(),
                    dragServerModel.GetVaultHRID(),
                    dragServerModel.GetRevision(),
                    dragServerModel.GetIsOfflineMode(),
                    dragServerModel.GetParameters());
                // An empty or null answer means no placement data, so false is returned and the
                // item will not be marked as loaded.
                if (string.IsNullOrEmpty(parameters))
                {
                    return false;
                }

                Dictionary<string, string> parametersDictionary =
                    ParameterUtils.ParseParametersStateString(parameters);
                return BeginDragIntegratedComponent(parameters, parametersDictionary, dragServerModel);
            }
        }

        /// <summary>
        /// Runs cleanup for any server model, whether or not a preview was drawn.
        /// </summary>
        protected override void HandleLeave(IDragDropObject dragDropObject)
        {
            var iDragDropServerModel = dragDropObject as IDragDropServerModel;
            if (iDragDropServerModel != null)
            {
                if (iDragDropServerModel.GetSymbolDrawn())
                {
                    if (DragMode == DragVaultComponentMode.IntegratedComponent)
                    {
                        // Redraws the global component in inverted mode so the preview drawn
                        // during the drag disappears from the view.
                        ExportToScreenInvert(GetGlobalSchComponent());
                    }
                    iDragDropServerModel.SetSymbolDrawn(false);
                }
                DragLeavePostProcess();
            }
        }

        /// <summary>
        /// Drop only places a component in IntegratedComponent mode with a loaded symbol. Every
        /// path past the cast ends in PostProcess.
        /// </summary>
        protected override void HandleDrop(IDragDropObject dragDropObject)
        {
            var serverModel = dragDropObject as IDragDropServerModel;
            if (serverModel == null)
            {
                return;
            }
            // A symbol that is not loaded means HandleEnter failed, so only the cleanup runs.
            if (!serverModel.GetSymbolLoaded())
            {
                PostProcess();
                return;
            }
            Dictionary<string, string> parametersDictionary =
                ParameterUtils.ParseParametersStateString(serverModel.GetParameters());
            if (DragMode == DragVaultComponentMode.IntegratedComponent)
            {
                // Builds the placement request with case-insensitive keys. It asks for modal
                // placement at the preview's current location and forwards PlacingFromDatabase
                // only when the drag parameters carried it.
                var dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                dictionary.Add("ModalMode", "True");
                SCHInterfaces.IGraphicalObject graphicalObject = GetGlobalSchComponent();
                var location = graphicalObject.GetState_Location();
                dictionary.Add("Location.x", location.X.ToString());
                dictionary.Add("Location.y", location.Y.ToString());
                string value;
                if (parametersDictionary.TryGetValue("PlacingFromDatabase", out value))
                {
                    dictionary.Add("PlacingFromDatabase", value);
                }
                string parameters = ParameterUtils.JoinParametersIntoString(dictionary);
                // The document's first graphical view is wrapped for the length of the placement
                // call.
                using (var graphicalView = new ComWrapper<SCHInterfaces.ISCH_GraphicalViewInterface>(
                           SchDocument.ServerDocument().GetFirstGraphicalView()))
                {
                    SCHInterfaces.IGraphicalObject graphicalObject2 = null;
                    // The preview component is passed in as the source, and the newly placed
                    // object, if any, comes back through the ref argument.
                    ObjectEditor.PlaceObject(TObjectId.eSchComponent, new System.Text.StringBuilder(parameters),
                        TPlacementMode.INTERACTIVE, SchDocument, graphicalView.Value, ref graphicalObject2,
                        graphicalObject, 0.0);
                    // A null result means nothing was placed, so only a real new object is
                    // invalidated for repaint.
                    if (graphicalObject2 != null)
                    {
                        graphicalObject2.GraphicallyInvalidate();
                    }
                }
            }
            PostProcess();
        }
    }
}
