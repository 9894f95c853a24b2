/*
 * Copies a layer stackup document onto a PCB board's master layer stack: substacks, physical
 * layers and their properties, drill pairs and impedance profiles. Export validates the unmanaged
 * stacks, captures the electric layers, then calls InitMapping, which indexes the board's
 * primitives by layer and pairs each stackup layer with a PCB layer id. All board writes then run
 * between BeginModify and EndModify, in order: serialized document, substacks, layers, and, for
 * non-library boards, via spans, back-drill spans and impedance profiles. The primitive indexes
 * and the layer mapping are shared by most methods, so InitMapping must run before any layer, span
 * or profile step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;
using Melnotro.ExtensibleLibraries;
using Melnotro.ImpedanceCalculator;
using Melnotro.LayerStackManager.Module.DxpIntegration;
using Melnotro.LayerStackManager.Module.Properties;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.LayerSchema;
using RT_PCB;
using Basic;
using PCB;
using PCBInterfaces;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    /// <summary>
    /// Class to hide all PCB API export code from LSM
    /// </summary>
    internal partial class PcbStackupExporter
    {
        // Used to generate LSM layer -> PCB layer mapping (v7Id property for every layer).
        private LayerMapperV7IdGenerator idGenerator = new LayerMapperV7IdGenerator();

        // Primitives that have to be ignored when export layers (only primitives for pull back).
        private HashSet<IntPtr> ignoredPrimitives = new HashSet<IntPtr>();

        // Primitives grouped by PCB layer id.
        private Dictionary<uint, List<IPCB_Primitive>> primitivesByLayer = new Dictionary<uint, List<IPCB_Primitive>>();

        // Ids of PCB layers that contain primitives.
        private HashSet<uint> layersWithPrimitives = new HashSet<uint>();

        /// <summary>
        /// Only stores its collaborators. No board or mapping state is read until InitMapping or
        /// Export is called.
        /// </summary>
        public PcbStackupExporter(IPCB_ServerInterface pcbServer, IPCB_Board4 pcbBoard, IStackupDocumentInternal document, IStackupDocumentDataSerializer documentSerializer)
        {
            PcbServer = pcbServer;
            PcbBoard = pcbBoard;
            Document = document;
            DocumentSerializer = documentSerializer;
        }

        private IStackupDocumentDataSerializer DocumentSerializer { get; }

        private IPCB_ServerInterface PcbServer { get; }

        private IPCB_Board4 PcbBoard { get; }

        private IStackupDocumentInternal Document { get; }

        /// <summary>
        /// Read through Document on every access, so it always reflects the document's current
        /// stackup.
        /// </summary>
        private IStackup Stackup => Document.Stackup;

        /// <summary>
        /// Assigned only by Export. Via span, drill span and impedance export read it, so calling
        /// them outside Export finds it null.
        /// </summary>
        private IList<ILayer> ElectricLayers { get; set; }

        /// <summary>
        /// Created by InitMapping and set back to null when Export finishes. Any method that reads
        /// the mapping outside that window hits a null reference.
        /// </summary>
        private LsmToPcbStackupMapping LsmToPcbStackupMapping { get; set; }

        #region Validation methods

        /// <summary>
        /// Reports problems as annotations instead of throwing, and checks only the default stack.
        /// Electroplating stackups need at least one PE layer and normal stackups at least one
        /// electric layer. Any other stackup type returns an empty result.
        /// </summary>
        public ValidationResult ValidateExportErrors()
        {
            var result = new ValidationResult();

            switch (Document.Stackup.Type)
            {
                case StackupType.ElectroPlating:
                    if (!Document.Stackup.DefaultStack.Layers.Any(layer => layer.IsPELayer()))
                    {
                        result.Annotations.Add(new ValidationAnnotation(
                            Document.Stackup.DefaultStack,
                            string.Empty,
                            Resources.Validation_Stack_MustBeAtLeastOnePELayer,
                            ValidationSeverity.Error));
                    }

                    break;

                case StackupType.Normal:
                    if (!Document.Stackup.DefaultStack.Layers.Any(layer => layer.IsElectric()))
                    {
                        result.Annotations.Add(new ValidationAnnotation(
                            Document.Stackup.DefaultStack,
                            string.Empty,
                            Resources.Validation_Stack_MustBeAtLeastOneElectricLayer,
                            ValidationSeverity.Error));
                    }

                    break;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Order matters. The ignored set is emptied first because FillGroupPrimitivesByLayers
        /// consults it. FillLayerMapping runs last because GetPcbMapInfo calls
        /// PcbLayerHasPrimitives, which reads layersWithPrimitives.
        /// </summary>
        public void InitMapping()
        {
            LsmToPcbStackupMapping = new LsmToPcbStackupMapping();

            FillIgnoredPrimitives();
            FillGroupPrimitivesByLayers();
            FillLayerMapping(Stackup.Type);
        }

        public void Export()
        {
            AnalyticsMonitor.TrackFeature("Actions.SaveStack");

            //Can show errors
            ValidateStackup(Stackup);

            // Taken from the default stack in its own order. Symmetric spans are mirrored against
            // this list, and transmission lines are exported only on layers found in it.
            ElectricLayers = Stackup.DefaultStack.Layers.Where(l => l.IsElectric()).ToList();

            // Built before BeginModify and before ClearAllLayers, so the mapping and primitive
            // indexes describe the board's layers as they were before this export touched them.
            InitMapping();

            // EndModify and the mapping reset sit in finally, so the board leaves modify mode even
            // when a step throws. Any exception still propagates and skips the view refresh below.
            PcbBoard.BeginModify();
            try
            {
                // Substacks are created before layers because WriteAllLayers enables each new
                // layer on the PCB substacks found by id. Those must already exist.
                ExportAllToXmlContainer();
                ExportLayerStacks();
                ExportLayers();
                // Library documents get layers only. Drill pairs and impedance profiles are
                // written only for boards.
                if (!PcbBoard.GetState_IsLibrary())
                {
                    ExportViaSpans();
                    ExportDrillSpans();
                    ExportImpedanceProfiles();
                }
            }
            finally
            {
                PcbBoard.EndModify();

                LsmToPcbStackupMapping = null;
            }

            // The refresh calls run only after EndModify, so views are rebuilt once from the
            // finished stack and not after each intermediate change.
            PcbBoard.UpdateDataAfterLayersChanged(true);
            PcbBoard.ViewManager_UpdateLayerTabs();
            PcbBoard.ViewManager_UpdateViews();
            PcbBoard.ViewManager_FullUpdate();

            CorrectPcbStateId();
        }

        /// <summary>
        /// Finds the first and last physical layers of the master stack and measures the distance
        /// between them. The return value is not used. With no physical layers nothing is measured;
        /// with one, first and last are the same object.
        /// </summary>
        private void CorrectPcbStateId()
        {
            // Melnotro changing masterstack / object offsets in global space on PCB property opening.
            // Avoid prompting at later save point by doing this to set the 'changed' flag.
            var ms = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            // Unlike the export steps, which throw when the master stack lacks this interface,
            // this step quietly does nothing.
            if (ms == null)
            {
                return;
            }

            IPCB_LayerObjectIterator iter = ms.Iterator(TLayerClassID.eLayerClass_Physical);
            iter.SetBeforeFirst();
            IPCB_LayerObject firstLayerObject = null;
            IPCB_LayerObject lastLayerObject = null;
            // lastLayerObject is overwritten on every step, so it ends on the final physical
            // layer, while firstLayerObject is captured only on the first step.
            while (iter.Next())
            {
                lastLayerObject = iter.LayerObject();
                if (firstLayerObject == null)
                {
                    firstLayerObject = lastLayerObject;
                }
            }

            if (firstLayerObject != null && lastLayerObject != null)
            {
                ms.MeasureLayerDistance(firstLayerObject, lastLayerObject);
            }
        }

        /// <summary>
        /// Describes each current master-stack layer for LayerMapper: its V7 id, GUID, whether it
        /// holds primitives, and whether it is a coverlay. Only solder mask layers with a positive
        /// expansion or the bikini coverlay dielectric type count as coverlays.
        /// </summary>
        private IEnumerable<MapInfo> GetPcbMapInfo()
        {
            // ToArray matters here. A lazy Select would build new MapInfo objects on each
            // enumeration, and the GroupId and LayerTypeName set in the loop below would be lost
            // on the objects the mapper reads.
            var mapInfoArray = PcbBoard.GetMasterStackLayers<IPCB_LayerObject2>().Select(layer => new MapInfo
            {
                V7Layer = new V7_Layer(layer.V7_LayerID()),
                LayerId = new Guid(layer.Id()),
                HasPrimitives = PcbLayerHasPrimitives(layer),
                IsCoverlay = layer is IPCB_SolderMaskLayer m && (m.GetState_GetExpansion() > 0 || m.GetState_DielectricType() == TDielectricType.eDielectric_BikiniCoverlay)
            }).ToArray();

            foreach (var mapInfo in mapInfoArray)
            {
                // Group codes let the mapper pair a PCB layer only with stackup layers of the same
                // kind.
                mapInfo.GroupId = idGenerator.GetLayerGroupCode(mapInfo.V7Layer);
                mapInfo.LayerTypeName = GetV7_LayerName(mapInfo.V7Layer);
            }

            return mapInfoArray;
        }

        /// <summary>
        /// Describes each default-stack layer for LayerMapper. Side is filled only for outer master
        /// layers and stays null for inner ones, as GetDefaultStackLayerSide decides.
        /// </summary>
        private IEnumerable<MapInfo> GetLsmMapInfo()
        {
            return Stackup.DefaultStack.Layers.Select(layer => new MapInfo
                {
                    Side = GetDefaultStackLayerSide(layer),
                    LayerId = layer.Id,
                    LayerTypeId = layer.Type.Id,
                    LayerTypeName = layer.Type.TypeName
                })
                .ToArray();
        }

        /// <summary>
        /// Rebuilds the mapping from LayerMapper's result. Each entry pairs a default-stack layer,
        /// looked up by its LsmId key, with the new PCB layer id. The stackup type is passed
        /// through so the mapper can treat electroplating and normal stackups differently.
        /// </summary>
        private void FillLayerMapping(StackupType stackupType)
        {
            idGenerator.Reset();

            LsmToPcbStackupMapping.LayerMapping.Clear();

            LayerMapper mapper = new LayerMapper();
            mapper.Map(GetPcbMapInfo(), GetLsmMapInfo(), stackupType);

            foreach (MapData mapData in mapper.MapResult)
            {
                var layerMap = new LsmToPcbStackupMapping.LayerMap(
                    Stackup.DefaultStack.Layers[mapData.LsmId],
                    mapData.NewPcbLayerId.Data);
                // The old PCB id is recorded only when the mapper matched an existing PCB layer.
                // MovePrimitivesToNewLayers, GetPcbLayersWithPrimitivesNotMapped and
                // UpdateSystemLayerColors all compare it with the new id.
                if (mapData.OldPcbLayerId != null)
                {
                    layerMap.OldPcbLayerId = mapData.OldPcbLayerId.Data;
                }

                LsmToPcbStackupMapping.LayerMapping.Add(layerMap);
            }
        }

        /// <summary>
        /// Checks every unmanaged stack of the current stackup; managed stacks are skipped. The
        /// first violation throws, which aborts Export before the board is modified.
        /// </summary>
        private void ValidateStackup(IStackup stackup)
        {
            foreach (ILayerStack layerStack in Stackup.Stacks.Where(x => !x.IsManaged))
            {
                ValidateStack(layerStack);
            }
        }

        /// <summary>
        /// Counts layers per layer-type group and throws as soon as a group exceeds its MaxCount.
        /// For example, with MaxCount 2, the third counted layer of that group throws. Layers whose
        /// type has no group are never counted. Disabled layers are skipped when the group counts
        /// only enabled layers.
        /// </summary>
        private void ValidateStack(ILayerStack stack)
        {
            var groupsCounter = new LayerGroupsCounter();

            foreach (var layer in stack.Layers)
            {
                var group = groupsCounter.GetGroupByLayerType(layer.TypeId);
                if (group != null)
                {
                    if (layer.IsEnabled || !group.CountOnlyEnabledLayersOnStack)
                    {
                        groupsCounter.CountLayer(layer.TypeId);
                        if (group.Count > group.MaxCount)
                        {
                            throw new Exception(
                                $"Maximum layers of type {layer.Type.ActualDisplayName} for stack {stack.Name} reached. {Environment.NewLine}You can export to PCB only {group.MaxCount} layers of this layer type per stack.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills primitives that have to be ignored when export layers
        /// </summary>
        private void FillIgnoredPrimitives()
        {
            // Only empties the set. Every primitive therefore counts toward layersWithPrimitives
            // unless FillIgnorePlanePullbackPrimitives is called afterwards.
            ignoredPrimitives.Clear();
        }

        /// <summary>
        /// Adds the object addresses of board-outline pullback primitives on internal plane layers
        /// to the ignored set. Without a board outline nothing is added.
        /// </summary>
        private void FillIgnorePlanePullbackPrimitives()
        {
            var region = PcbBoard.GetState_BoardOutline();
            if (region == null)
            {
                return;
            }

            var internalPlanesLayerSet = GlobalVars.PCBServer.LayerSet().InternalPlaneLayers();

            var pullbackPrimitives = region.GetPullbackPrimitives(internalPlanesLayerSet);
            // Materialized once, so the pullback collection is enumerated a single time before the
            // addresses are stored.
            IntPtr[] hashCodes = pullbackPrimitives.Select(p => p.I_ObjectAddress()).ToArray();

            for (int i = 0; i < hashCodes.Length; i++)
            {
                IntPtr hashCode = hashCodes[i];
                ignoredPrimitives.Add(hashCode);
            }
        }

        /// <summary>
        /// Builds the mapping either with fresh ids per layer type and side or by reusing existing
        /// PCB layer ids. It then records an old PCB id for every mapped layer whose GUID string
        /// matches a master-stack layer id.
        /// </summary>
        private void FillLayerMappingOld(bool arrangeLayerId)
        {
            idGenerator.Reset();

            if (arrangeLayerId)
            {
                FillLayerMappingWithArrangedLayerId();
            }
            else
            {
                FillLayerMappingWithArbitraryLayerId();
            }

            var dictionary = GetPcbLayersDictionary();

            foreach (var layerMap in LsmToPcbStackupMapping.LayerMapping)
            {
                IPCB_LayerObject2 pcbLayer;
                if (dictionary.TryGetValue(layerMap.LsmLayer.Id.ToPCBString(), out pcbLayer))
                {
                    layerMap.OldPcbLayerId = pcbLayer.V7_LayerID();
                }
            }
        }

        /// <summary>
        /// The bottom set is checked first, so a layer in both the top and bottom outer sets
        /// reports Bottom. Inner layers return null.
        /// </summary>
        private Side? GetDefaultStackLayerSide(ILayer layer)
        {
            var stackInfo = Stackup.DefaultStack.LayerStackInfo;
            if (stackInfo.BotOuterMasterLayers.Contains(layer))
            {
                return Side.Bottom;
            }

            if (stackInfo.TopOuterMasterLayers.Contains(layer))
            {
                return Side.Top;
            }

            return null;
        }

        /// <summary>
        /// Gives each default-stack layer a fresh V7 id from its type and side. Layers for which
        /// the generator returns null get no mapping entry and so no PCB layer.
        /// </summary>
        private void FillLayerMappingWithArrangedLayerId()
        {
            LsmToPcbStackupMapping.LayerMapping.Clear();
            foreach (var layer in Stackup.DefaultStack.Layers)
            {
                var v7Layer = idGenerator.GenerateNewV7Id(layer.TypeId, GetDefaultStackLayerSide(layer));
                if (v7Layer != null)
                {
                    var layerMap = new LsmToPcbStackupMapping.LayerMap(layer, v7Layer.Data);
                    LsmToPcbStackupMapping.LayerMapping.Add(layerMap);
                }
            }
        }

        /// <summary>
        /// The first pass keeps the existing PCB id for every layer whose GUID and group match a
        /// PCB layer. It must finish before the second pass, so those reused ids are already listed
        /// as taken when free ids are handed out. Layers for which no free id is found stay
        /// unmapped.
        /// </summary>
        private void FillLayerMappingWithArbitraryLayerId()
        {
            LsmToPcbStackupMapping.LayerMapping.Clear();
            var dictionary = GetPcbLayersDictionary();

            // First pass: try to map PCB layers to exact same ID.
            foreach (var layer in Stackup.DefaultStack.Layers)
            {
                IPCB_LayerObject2 pcbLayer;
                if (GetMatchingPcbLayerFromDictionary(dictionary, layer, out pcbLayer))
                {
                    var layerId = pcbLayer.V7_LayerID();
                    var layerMap = new LsmToPcbStackupMapping.LayerMap(layer, layerId);
                    LsmToPcbStackupMapping.LayerMapping.Add(layerMap);
                }
            }

            // Second pass: try to find first available PCB layer not occupied by other LSM layers.
            foreach (var layer in Stackup.DefaultStack.Layers)
            {
                IPCB_LayerObject2 pcbLayer;
                if (GetMatchingPcbLayerFromDictionary(dictionary, layer, out pcbLayer))
                {
                    continue;
                }

                // The Select is lazy and read during the call, so each call sees every id assigned
                // so far, including ids given out earlier in this same pass.
                var v7_layer = idGenerator.GetFirstAvailableLayerFromMapping(layer.TypeId,
                    GetDefaultStackLayerSide(layer), LsmToPcbStackupMapping.LayerMapping.Select(c => c.NewPcbLayerId));

                if (!v7_layer.Equals(V7_Layer.NoLayer().Data))
                {
                    var layerMap = new LsmToPcbStackupMapping.LayerMap(layer, v7_layer);
                    LsmToPcbStackupMapping.LayerMapping.Add(layerMap);
                }
            }
        }

        /// <summary>
        /// Indexes every master-stack layer, not only physical ones, by its upper-cased id. If two
        /// layers share an id, the first one wins.
        /// </summary>
        private Dictionary<string, IPCB_LayerObject2> GetPcbLayersDictionary()
        {
            var dictionary = new Dictionary<string, IPCB_LayerObject2>();

            var masterStackIterator = PcbBoard.GetState_MasterStack().Iterator();
            masterStackIterator.SetBeforeFirst();
            while (masterStackIterator.Next())
            {
                var pcbLayer = masterStackIterator.LayerObject() as IPCB_LayerObject2;
                if (pcbLayer != null && !dictionary.ContainsKey(pcbLayer.Id()))
                {
                    dictionary.Add(pcbLayer.Id()?.ToUpperInvariant(), pcbLayer);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Returns true only when a PCB layer with the same GUID exists and its group code equals
        /// the code for the stackup layer's type and side. When the GUID is found but the groups
        /// differ, the result is false, yet pcbLayer is still set.
        /// </summary>
        private bool GetMatchingPcbLayerFromDictionary(Dictionary<string, IPCB_LayerObject2> pcbLayersDict, ILayer layer, out IPCB_LayerObject2 pcbLayer)
        {
            if (pcbLayersDict.TryGetValue(layer.Id.ToPCBString(), out pcbLayer))
            {
                var oldPcbLayerId = new V7_Layer(pcbLayer.V7_LayerID());
                return idGenerator.GetLayerGroupCode(oldPcbLayerId) ==
                       idGenerator.GetLayerGroupCode(layer.TypeId, GetDefaultStackLayerSide(layer));
            }

            return false;
        }

        /// <summary>
        /// Serializes the whole document as default XML into memory and stores the UTF-8 text as
        /// the master stack's custom data. Throws if the master stack lacks the
        /// IPCB_MasterLayerStack2 interface.
        /// </summary>
        private void ExportAllToXmlContainer()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            using (var stream = new MemoryStream())
            {
                DocumentSerializer.Serialize(stream, Document, StackupDocumentFormats.XmlDefault);
                masterStack.SetState_CustomData(Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        /// <summary>
        /// Runs in three phases: create missing substacks, remove PCB substacks with no matching
        /// unmanaged stack, then write names and flags. Every unmanaged stack must exist in the PCB
        /// by the third phase, or it throws.
        /// </summary>
        private void ExportLayerStacks()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            //Create new substacks without duplicates
            foreach (var stack in Stackup.Stacks.Where(x => !x.IsManaged))
            {
                // The lookup also checks the board's current layer stack by id, so an unmanaged
                // stack with that id is not created again.
                if (GetPCBSubstackById(stack.Id.ToPCBString()) == null)
                {
                    // Pcb data structure Substack collection contains TempStack too
                    masterStack.CreateSubstackWithId(stack.Id.ToPCBString());
                }
            }

            //Remove substacks doesn't existing in lsm anymore
            for (int i = masterStack.SubstackCount() - 1; i >= 0; i--)
            {
                var pcbSubStack = masterStack.GetState_Substacks(i);

                var stacks = 
                    Stackup.Stacks.Where(x => !x.IsManaged);

                // The PCB id is upper-cased before comparison. A substack whose id is null matches
                // no stack, so it is removed.
                bool needRemoveSubstack =
                    !stacks.Any(x => x.Id.ToPCBString().Equals(pcbSubStack.Id()?.ToUpperInvariant()));

                if (!needRemoveSubstack)
                {
                    continue;
                }

                masterStack.RemoveSubstack(pcbSubStack);
            }

            foreach (var stack in Stackup.Stacks.Where(x => !x.IsManaged))
            {
                IPCB_LayerStack pcbSubstack = GetPCBSubstackById(stack.Id.ToPCBString());
                if (pcbSubstack == null)
                {
                    throw new Exception($"Substack {stack.Name} was not created in PCB for some reason");
                }

                pcbSubstack.SetState_Name(stack.Name);
                pcbSubstack.SetState_IsFlex(stack.IsFlex);
                // Only unmanaged stacks reach this loop, so the service flag is written as false.
                pcbSubstack.SetState_IsService(stack.IsManaged);
                // The substack that is the board's current layer stack becomes Normal; every other
                // substack becomes Temp.
                pcbSubstack.SetState_LayerStackType(GetPCBSubstackType(pcbSubstack));
            }
        }

        /// <summary>
        /// Searches the master stack's substacks first. If nothing is found, it falls back to the
        /// board's current layer stack when that stack's id equals the argument exactly.
        /// </summary>
        private IPCB_LayerStack GetPCBSubstackById(string id)
        {
            var pcbSubstack = (PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2).GetSubstack(id);
            if (pcbSubstack == null && PcbBoard.GetState_LayerStack().Id().Equals(id))
            {
                pcbSubstack = PcbBoard.GetState_LayerStack();
            }

            return pcbSubstack;
        }

        /// <summary>
        /// Ids are compared after upper-casing the substack's id, so only the board's current layer
        /// stack is typed Normal.
        /// </summary>
        private TLayerStackType GetPCBSubstackType(IPCB_LayerStack pcbSubstack)
        {
            if (PcbBoard.GetState_LayerStack().Id().Equals(pcbSubstack.Id()?.ToUpperInvariant()))
            {
                return TLayerStackType.eLayerStack_Normal;
            }

            return TLayerStackType.eLayerStack_Temp;
        }

        /// <summary>
        /// Order matters. Primitives on abandoned layers are deleted while the old physical layers
        /// still exist. Layers are then rewritten, surviving primitives are moved to their new ids,
        /// and only then are signal layers cleaned, empty substacks given a conductive layer, and
        /// paste layers added.
        /// </summary>
        private void ExportLayers()
        {
            ClearAllLayers();

            WriteAllLayers();

            MovePrimitivesToNewLayers();

            ClearInvalidPrimitivesOnSignalLayers();
            FixSubstacksWithDisabledConductiveLayers();

            InsertPasteMaskLayersIfNeeded();
        }

        /// <summary>
        /// The layers to clear come from a lazy iterator over the master stack's physical layers.
        /// The foreach consumes it fully before ClearAllPhysicalLayers removes those layers.
        /// </summary>
        private void ClearAllLayers()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            var pcbLayersWithPrimitives = GetPcbLayersWithPrimitivesNotMapped(Stackup.DefaultStack);

            foreach (var pcbLayer in pcbLayersWithPrimitives)
            {
                DeletePrimitivesFromPcbLayer(pcbLayer);
            }

            masterStack.ClearAllPhysicalLayers();
        }

        /// <summary>
        /// Yields physical layers whose primitives must be deleted: layers that hold primitives,
        /// are not the source of any move, and are either unmatched or matched to a stackup layer
        /// of another group. Matching is by GUID first, then by new V7 id. The method is lazy, so
        /// the mapping and board are read while the caller enumerates.
        /// </summary>
        public IEnumerable<IPCB_LayerObject2> GetPcbLayersWithPrimitivesNotMapped(ILayerStack layerStack)
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            IPCB_LayerObjectIterator pcbLayerIterator = masterStack.Iterator(TLayerClassID.eLayerClass_Physical);
            pcbLayerIterator.SetBeforeFirst();
            while (pcbLayerIterator.Next())
            {
                var pcbLayer = pcbLayerIterator.LayerObject() as IPCB_LayerObject2;
                if (pcbLayer != null)
                {
                    var matchedLayer =
                        LsmToPcbStackupMapping.LayerMapping.FirstOrDefault(map => map.LsmLayer.Id.ToPCBString() == pcbLayer.Id()?.ToUpperInvariant()) ??
                        LsmToPcbStackupMapping.LayerMapping.FirstOrDefault(map => map.NewPcbLayerId.Equals(pcbLayer.V7_LayerID()));

                    //The if below determines whether a LayerMap value needs to have a primitive moved, deleted or left alone.
                    bool isValidReferenceLayerType = matchedLayer == null || idGenerator.GetLayerGroupCode(matchedLayer.LsmLayer.TypeId, GetDefaultStackLayerSide(matchedLayer.LsmLayer)) != idGenerator.GetLayerGroupCode(new V7_Layer(pcbLayer.V7_LayerID()));
                    // A layer is a move source when some mapping entry names it as the old id and
                    // maps to a different new id. Its primitives are moved later, so they must not
                    // be deleted here.
                    bool isAlreadyMoved = LsmToPcbStackupMapping.LayerMapping.Any(map => map.OldPcbLayerId.Equals(pcbLayer.V7_LayerID()) && !map.OldPcbLayerId.Equals(map.NewPcbLayerId));

                    // Example: a PCB layer with primitives, matched by GUID to a stackup layer of
                    // the same group and not moved, is not yielded. The same layer matched to a
                    // layer of another group is yielded.
                    if ((matchedLayer == null || isValidReferenceLayerType) && !isAlreadyMoved && PcbLayerHasPrimitives(pcbLayer))
                    {
                        yield return pcbLayer;
                    }
                }
            }
        }

        /// <summary>
        /// Yields physical layers that have both a mapping entry, found by GUID or by new V7 id,
        /// and at least one indexed primitive. Like the method above, it is lazy.
        /// </summary>
        public IEnumerable<IPCB_LayerObject2> GetPcbLayersWithPrimitives(ILayerStack layerStack)
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            IPCB_LayerObjectIterator pcbLayerIterator = masterStack.Iterator(TLayerClassID.eLayerClass_Physical);
            pcbLayerIterator.SetBeforeFirst();
            while (pcbLayerIterator.Next())
            {
                var pcbLayer = pcbLayerIterator.LayerObject() as IPCB_LayerObject2;
                if (pcbLayer != null)
                {
                    var matchedLayer =
                        LsmToPcbStackupMapping.LayerMapping.FirstOrDefault(map => map.LsmLayer.Id.ToPCBString() == pcbLayer.Id()?.ToUpperInvariant()) ??
                        LsmToPcbStackupMapping.LayerMapping.FirstOrDefault(map => map.NewPcbLayerId.Equals(pcbLayer.V7_LayerID()));
                    if (matchedLayer != null && PcbLayerHasPrimitives(pcbLayer))
                    {
                        yield return pcbLayer;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the list for a layer id on first use. The same primitive can be added under
        /// several ids.
        /// </summary>
        private void AddPrimitiveToDict(IPCB_Primitive primitive, uint layerId)
        {
            if (!primitivesByLayer.ContainsKey(layerId))
            {
                primitivesByLayer[layerId] = new List<IPCB_Primitive>();
            }
            primitivesByLayer[layerId].Add(primitive);
        }

        /// <summary>
        /// Rebuilds both primitive indexes from the board's primitives plus every union-manager
        /// item. Multilayer vias are indexed under their low and high layers, and multilayer pads
        /// under top and bottom. Other multilayer primitives get no per-layer entry, but they still
        /// mark the multilayer id as occupied.
        /// </summary>
        private void FillGroupPrimitivesByLayers()
        {
            primitivesByLayer.Clear();
            layersWithPrimitives.Clear();

            // Copied into a list so the union items can be appended without touching the board's
            // own primitive enumeration.
            var allPrimitives = PcbBoard.GetPrimitives().ToList();
            for (int i = 0; i < PcbBoard.UnionManager_ItemsCount(); i++)
            {
                allPrimitives.Add(PcbBoard.UnionManager_GetItem(i));
            }

            foreach (var primitive in allPrimitives)
            {
                V7_Layer layer = new V7_Layer(primitive.GetState_V7Layer());
                if (layer.IsMultiLayer())
                {
                    IPCB_Via via = primitive as IPCB_Via;
                    if (via != null)
                    {
                        // Example: a via from the top layer to an inner layer appears in the lists
                        // of both layers, so deleting either layer's primitives reaches it.
                        AddPrimitiveToDict(via, via.GetState_LowLayer().ID);
                        AddPrimitiveToDict(via, via.GetState_HighLayer().ID);
                    }
                    else
                    {
                        IPCB_Pad pad = primitive as IPCB_Pad;
                        if (pad != null)
                        {
                            AddPrimitiveToDict(pad, V7_Layer.TopLayer().ID);
                            AddPrimitiveToDict(pad, V7_Layer.BottomLayer().ID);
                        }
                    }
                }
                else
                {
                    AddPrimitiveToDict(primitive, layer.ID);
                }

                if (!ignoredPrimitives.Contains(primitive.I_ObjectAddress()))
                {
                    layersWithPrimitives.Add(layer.ID);
                }
            }
        }

        /// <summary>
        /// Answers from the snapshot taken by FillGroupPrimitivesByLayers, not from the live board,
        /// so primitives added or moved afterwards are not seen.
        /// </summary>
        private bool PcbLayerHasPrimitives(IPCB_LayerObject pcbLayer)
        {
            return layersWithPrimitives.Contains(pcbLayer.V7_LayerID().ID);
        }

        /// <summary>
        /// Unregisters every primitive indexed under the layer's V7 id. The index comes from
        /// InitMapping, so it describes the board before this export. A layer with no index entry
        /// is left as it is.
        /// </summary>
        private void DeletePrimitivesFromPcbLayer(IPCB_LayerObject pcbLayer)
        {
            uint v7Id = pcbLayer.V7_LayerID().ID;
            if (!primitivesByLayer.ContainsKey(v7Id))
            {
                return;
            }
            foreach (var primitive in primitivesByLayer[v7Id])
            {
                PcbBoard.CancelPrimaryWarehouseRegistration(primitive);
            }
        }

        /// <summary>
        /// Export all physical layers to pcb
        /// </summary>
        private void WriteAllLayers()
        {
            // Throws if the master stack lacks the IPCB_MasterLayerStack2 interface, before any
            // layer is created.
            var pcbMasterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (pcbMasterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            // process only physical layers
            foreach (var layer in Stackup.DefaultStack.Layers)
            {
                Basic.TV7_Layer v7_Layer;
                // Stackup layers without a mapped PCB id get no PCB layer at all.
                if (V7MappedLayerFromLayer(layer, out v7_Layer))
                {
                    // Layers are visited in default-stack order and each is inserted at the
                    // bottom, so the PCB stack ends up in the same top-to-bottom order.
                    var pcbLayer = AddPcbLayerInMasterStack(pcbMasterStack, layer.Id, v7_Layer);
                    ExportLayerProperties(pcbLayer, layer);

                    // Needs the PCB substacks created by ExportLayerStacks; a substack not found
                    // by id is skipped.
                    EnableLayerOnSubstacks(pcbMasterStack, layer, pcbLayer);
                }
            }
        }

        /// <summary>
        /// Copies each unmanaged stack's own enabled state for this layer onto the matching PCB
        /// substack. The indexer expects every unmanaged stack to contain a layer with the default
        /// stack layer's id.
        /// </summary>
        private void EnableLayerOnSubstacks(IPCB_MasterLayerStack2 pcbMasterStack, ILayer layer, IPCB_LayerObject pcbLayer)
        {
            foreach (var substack in Stackup.Stacks.Where(x => !x.IsManaged))
            {
                var pcbSubstack = GetPCBSubstackById(substack.Id.ToPCBString());
                if (pcbSubstack != null)
                {
                    if (substack.Layers[layer.Id].IsEnabled)
                    {
                        pcbMasterStack.EnableLayer(pcbSubstack, pcbLayer);
                    }
                    else
                    {
                        pcbMasterStack.DisableLayer(pcbSubstack, pcbLayer);
                    }
                }
            }
        }

        /// <summary>
        /// Add new pcb layer with needed v7 type
        /// </summary>
        private IPCB_LayerObject2 AddPcbLayerInMasterStack(IPCB_MasterLayerStack2 pcbMasterStack, Guid guid, TV7_Layer v7_Layer)
        {
            // The stackup layer's GUID becomes the PCB layer id. The next export's GUID lookups in
            // GetPcbLayersDictionary and GetPcbLayersWithPrimitivesNotMapped rely on this id to
            // find the layer again.
            IPCB_LayerObject pcbLayerObject = pcbMasterStack.CreateLayerWithId(v7_Layer, guid.ToPCBString());

            // A created layer that is not a physical layer stops the export with an exception
            // before it is inserted.
            if (!(pcbLayerObject is IPCB_PhysicalLayer2))
            {
                throw new Exception("IPCB_PhysicalLayer2 interface is not supported");
            }

            pcbMasterStack.InsertOnBottom(pcbLayerObject);

            return pcbLayerObject as IPCB_LayerObject2;
        }

        /// <summary>
        /// Convert the layer to his pcb layer
        /// </summary>
        private bool V7MappedLayerFromLayer(ILayer layer, out Basic.TV7_Layer v7_Layer)
        {
            // Looks up the mapping entry by stackup layer id. A missing entry and an entry holding
            // the no-layer id both return false, with v7_Layer set to the no-layer id.
            v7_Layer = LsmToPcbStackupMapping.LayerMapping.Dictionary.GetOrDefault(layer.Id)?.NewPcbLayerId ??
                       V7_Layer.NoLayer().Data;

            return !v7_Layer.Equals(V7_Layer.NoLayer().Data);
        }

        /// <summary>
        /// The type checks are independent, so a PCB layer that implements several interfaces gets
        /// every applicable group of properties. Name, additive flag and resistivity are written
        /// for every physical layer.
        /// </summary>
        private void ExportLayerProperties(IPCB_LayerObject pcbLayer, ILayer layer)
        {
            var pcbPhysicalLayer2 = pcbLayer as IPCB_PhysicalLayer2;
            if (!(pcbLayer is IPCB_PhysicalLayer2))
            {
                throw new Exception("IPCB_PhysicalLayer2 interface is not supported");
            }

            pcbPhysicalLayer2.SetState_LayerName(layer.Name);

            if (pcbLayer is IPCB_DielectricLayer pcbDielLayer)
            {
                //Isolation Core/Prepreg
                if (layer.IsIsolationCore())
                {
                    // Only isolation cores and prepregs set a dielectric type here; other
                    // dielectric layers keep the type the PCB layer already has.
                    pcbDielLayer.SetState_DielectricType(TDielectricType.eDielectric_Core);
                }
                else if (layer.IsIsolationPrepreg())
                {
                    pcbDielLayer.SetState_DielectricType(TDielectricType.eDielectric_Prepreg);
                }

                // The helpers return 0 for an absent property and null for an absent material, so
                // a layer without a thickness is written with zero height.
                int height = GetPCBCoordLayerProp(layer, "Thickness");
                string material = GetLayerMaterialProp(layer);
                double e = GetDoubleLayerProp(layer, "DielectricConstant");
                double lossP = GetDoubleLayerProp(layer, "LossTangent");

                pcbDielLayer.SetState_DielectricHeight(height);
                pcbDielLayer.SetState_DielectricMaterial(material);
                pcbDielLayer.SetState_DielectricConstant(e);
                pcbDielLayer.SetState_DielectricLossTangent(lossP);
            }
            
            if (pcbLayer is IPCB_ElectricalLayer pcbElectricalLayer2)
            {
                int thickness = GetPCBCoordLayerProp(layer, "Thickness");
                pcbElectricalLayer2.SetState_CopperThickness(thickness);
            }

            if (pcbLayer is IPCB_ElectricalLayer2 pcbInternalPlane)
            {
                int copperOrientation = GetIntLayerProp(layer, "CopperOrientation");
                // The int is narrowed to a byte before the enum cast. In an unchecked context only
                // the low eight bits survive, for example 258 becomes 2.
                pcbInternalPlane.SetState_CopperOrientation((TCopperOrientation)(byte)copperOrientation);
            }

            if (pcbLayer is IPCB_SignalLayer pcbSignalLayer)
            {
                int componentPlacement = GetIntLayerProp(layer, "ComponentPlacement");
                pcbSignalLayer.SetState_ComponentPlacement((TComponentPlacementType)(byte)componentPlacement);
            }

            if (pcbLayer is IPCB_InternalPlane pcbInternalPlane3)
            {
                int pullbackDistance = GetPCBCoordLayerProp(layer, "PullbackDistance");
                pcbInternalPlane3.SetState_PullBackDistance(pullbackDistance);
            }

            if (pcbLayer is IPCB_SolderMaskLayer pcbSolderMaskLayer)
            {
                // A layer the stackup marks as bikini coverlay gets that dielectric type; every
                // other solder mask layer is typed as plain solder mask.
                pcbSolderMaskLayer.SetState_DielectricType(layer.IsBikiniCoverlay() ? TDielectricType.eDielectric_BikiniCoverlay : TDielectricType.eDielectric_SolderMask);

                int expansion = GetPCBCoordLayerProp(layer, "CoverlayExpansion");
                pcbSolderMaskLayer.SetState_SetExpansion(expansion);
            }

            // PE layers are marked additive. Non-conductive PE layers get int.MaxValue,
            // 2147483647, as resistivity. All other layers are written as non-additive with zero
            // resistivity.
            bool IsAdditiveLayer = false;
            double ElectricalResistivity = 0.0;
            if (layer.IsPELayer())
            {
                IsAdditiveLayer = true;
                if (layer.IsPENonConductiveLayer())
                {
                    ElectricalResistivity = int.MaxValue;
                }
            }
            pcbPhysicalLayer2.SetIsAdditiveLayer(IsAdditiveLayer);
            pcbPhysicalLayer2.SetElectricalResistivity(ElectricalResistivity);
        }

        /// <summary>
        /// An absent property yields 0. Otherwise the value is converted to LengthValue with
        /// Convert.ChangeType, which throws if the value is neither a LengthValue nor convertible
        /// to one, and then expressed in PCB coordinates.
        /// </summary>
        private int GetPCBCoordLayerProp(ILayer layer, string propName)
        {
            var propValue = layer.Properties.GetOrDefault(propName);
            if (propValue == null)
            {
                return 0;
            }

            return ((LengthValue)Convert.ChangeType(propValue, typeof(LengthValue))).ToPCBCoords();
        }

        /// <summary>
        /// An absent property yields 0. A value that cannot be converted to double throws, which
        /// aborts the export.
        /// </summary>
        private double GetDoubleLayerProp(ILayer layer, string propName)
        {
            var propValue = layer.Properties.GetOrDefault(propName);
            if (propValue == null)
            {
                return 0;
            }

            return (double)Convert.ChangeType(propValue, typeof(double));
        }

        /// <summary>
        /// An absent property yields 0. A value that cannot be converted to int throws.
        /// </summary>
        private int GetIntLayerProp(ILayer layer, string propName)
        {
            var value = layer.Properties.GetOrDefault(propName);
            if (value == null)
            {
                return 0;
            }

            return (int)Convert.ChangeType(value, typeof(int));
        }

        private string GetLayerMaterialProp(ILayer layer)
        {
            // Returns null when the layer has no material property; ToString is used for any other
            // value.
            return layer.Properties.GetOrDefault("Material")?.ToString();
        }

        /// <summary>
        /// Works in two phases: every move is planned against the primitives' current layers, then
        /// all moves are applied. With the mappings A to B and B to A, primitives from A end on B
        /// and those from B on A. Moving at once would send A's primitives to B and then back to A.
        /// Only board primitives are scanned; union items are not.
        /// </summary>
        private void MovePrimitivesToNewLayers()
        {
            var actionItems = new List<Tuple<Basic.TV7_Layer, IPCB_Primitive, Action<IPCB_Primitive, Basic.TV7_Layer>>>();

            foreach (var layerMap in LsmToPcbStackupMapping.LayerMapping)
            {
                // Stackup layers that had no PCB layer before have nothing to move.
                if (layerMap.OldPcbLayerId.Equals(V7_Layer.NoLayer().Data))
                {
                    continue;
                }

                // There is no need to move primitives from one layer to the same layer.
                if (layerMap.OldPcbLayerId.Equals(layerMap.NewPcbLayerId))
                {
                    continue;
                }

                foreach (var pcbPrimitive in PcbBoard.GetPrimitives())
                {
                    var moveAction = MoveToLayerAction(pcbPrimitive, layerMap.OldPcbLayerId);
                    if (moveAction != null)
                    {
                        var actionItem = new Tuple<Basic.TV7_Layer, IPCB_Primitive, Action<IPCB_Primitive, Basic.TV7_Layer>>(layerMap.NewPcbLayerId, pcbPrimitive, moveAction);
                        actionItems.Add(actionItem);
                    }
                }
            }

            foreach (var actionItem in actionItems)
            {
                var primitive = actionItem.Item2;
                var moveAction = actionItem.Item3;

                // Each primitive is wrapped in its own BeginModify and EndModify while its layer
                // changes.
                primitive.BeginModify();
                moveAction(primitive, actionItem.Item1);
                primitive.EndModify();
            }
        }

        /// <summary>
        /// Get a function that will set v7layer for pcblayer in primitive only if they matched
        /// </summary>
        private Action<IPCB_Primitive, Basic.TV7_Layer> MoveToLayerAction(IPCB_Primitive pcbPrimitive, Basic.TV7_Layer oldLayerId)
        {
            if (pcbPrimitive.GetState_ObjectID() == TObjectId.eViaObject)
            {
                var via = pcbPrimitive as IPCB_Via2;
                if (via != null)
                {
                    if (via.GetState_LowLayer().Equals(oldLayerId))
                    {
                        return (primitive, layer) => ((IPCB_Via2)primitive).SetState_LowLayer(layer);
                    }
                    if (via.GetState_HighLayer().Equals(oldLayerId))
                    {
                        return (primitive, layer) => ((IPCB_Via2)primitive).SetState_HighLayer(layer);
                    }
                }
            }

            if (pcbPrimitive.GetState_V7Layer().Equals(oldLayerId))
            {
                return (primitive, layer) => primitive.SetState_V7Layer(layer);
            }
            return null;
        }

        /// <summary>
        /// Runs the split-plane and pullback clean-up over the set of all signal layers.
        /// </summary>
        private void ClearInvalidPrimitivesOnSignalLayers()
        {
            var signalLayers = GlobalVars.PCBServer.LayerSet().SignalLayers();
            ClearSplitPlanesOnLayers(signalLayers);
            ClearPullbacksOnLayers(signalLayers);
        }

        /// <summary>
        /// Does nothing without a board outline. The pullbacks are copied into an array first, so
        /// removing them from the outline and the board does not change the collection being looped
        /// over.
        /// </summary>
        private void ClearPullbacksOnLayers(IPCB_LayerSet layerSet)
        {
            var boardOutline = PcbBoard.GetState_BoardOutline();
            if (boardOutline == null)
            {
                return;
            }

            var pullbackPrimitives = boardOutline.GetPullbackPrimitives(layerSet).ToArray();
            foreach (var pullbackPrimitive in pullbackPrimitives)
            {
                boardOutline.RemovePCBObject(pullbackPrimitive);
                PcbBoard.RemovePCBObject(pullbackPrimitive);
            }
        }

        /// <summary>
        /// Every substack whose electrical-layer iterator yields nothing gets the top layer
        /// enabled, so no substack is left without a conductive layer. Throws if the master stack
        /// has no top layer at all.
        /// </summary>
        private void FixSubstacksWithDisabledConductiveLayers()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            IPCB_LayerObject topLayer = masterStack.FindLayerInStackById(V7_Layer.TopLayer().ID);
            if (topLayer == null)
            {
                throw new Exception("Board layer stack does not contain top layer");
            }

            for (int i = 0; i < masterStack.SubstackCount(); i++)
            {
                var substack = masterStack.GetState_Substacks(i);
                
                IPCB_LayerObjectIterator electricalLayerIterator = substack.Iterator();
                electricalLayerIterator.AddFilter_ElectricalLayers();
                electricalLayerIterator.SetBeforeFirst();
                if (!electricalLayerIterator.Next())
                {
                    masterStack.EnableLayer(substack, topLayer);
                }
            }
        }

        /// <summary>
        /// A paste layer is added only on a side that has a solder mask layer but no paste layer.
        /// The top paste goes on top of the stack and the bottom paste on the bottom. Each new
        /// paste layer is enabled on every PCB substack, not only those from the stackup.
        /// </summary>
        private void InsertPasteMaskLayersIfNeeded()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            var topPasteLayer = masterStack.FindLayerInStackById(V7_Layer.TopPaste().ID);
            var topSolderLayer = masterStack.FindLayerInStackById(V7_Layer.TopSolder().ID);
            if (topPasteLayer == null && topSolderLayer != null)
            {
                topPasteLayer = masterStack.CreateLayer(V7_Layer.TopPaste().Data);
                masterStack.InsertOnTop(topPasteLayer);
                EnablePcbLayerOnAllSubstacks(topPasteLayer, true);
            }

            var bottomPasteLayer = masterStack.FindLayerInStackById(V7_Layer.BottomPaste().ID);
            var bottomSolderLayer = masterStack.FindLayerInStackById(V7_Layer.BottomSolder().ID);
            if (bottomPasteLayer == null && bottomSolderLayer != null)
            {
                bottomPasteLayer = masterStack.CreateLayer(V7_Layer.BottomPaste().Data);
                masterStack.InsertOnBottom(bottomPasteLayer);
                EnablePcbLayerOnAllSubstacks(bottomPasteLayer, true);
            }
        }

        /// <summary>
        /// Enables or disables the layer on every substack of the master stack, whether or not it
        /// came from the stackup.
        /// </summary>
        private void EnablePcbLayerOnAllSubstacks(IPCB_LayerObject pcbLayer, bool isEnabled)
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            for (int i = 0; i < masterStack.SubstackCount(); i++)
            {
                var substack = masterStack.GetState_Substacks(i);
                if (isEnabled)
                {
                    masterStack.EnableLayer(substack, pcbLayer);
                }
                else
                {
                    masterStack.DisableLayer(substack, pcbLayer);
                }
            }
        }

        /// <summary>
        /// All existing drill pairs are removed first, backwards so that deleting index i does not
        /// shift the rest, and each is detached from its substacks before deletion. Pairs are then
        /// rebuilt from spans that have both ends and no validation errors. ExportDrillSpans runs
        /// afterwards, so its back-drill pairs survive this clearing.
        /// </summary>
        private void ExportViaSpans()
        {
            for (int i = PcbBoard.GetState_DrillLayerPairsCount() - 1; i >= 0; i--)
            {
                PcbBoard.GetState_LayerPair(i).DeleteFromAllSubstacks();
                PcbBoard.DeleteLayerPair(i);
            }

            int created = 0;
            int hasMicroVias = 0;
            foreach (var layerStack in Stackup.Stacks.Where(x => !x.IsManaged))
            {
                var pcbSubStack = GetPCBSubstackById(layerStack.Id.ToPCBString());
                foreach (var span in layerStack.ViaSpans.Where(x => x.StartLayerId.HasValue && x.StopLayerId.HasValue))
                {
                    if (IsObjectValid(span))
                    {
                        ExportViaSpan(pcbSubStack, span.StartLayerId.Value, span.StopLayerId.Value, span.Type, Document.StackupInfoService.GetViaSpanAutoName(span.ViaSpanId, LayerSpanAutoNameType.OriginalStackup));
                        // With more than three electric layers, a symmetric span also gets a
                        // mirrored pair. Its end layers come from ElectricLayers.MirrorLayers,
                        // which writes back into startLayer and stopLayer.
                        if (span.IsSymmetric && ElectricLayers.Count > 3)
                        {
                            var startLayer = Stackup.DefaultStack.Layers[span.StartLayerId.Value];
                            var stopLayer = Stackup.DefaultStack.Layers[span.StopLayerId.Value];
                            ElectricLayers.MirrorLayers(ref startLayer, ref stopLayer);
                            ExportViaSpan(pcbSubStack, startLayer.Id, stopLayer.Id, span.Type, Document.StackupInfoService.GetViaSpanAutoName(span.ViaSpanId, LayerSpanAutoNameType.MirroredStackup));
                        }

                        if (span.Type == ViaSpanType.Micro || span.Type == ViaSpanType.BlindMicro)
                        {
                            hasMicroVias++;
                        }

                        // Counted once per span even when a mirrored pair is also created. The
                        // microvia counter only feeds the yes/no analytics value.
                        created++;
                    }
                }
            }

            AnalyticsMonitor.TrackValue("Count.DrillPairs", created);
            AnalyticsMonitor.TrackValueBoolean("mVia", hasMicroVias > 0);
        }

        /// <summary>
        /// Checks that both end layers have mapped PCB ids and throws with their names if not. The
        /// pair itself is created by ExportDrillSpan with the drill pair type derived from the via
        /// type.
        /// </summary>
        private void ExportViaSpan(IPCB_LayerStack pcbSubStack, Guid startLayerId, Guid stopLayerId, ViaSpanType viaType, string viaSpanName)
        {
            ILayer startLS = Stackup.DefaultStack.Layers[startLayerId];
            ILayer stopLS = Stackup.DefaultStack.Layers[stopLayerId];
            TV7_Layer v7_l1;
            TV7_Layer v7_l2;
            if (!V7MappedLayerFromLayer(startLS, out v7_l1) ||
                !V7MappedLayerFromLayer(stopLS, out v7_l2))
            {
                throw new Exception("Wrong via span layers " + startLS.Name + "-" + stopLS.Name);
            }

            ExportDrillSpan(pcbSubStack, startLayerId, stopLayerId, GetDrillLayerPairTypeForViaType(viaType));
        }

        /// <summary>
        /// Builds a temporary span record so the naming service can produce the auto name of a span
        /// with these ends in the default stack.
        /// </summary>
        private string GenerateViaSpanName(ViaSpanType viaType, Guid firstLayerId, Guid lastLayerId)
        {
            ViaSpanData viaSpanData = new ViaSpanData
            {
                Type = viaType,
                StartLayerId = firstLayerId,
                StopLayerId = lastLayerId
            };

            return Document.StackupInfoService.GetViaSpanAutoName(Stackup.DefaultStack.Id, viaSpanData, LayerSpanAutoNameType.OriginalStackup);
        }

        /// <summary>
        /// Translates each supported via span type into a PCB via type. Any other value throws,
        /// naming the type.
        /// </summary>
        private TViaType GetPcbViaTypeForViaType(ViaSpanType viaType)
        {
            switch (viaType)
            {
                case ViaSpanType.Through:
                    return TViaType.eMechanicalVia;
                case ViaSpanType.Blind:
                    return TViaType.eBlindAndBuriedVia;
                case ViaSpanType.BlindSingleProcessed:
                    return TViaType.eSingleLayerMode;
                case ViaSpanType.Micro:
                    return TViaType.eMicroVia;
                case ViaSpanType.BlindMicro:
                    return TViaType.eNestedMicroVia;
                default:
                    throw new Exception($"Unsupported via type {viaType}");
            }
        }

        /// <summary>
        /// Through, Blind and BlindSingleProcessed give a regular pair type; every other via span
        /// type, Micro and BlindMicro included, gives the mechanical pair type.
        /// </summary>
        private TDrillLayerPairType GetDrillLayerPairTypeForViaType(ViaSpanType viaType)
        {
            if (viaType == ViaSpanType.Through ||
                viaType == ViaSpanType.Blind ||
                viaType == ViaSpanType.BlindSingleProcessed)
            {
                return TDrillLayerPairType.eRegularLayerPairType;
            }

            return TDrillLayerPairType.eMechanicalLayerPairType;
        }

        /// <summary>
        /// Matches the same three types that GetDrillLayerPairTypeForViaType treats as regular.
        /// </summary>
        private bool IsRegularViaType(ViaSpanType viaType)
        {
            return viaType == ViaSpanType.Through ||
                   viaType == ViaSpanType.Blind ||
                   viaType == ViaSpanType.BlindSingleProcessed;
        }

        /// <summary>
        /// Only back-drill spans that have both ends and no validation errors are exported.
        /// Symmetric spans are mirrored under the same three-electric-layer threshold as via spans.
        /// </summary>
        private void ExportDrillSpans()
        {
            int created = 0;
            foreach (var layerStack in Stackup.Stacks.Where(x => !x.IsManaged))
            {
                var pcbSubStack = GetPCBSubstackById(layerStack.Id.ToPCBString());
                foreach (var span in layerStack.DrillSpans.Where(x => x.StartLayerId.HasValue && x.StopLayerId.HasValue && x.Type == DrillSpanType.BackDrill))
                {
                    if (IsObjectValid(span))
                    {
                        ExportDrillSpan(pcbSubStack, span.StartLayerId.Value, span.StopLayerId.Value, TDrillLayerPairType.eBackDrillLayerPairType);
                        if (span.IsSymmetric && ElectricLayers.Count > 3)
                        {
                            var startLayer = Stackup.DefaultStack.Layers[span.StartLayerId.Value];
                            var stopLayer = Stackup.DefaultStack.Layers[span.StopLayerId.Value];
                            ElectricLayers.MirrorLayers(ref startLayer, ref stopLayer);
                            ExportDrillSpan(pcbSubStack, startLayer.Id, stopLayer.Id, TDrillLayerPairType.eBackDrillLayerPairType);
                        }

                        created++;
                    }
                }
            }

            AnalyticsMonitor.TrackValueBoolean("BackDrill", created > 0);
        }

        /// <summary>
        /// True only when the start layer sits strictly before the stop layer in default-stack
        /// order; the same id for both gives false.
        /// </summary>
        private bool LayersInStackOrder(Guid startLayerId, Guid stopLayerId)
        {
            return Stackup.DefaultStack.Layers.IndexByKey(startLayerId) <
                   Stackup.DefaultStack.Layers.IndexByKey(stopLayerId);
        }

        /// <summary>
        /// Both ends must have mapped PCB ids, otherwise it throws with the layer names. The new
        /// pair is attached only to the given substack, identified by its upper-cased id, so
        /// pcbSubStack must not be null.
        /// </summary>
        private void ExportDrillSpan(IPCB_LayerStack pcbSubStack, Guid startLayerId, Guid stopLayerId, TDrillLayerPairType drillPairType)
        {
            ILayer startLS = Stackup.DefaultStack.Layers[startLayerId];
            ILayer stopLS = Stackup.DefaultStack.Layers[stopLayerId];
            TV7_Layer v7_l1;
            TV7_Layer v7_l2;
            if (!V7MappedLayerFromLayer(startLS, out v7_l1) ||
                !V7MappedLayerFromLayer(stopLS, out v7_l2))
            {
                throw new Exception("Wrong drill pair layers " + startLS.Name + "-" + stopLS.Name);
            }

            var drillPair = PcbBoard.AddLayerPairEx(
                v7_l1,
                v7_l2,
                drillPairType);
            drillPair.AddToSubstack(pcbSubStack.Id()?.ToUpperInvariant());
        }

        /// <summary>
        /// Order matters: profiles absent from the stackup are deleted, the rest are created or
        /// updated, and only then are DRC rules unlinked and updated against the final profile set.
        /// </summary>
        private void ExportImpedanceProfiles()
        {
            DeleteUnusedImpedanceProfiles();
            CreateOrUpdateImpedanceProfiles();
            UnlinkRemovedProfilesFromDRCRules();
            UpdateDRCRules();
        }

        private void DeleteUnusedImpedanceProfiles()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            // Runs backwards so that removing profile i does not shift the profiles still to be
            // checked. Membership is decided by the GUID parsed from the PCB profile id.
            for (int i = masterStack.GetImpedanceProfileCount() - 1; i >= 0; i--)
            {
                var pcbProfile = masterStack.GetImpedanceProfileByIndex(i);
                var profileGuid = pcbProfile.GetState_ID().ToGuid();
                if (!Stackup.ImpedanceProfiles.ContainsKey(profileGuid))
                {
                    masterStack.RemoveImpedanceProfile(pcbProfile);
                }
            }
        }

        /// <summary>
        /// Reuses the PCB profile with the stackup profile's id or creates one. It writes the
        /// profile fields, then adds a trace impedance for each qualifying transmission line of the
        /// profile, and finally removes trace impedances that no longer match a line.
        /// </summary>
        private void CreateOrUpdateImpedanceProfiles()
        {
            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;
            if (masterStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            bool isSimpleCalculatorUsed = false;

            foreach (var impedanceProfile in Stackup.ImpedanceProfiles)
            {
                var pcbProfile = masterStack.GetImpedanceProfileById(impedanceProfile.Id.ToPCBString());
                if (pcbProfile == null)
                {
                    pcbProfile = masterStack.CreateImpedanceProfileWithId(impedanceProfile.Id.ToPCBString());
                }

                pcbProfile.SetState_Name(impedanceProfile.CustomName);
                pcbProfile.SetState_DisplayName(Document.StackupInfoService.GetImpedanceProfileDisplayName(impedanceProfile.Id));
                // The four profile types become two flags: Differential and DifferentialCoplanar
                // set the diff-pair flag, and Coplanar and DifferentialCoplanar set the coplanar
                // flag.
                pcbProfile.SetState_IsDiffPair(impedanceProfile.Type == ImpedanceProfileType.Differential || impedanceProfile.Type == ImpedanceProfileType.DifferentialCoplanar);
                pcbProfile.SetState_IsCoplanar(impedanceProfile.Type == ImpedanceProfileType.Coplanar || impedanceProfile.Type == ImpedanceProfileType.DifferentialCoplanar);
                pcbProfile.SetState_Impedance(impedanceProfile.Impedance.ConvertTo(ElectricResistanceUnit.Ohm).Value);
                pcbProfile.SetState_ImpedanceTolerance(impedanceProfile.Tolerance.ConvertTo(RelativeUnit.Percent).Value);
                
                foreach (var transmissionLine in Stackup.TransmissionLines.Where(tl => tl.Id.ProfileId == impedanceProfile.Id))
                {
                    ILayerStack layerStack;
                    // Lines whose stack id is not in the stackup, or whose stack is managed, get
                    // no trace impedance.
                    if (Stackup.Stacks.TryGetByKey(transmissionLine.Id.StackId, out layerStack))
                    {
                        if (!layerStack.IsManaged)
                        {
                            // continue skips the whole transmission line, not just its reference,
                            // whenever a referenced layer has no mapping entry.
                            if (transmissionLine.TopRefLayerId != null && !LsmToPcbStackupMapping.LayerMapping.ContainsKey(transmissionLine.TopRefLayerId.Value))
                            {
                                // Skip Top reference layer from invalid stack
                                continue;
                            }

                            if (transmissionLine.BottomRefLayerId != null && !LsmToPcbStackupMapping.LayerMapping.ContainsKey(transmissionLine.BottomRefLayerId.Value))
                            {
                                // Skip Bottom reference layer from invalid stack
                                continue;
                            }

                            // The signal layer must be one of the default stack's electric layers.
                            // The mapping indexer below expects such a layer to have an entry.
                            if (ElectricLayers.Any(x =>
                            {
                                var xId = x.Id;
                                return xId.Equals(transmissionLine.Id.LayerId);
                            }))
                            {
                                Basic.TV7_Layer pcbLayerKey =
                                    LsmToPcbStackupMapping.LayerMapping[transmissionLine.Id.LayerId].NewPcbLayerId;
                                IPCB_LayerStack pcbSubstack = GetPCBSubstackById(transmissionLine.Id.StackId.ToPCBString());

                                IPCB_TraceImpedance pcbTrace = pcbProfile.CreateTraceImpedance(pcbSubstack, pcbLayerKey);

                                if (transmissionLine.TopRefLayerId.HasValue)
                                {
                                    Basic.TV7_Layer topRefPcbLayerKey =
                                        LsmToPcbStackupMapping.LayerMapping[transmissionLine.TopRefLayerId.Value].NewPcbLayerId;
                                    pcbTrace.SetState_RefTopLayer(topRefPcbLayerKey);
                                }
                                else
                                {
                                    // Lines without a reference layer write the no-layer id, so a
                                    // reference left on the PCB trace from an earlier export is
                                    // cleared.
                                    pcbTrace.SetState_RefTopLayer(V7_Layer.NoLayer().Data);
                                }

                                if (transmissionLine.BottomRefLayerId.HasValue)
                                {
                                    Basic.TV7_Layer bottomRefPcbLayerKey =
                                        LsmToPcbStackupMapping.LayerMapping[transmissionLine.BottomRefLayerId.Value].NewPcbLayerId;
                                    pcbTrace.SetState_RefBottomLayer(bottomRefPcbLayerKey);
                                }
                                else
                                {
                                    pcbTrace.SetState_RefBottomLayer(V7_Layer.NoLayer().Data);
                                }

                                pcbTrace.SetState_IsEnabled(transmissionLine.IsEnabled);
                                // A missing impedance error is written as 0 percent and a missing
                                // etch factor as 0.
                                pcbTrace.SetState_ImpedanceError((transmissionLine.ImpedanceError ?? RelativePercentValue.Zero).ConvertTo(RelativeUnit.Percent).Value);
                                pcbTrace.SetState_EtchFactor((double)(transmissionLine.EtchFactor ?? (DimensionlessValue)0d));
                                // Differential lines report their differential impedance and all
                                // others their single impedance. Missing electric parameters give
                                // 0 ohm.
                                if (transmissionLine.IsDifferential)
                                {
                                    pcbTrace.SetState_CalculatedImpedance((transmissionLine.ElectricParameters?.Zdif ?? ElectricResistanceValue.Zero).ConvertTo(ElectricResistanceUnit.Ohm).Value);
                                }
                                else
                                {
                                    pcbTrace.SetState_CalculatedImpedance((transmissionLine.ElectricParameters?.Z ?? ElectricResistanceValue.Zero).ConvertTo(ElectricResistanceUnit.Ohm).Value);
                                }

                                // Delay is written in nanoseconds per inch, or 0 when the line has
                                // no electric parameters.
                                pcbTrace.SetState_PropagationSpeed((transmissionLine.ElectricParameters?.TP ?? PropagationDelayValue.Zero).ConvertTo(PropagationDelayUnit.NsPerIn).Value);

                                // Non-coplanar lines always get clearance 0. Coplanar lines get
                                // their clearance to plane rounded with RoundPCBCoords(10), or 0
                                // when it is unset.
                                int pcbClearance = 0;
                                if (transmissionLine.IsCoplanar)
                                {
                                    pcbClearance = (transmissionLine.ClearanceToPlane ?? LengthValue.Zero).ToPCBCoords().RoundPCBCoords(10);
                                    pcbTrace.SetState_ClearanceToPlane(pcbClearance);
                                }
                                pcbTrace.SetState_ClearanceToPlane(pcbClearance);

                                pcbTrace.SetState_UseSolderMask(transmissionLine.UseSolderMask);

                                // Both solder mask thicknesses are rounded with RoundPCBCoords(10)
                                // and become 0 when the line leaves them unset.
                                int coatedHeight1 = (transmissionLine.CoatedHeight1 ?? LengthValue.Zero).ToPCBCoords().RoundPCBCoords(10);
                                pcbTrace.SetState_SolderMaskThicknessBetweenTraces(coatedHeight1);

                                int coatedHeight2 = (transmissionLine.CoatedHeight2 ?? LengthValue.Zero).ToPCBCoords().RoundPCBCoords(10);
                                pcbTrace.SetState_SolderMaskThicknessOnTopOfTraces(coatedHeight2);

                                // The min and max read back from the PCB trace are kept while they
                                // still bracket the width. Otherwise they collapse onto it, and a
                                // non-positive value always does. Example: width 500 with min 600
                                // and max 0 gives min 500 and max 500; min 400 with max 700 is
                                // kept.
                                var traceWidth = (transmissionLine.TraceWidth ?? LengthValue.Zero).ToPCBCoords().RoundPCBCoords(1);
                                var minTraceWidth = pcbTrace.GetState_TraceMinWidth().RoundPCBCoords(1);
                                var maxTraceWidth = pcbTrace.GetState_TraceMaxWidth().RoundPCBCoords(1);
                                if (minTraceWidth > traceWidth || minTraceWidth <= 0)
                                {
                                    minTraceWidth = traceWidth;
                                }

                                if (maxTraceWidth < traceWidth || maxTraceWidth <= 0)
                                {
                                    maxTraceWidth = traceWidth;
                                }

                                pcbTrace.SetState_TraceWidth(traceWidth);
                                pcbTrace.SetState_TraceMinWidth(minTraceWidth);
                                pcbTrace.SetState_TraceMaxWidth(maxTraceWidth);

                                // The gap follows the same rule as the width. A line without a gap
                                // writes gap 0 and min 0, while a positive max already on the PCB
                                // trace is kept.
                                var diffPairGap = (transmissionLine.TraceGap ?? LengthValue.Zero).ToPCBCoords().RoundPCBCoords(1);
                                var minDiffPairGap = pcbTrace.GetState_DiffPairMinGap().RoundPCBCoords(1);
                                var maxDiffPairGap = pcbTrace.GetState_DiffPairMaxGap().RoundPCBCoords(1);
                                if (minDiffPairGap > diffPairGap || minDiffPairGap <= 0)
                                {
                                    minDiffPairGap = diffPairGap;
                                }

                                if (maxDiffPairGap < diffPairGap || maxDiffPairGap <= 0)
                                {
                                    maxDiffPairGap = diffPairGap;
                                }

                                pcbTrace.SetState_DiffPairGap(diffPairGap);
                                pcbTrace.SetState_DiffPairMinGap(minDiffPairGap);
                                pcbTrace.SetState_DiffPairMaxGap(maxDiffPairGap);

                                // Once set it stays set. It becomes true the first time
                                // IsSimpleCalculatorUsed returns false for a line, and the
                                // analytics below then report Yes.
                                if (!isSimpleCalculatorUsed)
                                {
                                    isSimpleCalculatorUsed = !IsSimpleCalculatorUsed(transmissionLine, impedanceProfile);
                                }
                            }
                        }
                    }
                }

                // Runs after this profile's lines are processed, so only trace impedances with no
                // matching mapped layer or transmission line are removed.
                DeleteUnusedTraceImpedances(impedanceProfile);
            }

            var isSimpleMode = isSimpleCalculatorUsed ? "Yes" : "No";

            AnalyticsMonitor.TrackFeature($"ImpedanceProfile.Advanced.{isSimpleMode}");
            AnalyticsMonitor.TrackValue("Count.ImpedanceProfile.Single", Stackup.ImpedanceProfiles.Count(i => i.Type == ImpedanceProfileType.SingleEnded));
            AnalyticsMonitor.TrackValue("Count.ImpedanceProfile.Diff", Stackup.ImpedanceProfiles.Count(i => i.Type == ImpedanceProfileType.Differential));
            AnalyticsMonitor.TrackValue("Count.ImpedanceProfile.SingleCoplanar", Stackup.ImpedanceProfiles.Count(i => i.Type == ImpedanceProfileType.Coplanar));
            AnalyticsMonitor.TrackValue("Count.ImpedanceProfile.DiffCoplanar", Stackup.ImpedanceProfiles.Count(i => i.Type == ImpedanceProfileType.DifferentialCoplanar));
        }

        /// <summary>
        /// Returns false only for a single-ended or differential profile whose line has a
        /// configuration and an available calculator that rejects it. Every other case returns
        /// true. A configuration not in direct orientation is mirrored vertically; the mirror works
        /// on the result of Clone, so transmissionLine.TLConfig itself is untouched.
        /// </summary>
        private bool IsSimpleCalculatorUsed(ITransmissionLine transmissionLine, IImpedanceProfile impedanceProfile)
        {
            if (impedanceProfile.Type == ImpedanceProfileType.SingleEnded ||
                impedanceProfile.Type == ImpedanceProfileType.Differential)
            {
                if (transmissionLine.TLConfig == null)
                {
                    return true;
                }

                var tlConfig = transmissionLine.TLConfig.Clone();
                tlConfig = tlConfig.TraceOrientation != TLConductor.Orientation.Direct
                    ? tlConfig.MirrorV()
                    : tlConfig;
                var calculator = Document.ImpedanceCalculatorComponent?.GetCalculator();
                if (calculator == null)
                {
                    return true;
                }

                return calculator.IsConfigSupported(tlConfig);
            }

            return true;
        }

        /// <summary>
        /// Sets the target impedance to nominal minus tolerance for the minimum gap and plus
        /// tolerance for the maximum. Example: a 100 ohm differential profile at 10 percent gives
        /// Zo 50, so 45 for the minimum and 55 for the maximum. A 50 ohm single profile gives Z of
        /// 45 or 55. The reverse calculation runs with the outer clearances zeroed and returns the
        /// trace-to-trace clearance. Without a configuration it returns 0.
        /// </summary>
        private int ComputeDiffPairGapLimit(IImpedanceCalculator impedanceCalculator, IImpedanceProfile impedanceProfile, ITransmissionLine transmissionLine, bool minGap)
        {
            TLElectricParameters tlElectricParameters =
                transmissionLine.ElectricParameters?.Clone() ?? new TLElectricParameters();
            if (transmissionLine.IsDifferential)
            {
                var zDiffNominal = impedanceProfile.Impedance * 0.5;
                var zDiffTol = zDiffNominal * (impedanceProfile.Tolerance.Value / 100d);
                tlElectricParameters.Zo = minGap ? zDiffNominal - zDiffTol : zDiffNominal + zDiffTol;
            }
            else
            {
                var zSingleNominal = impedanceProfile.Impedance;
                var zSingleTol = zSingleNominal * (impedanceProfile.Tolerance.Value / 100d);
                tlElectricParameters.Z = minGap ? zSingleNominal - zSingleTol : zSingleNominal + zSingleTol;
            }

            if (transmissionLine.TLConfig == null)
            {
                return 0;
            }

            TLConfig tlConfig = transmissionLine.TLConfig.Clone();
            // First and Last expect at least one signal trace; an empty trace list throws here.
            tlConfig.SignalTraces.First().ClearanceRight = LengthValue.Zero;
            tlConfig.SignalTraces.Last().ClearanceLeft = LengthValue.Zero;
            impedanceCalculator.CalculateReverse(tlConfig, tlElectricParameters);
            return tlConfig.TraceToTraceClearance.ToPCBCoords();
        }

        /// <summary>
        /// Pairs targets the other way round from the gap limit: the minimum width uses nominal
        /// plus tolerance and the maximum uses nominal minus tolerance. Example: 50 ohm single at
        /// 10 percent gives 55 for the minimum width and 45 for the maximum. Base widths are zeroed
        /// before the reverse calculation, and the computed base width is returned in PCB
        /// coordinates, or 0 without a configuration.
        /// </summary>
        private int ComputeTraceWidthLimit(IImpedanceCalculator impedanceCalculator, IImpedanceProfile impedanceProfile, ITransmissionLine transmissionLine, bool minTraceWidth)
        {
            TLElectricParameters tlElectricParameters =
                transmissionLine.ElectricParameters?.Clone() ?? new TLElectricParameters();
            if (transmissionLine.IsDifferential)
            {
                var zDiffNominal = impedanceProfile.Impedance * 0.5;
                var zDiffTol = zDiffNominal * (impedanceProfile.Tolerance.Value / 100d);
                tlElectricParameters.Zo = minTraceWidth ? zDiffNominal + zDiffTol : zDiffNominal - zDiffTol;
            }
            else
            {
                var zSingleNominal = impedanceProfile.Impedance;
                var zSingleTol = zSingleNominal * (impedanceProfile.Tolerance.Value / 100d);
                tlElectricParameters.Z = minTraceWidth ? zSingleNominal + zSingleTol : zSingleNominal - zSingleTol;
            }

            if (transmissionLine.TLConfig == null)
            {
                return 0;
            }

            TLConfig tlConfig = transmissionLine.TLConfig.Clone();
            foreach (var t in tlConfig.SignalTraces)
            {
                t.BaseWidth = LengthValue.Zero;
            }
            impedanceCalculator.CalculateReverse(tlConfig, tlElectricParameters);
            return tlConfig.BaseTraceWidth.ToPCBCoords();
        }

        /// <summary>
        /// Walks the profile's trace impedances backwards so removals do not shift the rest. A
        /// trace is removed when no mapping entry has its layer's numeric id as new id, or when no
        /// transmission line exists for this profile, that layer and the trace's substack GUID. The
        /// PCB profile is expected to exist, as CreateOrUpdateImpedanceProfiles creates it first.
        /// </summary>
        private void DeleteUnusedTraceImpedances(IImpedanceProfile impedanceProfile)
        {
            var pcbProfile = (PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2).GetImpedanceProfileById(impedanceProfile.Id.ToPCBString());

            for (int i = pcbProfile.GetTraceImpedanceCount() - 1; i >= 0; i--)
            {
                var pcbTrace = pcbProfile.GetTraceImpedanceByIndex(i);
                var pcbLayer = pcbTrace.GetState_Layer();

                var layerId = LsmToPcbStackupMapping.LayerMapping.Where(x => x.NewPcbLayerId.ID == pcbLayer.ID)
                    .Select(x => x.LsmLayer).FirstOrDefault();
                if (layerId == null)
                {
                    pcbProfile.RemoveTraceImpedance(pcbTrace);
                    continue;
                }

                var stackGuid = pcbTrace.GetState_SubStack().Id().ToGuid();
                var transmissionLine =
                    Stackup.TransmissionLines.Dictionary.GetOrDefault(new TransmissionLineId(impedanceProfile.Id, layerId.Id, stackGuid));

                if (transmissionLine == null)
                {
                    pcbProfile.RemoveTraceImpedance(pcbTrace);
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns a profile id only for impedance-driven width or diff-pair routing rules, and
        /// null for all others. A rule that is both kinds is answered by its width constraint
        /// first.
        /// </summary>
        private string GetImpedanceProfileIdFromRule(IPCB_Primitive pcbRule)
        {
            var maxMinRule = pcbRule as IPCB_MaxMinWidthConstraint;
            if (maxMinRule != null)
            {
                if (maxMinRule.GetState_ImpedanceDriven())
                {
                    return maxMinRule.GetState_ImpedanceProfileId();
                }
            }

            var diffPairsRule = pcbRule as IPCB_DifferentialPairsRoutingRule;
            if (diffPairsRule != null)
            {
                if (diffPairsRule.GetState_ImpedanceDriven())
                {
                    return diffPairsRule.GetState_ImpedanceProfileId();
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the profile id on whichever of the two rule interfaces the rule implements,
        /// whether or not it is impedance-driven.
        /// </summary>
        private void ResetImpedanceProfileIdInRule(IPCB_Primitive pcbRule)
        {
            var maxMinRule = pcbRule as IPCB_MaxMinWidthConstraint;
            maxMinRule?.SetState_ImpedanceProfileId(null);

            var diffPairsRule = pcbRule as IPCB_DifferentialPairsRoutingRule;
            diffPairsRule?.SetState_ImpedanceProfileId(null);
        }

        private bool IsObjectValid(object obj)
        {
            // Only errors attached to this object block its export; other annotations do not.
            return !Document.ValidationResult.GetErrorsForTarget(obj).Any();
        }

        /// <summary>
        /// Swaps the system colors of the old and new PCB layers for every mapping entry that moved
        /// a layer, once per unordered pair. Example: entries 3 to 5 and 5 to 3 share the key
        /// (3,5), so the second is skipped and the colors stay swapped instead of swapping back.
        /// </summary>
        private void UpdateSystemLayerColors()
        {
            var pcbOptions = PcbServer.GetState_SystemOptions();

            // User can select adjacent as layer, both layers have a first index
            var uniqueLayers = new HashSet<Tuple<uint, uint>>();
            foreach (var layerMap in LsmToPcbStackupMapping.LayerMapping)
            {
                var uniqueKey = GetIdKey(layerMap.OldPcbLayerId.ID, layerMap.NewPcbLayerId.ID);

                if (!layerMap.OldPcbLayerId.Equals(V7_Layer.NoLayer().Data)
                    && !layerMap.OldPcbLayerId.Equals(layerMap.NewPcbLayerId)
                    && !uniqueLayers.Contains(uniqueKey))
                {
                    var oldColor = pcbOptions.GetState_LayerColors_V7(layerMap.OldPcbLayerId);
                    var newColor = pcbOptions.GetState_LayerColors_V7(layerMap.NewPcbLayerId);

                    pcbOptions.SetState_LayerColors_V7(layerMap.OldPcbLayerId, newColor);
                    pcbOptions.SetState_LayerColors_V7(layerMap.NewPcbLayerId, oldColor);

                    uniqueLayers.Add(uniqueKey);
                }
            }
        }

        /// <summary>
        /// Orders the two ids so the key does not depend on direction: (7,2) and (2,7) both give
        /// (2,7).
        /// </summary>
        private Tuple<uint, uint> GetIdKey(uint id1, uint id2)
        {
            return new Tuple<uint, uint>(Math.Min(id1, id2), Math.Max(id1, id2));
        }

        /// <summary>
        /// Overwrites the file with one tab-separated row per master-stack layer of any class,
        /// after a header and a blank line. The primitives column comes from the snapshot taken by
        /// the last InitMapping.
        /// </summary>
        private void DebugReportLayers(string reportFile)
        {
            string delimiter = "\t";

            var masterStack = PcbBoard.GetState_MasterStack() as IPCB_MasterLayerStack2;

            using (StreamWriter sw = new StreamWriter(reportFile, false, Encoding.UTF8))
            {
                sw.Write("LayerId");
                sw.Write(delimiter);
                sw.Write("LayerId Name");
                sw.Write(delimiter);
                sw.Write("Layer Name");
                sw.Write(delimiter);
                sw.Write("Has primitives");
                sw.WriteLine();
                sw.WriteLine();

                IPCB_LayerObjectIterator pcbLayerIterator = masterStack.Iterator();
                pcbLayerIterator.SetBeforeFirst();
                while (pcbLayerIterator.Next())
                {
                    var pcbLayer = pcbLayerIterator.LayerObject() as IPCB_LayerObject2;
                    if (pcbLayer != null)
                    {
                        sw.Write(pcbLayer.V7_LayerID().ID);
                        sw.Write(delimiter);

                        var v7Layer = new V7_Layer(pcbLayer.V7_LayerID());

                        sw.Write(GetV7_LayerName(v7Layer));
                        sw.Write(delimiter);
                        sw.Write(pcbLayer.GetState_LayerName());
                        sw.Write(delimiter);
                        sw.Write(PcbLayerHasPrimitives(pcbLayer));
                        sw.WriteLine();
                    }
                }
            }
        }

        /// <summary>
        /// Every dielectric layer gets the same name, so names alone cannot tell dielectrics apart;
        /// all other layers use the V7 layer's ToString.
        /// </summary>
        private string GetV7_LayerName(V7_Layer v7_Layer)
        {
            if (v7_Layer.IsDielectricLayer())
            {
                return "Dielectric";
            }
            return v7_Layer.ToString();
        }
    }
}
