/*
 * Edits the layer lists, via spans and drill spans held by each layer stack of the stackup model.
 * Layer edits look a layer up by id in every stack and apply the change to each stack that holds
 * it, so a layer shared between stacks stays in step. Deleting a shared layer also removes its
 * paired surface finish layer, its symmetric partner, span references and transmission lines.
 * InsertLayerImpl and CloneLayer add one default transmission line per impedance profile. Span
 * methods resolve the stack by id and throw ArgumentException when it is missing. Span updates go
 * through two private helpers that take an update action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.ImpedanceCalculator;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Abstractions;
using static Melnotro.ExtensibleLibraries.Extensions;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;
using Melnotro.MaterialLibrary;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    /// <summary>
    /// Function rerouting to the stackup data model (XML data in document)
    /// </summary>
    public partial class StackupDataModel
    {
        /// <summary>
        /// Removes the layer from every stack that contains it. In each such stack it also removes
        /// the adjacent surface finish layer and, in a symmetric stack, the symmetric master
        /// counterpart and that layer's surface finish. Throws ArgumentException when the id is
        /// unknown. Throws afterwards if a stack is left with no electric master layer, or with
        /// none that is shared.
        /// </summary>
        public void DeleteSharedLayer(LayerId layerId)
        {
            var layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            foreach (LayerStack layerStack in StackupImpl.Stacks)
            {
                if (layerStack.Layers.ContainsKey(layerId.Id))
                {
                    // The stack info is read before anything is removed.
                    // SwitchOffSharedStateIfRequired below then compares against the top and
                    // bottom electric master layers as they were before the delete.
                    var layerStackInfo = Stackup.GetLayerStackInfo(layerStack.Id);
                    // The partner is looked up only for symmetric stacks. Otherwise the id stays
                    // null, TryGetSurfaceFinishLayer returns null for it and the partner block
                    // below is skipped.
                    Guid? symmetricLayerId = layerStack.IsSymmetric ? layerStackInfo.GetSymmetricMasterLayer(layerId.Id)?.Id : null;
                    // Surface finish layers are found before removal because the lookup uses the
                    // neighbour above or below the electric layer, and that neighbour changes once
                    // the layer is gone.
                    var surfaceFinishLayer = TryGetSurfaceFinishLayer(layerStack.Id, layer.Id);
                    var symmetricSurfaceFinishLayer = TryGetSurfaceFinishLayer(layerStack.Id, symmetricLayerId);
                    // The layer object is captured before RemoveByKey so it can still be matched
                    // against the cached top or bottom master layer afterwards.
                    var targetLayer = layerStack.Layers.Dictionary.GetOrDefault(layerId.Id);
                    layerStack.Layers.RemoveByKey(layerId.Id);
                    if (surfaceFinishLayer != null)
                    {
                        layerStack.Layers.RemoveByKey(surfaceFinishLayer.Id);
                    }

                    SwitchOffSharedStateIfRequired(layerStack, layerStackInfo, targetLayer);
                    if (symmetricLayerId != null)
                    {
                        targetLayer = layerStack.Layers.Dictionary.GetOrDefault(symmetricLayerId.Value);
                        layerStack.Layers.RemoveByKey(symmetricLayerId.Value);
                        if (symmetricSurfaceFinishLayer != null)
                        {
                            layerStack.Layers.RemoveByKey(symmetricSurfaceFinishLayer.Id);
                        }

                        SwitchOffSharedStateIfRequired(layerStack, layerStackInfo, targetLayer);
                    }

                    // Refreshes the stack info so the counts checked next describe the stack after
                    // removal.
                    UpdateLayerStackInfo(layerStack);

                    // For example, deleting the only electric master layer leaves a count of zero
                    // here and throws.
                    if (layerStack.LayerStackInfo.ElectricMasterLayers.Count == 0)
                    {
                        throw new Exception("It is not possible to remove the last electrical layer for " + layerStack.Name);
                    }
                    else if (layerStack.LayerStackInfo.ElectricMasterLayers.Count(x => x.IsShared) == 0)
                    {
                        throw new Exception("It is not possible to remove the last shared electrical layer for " + layerStack.Name);
                    }

                    // remove drill span and via span layers
                    ClearSpanReferences(layerStack, layerId.Id, symmetricLayerId);

                    // remove transmission lines and references for this layer
                    StackupImpl.TransmissionLines.RemoveAll(tl => tl.Id.LayerId == layerId.Id || tl.Id.LayerId == symmetricLayerId);
                    ClearTransmissionLineReferences(layerId.Id, symmetricLayerId);
                }
            }
        }

        /// <summary>
        /// Clears IsShared on the non-electric layers beyond the outermost electric layer when the
        /// removed layer was the stack's top or bottom electric master layer. The top case walks
        /// down from the first layer, and the bottom case walks up from the last. A null layer does
        /// nothing.
        /// </summary>
        private void SwitchOffSharedStateIfRequired(LayerStack stack, ILayerStackInfo stackInfo, Layer layer)
        {
            if (layer == null)
            {
                return;
            }

            if (stackInfo.TopElectricMasterLayer == layer)
            {
                // The walk stops at the first electric layer met, so only layers above the current
                // topmost electric layer lose the shared flag.
                foreach (Layer l in stack.Layers)
                {
                    if (l.IsElectric())
                    {
                        break;
                    }
                    l.IsShared = false;
                }
            }

            if (stackInfo.BotElectricMasterLayer == layer)
            {
                // Mirrors the top case, scanning from the bottom; return ends the method because
                // nothing follows.
                foreach (Layer l in stack.Layers.Reverse())
                {
                    if (l.IsElectric())
                    {
                        return;
                    }
                    l.IsShared = false;
                }
            }
        }

        /// <summary>
        /// Returns the surface finish layer paired with an electric layer. Returns null when the id
        /// is null, the stack is not found, the lookup does not yield an electric Layer, or the
        /// layer has no CopperOrientation property. Top orientation checks the layer directly
        /// above, and any other value checks the one directly below. That neighbour must itself be
        /// a surface finish layer, otherwise the result is null.
        /// </summary>
        public ILayer TryGetSurfaceFinishLayer(Guid stackId, Guid? layerId)
        {
            if (layerId == null)
            {
                return null;
            }

            if (!Stackup.Stacks.TryGetByKey(stackId, out var stack))
            {
                return null;
            }

            if (stack.Layers.GetByKey(layerId.Value) is Layer layer &&
                layer.Type?.IsElectric() == true &&
                layer.Properties.ContainsKey("CopperOrientation"))
            {
                // electric layer found, check for adjacent layer
                if (LayerHelper.GetCooperOrientation(layer) == CopperOrientation.Top)
                {
                    var layerTop = layer.GetLayerAbove();
                    if (layerTop == null || !layerTop.IsSurfaceFinish())
                    {
                        return null;
                    }
                    return layerTop;
                }
                else
                {
                    var layerBottom = layer.GetLayerBelow();
                    if (layerBottom == null || !layerBottom.IsSurfaceFinish())
                    {
                        return null;
                    }
                    return layerBottom;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the layer from this stack only, along with the transmission lines keyed to this
        /// stack and layer. Other stacks holding the same id keep their copies and lines.
        /// </summary>
        private void DeleteLayerImpl(LayerStack stack, Guid layerId)
        {
            stack.Layers.RemoveByKey(layerId);
            StackupImpl.TransmissionLines.RemoveAll(tl => tl.Id.StackId == stack.Id && tl.Id.LayerId == layerId);
        }

        /// <summary>
        /// Builds a copy of the source layer under a new id and inserts it at index in the same
        /// stack. Type, source, enabled, read-only and shared flags are copied. Properties are
        /// copied except those IsLayerPropertySymmetryIndependent reports for the type, which the
        /// new layer does not receive. Each impedance profile then gets a default transmission line
        /// for the new layer.
        /// </summary>
        private void CloneLayer(int index, Guid srcLayerId, Guid dstLayerId, LayerStack stack)
        {
            var srcLayer = stack.Layers.GetByKey(srcLayerId);
            var newLayer = new Layer(StackupImpl, dstLayerId, srcLayer.Source)
            {
                TypeId = srcLayer.TypeId,
                Type = srcLayer.Type,
                StackId = stack.Id,
                IsEnabled = srcLayer.IsEnabled,
                IsReadOnly = srcLayer.IsReadOnly,
                IsShared = srcLayer.IsShared
            };

            foreach (var property in srcLayer.Properties.Where(x => !IsLayerPropertySymmetryIndependent(srcLayer.Type, x.Key)))
            {
                newLayer.Properties[property.Key] = property.Value;
            }

            stack.Layers.Insert(index, newLayer);

            foreach (var impedanceProfile in StackupImpl.ImpedanceProfiles)
            {
                InsertDefaultTransmissionLine(impedanceProfile, stack.Id, newLayer.Id);
            }
        }

        /// <summary>
        /// Creates an empty layer of the given schema type at index and adds a default transmission
        /// line for it to every impedance profile. stackId must name an existing stack.
        /// </summary>
        private void InsertLayerImpl(int index, Guid stackId, Guid layerId, Guid layerTypeId, bool shared = false)
        {
            var typeMetadata = Document.LayerSchema.GetTypeMetadata(layerTypeId);
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);

            var newLayer = new Layer(StackupImpl, layerId, "StackupDocumentLayerSchema")
            {
                TypeId = typeMetadata.Id,
                Type = typeMetadata,
                StackId = stack.Id,
                IsShared = shared
            };

            stack.Layers.Insert(index, newLayer);

            // When a surface finish layer is inserted between other layers, its electric
            // neighbours are oriented toward it: the one above gets Bottom and the one below gets
            // Top. Example: inserting at index 2 into a six-layer stack leaves seven layers, and 2
            // lies between 0 and 5, so pairing runs.
            if (typeMetadata.IsSurfaceFinish() &&
                index > 0 && index < stack.Layers.Count - 2)
            {
                // pair electric and surface finish layers
                var layerAbove = stack.Layers[index - 1];
                if (layerAbove.Type.IsElectric())
                {
                    layerAbove.Properties["CopperOrientation"] = CopperOrientation.Bottom;
                    // Refreshes the neighbour's aggregated properties so the new orientation shows
                    // through them.
                    stack.Layers.Dictionary.GetOrDefault(layerAbove.Id)?.AggregatedProperties.Update();
                }

                var layerBelow = stack.Layers[index + 1];
                if (layerBelow.Type.IsElectric())
                {
                    layerBelow.Properties["CopperOrientation"] = CopperOrientation.Top;
                    stack.Layers.Dictionary.GetOrDefault(layerBelow.Id)?.AggregatedProperties.Update();
                }
            }

            foreach (var impedanceProfile in StackupImpl.ImpedanceProfiles)
            {
                InsertDefaultTransmissionLine(impedanceProfile, stack.Id, newLayer.Id);
            }
        }

        /// <summary>
        /// Copies type, name and properties from layerData onto the layer. With
        /// skipSymmetryIndependentProperties set, the name and the properties
        /// IsLayerPropertySymmetryIndependent reports keep their current values. With
        /// copyProperties false, only type and name change.
        /// </summary>
        private void UpdateLayerPropertiesImpl(Layer layer, ILayerData layerData, bool skipSymmetryIndependentProperties, bool copyProperties)
        {
            layer.TypeId = layerData.TypeId;
            // The type metadata is resolved again from the schema so Type matches TypeId, and the
            // property filter below tests against the new type.
            layer.Type = Document.LayerSchema.GetTypeMetadata(layerData.TypeId);
            if (!skipSymmetryIndependentProperties)
            {
                layer.Name = layerData.Name;
            }

            if (copyProperties)
            {
                foreach (var property in ((IEntityDefinition)layerData).Properties.Where(x => !skipSymmetryIndependentProperties || !IsLayerPropertySymmetryIndependent(layer.Type, x.Key)))
                {
                    layer.Properties[property.Key] = property.Value;
                }
            }
        }

        /// <summary>
        /// Applies layerData to the layer in every stack that contains the id. IsEnabled and Name
        /// are left as they are when symmetry-independent properties are skipped.
        /// </summary>
        private void UpdateLayerImpl(LayerId layerId, ILayerData layerData, bool skipSymmetryIndependentProperties = false)
        {
            foreach (LayerStack layerStack in StackupImpl.Stacks)
            {
                if (layerStack.Layers.ContainsKey(layerId.Id))
                {
                    var layer = layerStack.Layers.GetByKey(layerId.Id);
                    if (!skipSymmetryIndependentProperties)
                    {
                        layer.IsEnabled = layerData.IsEnabled;
                    }

                    UpdateLayerPropertiesImpl(layer, layerData, skipSymmetryIndependentProperties, copyProperties: true);
                }
            }
        }

        /// <summary>
        /// Moves the layer relative to refLayerId in each stack that contains it and returns true
        /// if any stack reported a move. With the rigid-flex feature active, the layer in stackId
        /// is then deleted through DeleteSharedLayer. A new layer of the same type is inserted at
        /// the reference position and filled through UpdateLayer. The returned value reflects only
        /// the moves.
        /// </summary>
        private bool MoveLayerImpl(Guid stackId, Guid layerId, Guid refLayerId, bool insertBefore)
        {
            var result = false;
            foreach (var layerStack in StackupImpl.Stacks)
            {
                if (layerStack.Layers.ContainsKey(layerId))
                {
                    // The |= keeps true once any stack succeeds; false then true gives true.
                    result |= layerStack.Layers.Move(layerId, refLayerId, insertBefore);
                }
            }

            if (result && Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.RigidFlexFeature.Id))
            {
                var stack = Stackup.Stacks.Dictionary.GetOrDefault(stackId);
                if (stack != null)
                {
                    var sourceLayer = stack.Layers.GetByKey(layerId);

                    // sourceLayer is read before the delete and used after it as the data passed
                    // to UpdateLayer.
                    DeleteSharedLayer(sourceLayer.LayerId);
                    var destLayer = InsertLayer(stack.Id, null, sourceLayer.TypeId, refLayerId, insertBefore);
                    if (sourceLayer is Layer lay)
                    {
                        // The removed object takes the new layer's shared flag before it is passed
                        // as data to UpdateLayer.
                        lay.IsShared = destLayer.IsShared;
                    }

                    using (var updateLayerScope = NewUpdateLayerScope())
                    {
                        UpdateLayer(updateLayerScope, destLayer.LayerId, sourceLayer, false);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies every property except those IsLayerPropertySymmetryIndependent reports for the
        /// source type. Keys already on the destination are overwritten, and other destination keys
        /// stay in place.
        /// </summary>
        private void CloneProperties(Layer sourceLayer, Layer destLayer)
        {
            foreach (var property in sourceLayer.Properties.Where(x => !IsLayerPropertySymmetryIndependent(sourceLayer.Type, x.Key)))
            {
                destLayer.Properties[property.Key] = property.Value;
            }
        }

        /// <summary>
        /// Gives an electric layer a CopperOrientation when it has none. The top electric layer
        /// gets Top and the bottom one gets Bottom. An inner layer gets Bottom if the layer
        /// directly above is an isolation core, otherwise the Top default. Null or non-electric
        /// layers, layers that already have an orientation, and layers whose stack has no stack
        /// info are left alone.
        /// </summary>
        private void SetLayerDefaultCopperOrientation(Layer layer)
        {
            if (layer == null || !layer.IsElectric() || layer.Properties.ContainsKey("CopperOrientation"))
            {
                return;
            }
            var stackInfo = Stackup.GetLayerStackInfo(layer.StackId);
            if (stackInfo == null)
            {
                return;
            }
            CopperOrientation copperOrientation = CopperOrientation.Top;
            if (layer == stackInfo.TopElectricLayer)
            {
                copperOrientation = CopperOrientation.Top;
            }
            else if (layer == stackInfo.BotElectricLayer)
            {
                copperOrientation = CopperOrientation.Bottom;
            }
            else
            {
                var isolationCoreLayer = layer.GetLayerAbove();
                if (isolationCoreLayer != null && isolationCoreLayer.IsIsolationCore())
                {
                    copperOrientation = CopperOrientation.Bottom;
                }
            }

            // The value is written to the layer with this id in every stack. Each stack holding
            // the layer gets the orientation computed from the stack named by the layer's StackId.
            foreach (var s in StackupImpl.Stacks)
            {
                if (s.Layers.ContainsKey(layer.Id))
                {
                    layer = s.Layers.GetByKey(layer.Id);
                    layer.Properties["CopperOrientation"] = copperOrientation;
                }
            }
        }

        /// <summary>
        /// Inserts a new via span into the stack and returns it. The id is generated when null, and
        /// an id already in the stack is rejected with ArgumentException. The API-to-model mapper
        /// fills the span from viaSpanData before insertion.
        /// </summary>
        public IViaSpan InsertViaSpan(Guid stackId, Guid? id, IViaSpanData viaSpanData, Guid? refViaSpanId, bool insertBefore = false)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            if (id != null && stack.ViaSpans.ContainsKey(id.Value))
            {
                throw new ArgumentException($"Via span already exists: {id}", nameof(id));
            }

            // Computes the insert position, worked here for three spans. With no reference and
            // insertBefore false, -1 becomes 2 and then 3, so the span is appended. With
            // insertBefore true it is 0, so the span is prepended. A reference at index 1 with
            // insertBefore false gives 2, right after it. A negative index for the reference is
            // treated like no reference.
            int refIndex = refViaSpanId != null ? stack.ViaSpans.IndexByKey(refViaSpanId.Value) : -1;
            if (refIndex < 0)
            {
                refIndex = insertBefore ? 0 : stack.ViaSpans.Count - 1;
            }

            if (!insertBefore)
            {
                ++refIndex;
            }

            var viaSpan = new ViaSpan(id ?? Guid.NewGuid()) { StackId = stack.Id };
            Document.ApiToModelMapper.Map(viaSpanData, viaSpan);
            stack.ViaSpans.Insert(refIndex, viaSpan);
            return viaSpan;
        }

        /// <summary>
        /// Overwrites the span from viaSpanData through the same mapper used on insert.
        /// </summary>
        public void UpdateViaSpan(ViaSpanId viaSpanId, IViaSpanData viaSpanData)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                Document.ApiToModelMapper.Map(viaSpanData, viaSpan);
            });
        }

        public void UpdateViaSpanType(ViaSpanId viaSpanId, ViaSpanType type)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.Type = type;
            });
        }

        public void UpdateViaSpanIsSymmectric(ViaSpanId viaSpanId, bool isSymmetric)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.IsSymmetric = isSymmetric;
            });
        }

        public void UpdateViaSpanStartLayerId(ViaSpanId viaSpanId, Guid? startLayerId)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.StartLayerId = startLayerId;
            });
        }

        public void UpdateViaSpanStopLayerId(ViaSpanId viaSpanId, Guid? stopLayerId)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.StopLayerId = stopLayerId;
            });
        }

        public void UpdateViaSpanStopLayerId(ViaSpanId viaSpanId, bool isSymmetric)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.IsSymmetric = isSymmetric;
            });
        }

        public void UpdateViaSpanLengths(ViaSpanId viaSpanId, int? layerSpanLength, int? electricLayerSpanLength)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.LayerSpanLength = layerSpanLength;
                viaSpan.ElectricLayerSpanLength = electricLayerSpanLength;
            });
        }

        public void UpdateViaSpanAutoName(ViaSpanId viaSpanId, string autoName)
        {
            UpdateViaSpan(viaSpanId, viaSpan =>
            {
                viaSpan.AutoName = autoName;
            });
        }

        /// <summary>
        /// Shared lookup for the via span updates. It resolves the stack, then the span, and throws
        /// ArgumentException naming the whole ViaSpanId if either is missing. The action runs only
        /// after both are found, so a failed lookup changes nothing.
        /// </summary>
        private void UpdateViaSpan(ViaSpanId viaSpanId, Action<ViaSpan> updateAction)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(viaSpanId.StackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {viaSpanId}", nameof(viaSpanId));
            }

            var viaSpan = stack.ViaSpans.Dictionary.GetOrDefault(viaSpanId.Id);
            if (viaSpan == null)
            {
                throw new ArgumentException($"Via span not found: {viaSpanId}", nameof(viaSpanId));
            }

            updateAction(viaSpan);
        }

        /// <summary>
        /// Reorders via spans within one stack. The stack must exist, and the bool is what the
        /// collection's Move returns.
        /// </summary>
        public bool MoveViaSpan(Guid stackId, Guid viaSpanId, Guid refViaSpanId, bool insertBefore)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            return stack.ViaSpans.Move(viaSpanId, refViaSpanId, insertBefore);
        }

        /// <summary>
        /// Deletes a via span after checking that the stack and span exist. Unlike layer deletion,
        /// it does not touch layers or transmission lines.
        /// </summary>
        public void DeleteViaSpan(ViaSpanId viaSpanId)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(viaSpanId.StackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {viaSpanId}", nameof(viaSpanId));
            }

            var viaSpan = stack.ViaSpans.Dictionary.GetOrDefault(viaSpanId.Id);
            if (viaSpan == null)
            {
                throw new ArgumentException($"Via span not found: {viaSpanId}", nameof(viaSpanId));
            }

            stack.ViaSpans.RemoveByKey(viaSpanId.Id);
        }

        /// <summary>
        /// Drill span counterpart of InsertViaSpan, with the same id checks and insert-position
        /// rule. A missing or unknown reference prepends when insertBefore is true and appends
        /// otherwise; an empty list yields index 0 either way.
        /// </summary>
        public IDrillSpan InsertDrillSpan(Guid stackId, Guid? id, IDrillSpanData drillSpanData, Guid? refDrillSpanId, bool insertBefore = false)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            if (id != null && stack.DrillSpans.ContainsKey(id.Value))
            {
                throw new ArgumentException($"Drill span already exists: {id}", nameof(id));
            }

            int refIndex = refDrillSpanId != null ? stack.DrillSpans.IndexByKey(refDrillSpanId.Value) : -1;
            if (refIndex < 0)
            {
                refIndex = insertBefore ? 0 : stack.DrillSpans.Count - 1;
            }

            if (!insertBefore)
            {
                ++refIndex;
            }

            var drillSpan = new DrillSpan(id ?? Guid.NewGuid()) { StackId = stack.Id };
            Document.ApiToModelMapper.Map(drillSpanData, drillSpan);
            stack.DrillSpans.Insert(refIndex, drillSpan);
            return drillSpan;
        }

        /// <summary>
        /// Overwrites the drill span from drillSpanData through the API-to-model mapper.
        /// </summary>
        public void UpdateDrillSpan(DrillSpanId drillSpanId, IDrillSpanData drillSpanData)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                Document.ApiToModelMapper.Map(drillSpanData, drillSpan);
            });
        }

        public void UpdateDrillSpanType(DrillSpanId drillSpanId, DrillSpanType type)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                drillSpan.Type = type;
            });
        }

        public void UpdateDrillSpanStartLayerId(DrillSpanId drillSpanId, Guid? startLayerId)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                drillSpan.StartLayerId = startLayerId;
            });
        }

        public void UpdateDrillSpanStopLayerId(DrillSpanId drillSpanId, Guid? stopLayerId)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                drillSpan.StopLayerId = stopLayerId;
            });
        }

        public void UpdateDrillSpanIsSymmetric(DrillSpanId drillSpanId, bool isSymmetric)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                drillSpan.IsSymmetric = isSymmetric;
            });
        }

        public void UpdateDrillSpanLengths(DrillSpanId drillSpanId, int? layerSpanLength, int? electricLayerSpanLength)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                drillSpan.LayerSpanLength = layerSpanLength;
                drillSpan.ElectricLayerSpanLength = electricLayerSpanLength;
            });
        }

        public void UpdateDrillSpanAutoName(DrillSpanId drillSpanId, string autoName)
        {
            UpdateDrillSpan(drillSpanId, drillSpan =>
            {
                drillSpan.AutoName = autoName;
            });
        }

        /// <summary>
        /// Same lookup and error behaviour as the via span helper, applied to the stack's drill
        /// spans; the action runs only after both lookups succeed.
        /// </summary>
        private void UpdateDrillSpan(DrillSpanId drillSpanId, Action<DrillSpan> updateAction)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(drillSpanId.StackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {drillSpanId}", nameof(drillSpanId));
            }

            var drillSpan = stack.DrillSpans.Dictionary.GetOrDefault(drillSpanId.Id);
            if (drillSpan == null)
            {
                throw new ArgumentException($"Drill span not found: {drillSpanId}", nameof(drillSpanId));
            }

            updateAction(drillSpan);
        }

        /// <summary>
        /// Reorders drill spans within one stack; the result is whatever the collection's Move
        /// reports.
        /// </summary>
        public bool MoveDrillSpan(Guid stackId, Guid drillSpanId, Guid refDrillSpanId, bool insertBefore)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            return stack.DrillSpans.Move(drillSpanId, refDrillSpanId, insertBefore);
        }

        /// <summary>
        /// Removes one drill span after confirming that the stack and the span exist, throwing
        /// ArgumentException otherwise.
        /// </summary>
        public void DeleteDrillSpan(DrillSpanId drillSpanId)
        {
            var stack = StackupImpl.Stacks.Dictionary.GetOrDefault(drillSpanId.StackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {drillSpanId}", nameof(drillSpanId));
            }

            var drillSpan = stack.DrillSpans.Dictionary.GetOrDefault(drillSpanId.Id);
            if (drillSpan == null)
            {
                throw new ArgumentException($"Drill span not found: {drillSpanId}", nameof(drillSpanId));
            }

            stack.DrillSpans.RemoveByKey(drillSpanId.Id);
        }
    }
}
