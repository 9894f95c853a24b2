/*
 * Wraps one PCB board document and the PCB server module in a single object that the board
 * configuration views use for layer lookups, mechanical layer pairs, layer stacks and view
 * refreshes. The constructor resolves the board and the server module once. Most properties and
 * methods then query the board again on each call instead of caching. RefreshViewAndSetModified
 * redraws the view and marks the document changed. Between PostponeRefreshAndModify and
 * CommitRefreshAndModify, both it and RefreshView do nothing, and the commit then performs one
 * refresh and one modify. After Dispose the board reference is null, and only LayerName and
 * IsRouteToolPathLayer check for that.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    using System;
    using System.Collections.Generic;
    using global::PCB;
    using GraphicalInterface;
    using GraphicalViewConfigurationInterface;
    using PCBInterfaces;
    using RT_ClientServerInterface;
    using RT_PCB;

    public class BoardModel : IDisposable
    {
        private IPCB_Board4 board;
        /// <summary>
        /// Set by PostponeRefreshAndModify and cleared only by CommitRefreshAndModify. While it is
        /// true, RefreshView and RefreshViewAndSetModified return without effect. SetModified,
        /// UpdateView and FullUpdateView do not check it.
        /// </summary>
        private bool isRefreshAndModifyPostponed;

        /// <summary>
        /// These state properties ask the board again on every access. Where an `as` cast is used,
        /// the property is null if the returned object lacks the newer interface.
        /// </summary>
        public IPCB_BoardLayerSetManager2 LayerSetManager => board.GetState_BoardLayerSetManager() as IPCB_BoardLayerSetManager2;

        public IPCB_LayerStack_V7 LayerStackV7 => board.GetState_LayerStack_V7();

        public IPCB_LayerStack LayerStack => board.GetState_LayerStack();

        public IPCB_MasterLayerStack2 MasterLayerStack => board.GetState_MasterStack() as IPCB_MasterLayerStack2;

        public IPCBGraphicalViewInterface GraphicalInterface => board.GetState_GraphicalView() as IPCBGraphicalViewInterface;

        /// <summary>
        /// The configuration of whichever view is current, 2D or 3D.
        /// </summary>
        public IPCBGraphicalViewConfiguration1 GraphicalConfiguration => GraphicalInterface.GetState_ViewConfiguration();

        /// <summary>
        /// In 3D the current configuration is the 3D one; otherwise the board's stored last 3D
        /// configuration is returned. GraphicalConfiguration2D mirrors this for 2D.
        /// </summary>
        public IPCBGraphicalViewConfiguration1 GraphicalConfiguration3D => !GraphicalInterface.Is3D() ? GraphicalInterface.GetState_Last3DConfig() : GraphicalConfiguration;

        public IPCBGraphicalViewConfiguration1 GraphicalConfiguration2D => !GraphicalInterface.Is3D() ? GraphicalConfiguration : GraphicalInterface.GetState_Last2DConfig();

        public IPCB_Board4 Board => board;

        public IPCB_SystemOptions SystemOptions { get; }

        public ICommandLauncher CommandLauncher { get; }

        public IPCBViewConfigurationManager ViewConfigurationManager { get; }

        public IPCB_Sheet PCBSheet => board.GetState_PCBSheet();

        /// <summary>
        /// False when the board does not implement the printed electronics interface.
        /// IsPrintedElectronics gives the same answer.
        /// </summary>
        public bool IsPrintedElectronic => (board as IPCB_PrintedElectronics)?.IsPrintedElectronics() ?? false;

        /// <summary>
        /// Throws ArgumentNullException if the document's board is not an IPCB_Board4, or if no
        /// server module named PCB is found. System options, the command launcher and the view
        /// configuration manager all come from that one module through different interface casts.
        /// </summary>
        public BoardModel(IPCBDocumentInterface pcbDoc)
        {
            this.board = pcbDoc.GetIBoard() as IPCB_Board4;
            
            if (this.board == null)
            {
                throw new ArgumentNullException("Cannot get IPCB_Board4");
            }

            var serverModule = DXP.GlobalVars.Client.GetServerModuleByName("PCB");

            if (serverModule == null)
            {
                throw new ArgumentNullException("Cannot get IServerModule");
            }

            this.SystemOptions = (serverModule as IPCB_ServerInterface).GetState_SystemOptions();
            this.CommandLauncher = (serverModule as IPCBServerModule).GetCommandLauncher();
            this.ViewConfigurationManager = serverModule as IPCBViewConfigurationManager;
        }

        /// <summary>
        /// Opens a batch. Until CommitRefreshAndModify, refreshes and modified marks requested
        /// through RefreshViewAndSetModified are skipped, not queued.
        /// </summary>
        public void PostponeRefreshAndModify()
        {
            this.isRefreshAndModifyPostponed = true;
        }

        public void RefreshViewAndSetModified()
        {
            if (!this.isRefreshAndModifyPostponed)
            {
                this.RefreshView();
                this.SetModified();
            }
        }

        public void CommitRefreshAndModify()
        {
            // The flag is cleared before refreshing. In the reverse order the refresh would still
            // see the batch as open and do nothing.
            this.isRefreshAndModifyPostponed = false;

            this.RefreshViewAndSetModified();
        }

        public void SetRouteToolPathLayer(Basic.TV7_Layer layer)
        {
            board.SetState_RouteToolPathLayer(layer);
        }

        /// <summary>
        /// Rebuilds colors, then pushes a graphical view update, then invalidates the board so it
        /// is redrawn. It returns early inside a postponed batch.
        /// </summary>
        public void RefreshView()
        {
            if (this.isRefreshAndModifyPostponed)
            {
                return;
            }

            this.GraphicalInterface.RebuildColors();
            this.UpdateView();
            board.GraphicallyInvalidate();
        }

        public void FullUpdateView()
        {
            board.ViewManager_FullUpdate();
        }

        public void UpdateView()
        {
            board.Update_PCBGraphicalView(false, true);
        }

        public void SetModified()
        {
            board.SetState_DocumentHasChanged();
        }

        public Basic.TV7_Layer CurrentLayer
        {
            get
            {
                return board.GetState_CurrentLayerV7();
            }

            set
            {
                board.SetState_CurrentLayerV7(value);
            }
        }

        /// <summary>
        /// Returns an empty string instead of throwing once Dispose has cleared the board.
        /// </summary>
        public string LayerName(Basic.TV7_Layer layer)
        {
            if (board == null)
            {
                return string.Empty;
            }

            return board.LayerName(layer);
        }

        public bool IsLayerUsed(Basic.TV7_Layer layer)
        {
            return board.GetState_LayerIsUsed(layer);
        }

        public bool ClearLayer(Basic.TV7_Layer layer, bool silent = false)
        {
            return board.ClearLayer(layer, silent);
        }

        public bool CanClearLayerPair(Basic.TV7_Layer layerA, Basic.TV7_Layer layerB, bool silent = false)
        {
            return board.CanClearLayerPair(layerA, layerB, silent);
        }

        /// <summary>
        /// Iterator method: the layer iterator is created and reset only when enumeration starts,
        /// and each enumeration gets a new one. Dielectric layers are left out unless they are also
        /// solder mask layers.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetAllLayers()
        {
            IPCB_LayerObjectIterator layerIterator = this.GetLayerIterator();
            layerIterator.SetBeforeFirst();

            while (layerIterator.Next())
            {
                IPCB_LayerObject layerObject = layerIterator.LayerObject();
                var v7layer = new V7_Layer(layerObject.V7_LayerID());

                if (!v7layer.IsDielectricLayer() || v7layer.IsSolderMaskLayer())
                {
                    yield return layerObject;
                }
            }
        }

        /// <summary>
        /// Yields the layers whose toggle is on in the current view configuration. That
        /// configuration is fetched from the board again for every layer.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetAllVisibleLayers()
        {
            IPCB_LayerObjectIterator layerIterator = this.GetLayerIterator();
            layerIterator.SetBeforeFirst();

            while (layerIterator.Next())
            {
                var layerObject = layerIterator.LayerObject();

                if (this.GraphicalConfiguration.GetState_ToggleLayers(layerObject.V7_LayerID()))
                {
                    yield return layerObject;
                }
            }
        }

        /// <summary>
        /// For each mechanical pair of kind layer set, layer pair or undefined, renames both of its
        /// layers after the matching layer in the pair's layer stack. Pairs of any other kind are
        /// skipped. A pair is left alone unless both layers are mechanical layer objects. A layer
        /// keeps its name when GetMatchedLayer finds nothing.
        /// </summary>
        internal void SyncMechanicalLayersNameFromLSM()
        {
            IPCB_MechanicalLayerPairs layerPairs = this.GetMechanicalLayerPairs();

            for (int i = 0; i < layerPairs.Count(); i++)
            {
                string id = layerPairs.GetState_LayerPairLayerStackID(i);
                TMechanicalLayerPair layerPair = layerPairs.GetState_LayerPair(i);
                TMechanicalLayerPairKind kind = layerPairs.GetState_LayerPairKind(i);

                if (kind != TMechanicalLayerPairKind.eMLPK_LayerSet && kind != TMechanicalLayerPairKind.eMLPK_LayerPair && kind != TMechanicalLayerPairKind.eMLPK_Undefined)
                {
                    continue;
                }

                IPCB_MechanicalLayer l1 = this.LayerStackV7.GetState_LayerObject_V7(layerPair.Layer1) as IPCB_MechanicalLayer;
                IPCB_MechanicalLayer l2 = this.LayerStackV7.GetState_LayerObject_V7(layerPair.Layer2) as IPCB_MechanicalLayer;

                if (l1 != null && l2 != null)
                {
                    var match1 = this.GetMatchedLayer(id, l1.GetState_Kind());
                    if (match1 != null)
                    {
                        l1.SetState_LayerName(match1.GetState_LayerName());
                    }

                    var match2 = this.GetMatchedLayer(id, l2.GetState_Kind());
                    if (match2 != null)
                    {
                        l2.SetState_LayerName(match2.GetState_LayerName());
                    }
                }
            }
        }

        /// <summary>
        /// Walks the board's mechanical layer iterator as it is created, without calling
        /// SetBeforeFirst first.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetMechanicalLayers()
        {
            IPCB_LayerObjectIterator layerIterator = this.board.MechanicalLayerIterator();

            while (layerIterator.Next())
            {
                IPCB_LayerObject layerObject = layerIterator.LayerObject();
                yield return layerObject;
            }
        }

        /// <summary>
        /// Advances the caller's iterator from its current position and leaves it exhausted, so the
        /// iterator cannot be reused without a reset. Each layer is categorised through
        /// PcbHelper.GetLayerCategory and yielded if its category is among those given. An empty
        /// category list yields nothing.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetLayersByCategory(IPCB_LayerObjectIterator iterator, params TLayerCategory[] categories)
        {
            while (iterator.Next())
            {
                var item = iterator.LayerObject();
                var category = PcbHelper.GetLayerCategory(new V7_Layer(iterator.Layer()));

                if (Array.Exists(categories, cat => cat == category))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns null when no stack is found for the ID, or when the kind is not one of the six
        /// top and bottom drill layer, drill drawing or assembly kinds. Each of those six kinds
        /// maps to one fixed layer of the found stack.
        /// </summary>
        internal IPCB_LayerObject GetMatchedLayer(string stackID, TMechanicalLayerKind mechLayerKind)
        {
            IPCB_LayerObject result = null;
            IPCB_LayerStack stack = this.GetLayerStackById(stackID);

            if (stack == null)
            {
                return result;
            }

            switch (mechLayerKind)
            {
                case TMechanicalLayerKind.eMKTopDrillLayer:
                    result = stack.LayerObject(TV6_Layer.eV6_Melnotro_Layer_33);
                    break;
                case TMechanicalLayerKind.eMKBottomDrillLayer:
                    result = stack.LayerObject(TV6_Layer.eV6_Melnotro_Layer_34);
                    break;
                case TMechanicalLayerKind.eMKTopDrillDrawing:
                    result = stack.LayerObject(TV6_Layer.eV6_Melnotro_Layer_37);
                    break;
                case TMechanicalLayerKind.eMKBottomDrillDrawing:
                    result = stack.LayerObject(TV6_Layer.eV6_Melnotro_Layer_38);
                    break;
                case TMechanicalLayerKind.eMKTopAssemblyLayer:
                    result = stack.LayerObject(TV6_Layer.eV6_Melnotro_Layer_35);
                    break;
                case TMechanicalLayerKind.eMKBottomAssemblyLayer:
                    result = stack.LayerObject(TV6_Layer.eV6_Melnotro_Layer_36);
                    break;
            }

            return result;
        }

        public IPCB_LayerObjectIterator GetLayerIterator()
        {
            return this.board.LayerIterator();
        }

        public IPCB_LayerObjectIterator GetLayerIterator_IncludeNonEditable()
        {
            return this.board.LayerIterator_IncludeNonEditable();
        }

        public IPCB_LayerObject GetLayerByConstant(TLayerConstant layerConstant)
        {
            // The constant is converted to V7 layer data and looked up in the board's main layer
            // stack, not in a substack.
            return this.board.GetState_LayerStack().LayerObject(new V7_Layer(layerConstant).Data);
        }

        public IEnumerable<IPCB_LayerObject> GetStackLayers()
        {
            IPCB_LayerObjectIterator iterator = this.LayerStack.Iterator();

            while (iterator.Next())
            {
                yield return iterator.LayerObject();
            }
        }

        /// <summary>
        /// Re-reads the layer set manager and its count on every step. A set that does not
        /// implement IPCB_BoardLayerSet2 is yielded as null.
        /// </summary>
        public IEnumerable<IPCB_BoardLayerSet2> GetLayerSets()
        {
            for (int i = 0; i < this.LayerSetManager.GetState_Count(); i++)
            {
                yield return this.LayerSetManager.GetState_LayerSetByIndex(i) as IPCB_BoardLayerSet2;
            }
        }

        public IPCB_MechanicalLayerPairs GetMechanicalLayerPairs()
        {
            return this.board.GetState_MechanicalPairs();
        }

        public bool RemoveMechanicalLayerPair(Basic.TV7_Layer layer1, Basic.TV7_Layer layer2)
        {
            return this.GetMechanicalLayerPairs().RemovePair(layer1, layer2);
        }

        /// <summary>
        /// With additional layers enabled, the pair is added to a specific stack. That is the
        /// board's main stack when the master stack has at most one substack, whatever stackId
        /// says, and otherwise the substack with that ID. Without the feature, stackId is ignored.
        /// Returns the index the pairs collection reports for the new pair.
        /// </summary>
        public int AddMechanicalLayerPair(string stackId, Basic.TV7_Layer layer1, Basic.TV7_Layer layer2)
        {
            IPCB_MechanicalLayerPairs pairs = this.GetMechanicalLayerPairs();

            if (OptionsHelper.UseAdditionalLayers)
            {
                IPCB_LayerStack selectedStack = null;
                if (this.MasterLayerStack.SubstackCount() <= 1)
                {
                    selectedStack = this.board.GetState_LayerStack();
                }
                else
                {
                    selectedStack = this.GetLayerStackById(stackId);
                }

                return pairs.AddPairToStack(selectedStack, layer1, layer2);
            }

            return pairs.AddPair(layer1, layer2);
        }

        /// <summary>
        /// Adds the pair through the overload above, then sets its kind at the returned index.
        /// </summary>
        public int AddMechanicalLayerPair(string stackId, Basic.TV7_Layer layer1, Basic.TV7_Layer layer2, TMechanicalLayerPairKind layerPairKind)
        {
            IPCB_MechanicalLayerPairs pairs = this.GetMechanicalLayerPairs();
            int mechPairIndex = this.AddMechanicalLayerPair(stackId, layer1, layer2);
            pairs.SetState_LayerPairKind(mechPairIndex, layerPairKind);
            return mechPairIndex;
        }

        /// <summary>
        /// A mechanical layer counts as available when it is not null, is not the route tool path
        /// layer and belongs to no mechanical pair.
        /// </summary>
        public bool IsMechanicalLayerAvailable(IPCB_MechanicalLayer pcbMechLayer)
        {
            return pcbMechLayer != null &&
                   !this.IsRouteToolPathLayer(pcbMechLayer.V7_LayerID()) &&
                   !this.GetMechanicalLayerPairs().LayerUsed(pcbMechLayer.V7_LayerID());
        }

        /// <summary>
        /// Includes non-editable layers and filters to mechanical ones. Returns the first available
        /// layer in iterator order, or null when none qualifies.
        /// </summary>
        public IPCB_MechanicalLayer GetFirstAvailableMechanicalLayer()
        {
            IPCB_LayerObjectIterator iterator = this.GetLayerIterator_IncludeNonEditable();
            iterator.AddFilter_MechanicalLayers();

            while (iterator.Next())
            {
                IPCB_MechanicalLayer pcbMechLayer = iterator.LayerObject() as IPCB_MechanicalLayer;
                if (this.IsMechanicalLayerAvailable(pcbMechLayer))
                {
                    return pcbMechLayer;
                }
            }

            return null;
        }

        public bool IsRouteToolPathLayer(Basic.TV7_Layer layer)
        {
            if (this.board == null)
            {
                return false;
            }

            // A stored route tool path layer ID of 0 never matches, so in that case no layer is
            // reported, not even one whose ID is 0.
            uint uiLayerID = this.board.GetState_RouteToolPathLayer().ID;

            return uiLayerID != 0 && layer.ID == uiLayerID;
        }

        public string FileName
        {
            get { return this.board.GetState_FileName(); }
        }

        public bool IsLibrary
        {
            get { return this.board.GetState_IsLibrary(); }
        }

        public void UpdateCurrentLayerSet()
        {
            this.board.LayerSetsManager_UpdateCurrentLayerSet();
        }

        /// <summary>
        /// Only drops the board reference. Afterwards, members that dereference the board directly
        /// throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            this.board = null;
        }

        public bool IsPrintedElectronics()
        {
            var printedElectronics = this.Board as IPCB_PrintedElectronics;
            return printedElectronics != null && printedElectronics.IsPrintedElectronics();
        }

        public string GetStackIdentity(IPCB_LayerObject layer)
        {
            // Falls back to the board's main stack ID when the layer is null or has no stack. The
            // result may still be null.
            return layer?.LayerStack()?.Id() ?? this.board.GetState_LayerStack()?.Id();
        }

        public string GetStackName(IPCB_LayerObject layer)
        {
            // Falls back to the fixed label for a null layer, a layer without a stack, or a stack
            // without a name.
            return layer?.LayerStack()?.GetState_Name() ?? "Board Layer Stack";
        }

        public string GetStackName(string stackID)
        {
            // Uses the same fallback label when no substack has this ID or the substack has no
            // name.
            return this.GetLayerStackById(stackID)?.GetState_Name() ?? "Board Layer Stack";
        }

        public IPCB_LayerStack GetLayerStackById(string stackID)
        {
            return this.board.GetState_MasterStack().GetSubstack(stackID);
        }
     }
}
