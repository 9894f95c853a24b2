/*
 * Holds one Stackup and keeps it in step with incoming IStackupData. LoadStackupData maps the root
 * values first. It then matches stacks, templates, impedance profiles, transmission lines and
 * branches by Id, together with their nested layers, spans and sections, and ends with Sanitize,
 * which repairs links and sets defaults. PostProcessDataChanges runs the layer-schema and feature
 * passes after a data transaction. The setters and SetDefaultCopperOrientation change the same
 * StackupImpl. Layer edits made inside an UpdateLayerScope are handed to the handler that the
 * constructor registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Logging;
using Melnotro.Infrastructure.Transactions;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation.ItemProperty;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Models;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Validation;

#pragma warning disable 612

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public partial class StackupDataModel
    {
        public const string LayerStackNamePattern = "Stack";

        /// <summary>
        /// Stores the document and stackup, then builds the scope manager. Its handler takes a
        /// finished UpdateLayerScope and first rebuilds the info of each queued stack. It then
        /// visits every stack for each queued layer id, refreshing that layer's default copper
        /// orientation and its aggregated properties. The last lambda creates a fresh
        /// UpdateLayerScope for each new scope.
        /// </summary>
        internal StackupDataModel(IStackupDocumentInternal document, Stackup stackup)
        {
            Document = document;
            StackupImpl = stackup;

            UpdateLayerScopeManager = new NestedScopeManager<UpdateLayerScope>(scope =>
            {
                foreach(var stackToRebuild in scope.StacksToRebuildInfo)
                {
                    UpdateLayerStackInfo(stackToRebuild);
                }

                // Distinct means that a layer queued several times in one scope is handled once
                // per stack, not once per queue entry.
                var layerIdsToBeUpdated = scope.LayersToRebuildProperties.Select(l => l.Id).Distinct();
                foreach(var layerId in layerIdsToBeUpdated)
                {
                    // The same layer id can be present in several stacks, so every stack is
                    // searched and each copy of the layer is refreshed.
                    foreach(var stack in StackupImpl.Stacks)
                    {
                        var layer = stack.Layers.Dictionary.GetOrDefault(layerId);

                        if (layer != null)
                            SetLayerDefaultCopperOrientation(layer);

                        // The null-conditional lookup skips stacks that do not contain this layer
                        // id.
                        stack.Layers.Dictionary.GetOrDefault(layerId)?.AggregatedProperties.Update();
                    }
                }
            }, null, null, null, (manager, context) => new UpdateLayerScope());
        }

        public IStackupDocumentInternal Document { get; }
        public IStackupDocumentServicesProvider DocumentServices => Document.DocumentServices;
        public IStackupInfoService StackupInfoService => DocumentServices.StackupInfoService;

        private Stackup StackupImpl { get; }
        private NestedScopeManager<UpdateLayerScope> UpdateLayerScopeManager { get; }

        public IStackup Stackup => StackupImpl;

        /// <summary>
        /// Each SynchronizeWith call here matches source and model items by Id. It builds new model
        /// items with the factory lambda and passes each pair to the last lambda for mapping. New
        /// layers, drill spans and via spans are stamped with the owning stack's Id, and new layers
        /// also get a reference back to StackupImpl.
        /// </summary>
        internal void LoadStackupData(IStackupData stackupData)
        {
            Document.ApiToModelMapper.Map<IStackupData, Stackup>(stackupData, StackupImpl);

            // Stacks are matched first. The layers, drill spans and via spans of each stack are
            // then matched inside the per-stack callback, so those nested collections always
            // belong to the matched stack.
            StackupImpl.Stacks.SynchronizeWith(
                stackupData.Stacks, (src, dst) => src.Id == dst.Id,
                src => new LayerStack(src.Id),
                null,
                (src, dst) =>
                                     {
                                         Document.ApiToModelMapper.Map<ILayerStackData, LayerStack>(src, dst);

                                         dst.Layers.SynchronizeWith(
                                             src.Layers, (srcLayer, dstLayer) => srcLayer.Id == dstLayer.Id,
                                             srcLayer => new Layer(StackupImpl, srcLayer.Id, "StackupDocument") { StackId = src.Id },
                                             null,
                                             (srcLayer, dstLayer) => Document.ApiToModelMapper.Map(srcLayer, dstLayer));


                                         dst.DrillSpans.SynchronizeWith(
                                             src.DrillSpans, (srcDrillSpan, dstDrillSpan) => srcDrillSpan.Id == dstDrillSpan.Id,
                                             srcDrillSpan => new DrillSpan(srcDrillSpan.Id) { StackId = src.Id },
                                             null,
                                             (srcDrillSpan, dstDrillSpan) => Document.ApiToModelMapper.Map(srcDrillSpan, dstDrillSpan));


                                         dst.ViaSpans.SynchronizeWith(
                                             src.ViaSpans, (srcViaSpan, dstViaSpan) => srcViaSpan.Id == dstViaSpan.Id,
                                             srcViaSpan => new ViaSpan(srcViaSpan.Id) { StackId = src.Id },
                                             null,
                                             (srcViaSpan, dstViaSpan) => Document.ApiToModelMapper.Map(srcViaSpan, dstViaSpan));
                                     });
            
            //template sync
            StackupImpl.StackTemplates.SynchronizeWith(
                stackupData.StackTemplates, (src, dst) => src.Id == dst.Id,
                src => new LayerStack(src.Id),
                null,
                (src, dst) =>
                                     {
                                         // Templates go through the same nested matching as
                                         // stacks, but into the separate StackTemplates
                                         // collection.
                                         Document.ApiToModelMapper.Map<ILayerStackData, LayerStack>(src, dst);

                                         dst.Layers.SynchronizeWith(
                                             src.Layers, (srcLayer, dstLayer) => srcLayer.Id == dstLayer.Id,
                                             srcLayer => new Layer(StackupImpl, srcLayer.Id, "StackupDocument") { StackId = src.Id },
                                             null,
                                             (srcLayer, dstLayer) => Document.ApiToModelMapper.Map(srcLayer, dstLayer));

                                         dst.DrillSpans.SynchronizeWith(
                                             src.DrillSpans, (srcDrillSpan, dstDrillSpan) => srcDrillSpan.Id == dstDrillSpan.Id,
                                             srcDrillSpan => new DrillSpan(srcDrillSpan.Id) { StackId = src.Id },
                                             null,
                                             (srcDrillSpan, dstDrillSpan) => Document.ApiToModelMapper.Map(srcDrillSpan, dstDrillSpan));

                                         dst.ViaSpans.SynchronizeWith(
                                             src.ViaSpans, (srcViaSpan, dstViaSpan) => srcViaSpan.Id == dstViaSpan.Id,
                                             srcViaSpan => new ViaSpan(srcViaSpan.Id) { StackId = src.Id },
                                             null,
                                             (srcViaSpan, dstViaSpan) => Document.ApiToModelMapper.Map(srcViaSpan, dstViaSpan));
                                     });

            // Impedance profiles must be matched before transmission lines. The transmission-line
            // factory looks up its profile in StackupImpl.ImpedanceProfiles by src.Id.ProfileId,
            // so a profile added in this load has to be present already.
            StackupImpl.ImpedanceProfiles.SynchronizeWith(
                stackupData.ImpedanceProfiles, (src, dst) => src.Id == dst.Id,
                src => new ImpedanceProfile(src.Id),
                null,
                (src, dst) => Document.ApiToModelMapper.Map(src, dst));

            StackupImpl.TransmissionLines.SynchronizeWith(
                stackupData.TransmissionLines.Dictionary, (src, dst) => src.Id == dst.Id,
                src => new TransmissionLine(StackupImpl.ImpedanceProfiles.GetByKey(src.Id.ProfileId), src.Id),
                null,
                (src, dst) => Document.ApiToModelMapper.Map(src, dst));

            StackupImpl.Branches.SynchronizeWith(
                stackupData.Branches, (src, dst) => src.Id == dst.Id,
                src => new Branch(src.Id),
                null,
                (src, dst) =>
                {
                    // When source and destination are the same instance there is nothing to copy,
                    // so the mapping and the nested section matching are skipped.
                    if (src == dst)
                        return;

                    Document.ApiToModelMapper.Map(src, dst);

                    dst.BranchSections.SynchronizeWith(
                        src.BranchSections, (srcSection, dstSection) => srcSection.Id == dstSection.Id,
                                         srcSection => new BranchSection(srcSection.Id) { BranchId = src.Id },
                                         null,
                                         (srcSection, dstSection) =>
                                                                 {
                                                                     Document.ApiToModelMapper.Map(srcSection, dstSection);

                                                                     // Third level of nesting: the stacks of each branch
                                                                     // section are matched by Id, and new entries are
                                                                     // stamped with the section's Id.
                                                                     dstSection.Stacks.SynchronizeWith(
                                                                         srcSection.Stacks, (srcItem, dstItem) => srcItem.Id == dstItem.Id,
                                                                         srcItem => new BranchSectionStack(srcItem.Id) { BranchSectionId = srcSection.Id },
                                                                         null,
                                                                         (srcViaSpan, dstViaSpan) => Document.ApiToModelMapper.Map(srcViaSpan, dstViaSpan));
                                                                 });
                });
            // Sanitize runs last so that its repairs see the fully matched data.
            Sanitize();
        }

        /// <summary>
        /// Repairs the stackup after loading. For writable documents it first sets up stacks and
        /// default templates and branches. It then nulls span and reference-layer ids that point
        /// outside their stack, and keeps exactly one transmission line per profile, stack and
        /// layer. Finally it adjusts the stackup type and clamps the roughness factors.
        /// </summary>
        private void Sanitize() //call after loading data
        {
            // A missing data provider counts as read-only because of ?? true, so the generating
            // steps run only when a provider exists and is writable.
            if (!(Document.DocumentDataProvider?.IsReadOnly ?? true))
            {
                SetUpStacks();
                GenerateDefaultTemplates();
                GenerateDefaultBranch();
            }

            foreach (var stack in StackupImpl.Stacks)
            {
                var layers = StackupImpl.GetLayersOfStack(stack.Id).ToArray();

                foreach (var viaSpan in stack.ViaSpans)
                {
                    // The lookup returns the same id when the layer exists in this stack and null
                    // otherwise. An id left dangling, for example by a layer that SetUpStacks
                    // removed, is therefore cleared.
                    viaSpan.StartLayerId = layers.FirstOrDefault(l => l.Id == viaSpan.StartLayerId)?.Id;
                    viaSpan.StopLayerId = layers.FirstOrDefault(l => l.Id == viaSpan.StopLayerId)?.Id;
                }
            }

            foreach (var stack in StackupImpl.Stacks)
            {
                var layers = StackupImpl.GetLayersOfStack(stack.Id);
                foreach (var drillSpan in stack.DrillSpans)
                {
                    drillSpan.StartLayerId = layers.FirstOrDefault(l => l.Id == drillSpan.StartLayerId)?.Id;
                    drillSpan.StopLayerId = layers.FirstOrDefault(l => l.Id == drillSpan.StopLayerId)?.Id;
                }
            }

            // Collects every TransmissionLineId that should exist. Example: two profiles and one
            // stack of three layers give six ids.
            var existingLayerIds = new HashSet<TransmissionLineId>();
            foreach (var impProfile in StackupImpl.ImpedanceProfiles)
            {
                foreach (var stack in StackupImpl.Stacks)
                {
                    foreach (var layer in stack.Layers)
                    {
                        var tlId = new TransmissionLineId(impProfile.Id, layer.Id, stack.Id);
                        var transmissionLine = StackupImpl.TransmissionLines.Dictionary.GetOrDefault(tlId);
                        // A missing combination gets a new line bound to its profile, so every
                        // profile, stack and layer triple has a line.
                        if (transmissionLine == null)
                        {
                            transmissionLine = new TransmissionLine(impProfile, tlId);
                            StackupImpl.TransmissionLines.Add(transmissionLine);
                        }
                        existingLayerIds.Add(tlId);
                    }
                }
            }

            // The keys are copied with ToList before removal, so RemoveByKey does not change the
            // sequence being enumerated. Lines whose profile, stack or layer no longer exists are
            // dropped.
            foreach (var tlToRemove in StackupImpl.TransmissionLines.Dictionary.Keys.Except(existingLayerIds).ToList())
            {
                StackupImpl.TransmissionLines.RemoveByKey(tlToRemove);
            }

            

            {
                foreach (var transmissionLine in StackupImpl.TransmissionLines)
                {
                    // Reference layers must belong to the line's own stack. Ids not found among
                    // that stack's layers become null.
                    var stackLayers = StackupImpl.GetLayersOfStack(transmissionLine.Id.StackId);
                    transmissionLine.TopRefLayerId = stackLayers.FirstOrDefault(l => l.Id == transmissionLine.TopRefLayerId)?.Id;
                    transmissionLine.BottomRefLayerId = stackLayers.FirstOrDefault(l => l.Id == transmissionLine.BottomRefLayerId)?.Id;
                }

                foreach (var tl in StackupImpl.TransmissionLines)
                {
                    // After the pruning above, every remaining line was built from a layer that
                    // exists in a stack, so this lookup is expected to find it.
                    var layer = StackupImpl.GetLayer(tl.Id.FullLayerId);
                    if (layer.IsImpedancePlating())
                    {
                        tl.IsEnabled = false;
                    }
                }

                // Only a Standard stackup is changed: any PE layer in any stack turns it into
                // HybridLaminate. Other types are left as they are.
                if (StackupImpl.Type == StackupType.Standard)
                {
                    if (StackupImpl.Stacks.SelectMany(s => s.Layers).Any(l => l.IsPELayer()))
                    {
                        StackupImpl.Type = StackupType.HybridLaminate;
                    }
                }

                // Loaded values below the defaults are raised to the minimum. Larger values are
                // kept.
                if (StackupImpl.RoughnessFactorModelRF < StackupDefaultSettings.RoughnessFactorModelRF)
                {
                    StackupImpl.RoughnessFactorModelRF = StackupDefaultSettings.RoughnessFactorModelRF;
                }

                if (StackupImpl.RoughnessFactorModelSR < StackupDefaultSettings.MinimumRoughnessFactorModelSR)
                {
                    StackupImpl.RoughnessFactorModelSR = StackupDefaultSettings.MinimumRoughnessFactorModelSR;
                }
            }
        }

        public void SetStackupType(StackupType type)
        {
            StackupImpl.Type = type;
        }

        public void SetStackupRoughnessType(RoughnessModelType roughnesslType)
        {
            StackupImpl.RoughnessModelType = roughnesslType;
        }
        /// <summary>
        /// Unlike Sanitize, this setter applies no lower bound, so a value below the minimum stays
        /// until the next load.
        /// </summary>
        public void SetRoughnessFactorSR(LengthValue roughnessFactorSR)
        {
            StackupImpl.RoughnessFactorModelSR = roughnessFactorSR;
        }
        public void SetRoughnessFactorRF(RelativePercentValue roughnessFactorRf)
        {
            StackupImpl.RoughnessFactorModelRF = roughnessFactorRf;
        }

        /// <summary>
        /// Maps only the root-level stackup values. No collection matching or Sanitize runs here.
        /// </summary>
        public void UpdateStackup(IStackupData stackupData)
        {
            Document.ApiToModelMapper.Map<IStackupData, Stackup>(stackupData, StackupImpl);
        }

        /// <summary>
        /// For each electric layer in every stack, sets CopperOrientation to Top by default, or to
        /// Bottom when the layer directly above is an isolation core. Example: core, then signal
        /// gives the signal layer Bottom.
        /// </summary>
        public void SetDefaultCopperOrientation()
        {
            foreach (var stack in StackupImpl.Stacks)
            {
                foreach (var layer in stack.Layers)
                {
                    if (!layer.IsElectric())
                        continue;

                    // A separate scope is opened and disposed for each layer, so each layer's
                    // update is handled in its own scope.
                    using (var scope = NewUpdateLayerScope())
                    {
                        var copperOrientation = LayerStackManager.LayerSchema.CopperOrientation.Top;
                        var layerAbove = layer.GetLayerAbove();
                        if (layerAbove != null && layerAbove.IsIsolationCore())
                            copperOrientation = LayerStackManager.LayerSchema.CopperOrientation.Bottom;

                        UpdateLayerProperty(scope, layer.LayerId, "CopperOrientation", copperOrientation, false);
                    }
                }
            }
        }

        /// <summary>
        /// Treats the first stack as the master. Each enabled layer in every stack gets any
        /// properties it lacks from the master layer with the same Id. Disabled layers are removed.
        /// When the master had no shared layers at all, sharing is derived from the signal layers.
        /// </summary>
        private void SetUpStacks() //fill stack layer metadata from master-stack layers
        {
            var masterStack = StackupImpl.Stacks.FirstOrDefault();
            // ToDictionary throws on duplicate layer ids. With no stacks the map is empty, so no
            // properties are copied.
            var allLayerProperties = masterStack?.Layers.ToDictionary(x => x.Id, x => x.Properties) ?? new Dictionary<Guid, LayerPropertyCollection>();
            // Read before the loop below marks master layers shared, so it records the master's
            // state as loaded. When there are no stacks, null == 0 gives false.
            var masterStackSharedPropertiesEmpty = masterStack?.Layers.Count(x => x.IsShared) == 0;

            // Every enabled master layer becomes shared. ToList takes a snapshot of the layers
            // before they are changed.
            foreach (var layer in masterStack?.Layers.ToList() ?? new List<Layer>())
            {
                if (layer.IsEnabled && !layer.IsShared)
                    layer.IsShared = true;
            }

            //signal logic: shared layers between first and last signal layers are required,
            //other layers are optional
            var firstSignalIndex = -1;
            var lastSignalIndex = -1;

            foreach (var stack in StackupImpl.Stacks)
            {
                var layersToRemove = new List<Layer>();
                // Signal indices are only computed when sharing must be derived. If no enabled
                // electrical layer exists, the range check below rejects the indices.
                if (masterStackSharedPropertiesEmpty) //sets layer share property
                {
                    var firstSignalLayer = stack.Layers.FirstOrDefault(x => x.IsEnabled && x.TypeId.IsElectricalLayerTypeId());
                    var lastSignalLayer = stack.Layers.LastOrDefault(x => x.IsEnabled && x.TypeId.IsElectricalLayerTypeId());

                    firstSignalIndex = stack.Layers.IndexOf(firstSignalLayer);
                    lastSignalIndex = stack.Layers.IndexOf(lastSignalLayer);
                }

                foreach (var layer in stack.Layers)
                {
                    if (!layer.IsEnabled)
                    {
                        // Disabled layers are collected and removed after the loop, because
                        // removing them during enumeration would change the collection being
                        // enumerated.
                        layersToRemove.Add(layer);
                        continue; //no need to operate with disabled layer
                    }

                    //assumes, that all layers have at least Type Id
                    FillPropertiesFromMasterStack(allLayerProperties, layer);

                    // The flag can only be true when a master stack exists, so masterStack is not
                    // null here.
                    if (masterStackSharedPropertiesEmpty && masterStack.Layers.ContainsKey(layer.Id))
                    {
                        if (layer.TypeId.IsElectricalLayerTypeId())
                        {
                            layer.IsShared = true;
                        }
                        else
                        {
                            var indexInStack = stack.Layers.IndexOf(layer);
                            // Non-electrical layers are shared only when they lie strictly between
                            // two different signal layers. Example: mask, sig, core, sig, mask
                            // gives first 1 and last 3, so only the core at index 2 is shared.
                            if (firstSignalIndex >= 0 && lastSignalIndex >= 0 && firstSignalIndex != lastSignalIndex &&
                                indexInStack > firstSignalIndex && indexInStack < lastSignalIndex)
                                layer.IsShared = true;
                        }
                    }
                }

                foreach (var layerToRemove in layersToRemove)
                {
                    stack.Layers.Remove(layerToRemove);
                }
            }
        }

        /// <summary>
        /// Copies only the keys the layer does not already have, so the layer's own values win over
        /// the master's.
        /// </summary>
        private void FillPropertiesFromMasterStack(Dictionary<Guid, LayerPropertyCollection> layerToPropertyMap, Layer layer)
        {
            if (layerToPropertyMap.ContainsKey(layer.Id))
            {
                foreach (var keyValuePair in layerToPropertyMap[layer.Id])
                {
                    if (!layer.Properties.ContainsKey(keyValuePair.Key))
                    {
                        layer.Properties.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// A new document load applies the layer schema and rebuilds all stack infos before the
        /// disable passes. Other changes run only the two disable passes.
        /// </summary>
        internal void PostProcessDataChanges(IStackupDocumentDataTransactionContext documentDataTransactionContext)
        {
            if (Document.IsLoadingNewDocumentData)
            {
                ApplyLayerSchema();
                DisableUnsupportedLayerInStacks();
                UpdateAllLayerStackInfos();
                DisableUnsupportedFeatures();
            }
            else
            {
                DisableUnsupportedLayerInStacks();
                DisableUnsupportedFeatures();
            }
        }

        /// <summary>
        /// While the rigid-flex feature is active, symmetry is switched off on every stack.
        /// </summary>
        private void DisableUnsupportedFeatures()
        {
            //symmetric not yet supported for rigid flex stacks
            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.RigidFlexFeature.Id))
            {
                foreach (var stack in StackupImpl.Stacks)
                {
                    stack.IsSymmetric = false;
                }
            }
        }

        /// <summary>
        /// Resolves each layer's Type metadata from its TypeId, for stacks first and then
        /// templates. Only layers without a Type are handled unless force is set. A TypeId unknown
        /// to the schema is replaced with UnknownLayerTypeId and looked up again. Aggregated
        /// properties are then refreshed so they reflect the new type.
        /// </summary>
        private void ApplyLayerSchema(bool force = false)
        {
            {
                foreach (var stack in StackupImpl.Stacks)
                {
                    foreach (var layer in stack.Layers)
                    {
                        // Layers that already have a Type keep it, so running this again without
                        // force does no new lookups.
                        if (force || layer.Type == null)
                        {
                            layer.Type = Document.LayerSchema.GetTypeMetadata(layer.TypeId);
                            if (layer.Type == null)
                            {
                                // Falls back to the unknown type, so the layer still gets metadata
                                // from the schema instead of keeping an unresolved id.
                                layer.TypeId = BaseLayerSchemaTypes.UnknownLayerTypeId;
                                layer.Type = Document.LayerSchema.GetTypeMetadata(layer.TypeId);
                            }

                            layer.AggregatedProperties.Update();
                        }
                    }
                }
            }


            {
                //templates
                foreach (var stack in StackupImpl.StackTemplates)
                {
                    // Templates need the same resolution because their layers are built from
                    // source data with only a TypeId.
                    foreach (var layer in stack.Layers)
                    {
                        if (force || layer.Type == null)
                        {
                            layer.Type = Document.LayerSchema.GetTypeMetadata(layer.TypeId);
                            if (layer.Type == null)
                            {
                                layer.TypeId = BaseLayerSchemaTypes.UnknownLayerTypeId;
                                layer.Type = Document.LayerSchema.GetTypeMetadata(layer.TypeId);
                            }

                            layer.AggregatedProperties.Update();
                        }
                    }
                }
            }
        }
    }
}
