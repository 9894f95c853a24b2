/*
 * Builds a layer stack manager stackup document from a PCB board reached through the host interop
 * interfaces. Import makes a new mapping and a new document on each call. It then runs its steps
 * in a fixed order: stackup-wide settings, layer stacks, master-stack layers, the electrical layer
 * list, per-stack sublayers, drill pairs and impedance profiles. Later steps read state that
 * earlier ones leave behind. PcbToLsmStackupMapping pairs PCB stacks and layers with the created
 * data, DefaultStack receives the imported layers, and ElectricLayers drives via classification
 * and mirroring. The overload taking ImportSettings can skip drill pairs and impedance profiles,
 * and it returns the mapping to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Data.Dimensional;

using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.LayerSchema;

// using PCB = Melnotro.PCB.Mapping; (host interop namespace of this name is the global one)
// using PCBInterfaces = Melnotro.PCB.Mapping.Interfaces; (host interop namespace of this name is the global one)

using Melnotro.ExtensibleLibraries;
// using RT_PCB = PCBAPI.RT_PCB; (host interop namespace of this name is the global one)
using System.Diagnostics;
// using Melnotro.Dxp.Interfaces.PCB; (host interop namespace of this name is the global one)
using Basic;
using Melnotro.LayerStackManager;
using Melnotro.Infrastructure.Interfaces;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Module.DxpIntegration;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    internal partial class PcbStackupImporter
    {
        /// <summary>
        /// Only stores the board and the metadata source. No board state is read until Import runs.
        /// </summary>
        public PcbStackupImporter(PCBInterfaces.IPCB_Board4 pcbBoard, ITypeMetadataSource metadataSource)
        {
            PcbBoard = pcbBoard;
            MetadataSource = metadataSource;
        }

        PCBInterfaces.IPCB_Board4 PcbBoard { get; }
        ITypeMetadataSource MetadataSource { get; }
        /// <summary>
        /// Replaced at the start of every Import. It collects stack pairs (PCB stack to
        /// LayerStackData) and layer pairs (V7 layer to LayerData plus type id), and every later
        /// import step looks data up through it.
        /// </summary>
        PcbToLsmStackupMapping PcbToLsmStackupMapping { get; set; }

        /// <summary>
        /// Stackup dereferences DocumentData, so it can only be used after Import has assigned a
        /// new document.
        /// </summary>
        StackupDocumentData DocumentData { get; set; }
        StackupData Stackup => DocumentData.Stackup;
        /// <summary>
        /// Set by ImportLayerStacks. ImportLayer adds every recognised layer to this stack, and
        /// ImportSublayers treats it apart from the other stacks.
        /// </summary>
        LayerStackData DefaultStack { get; set; }
        /// <summary>
        /// Holds the default-stack LayerData of electrical types, in the order the layer mapping
        /// enumerates them. GetViaTypeFromLayers treats the first and last entries as the outer
        /// layers, and IsSingleLayerSpan uses positions in this list.
        /// </summary>
        IList<LayerData> ElectricLayers { get; set; }

        public IStackupDocumentData Import()
        {
            AnalyticsMonitor.TrackFeature("Actions.LoadStack");

            // Fresh objects on each call keep the results of an earlier import out of this one.
            PcbToLsmStackupMapping = new PcbToLsmStackupMapping();
            DocumentData = new StackupDocumentData { Stackup = new StackupData() };

            ImportStackup();
            // Must run before ImportLayers, because ImportLayer adds each layer to DefaultStack,
            // which is assigned here.
            ImportLayerStacks();
            ImportLayers();
            // Built only after every layer is mapped and before drill pairs are imported, since
            // via types and mirrored-span lookups depend on it.
            this.ElectricLayers = this.PcbToLsmStackupMapping.LayerMapping.Where(map => map.LsmLayerTypeId.IsElectricalLayerTypeId()).Select(map => map.LsmDefaultLayer).ToList();
            // Needs both the stack mapping and the layer mapping to mark, per stack, which layers
            // are enabled.
            ImportSublayers();
            ImportDrillPairs();
            ImportImpedanceProfiles();

            return DocumentData;
        }

        public IStackupDocumentData Import(ImportSettings settings, out PcbToLsmStackupMapping mapping)
        {
            AnalyticsMonitor.TrackFeature("Actions.LoadStack");

            this.PcbToLsmStackupMapping = new PcbToLsmStackupMapping();
            this.DocumentData = new StackupDocumentData { Stackup = new StackupData() };

            ImportStackup();
            ImportLayerStacks();
            ImportLayers();
            this.ElectricLayers = this.PcbToLsmStackupMapping.LayerMapping.Where(map => map.LsmLayerTypeId.IsElectricalLayerTypeId()).Select(map => map.LsmDefaultLayer).ToList();
            ImportSublayers();

            // Unlike the parameterless Import, drill pairs and impedance profiles are imported
            // only when the settings ask for them.
            if (settings.ImportDrillPairs)
                ImportDrillPairs();

            if (settings.ImportImpedanceProfiles)
                ImportImpedanceProfiles();

            // Hands out the same mapping instance the import filled, so the caller can relate PCB
            // stacks and layers to the returned data.
            mapping = this.PcbToLsmStackupMapping;
            return DocumentData;
        }

        #region Stackup

        void ImportStackup()
        {
            // A board that does not implement the printed electronics interface, or reports false,
            // is imported as an ordinary PCB stackup.
            var printedElectronics = PcbBoard as RT_PCB.IPCB_PrintedElectronics;
            if (printedElectronics != null && printedElectronics.IsPrintedElectronics())
            {
                DocumentData.Stackup.Type = StackupType.PE;
            }
            else
            {
                DocumentData.Stackup.Type = StackupType.PCB;
            }

            // The roughness model and its two factors are fixed defaults (2 % and 0.1 µm). They
            // are not read from the board.
            DocumentData.Stackup.RoughnessModelType = RoughnessModelType.GroundedPlanesRoughness;
            DocumentData.Stackup.RoughnessFactorModelRF = new RelativePercentValue(2.0);
            DocumentData.Stackup.RoughnessFactorModelSR = new LengthValue(0.1, LengthUnit.Micrometer);
        }

        #endregion

        #region LayerStack

        /// <summary>
        /// With no substacks, the board's single layer stack becomes the only stack. Otherwise each
        /// substack is imported in index order, so the stack list follows the PCB substack order.
        /// </summary>
        void ImportLayerStacks()
        {
            var masterStack = PcbBoard.GetState_MasterStack();

            var substacksCount = masterStack.SubstackCount();
            if (substacksCount == 0)
            {
                ImportLayerStack(PcbBoard.GetState_LayerStack());
            }
            else
            {
                for (int i = 0; i < substacksCount; i++)
                {
                    ImportLayerStack(masterStack.GetState_Substacks(i));
                }
            }

            // The default stack is picked from the stacks just added, so it belongs to this
            // import.
            DefaultStack = Stackup.Stacks.GetDefaultStack();
        }

        /// <summary>
        /// Creates one LayerStackData per PCB stack and records the pair. The stack type is a
        /// numeric cast, so the PCB enum values must line up with LayerStackType. IsManaged is
        /// taken from the PCB service flag.
        /// </summary>
        void ImportLayerStack(RT_PCB.IPCB_LayerStack pcbLayerStack)
        {
            var layerStack = new LayerStackData
            {
                Id = pcbLayerStack.Id().ToGuid(),
                Name = pcbLayerStack.GetState_Name(),
                Type = (LayerStackType)pcbLayerStack.GetState_LayerStackType(),
                IsFlex = pcbLayerStack.GetState_IsFlex(),
                IsManaged = pcbLayerStack.GetState_IsService()
            };

            Stackup.Stacks.Add(layerStack);

            // Later steps find this stack again either by the PCB stack object (ImportSublayers,
            // IsLayerEnabledOnFlexStack) or by the PCB stack id string (drill pairs, transmission
            // lines).
            var mapToAdd = new PcbToLsmStackupMapping.LayerStackMap(pcbLayerStack, layerStack);
            this.PcbToLsmStackupMapping.LayerStackMapping.Add(mapToAdd);
        }
        #endregion

        #region Layer

        /// <summary>
        /// This is a lazy iterator, so the body runs only on enumeration. Each enumeration
        /// therefore asks the stack for a new layer iterator and rewinds it before yielding.
        /// </summary>
        IEnumerable<RT_PCB.IPCB_LayerObject> GetStackLayers(RT_PCB.IPCB_LayerStack stack)
        {
            RT_PCB.IPCB_LayerObjectIterator pcbSublayerIterator = stack.Iterator();
            pcbSublayerIterator.SetBeforeFirst();
            while (pcbSublayerIterator.Next())
            {
                yield return pcbSublayerIterator.LayerObject();
            }
        }



        /// <summary>
        /// Returns true if any imported flex stack lists this layer object. It only gives
        /// meaningful answers once ImportLayerStacks has filled the stack mapping, and each call
        /// re-enumerates the layers of every flex stack.
        /// </summary>
        bool IsLayerEnabledOnFlexStack(RT_PCB.IPCB_LayerObject layerObject)
        {
            foreach (var layerStack in this.PcbToLsmStackupMapping.LayerStackMapping)
            {
                var pcbLayerStack = layerStack.PcbLayerStack;
                if (layerStack.PcbLayerStack.GetState_IsFlex() &&
                       GetStackLayers(pcbLayerStack).Contains(layerObject))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A layer counts as a bikini coverlay only when it is a solder mask layer and two
        /// conditions hold. It must have a positive expansion or a flex dielectric type, and it
        /// must also appear on a flex stack. Any other layer returns false.
        /// </summary>
        bool IsLayerBikiniCoverlay(RT_PCB.IPCB_LayerObject layerObject)
        {
            var solderMaskLayer = layerObject as RT_PCB.IPCB_SolderMaskLayer;
            if (solderMaskLayer != null)
            {
                return ((solderMaskLayer.GetState_GetExpansion() > 0 ||
                    solderMaskLayer.GetState_DielectricType() == RT_PCB.TDielectricType.eFlexMaterial) &&
                        IsLayerEnabledOnFlexStack(layerObject));
            }
            return false;
        }

        /// <summary>
        /// Walks the master stack in board order. Layers that cannot be given a known type are
        /// dropped inside ImportLayer.
        /// </summary>
        void ImportLayers()
        {
            var it = PcbBoard.GetState_MasterStack().Iterator();
            it.SetBeforeFirst();

            while (it.Next())
            {
                ImportLayer(it.LayerObject());
            }
        }

        /// <summary>
        /// Fills name, primitive usage and property-bag entries by testing the independent
        /// interfaces the PCB layer implements. A layer can match several of them. For example,
        /// dielectric and electrical both write "Thickness", and the electrical copper thickness is
        /// written last.
        /// </summary>
        public void ImportLayerProperties(RT_PCB.IPCB_LayerObject pcbLayer, LayerData layer)
        {
            layer.Name = pcbLayer.GetState_LayerName();
            layer.HasPrimitives = pcbLayer.GetState_UsedByPrims();

            var dielectricLayer = pcbLayer as RT_PCB.IPCB_DielectricLayer;
            if (dielectricLayer != null)
            {
                // Board coordinates become mils through CoordToMils. For example, a dielectric
                // height of 50000 gives 5 mil.
                var thickness = CoordToMils(dielectricLayer.GetState_DielectricHeight()).Mil();
                string material = dielectricLayer.GetState_DielectricMaterial();
                var epsilon = dielectricLayer.GetState_DielectricConstant().Dimensionless();

                layer.Properties["Thickness"] = thickness;

                // The material is written only when it is missing or its text differs, so an equal
                // existing value object is left in place.
                if ((!layer.Properties.ContainsKey("Material")) ||
                    (layer.Properties["Material"].ToString() != material))
                {
                    layer.Properties["Material"] = material;
                }

                layer.Properties["DielectricConstant"] = epsilon;
            }

            var electricalLayer = pcbLayer as RT_PCB.IPCB_ElectricalLayer;
            if (electricalLayer != null)
            {
                var thickness =
                    CoordToMils(electricalLayer.GetState_CopperThickness()).Mil();

                layer.Properties["Thickness"] = thickness;
            }

            var signalLayer = pcbLayer as RT_PCB.IPCB_SignalLayer;
            if (signalLayer != null)
            {
                // Numeric cast from the PCB placement enum. Back placement gives Inverted copper
                // orientation, and every other placement gives DirectInverseGlass.
                var placement = (ComponentPlacement)signalLayer.GetState_ComponentPlacement();
                layer.Properties["ComponentPlacement"] = placement;
                CopperOrientation copperOrientation = placement == ComponentPlacement.Back ?
                    CopperOrientation.Inverted : CopperOrientation.DirectInverseGlass;
                layer.Properties["CopperOrientation"] = copperOrientation;
            }

            var internalPlane = pcbLayer as RT_PCB.IPCB_InternalPlane;
            if (internalPlane != null)
            {
                // Pullback is stored in mils like the thicknesses.
                var pullBack = CoordToMils(internalPlane.GetState_PullBackDistance()).Mil();
                layer.Properties["PullbackDistance"] = pullBack;
            }

            var solderMaskLayer = pcbLayer as RT_PCB.IPCB_SolderMaskLayer;
            if (solderMaskLayer != null)
            {
                // This is the same expansion value that IsLayerBikiniCoverlay compares with zero
                // to detect coverlays.
                var coverlayExpansion = CoordToMils(solderMaskLayer.GetState_GetExpansion()).Mil();
                layer.Properties["CoverlayExpansion"] = coverlayExpansion;
            }
        }

        /// <summary>
        /// Maps a PCB layer to a schema type id by testing its V7 layer kind. The first matching
        /// branch wins, so the order of checks matters. The result is null when no branch matches
        /// or when the metadata source does not know the chosen type. Callers then skip the layer.
        /// </summary>
        Guid? GetLayerTypeMetadataByV7Layer(RT_PCB.IPCB_LayerObject pcbLayer)
        {
            var layer = new PCB.V7_Layer(pcbLayer.V7_LayerID());
            Guid? typeId = null;

            if (layer.IsOverlayLayer())
                typeId = BaseLayerSchemaTypes.OverlayLayerTypeId;
            else if (layer.IsPasteMaskLayer())
                typeId = BaseLayerSchemaTypes.PasteMaskTypeId;
            else if (layer.IsSolderMaskLayer())
            {
                // Solder mask layers are split further, because the coverlay test also depends on
                // flex stacks already being imported.
                if (IsLayerBikiniCoverlay(pcbLayer))
                {
                    typeId = BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId;
                }
                else
                {
                    typeId = BaseLayerSchemaTypes.SolderMaskLayerTypeId;
                }
            }
            else if (layer.IsSignalLayer())
            {
                // Signal layers need the extended physical layer interface. Without it the
                // exception aborts the whole import.
                var pcbPlayer = pcbLayer as RT_PCB.IPCB_PhysicalLayer2;
                if (pcbPlayer == null)
                {
                    throw new Exception("IPCB_PhysicalLayer2 interface is not supported");
                }

                // Additive layers are split by resistivity. A value above zero gives the
                // non-conductive type; zero or less gives the conductive type. For example,
                // resistivity 0 gives PEConductiveLayerTypeId.
                if (pcbPlayer.GetIsAdditiveLayer())
                {
                    typeId = (pcbPlayer.GetElectricalResistivity() > 0) ?
                        PELayerSchemaTypes.PENonConductiveLayerTypeId : PELayerSchemaTypes.PEConductiveLayerTypeId;

                }
                else
                {
                    typeId = StandardLayerSchemaTypes.SignalLayerTypeId;
                }
            }
            else if (layer.IsInternalPlaneLayer())
                typeId = StandardLayerSchemaTypes.PlaneLayerTypeId;
            else if (layer.IsDielectricLayer())
            {
                var dielectricLayer = pcbLayer as RT_PCB.IPCB_DielectricLayer;
                // Core and prepreg map to their own types. Any other dielectric type falls back to
                // the isolation layer type.
                switch (dielectricLayer.GetState_DielectricType())
                {
                    case RT_PCB.TDielectricType.eCoreMaterial:
                        typeId = StandardLayerSchemaTypes.CoreLayerTypeId;
                        break;
                    case RT_PCB.TDielectricType.ePrepregMaterial:
                        typeId = StandardLayerSchemaTypes.PrepregLayerTypeId;
                        break;
                    default:
                        typeId = StandardLayerSchemaTypes.IsolationLayerTypeId;
                        break;
                }
            }

            // Even when a branch chose a type, it is returned only if the metadata source knows
            // it. Otherwise the layer is treated as unsupported.
            return (typeId.HasValue) && MetadataSource.IsTypeMetadataExist(typeId.Value) ? typeId : null;
        }

        /// <summary>
        /// Returns false, with null layer data, when the layer has no usable type. Otherwise the
        /// new LayerData reuses the PCB layer GUID when there is one. A layer without a GUID gets a
        /// random Id that differs on every import.
        /// </summary>
        bool TryGetLayerDataByPcbLayer(RT_PCB.IPCB_LayerObject pcbLayer, out Guid? layerTypeId, out LayerData layerData)
        {
            layerData = null;
            layerTypeId = GetLayerTypeMetadataByV7Layer(pcbLayer);
            if (!layerTypeId.HasValue)
                return false;

            layerData = new LayerData
            {
                Id = this.GetPcbLayerGuid(pcbLayer) ?? Guid.NewGuid(),
                TypeId = layerTypeId.Value,
            };
            return true;
        }

        void ImportLayer(RT_PCB.IPCB_LayerObject pcbLayer)
        {
            Guid? typeId;
            LayerData layer;
            if (!TryGetLayerDataByPcbLayer(pcbLayer, out typeId, out layer))
                return;

            // Properties are filled before the layer is stored, so the default stack and the
            // mapping both see the complete object.
            this.ImportLayerProperties(pcbLayer, layer);

            // Store layer into default stack
            DefaultStack.Layers.Add(layer);

            // Every default-stack layer gets a mapping entry. ElectricLayers, sublayers, drill
            // pairs and transmission lines all resolve layers through these entries.
            var mapToAdd = new PcbToLsmStackupMapping.LayerMap(pcbLayer.V7_LayerID(), layer, typeId);
            this.PcbToLsmStackupMapping.LayerMapping.Add(mapToAdd);
        }

        /// <summary>
        /// Returns null when the layer lacks the extended interface or has no id. Otherwise it
        /// returns the PCB id converted to a Guid.
        /// </summary>
        Guid? GetPcbLayerGuid(RT_PCB.IPCB_LayerObject pcbLayer)
        {
            RT_PCB.IPCB_LayerObject2 ipcbLayer2 = pcbLayer as RT_PCB.IPCB_LayerObject2;
            if ((ipcbLayer2 == null) || (ipcbLayer2.Id() == null))
                return null;

            return ipcbLayer2.Id().ToGuid();
        }


        PcbToLsmStackupMapping.V7LayerKey GetPcbLayerKey(Basic.TV7_Layer layer, Guid? layerGuid = null)
        {
            var result = new PcbToLsmStackupMapping.V7LayerKey(layer, layerGuid);
            return result;
        }

        /// <summary>
        /// The key pairs the V7 layer id with the PCB layer GUID, or with null when the layer has
        /// none.
        /// </summary>
        PcbToLsmStackupMapping.V7LayerKey GetPcbLayerKey(RT_PCB.IPCB_LayerObject pcbLayer)
        {
            var v7Layer = pcbLayer.V7_LayerID();
            var pcbLayerGuid = this.GetPcbLayerGuid(pcbLayer);

            var result = new PcbToLsmStackupMapping.V7LayerKey(v7Layer, pcbLayerGuid);
            return result;
        }


        /// <summary>
        /// Builds a key for a V7 layer as seen on one stack. It picks mapping entries with the same
        /// V7 ID whose LSM layer belongs to that stack and uses the first one's LSM layer Id as the
        /// GUID part. With no match, the key carries a null GUID.
        /// </summary>
        PcbToLsmStackupMapping.V7LayerKey GetPcbLayerKey(Basic.TV7_Layer layer, LayerStackData layerStackData)
        {
            var layerMapByPcbLayer = this.PcbToLsmStackupMapping.LayerMapping.Where(map =>
                (map.PcbLayerId.ID == layer.ID) && // by PCB V7 Layer
                (layerStackData.Layers.ContainsKey(map.LsmDefaultLayer.Id))).ToArray(); // that is on corresponding stack
            if (!layerMapByPcbLayer.Any()) 
                return new PcbToLsmStackupMapping.V7LayerKey(layer, null);

            return new PcbToLsmStackupMapping.V7LayerKey(layer, layerMapByPcbLayer[0].LsmDefaultLayer.Id);
        }


        /// <summary>
        /// Converts board coordinates to mils by dividing by 10000. Multiplying by 1.0 first keeps
        /// the division in floating point, so 12345 gives 1.2345 rather than 1.
        /// </summary>
        double CoordToMils(Int32 argC)
        {
            return (1.0 * argC) / 10000;
        }

        #endregion

        #region Sublayer

        /// <summary>
        /// For each stack, walks the master stack and, for every mapped layer, records whether the
        /// layer belongs to that PCB stack. The default stack flags the shared LayerData objects
        /// directly. Every other stack gets its own LayerData carrying the same Id and TypeId.
        /// </summary>
        void ImportSublayers()
        {
            foreach (var layerStackMap in this.PcbToLsmStackupMapping.LayerStackMapping)
            {
                var pcbLayerStack = layerStackMap.PcbLayerStack;
                var lsmLayerStack = layerStackMap.LsmLayerStack;

                // Turns the stack's layer list into a set so each membership test below is a hash
                // lookup instead of a new iterator walk.
                var pcbStackLayers = new HashSet<RT_PCB.IPCB_LayerObject>(GetStackLayers(pcbLayerStack));

                // Process layers from lsmLayerStack
                RT_PCB.IPCB_LayerObjectIterator it = PcbBoard.GetState_MasterStack().Iterator();
                it.SetBeforeFirst();

                while (it.Next())
                {
                    RT_PCB.IPCB_LayerObject pcbLayerObject = it.LayerObject();

                    var pcbLayerKey = this.GetPcbLayerKey(pcbLayerObject);

                    PcbToLsmStackupMapping.LayerMap layerMap;
                    if (this.PcbToLsmStackupMapping.LayerMapping.TryGetValue(pcbLayerKey, out layerMap))
                    {
                        var layerDefData = layerMap.LsmDefaultLayer;

                        LayerData layerData;
                        // Reference comparison against the stack chosen in ImportLayerStacks.
                        if (lsmLayerStack != DefaultStack)
                        {
                            layerData = new LayerData()
                            {
                                Id = layerDefData.Id,
                                TypeId = layerDefData.TypeId,
                            };
                            // A stack keeps at most one entry per layer Id, so a layer already
                            // present is not added twice.
                            if (!lsmLayerStack.Layers.ContainsKey(layerDefData.Id))
                            {
                                lsmLayerStack.Layers.Add(layerData);
                            }
                        }
                        else
                            layerData = layerDefData;

                        layerData.IsEnabled = pcbStackLayers.Contains(pcbLayerObject);
                    }
                }
            }
        }

        /// <summary>
        /// Thru-hole and single-layer blind vias both become standard vias. Any PCB via type not
        /// listed throws.
        /// </summary>
        ViaSpanType GetViaTypeForPcbViaType(RT_PCB.TViaType pcbViaType)
        {
            switch (pcbViaType)
            {
                case RT_PCB.TViaType.eThruHoleVia:
                case RT_PCB.TViaType.eBlindViaSingleLayer:
                    return ViaSpanType.StandardVia;
                case RT_PCB.TViaType.eBlindViaMultiLayer:
                    return ViaSpanType.BlindVia;
                case RT_PCB.TViaType.eBuriedVia:
                    return ViaSpanType.BuriedVia;
                case RT_PCB.TViaType.eMicroViaSingleLayer:
                    return ViaSpanType.MicroViaStacked;
                case RT_PCB.TViaType.eMicroViaMultiLayer:
                    return ViaSpanType.MicroViaStaggered;
            }

            throw new Exception($"Unsupported via type {pcbViaType}");
        }

        /// <summary>
        /// MirrorLayers replaces the start and stop layers with their mirrored counterparts in
        /// ElectricLayers, or returns false when it cannot. The reassignment touches only this
        /// method's parameters, so the caller's variables keep their values. The search then
        /// returns the first via span on the stack with the mirrored ends and the same type.
        /// </summary>
        ViaSpanData FindMirroredViaSpan(LayerStackData stack, LayerData startLayer, LayerData stopLayer, ViaSpanType viaSpanType)
        {
            if (!this.ElectricLayers.MirrorLayers(ref startLayer, ref stopLayer))
            {
                return null;
            }

            foreach (var viaSpan in stack.ViaSpans)
            {
                if (viaSpan.StartLayerId.Equals(startLayer.Id))
                {
                    if (viaSpan.StopLayerId.Equals(stopLayer.Id))
                    {
                        if (viaSpan.Type == viaSpanType)
                        {
                            return viaSpan;
                        }
                    }
                }
            }
            return null;
        }

        #region DrillPairs

        /// <summary>
        /// Drill pairs are read by index from 0 to count minus one, and each one is imported on its
        /// own.
        /// </summary>
        void ImportDrillPairs()
        {
            var count = PcbBoard.GetState_DrillLayerPairsCount();
            for (int i = 0; i < count; i++)
            {
                RT_PCB.IPCB_DrillLayerPair drillPair = PcbBoard.GetState_LayerPair(i);
                var isBackdrill = drillPair.GetState_IsBackdrill();

                ImportDrillPair(drillPair);
            }
        }

        /// <summary>
        /// Adds the drill pair to every substack it names, as either a backdrill span or a via
        /// span. In a symmetric stackup, finding an already-imported mirror image marks that span
        /// symmetric instead of adding a new one.
        /// </summary>
        void ImportDrillPair(RT_PCB.IPCB_DrillLayerPair pcbDrillPair)
        {
            RT_PCB.IPCB_LayerObject pcbStartLayer = pcbDrillPair.GetState_StartLayer();
            RT_PCB.IPCB_LayerObject pcbStopLayer = pcbDrillPair.GetState_StopLayer();

            Basic.TV7_Layer pcbStartLayerV7Id = pcbStartLayer.V7_LayerID();
            Basic.TV7_Layer pcbStopLayerV7Id = pcbStopLayer.V7_LayerID();

            RT_PCB.TDrillLayerPairType pcbDrillPairType = pcbDrillPair.GetState_DrillLayerPairType();

            // A pair that starts and stops on the same V7 layer produces no span.
            if (pcbStartLayerV7Id.ID == pcbStopLayerV7Id.ID)
            {
                // must be skipped
                return;
            }

            var startMapKey = this.GetPcbLayerKey(pcbStartLayer);
            var stopMapKey = this.GetPcbLayerKey(pcbStopLayer);
            // Both ends must be mapped layers. Otherwise there is no LayerData to reference and
            // the pair is dropped.
            if (!this.PcbToLsmStackupMapping.LayerMapping.ContainsKey(startMapKey))
                return;
            if (!this.PcbToLsmStackupMapping.LayerMapping.ContainsKey(stopMapKey))
                return;

            LayerData startLayer = this.PcbToLsmStackupMapping.LayerMapping[startMapKey].LsmDefaultLayer;
            LayerData stopLayer = this.PcbToLsmStackupMapping.LayerMapping[stopMapKey].LsmDefaultLayer;

            bool isBackdrill = pcbDrillPair.GetState_IsBackdrill();
            string pcbSubstacks = pcbDrillPair.Substacks_ToString();

            // A pair that lists no substacks is not attached to any stack.
            if (string.IsNullOrEmpty(pcbSubstacks))
                return;

            // substack is applyed to span
            var substackIdList = pcbSubstacks.Split('|').Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x)).ToList();

            foreach (var v7SubstackId in substackIdList)
            {
                // Ids that do not match an imported stack are skipped, so the rest of the list is
                // still processed.
                var layerStackMap = this.PcbToLsmStackupMapping.LayerStackMapping.Dictionary.GetOrDefault(v7SubstackId, null);
                var layerStack = layerStackMap?.LsmLayerStack;
                if (layerStack == null)
                {
                    continue;
                }

                if (isBackdrill)
                {
                    DrillSpanData existingDrillSpan = null;
                    // Only symmetric stackups look for a mirrored backdrill, so each symmetric
                    // pair is stored once on a stack.
                    if (this.Stackup.IsSymmetric)
                    {
                        existingDrillSpan = this.FindMirroredBackDrill(layerStack, startLayer, stopLayer);
                        if (existingDrillSpan != null)
                        {
                            existingDrillSpan.IsSymmetric = true;
                            continue;
                        }
                    }

                    // fix order
                    var stopLayerItem = new PCB.V7_Layer(pcbStopLayerV7Id);
                    // When the stop layer is an outer layer, start and stop are swapped so the
                    // outer layer becomes the start of the backdrill. The swap applies to this
                    // substack only.
                    var spanStartLayer = startLayer;
                    var spanStopLayer = stopLayer;
                    if (stopLayerItem.IsBottomLayer() || stopLayerItem.IsTopLayer())
                    {
                        Helper.Swap(ref spanStartLayer, ref spanStopLayer);
                    }

                    // Each substack gets its own span with a new Id, even when the same drill pair
                    // lists several substacks.
                    var addedBackDrill = new DrillSpanData()
                    {
                        Id = Guid.NewGuid(),
                        StartLayerId = spanStartLayer.Id,
                        StopLayerId = spanStopLayer.Id,
                        Type = isBackdrill ? DrillSpanType.Backdrill : DrillSpanType.Buried
                    };
                    existingDrillSpan = addedBackDrill;

                    layerStack.DrillSpans.Add(existingDrillSpan);
                }
                else
                {
                    // The via type comes from where the end layers sit in ElectricLayers and from
                    // the pair type, not from the PCB via type.
                    ViaSpanType viaType = GetViaTypeFromLayers(startLayer, stopLayer, pcbDrillPairType);
                    ViaSpanData existingViaDrillSpan = null;
                    if (this.Stackup.IsSymmetric)
                    {
                        existingViaDrillSpan = this.FindMirroredViaSpan(layerStack, startLayer, stopLayer, viaType);
                        if (existingViaDrillSpan != null)
                        {
                            existingViaDrillSpan.IsSymmetric = true;
                            continue;
                        }
                    }

                    var addedViaDrillSpan = new ViaSpanData()
                    {
                        Id = Guid.NewGuid(),
                        StartLayerId = startLayer.Id,
                        StopLayerId = stopLayer.Id,
                        Type = viaType
                    };

                    existingViaDrillSpan = addedViaDrillSpan;
                    layerStack.ViaSpans.Add(existingViaDrillSpan);
                }
            }
        }

        /// <summary>
        /// Works like FindMirroredViaSpan but matches only backdrill spans. The mirrored layers
        /// replace the local parameters and leave the caller's variables unchanged.
        /// </summary>
        DrillSpanData FindMirroredBackDrill(LayerStackData stack, LayerData startLayer, LayerData stopLayer)
        {
            if (!this.ElectricLayers.MirrorLayers(ref startLayer, ref stopLayer))
            {
                return null;
            }

            foreach (var drillSpan in stack.DrillSpans)
            {
                if (drillSpan.StartLayerId.Equals(startLayer.Id))
                {
                    if (drillSpan.StopLayerId.Equals(stopLayer.Id))
                    {
                        if (drillSpan.Type == DrillSpanType.Backdrill)
                        {
                            return drillSpan;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Two layers count as a single-layer span when their positions in ElectricLayers differ by
        /// exactly one. For example, indexes 2 and 3 give true, while 1 and 4 give false.
        /// </summary>
        bool IsSingleLayerSpan(LayerData startLayer, LayerData stopLayer)
        {
            var startIndex = this.ElectricLayers.IndexOf(startLayer);
            var stopIndex = this.ElectricLayers.IndexOf(stopLayer);

            return Math.Abs(startIndex - stopIndex) == 1;
        }

        /// <summary>
        /// Classifies a via from its end layers. A microvia pair whose ends are equal or adjacent
        /// is stacked, and otherwise staggered. For other pairs, with four electric layers L1–L4:
        /// L1→L4 is standard, L1→L2 is blind, and L2→L3 is buried. An empty ElectricLayers list
        /// always gives a standard via.
        /// </summary>
        ViaSpanType GetViaTypeFromLayers(LayerData startLayer, LayerData stopLayer, RT_PCB.TDrillLayerPairType drillPairType)
        {
            if (this.ElectricLayers.Count == 0)
            {
                return ViaSpanType.StandardVia;
            }

            if (drillPairType == RT_PCB.TDrillLayerPairType.eMicroViaPair)
            {
                if (startLayer.Id == stopLayer.Id)
                {
                    return ViaSpanType.MicroViaStacked;
                }

                if (this.IsSingleLayerSpan(startLayer, stopLayer))
                {
                    return ViaSpanType.MicroViaStacked;
                }

                return ViaSpanType.MicroViaStaggered;
            }

            // "Outer" here means the first or last entry of ElectricLayers, compared by Id.
            bool isStartTopOrBottom = (this.ElectricLayers.First().Id.Equals(startLayer.Id) || this.ElectricLayers.Last().Id.Equals(startLayer.Id)); // check if layer is top or bottom
            bool isStopTopOrBottom = (this.ElectricLayers.First().Id.Equals(stopLayer.Id) || this.ElectricLayers.Last().Id.Equals(stopLayer.Id));

            if (isStartTopOrBottom && isStopTopOrBottom)
            {
                return ViaSpanType.StandardVia;
            }
            
            if (!isStartTopOrBottom && !isStopTopOrBottom)
            {
                return ViaSpanType.BuriedVia;
            }

            return ViaSpanType.BlindVia;
        }

        #endregion
        #endregion

        #region ImpedanceProfiles

        /// <summary>
        /// Needs the extended master stack interface to enumerate profiles. Without it the
        /// exception aborts the import whenever profiles are requested.
        /// </summary>
        void ImportImpedanceProfiles()
        {
            var pcbMasterLayerStack = PcbBoard.GetState_MasterStack() as RT_PCB.IPCB_MasterLayerStack2;
            if (pcbMasterLayerStack == null)
            {
                throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
            }

            int count = pcbMasterLayerStack.GetImpedanceProfileCount();
            for (int i = 0; i < count; i++)
            {
                var pcbImpedanceProfile = pcbMasterLayerStack.GetImpedanceProfileByIndex(i);
                ImportImpedanceProfile(pcbImpedanceProfile);
            }
        }

        /// <summary>
        /// Copies one profile into the stackup and then imports its trace impedances as
        /// transmission lines. The type comes from two flags: differential and coplanar gives
        /// DifferentialBroadside, differential alone gives Differential, coplanar alone gives
        /// Coplanar, and neither gives Single.
        /// </summary>
        void ImportImpedanceProfile(RT_PCB.IPCB_ImpedanceProfile pcbImpedanceProfile)
        {
            var id = pcbImpedanceProfile.GetState_ID();
            var customName = pcbImpedanceProfile.GetState_Name();
            double impedance = pcbImpedanceProfile.GetState_Impedance();
            bool isDiffPair = pcbImpedanceProfile.GetState_IsDiffPair();
            bool isCoplanar = pcbImpedanceProfile.GetState_IsCoplanar();
            double tolerance = pcbImpedanceProfile.GetState_ImpedanceTolerance();

            var impedanceProfile = new ImpedanceProfileData()
            {
                Id = id.ToGuid(),
                CustomName = customName,
                Impedance = impedance.Ohm(),
                Tolerance = (RelativePercentValue)(tolerance * Relative.Percent),
                Type = isDiffPair ? (isCoplanar ? ImpedanceProfileType.DifferentialBroadside : ImpedanceProfileType.Differential) :
                    (isCoplanar ? ImpedanceProfileType.Coplanar : ImpedanceProfileType.Single),
            };
            // The profile is added before its lines, and each line's Id embeds this profile's Id.
            Stackup.ImpedanceProfiles.Add(impedanceProfile);

            int transmissionLinesCount = pcbImpedanceProfile.GetTraceImpedanceCount();
            for (int i = 0; i < transmissionLinesCount; i++)
            {
                var pcbTraceImpedance = pcbImpedanceProfile.GetTraceImpedanceByIndex(i);
                ImportTransmissionLine(pcbTraceImpedance, impedanceProfile);
            }
        }

        /// <summary>
        /// Resolves a reference layer on one substack. It returns null for the no-layer marker and
        /// for any layer with no mapping entry on that stack.
        /// </summary>
        private LayerData GetLayerData(PCB.V7_Layer layer, LayerStackData substack)
        {
            if (layer.IsNoLayer())
            {
                return null;
            }

            var pcbKey = this.GetPcbLayerKey(((PCB.V7_LayerBase)layer).Data, substack);

            PcbToLsmStackupMapping.LayerMap layerMap;

            if (this.PcbToLsmStackupMapping.LayerMapping.TryGetValue(pcbKey, out layerMap))
            {
                return layerMap.LsmDefaultLayer;
            }

            return null;
        }

        /// <summary>
        /// Builds one TransmissionLineData per trace impedance. It is skipped when the substack was
        /// not imported or the signal layer has no mapping on that substack. Missing reference
        /// layers only leave the reference ids null.
        /// </summary>
        void ImportTransmissionLine(RT_PCB.IPCB_TraceImpedance pcbTraceImpedance, ImpedanceProfileData impedanceProfile)
        {
            var substackId = pcbTraceImpedance.GetState_SubStack().Id();
            var layer = new PCB.V7_Layer(pcbTraceImpedance.GetState_Layer());
            var refTopLayer = new PCB.V7_Layer(pcbTraceImpedance.GetState_RefTopLayer());
            var refBottomLayer = new PCB.V7_Layer(pcbTraceImpedance.GetState_RefBottomLayer());
            double calculatedImpedance = pcbTraceImpedance.GetState_CalculatedImpedance();
            double impedanceError = pcbTraceImpedance.GetState_ImpedanceError();
            var traceWidth = pcbTraceImpedance.GetState_TraceWidth();
            double etchFactor = pcbTraceImpedance.GetState_EtchFactor();
            int diffPairGap = pcbTraceImpedance.GetState_DiffPairGap();
            double propagationSpeed = pcbTraceImpedance.GetState_PropagationSpeed();

            var pcbLayerStackMap = this.PcbToLsmStackupMapping.LayerStackMapping.Dictionary.GetOrDefault(substackId, null);
            var substack = pcbLayerStackMap?.LsmLayerStack;

            if (substack == null)
            {
                return;
            }

            // The key is specific to the substack, so a V7 layer present on several stacks
            // resolves to the LayerData that lies on this substack.
            var layerDataKey = this.GetPcbLayerKey(((PCB.V7_LayerBase)layer).Data, substack);
            var layerData = this.PcbToLsmStackupMapping.LayerMapping.Dictionary.GetOrDefault(layerDataKey, null)?.LsmDefaultLayer;
            if (layerData == null)
            {
                return;
            }

            var refTopLayerData = GetLayerData(refTopLayer, substack);
            var refBottomLayerData = GetLayerData(refBottomLayer, substack);

            // The Id combines profile, layer and substack, so each profile has at most one line
            // per layer per substack.
            var transmissionLine = new TransmissionLineData
            {
                Id = new TransmissionLineId(impedanceProfile.Id, layerData.Id, substack.Id),
                TopRefLayerId = refTopLayerData?.Id,
                BottomRefLayerId = refBottomLayerData?.Id,
                IsEnabled = pcbTraceImpedance.GetState_IsEnabled(),
                ImpedanceError = !(impedanceError >= 0) ? (RelativePercentValue?)null : 
                    (RelativePercentValue)(impedanceError * Relative.Percent),
                TraceWidth = (traceWidth <= 0) ? (LengthValue?)null : CoordToMils(traceWidth).Mil(),
                EtchFactor = (etchFactor == 0.0) ? (DimensionlessValue?)null : etchFactor.Dimensionless(),
                TraceGap = (diffPairGap <= 0) ? (LengthValue?)null : CoordToMils(diffPairGap).Mil(),
                IsDifferential = impedanceProfile.Type == ImpedanceProfileType.Differential ||
                        impedanceProfile.Type == ImpedanceProfileType.DifferentialBroadside,
                IsCoplanar = impedanceProfile.Type == ImpedanceProfileType.DifferentialBroadside ||
                        impedanceProfile.Type == ImpedanceProfileType.Coplanar,
                CalcMode = TLCalculationMode.Ccspc2,
                ElectricParameters = new Melnotro.ImpedanceCalculator.TLElectricParameters(),
            };

            // A calculated impedance of zero or less leaves the electric parameters empty. For
            // differential lines the value is halved into Zo, so 100 becomes 50 Ω. Single-ended
            // lines store it unchanged as Z.
            if (calculatedImpedance > 0)
            {
                if (transmissionLine.IsDifferential)
                {
                    transmissionLine.ElectricParameters.Zo =
                        calculatedImpedance / 2.0 * Melnotro.Data.Dimensional.ElectricResistance.Ohm;
                }
                else
                {
                    transmissionLine.ElectricParameters.Z =
                        calculatedImpedance * Melnotro.Data.Dimensional.ElectricResistance.Ohm;
                }
            }

            // The speed is read as picoseconds per meter and stored per inch. For example, 1000
            // ps/m becomes 25.4 ps/in. Values of zero or less are not stored.
            if (propagationSpeed > 0)
            {
                transmissionLine.ElectricParameters.TP =
                    new PropagationDelayValue(propagationSpeed, PropagationDelayUnit.PicosecondPerMeter).
                        ConvertTo(PropagationDelayUnit.PicosecondPerInch);
            }

            Stackup.TransmissionLines.Add(transmissionLine);
        }

        /// <summary>
        /// Appends a new via span with a new Id to the caller's list. It does not touch any stack.
        /// </summary>
        private void FillViaSpanData(ViaSpanType viaType, LayerData startLayer, LayerData stopLayer, List<ILayerSpanData> result)
        {
            var viaDrillSpan = new ViaSpanData
            {
                Id = Guid.NewGuid(),
                StartLayerId = startLayer.Id,
                StopLayerId = stopLayer.Id,
                Type = viaType
            };
            result.Add(viaDrillSpan);
        }

        /// <summary>
        /// When the stop layer is the top or bottom layer, the ends are swapped so the span starts
        /// at the outer layer. The swap changes only the local parameters, and the span is appended
        /// to the caller's list as a backdrill with a new Id.
        /// </summary>
        private void FillBackDrillData(Basic.TV7_Layer stopLayerV7Id, LayerData startLayer, LayerData stopLayer, List<ILayerSpanData> result)
        {
            var stopLayerItem = new PCB.V7_Layer(stopLayerV7Id);
            if (stopLayerItem.IsBottomLayer() || stopLayerItem.IsTopLayer())
            {
                Helper.Swap(ref startLayer, ref stopLayer);
            }

            var backdrillSpan = new DrillSpanData
            {
                Id = Guid.NewGuid(),
                StartLayerId = startLayer.Id,
                StopLayerId = stopLayer.Id,
                Type = DrillSpanType.Backdrill
            };
            result.Add(backdrillSpan);
        }


        /// <summary>
        /// Builds layer mapping entries and ElectricLayers from the master stack in the same way as
        /// ImportLayers and the Import steps. It differs in that no layer is added to DefaultStack,
        /// so it does not depend on stacks having been imported.
        /// </summary>
        private void FillLayerMapping()
        {
            var it = PcbBoard.GetState_MasterStack().Iterator();
            it.SetBeforeFirst();

            while (it.Next())
            {
                var pcbLayer = it.LayerObject();

                Guid? typeId;
                LayerData layerData;
                if (!TryGetLayerDataByPcbLayer(pcbLayer, out typeId, out layerData))
                    return;

                this.ImportLayerProperties(pcbLayer, layerData);

                var mapToAdd = new PcbToLsmStackupMapping.LayerMap(pcbLayer.V7_LayerID(), layerData, typeId);
                this.PcbToLsmStackupMapping.LayerMapping.Add(mapToAdd);
            }

            this.ElectricLayers = this.PcbToLsmStackupMapping.LayerMapping.Where(map => map.LsmLayerTypeId.IsElectricalLayerTypeId()).Select(map => map.LsmDefaultLayer).ToList();
        }

        #endregion
    }
}
