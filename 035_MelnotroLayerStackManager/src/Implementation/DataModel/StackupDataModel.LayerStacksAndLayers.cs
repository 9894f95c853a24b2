/*
 * Edits the layer stacks of a stackup and the layers inside them, and keeps dependent data in
 * step. When a stack is added it gets copied template layers and default transmission lines; in a
 * symmetric stack each layer has a mirror layer; when a layer is removed, span endpoints and
 * transmission lines are cleaned up. Layers in different stacks can carry the same layer id, so
 * most layer edits walk every stack and apply one setter to each matching layer, and to its
 * symmetric counterpart unless told to skip it. Property rebuilds and stack info refreshes either
 * run at once or are queued on an update scope's OuterScope. Mirror lookups go through each
 * stack's LayerStackInfo, so that info is refreshed after inserts, moves and deletes, and built on
 * demand when it is missing.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.CommonModel;
using Melnotro.MaterialLibrary.CommonModel;

using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Events;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Services;

using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Implementation.Utilities;
using Melnotro.LayerStackManager.Services;
#endregion

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
	public partial class StackupDataModel
	{
        #region Layer Stacks Scope

        /// <summary>
        /// Adds a stack next to a reference stack, fills it from a template stack, and returns it.
        /// A caller-supplied id must not already be in use; without one, a new Guid is assigned.
        /// </summary>
        public ILayerStack InsertLayerStack(Guid? id, ILayerStackData layerStackData, Guid? refLayerStackId, bool insertBefore)
        {
            if (id.HasValue)
            {
                if (StackupImpl.Stacks.ContainsKey(id.Value))
                {
                    throw new ArgumentException($"Layer stack already exists: {id}", nameof(id));
                }
            }

            // With no reference, or one not found, the index falls back to 0 (before) or Count - 1
            // (after), and "after" then adds one. With three stacks and no reference, insertBefore
            // false gives 2 + 1 = 3, the end; a reference at index 1 with insertBefore false gives
            // 2.
            int index = refLayerStackId.HasValue ? Stackup.Stacks.IndexByKey(refLayerStackId.Value) : -1;
            if (index < 0)
            {
                index = insertBefore ? 0 : Stackup.Stacks.Count - 1;
            }
            if (!insertBefore)
            {
                index++;
            }

            LayerStack stack = new LayerStack(id ?? Guid.NewGuid());
            // The caller's stack data is mapped onto the new stack before it joins the list, so
            // the stack is complete when inserted.
            Document.ApiToModelMapper.Map(layerStackData, stack);
            StackupImpl.Stacks.Insert(index, stack);

            // The first of the other stacks is the template. The new stack copies its layer list,
            // types, enabled and read-only flags, and symmetry.
            LayerStack defaultStack = StackupImpl.Stacks.FirstOrDefault(s => s != stack) ?? stack;

            if (defaultStack is null)
            {
                throw new ArgumentException($"Default Layer stack doesn't exists: {id}", nameof(id));
            }

            foreach (Layer defaultStackLayer in defaultStack.Layers)
            {
                // Each copied layer is constructed with the template layer's Id, so the id-based
                // lookups in the layer-edit methods below find the matching layer in both stacks.
                Layer layer = new Layer(StackupImpl, defaultStackLayer.Id, defaultStackLayer.Source)
                {
                    StackId = stack.Id,
                    TypeId = defaultStackLayer.TypeId,
                    Type = defaultStackLayer.Type,
                    IsEnabled = defaultStackLayer.IsEnabled,
                    IsReadOnly = defaultStackLayer.IsReadOnly
                };

                // Names are copied only for layers that are not independent; independent layers
                // keep whatever name the constructor gives them.
                if (!layer.IsIndependent())
                {
                    layer.Name = defaultStackLayer.Name;
                }

                stack.Layers.Add(layer);
                layer.AggregatedProperties.Update();
            }

            stack.IsSymmetric = defaultStack.IsSymmetric;

            // One default transmission line is added for each impedance profile and layer pair.
            // Two profiles and six layers give twelve lines for the new stack.
            foreach (ImpedanceProfile impedanceProfile in StackupImpl.ImpedanceProfiles)
            {
                foreach (Layer layer in stack.Layers)
                {
                    InsertDefaultTransmissionLine(impedanceProfile, stack.Id, layer.Id);
                }
            }

            // The info is built last, after the layers and the symmetry flag are set, because it
            // is computed from the stack as it stands.
            UpdateLayerStackInfo(stack);
            return stack;
        }
        public bool MoveLayerStack(Guid stackId, Guid refStackId, bool insertBefore)
        {
            // Reordering is delegated to the keyed stack list, and its flag is returned as is. No
            // stack info is refreshed here.
            return StackupImpl.Stacks.Move(stackId, refStackId, insertBefore);
        }
        /// <summary>
        /// Maps new data onto an existing stack. An unknown stack id throws.
        /// </summary>
        public void UpdateLayerStack(Guid stackId, ILayerStackData stackData)
        {
            LayerStack stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            // The symmetry flag is captured before mapping, so that only a change from
            // non-symmetric to symmetric is detected.
            bool isSymmetric = stack.IsSymmetric;
            Document.ApiToModelMapper.Map(stackData, stack);

            // When symmetry is turned on, the layers are mirrored first. The info is then
            // refreshed, because mirror lookups read it, and every layer's aggregated properties
            // are rebuilt. Turning symmetry off, or leaving it as it was, only maps the data.
            if (!isSymmetric && stack.IsSymmetric)
            {
                MakeLayerStackSymmetric(stack);
                UpdateLayerStackInfo(stack);
                RebuildAllLayerProperties(stack);
            }
        }
        private void UpdateLayerStackInfo(LayerStack stack)
        {
            // Replaces the stack's cached info with one freshly built from the current stackup.
            // Callers do this after changing a stack's layers, because later mirror lookups read
            // this cached object.
            stack.LayerStackInfo = StackupInfoService.CreateLayerStackInfo(StackupImpl, stack.Id);
        }
        private void UpdateAllLayerStackInfos()
        {
            foreach (LayerStack stack in StackupImpl.Stacks)
            {
                UpdateLayerStackInfo(stack);
            }
        }
        /// <summary>
        /// Removes the stack and every transmission line keyed to it. An unknown stack id throws.
        /// </summary>
        public void DeleteLayerStack(Guid stackId)
        {
            LayerStack stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            StackupImpl.Stacks.RemoveByKey(stackId);
            StackupImpl.TransmissionLines.RemoveAll(tl => tl.Id.StackId == stackId);

            // Once a single stack is left, every layer of that stack is enabled, whatever its
            // previous state.
            if (StackupImpl.Stacks.Count == 1)
            {
                foreach (Layer layer in StackupImpl.Stacks.First().Layers)
                {
                    layer.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// In every stack, disables each layer whose type is not among the types the stack's info
        /// reports as available. A missing info is built first. Layers are not re-enabled here.
        /// </summary>
        private void DisableUnsupportedLayerInStacks()
        {
            foreach (LayerStack stack in StackupImpl.Stacks)
            {
                if (null == stack.LayerStackInfo)
                {
                    UpdateLayerStackInfo(stack);
                }

                IEnumerable<ITypeMetadata> availableLayerTypes = stack.LayerStackInfo.GetAvailableLayerTypesForStack();
                foreach (Layer layer in stack.Layers)
                {
                    if (!availableLayerTypes.Any(x => x.Id == layer.TypeId))
                    {
                        layer.IsEnabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes the aggregated properties of every layer in one stack immediately, without
        /// going through an update scope.
        /// </summary>
        private void RebuildAllLayerProperties(LayerStack stack)
        {
            foreach (Layer layer in stack.Layers)
            {
                layer.AggregatedProperties.Update();
            }
        }

        #endregion

        #region Layers Scope

        /// <summary>
        /// Inserts a layer of a known type into a stack next to a reference layer, and into other
        /// stacks as well when the new layer is shared. An unknown type, an unknown stack, or an id
        /// already in that stack throws.
        /// </summary>
        public ILayer InsertLayer(Guid stackId, Guid? id, Guid layerTypeId, Guid? refLayerId, bool insertBefore = false)
        {
            if (this.Document.LayerSchema.GetTypeMetadata(layerTypeId) == null)
            {
                throw new ArgumentException($"Layer type not found: {layerTypeId}", nameof(layerTypeId));
            }

            LayerStack stack = StackupImpl.Stacks.Dictionary.GetOrDefault(stackId);

            if (stack == null)
            {
                throw new ArgumentException($"Stack not found: {stackId}", nameof(stackId));
            }

            if (id.HasValue)
            {
                if (stack.Layers.ContainsKey(id.Value))
                {
                    throw new ArgumentException($"Layer already exists: {id}", nameof(id));
                }
            }

            ILayer insertedLayer;
            Guid layerId = id ?? Guid.NewGuid();

            // Without a reference layer, or with one that is not shared, the new layer goes into
            // this stack only and is not shared.
            if (refLayerId != null)
            {
                Layer referenceLayer = stack.Layers.GetByKey(refLayerId.Value);
                if (referenceLayer.IsShared)
                {
                    // The new layer is shared only if its neighbour on the insertion side is also
                    // shared, so that it sits between two shared layers.
                    bool isSharedLayer = GetIsSharedLayerState(stack, referenceLayer, insertBefore);
                    insertedLayer = InsertLayerToStack(stack, layerId, layerTypeId, refLayerId, insertBefore, isSharedLayer);
                    if (isSharedLayer)
                    {
                        // Every other stack holding the reference id gets a layer with the same
                        // id, but only where the neighbour check passes in that stack too; stacks
                        // where it fails get nothing.
                        foreach (LayerStack layerStack in StackupImpl.Stacks.Where(x => !(x == stack)))
                        {
                            if (layerStack.Layers.ContainsKey(refLayerId.Value))
                            {
                                Layer linkedLayer = layerStack.Layers.GetByKey(refLayerId.Value);
                                bool isSharedLinked = GetIsSharedLayerState(layerStack, linkedLayer, insertBefore);
                                if (isSharedLinked)
                                {
                                    InsertLayerToStack(layerStack, layerId, layerTypeId, linkedLayer.Id, insertBefore, true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    insertedLayer = InsertLayerToStack(stack, layerId, layerTypeId, refLayerId, insertBefore, false);
                }
            }
            else
            {
                insertedLayer = InsertLayerToStack(stack, layerId, layerTypeId, null, insertBefore, false);
            }
            return insertedLayer;
        }

        /// <summary>
        /// Reports whether the reference layer's neighbour on the insertion side is shared: the
        /// layer at index - 1 when inserting before, index + 1 otherwise. Null arguments, a
        /// reference not in the stack, or a reference at the edge on that side give false. With
        /// five layers, a reference at index 4 and insertBefore false gives false; at index 2 it
        /// returns layers[3].IsShared.
        /// </summary>
        private bool GetIsSharedLayerState(LayerStack stack, Layer referenceLayer, bool insertBefore)
        {
            if (referenceLayer is null || stack is null)
            {
                return false;
            }

            if (insertBefore)
            {
                if (!stack.Layers.ContainsKey(referenceLayer.Id))
                {
                    return false;
                }

                int index = stack.Layers.IndexByKey(referenceLayer.Id);
                if (index == 0)
                {
                    return false;
                }
                else
                {
                    return stack.Layers[index - 1].IsShared;
                }
            }
            else
            {
                if (!stack.Layers.ContainsKey(referenceLayer.Id))
                {
                    return false;
                }

                int index = stack.Layers.IndexByKey(referenceLayer.Id);
                if (index == stack.Layers.Count - 1)
                {
                    return false;
                }
                else
                {
                    return stack.Layers[index + 1].IsShared;
                }
            }
        }

        /// <summary>
        /// Inserts the layer at a position relative to the reference. In a symmetric stack it also
        /// inserts a mirror layer with a new Guid, the same type and the same shared flag. It then
        /// refreshes the info and returns the inserted layer by id.
        /// </summary>
        private ILayer InsertLayerToStack(LayerStack stack, Guid id, Guid layerTypeId, Guid? refLayerId, bool insertBefore, bool isSharedLayer = false)
        {
            int index = refLayerId.HasValue ? stack.Layers.IndexByKey(refLayerId.Value) : -1;
            if (index < 0)
            {
                index = insertBefore ? 0 : stack.Layers.Count - 1;
            }
            if (!insertBefore)
            {
                index++;
            }

            // The reference's mirror is looked up in the stack's cached info before anything is
            // inserted, so that info must match the layers at this point.
            Guid? refSymLayerId = refLayerId.HasValue && stack!.IsSymmetric ? stack.LayerStackInfo.GetSymmetricMasterLayer(refLayerId)?.Id : null;
            // The mirror layer goes on the opposite side of the reference's mirror, so the
            // direction is inverted.
            bool currentInsertBefore = !insertBefore;
            Guid? symLayerId = stack!.IsSymmetric ? Guid.NewGuid() : null;

            InsertLayerImpl(index, stack.Id, id, layerTypeId, isSharedLayer);

            if (stack.IsSymmetric)
            {
                // The mirror index is computed after the first insert, so it reflects the shifted
                // positions. Without a reference mirror it falls back to the opposite end. For
                // example, with insertBefore false and no reference, the layer is appended and
                // currentInsertBefore true puts the mirror at index 0.
                int symIndex = refSymLayerId.HasValue ? stack.Layers.IndexByKey(refSymLayerId.Value) : -1;
                if (symIndex < 0)
                {
                    symIndex = currentInsertBefore ? 0 : stack.Layers.Count - 1;
                }
                if (!currentInsertBefore)
                {
                    symIndex++;
                }

                if (symLayerId != null)
                {
                    InsertLayerImpl(symIndex, stack.Id, symLayerId.Value, layerTypeId, isSharedLayer);
                }
            }

            UpdateLayerStackInfo(stack);
            return stack.Layers.GetByKey(id);
        }

        /// <summary>
        /// Opens a scope through the scope manager, passing null. The update methods below queue
        /// property rebuilds and stack info refreshes on a scope's OuterScope.
        /// </summary>
        public UpdateLayerScope NewUpdateLayerScope()
        {
            return this.UpdateLayerScopeManager.NewScope(null);
        }

        /// <summary>
        /// Decides whether a property change leaves the mirror layer alone. The type having no such
        /// default property gives false. A property whose source is the stackup document layer
        /// schema gives true. Any other property uses its schema extension's
        /// ExcludeFromStackSymmetry flag, and a missing extension counts as false.
        /// </summary>
        public bool IsLayerPropertySymmetryIndependent(ITypeMetadata layerType, string propertyName)
        {
            IPropertyMetadata property = layerType.DefaultProperties.Dictionary.GetOrDefault(propertyName);
            if (property is null)
            {
                return false;
            }

            return property.Source == "StackupDocumentLayerSchema"
                ? true
                : property.GetSchemaExtension()?.ExcludeFromStackSymmetry == true;
        }

        /// <summary>
        /// In each stack, sets CopperOrientation on the layer with this id if that layer already
        /// has the property; in symmetric stacks the mirror gets the opposite value. Properties are
        /// rebuilt immediately, because no update scope is passed down.
        /// </summary>
        public void UpdateLayerOrientation(ILayerStackInfo stackInfo, Guid layerId, CopperOrientation orientation)
        {
            foreach (LayerStack stack in StackupImpl.Stacks)
            {
                if (stack?.Layers?.GetByKey(layerId) is Layer layer && layer.Properties.ContainsKey("CopperOrientation"))
                {
                    UpdateLayerImpl(null, layer.LayerId, l => l.Properties["CopperOrientation"] = orientation, true);
                    if (stack.IsSymmetric)
                    {
                        if (stackInfo.GetSymmetricMasterLayer(layerId) is Layer symmetricLayer && symmetricLayer?.Properties?.ContainsKey("CopperOrientation") == true)
                        {
                            // The mirror gets Type1 when the layer gets Type2, and Type2 for any
                            // other value. The mirror is found through the passed stackInfo, not
                            // the current stack's own info.
                            UpdateLayerImpl(null, symmetricLayer.LayerId, l => l.Properties["CopperOrientation"] = orientation == CopperOrientation.Type2 ? CopperOrientation.Type1 : CopperOrientation.Type2, true);
                            stack.Layers.Dictionary.GetOrDefault(symmetricLayer.Id)?.AggregatedProperties.Update();
                        }
                    }
                    stack.Layers.Dictionary.GetOrDefault(layerId)?.AggregatedProperties.Update();
                }
            }
        }

        /// <summary>
        /// Applies layer data to one layer and, in a symmetric stack, to its mirror. updateScope is
        /// dereferenced to queue rebuilds and whenever the type or enabled state changes, so it
        /// must be non-null unless forceRebuildProperties is set and neither changes.
        /// </summary>
        public void UpdateLayer(UpdateLayerScope updateScope, LayerId layerId, ILayerData layerData, bool forceRebuildProperties = false)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            if (this.Document.LayerSchema.GetTypeMetadata(layerData.TypeId) == null)
            {
                throw new ArgumentException($"Layer type not found: {layerData.TypeId}", nameof(layerData));
            }

            LayerStack stack = StackupImpl.Stacks.GetByKey(layerId.StackId);
            // The type and enabled state are captured so that a change in either one queues the
            // stack's info for a rebuild.
            ITypeMetadata prevLayerType = layer.Type;
            bool prevLayerIsEnabled = layer.IsEnabled;

            UpdateLayerImpl(layerId, layerData, false);

            if (forceRebuildProperties)
            {
                StackupImpl.Stacks.GetByKey(layerId.StackId).Layers.Dictionary.GetOrDefault(layer.Id)?.AggregatedProperties.Update();
            }
            else
            {
                updateScope.OuterScope.LayersToRebuildProperties.Add(layer);
            }

            if (layer.Type != prevLayerType || layer.IsEnabled != prevLayerIsEnabled)
            {
                updateScope.OuterScope.StacksToRebuildInfo.Add(stack);
            }

            // The mirror gets the same data and the same enabled state. If the stack has no mirror
            // for this layer, the method stops here.
            if (stack.IsSymmetric)
            {
                Guid? symmetricLayerId = stack!.LayerStackInfo!.GetSymmetricMasterLayer(layerId.Id)?.Id;
                Layer symmetricLayer = symmetricLayerId.HasValue ? stack.Layers.Dictionary.GetOrDefault(symmetricLayerId.Value) : null;
                if (symmetricLayer == null)
                {
                    return;
                }
                UpdateLayerImpl(symmetricLayer.LayerId, layerData, true);
                symmetricLayer.IsEnabled = layer.IsEnabled;

                if (layer.Properties.ContainsKey("CopperOrientation"))
                {
                    if (null == stack.LayerStackInfo)
                    {
                        UpdateLayerStackInfo(stack);
                    }

                    Layer symmetricLayerRef = stack.Layers.GetByKey(symmetricLayerId.Value);
                    CopperOrientation layerOrientation = LayerHelper.GetCooperOrientation(layer);
                    CopperOrientation symmLayerOrientation = LayerHelper.GetCooperOrientation(symmetricLayerRef);

                    // Mirrored copper faces the other way. If both layers share an orientation
                    // after the update, the mirror is flipped: Type1 to Type2, Type2 to Type1.
                    // Orientations that already differ, or that are neither value, are left
                    // unchanged.
                    if (layerOrientation == symmLayerOrientation)
                    {
                        if (layerOrientation == CopperOrientation.Type1)
                        {
                            UpdateLayerImpl(updateScope, symmetricLayerRef.LayerId, l => l.Properties["CopperOrientation"] = CopperOrientation.Type2, true);
                        }
                        else if (layerOrientation == CopperOrientation.Type2)
                        {
                            UpdateLayerImpl(updateScope, symmetricLayerRef.LayerId, l => l.Properties["CopperOrientation"] = CopperOrientation.Type1, true);
                        }
                    }
                }

                if (forceRebuildProperties)
                {
                    StackupImpl.Stacks.GetByKey(layerId.StackId).Layers.Dictionary.GetOrDefault(symmetricLayer.Id)?.AggregatedProperties.Update();
                }
                else
                {
                    updateScope.OuterScope.LayersToRebuildProperties.Add(symmetricLayer);
                }
            }
        }
        /// <summary>
        /// Checks the layer and the type, then sets the type id and the type metadata in one
        /// setter, on the mirror as well. A type change queues a stack info refresh inside
        /// UpdateLayerImpl.
        /// </summary>
        public void UpdateLayerType(UpdateLayerScope updateScope, LayerId layerId, Guid typeId)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            ITypeMetadata type = Document.LayerSchema.GetTypeMetadata(typeId);
            if (type == null)
            {
                throw new ArgumentException($"Layer type not found: {typeId}", nameof(typeId));
            }

            UpdateLayerImpl(updateScope, layer.LayerId,
                l =>
                {
                    l.TypeId = type.Id;
                    l.Type = type;
                }, false);
        }

        /// <summary>
        /// Renames the layer with this id in every stack that holds it, mirrors included, and
        /// queues property rebuilds for each.
        /// </summary>
        public void UpdateLayerName(UpdateLayerScope updateScope, LayerId layerId, string name)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            UpdateLayerImpl(updateScope, layer.LayerId, 
                l => l.Name = name, false);
        }

        /// <summary>
        /// Sets the display name directly on the layer in the named stack only. No other stack or
        /// mirror is touched, and nothing is queued.
        /// </summary>
        public void UpdateLayerDisplayName(UpdateLayerScope updateScope, LayerId layerId, string displayName)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            StackupImpl.Stacks.GetByKey(layerId.StackId).Layers.GetByKey(layerId.Id).DisplayName = displayName;
        }

        /// <summary>
        /// Sets the layer number, which may be null, directly on the layer in the named stack only.
        /// No mirror is touched and nothing is queued.
        /// </summary>
        public void UpdateLayerNumber(UpdateLayerScope updateScope, LayerId layerId, int? layerNumber)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            StackupImpl.Stacks.GetByKey(layerId.StackId).Layers.GetByKey(layerId.Id).LayerNumber = layerNumber;
        }

        /// <summary>
        /// The mirror is skipped when the given stack is not symmetric. No property rebuild is
        /// queued, but an actual change in the enabled state still queues a stack info refresh.
        /// </summary>
        public void UpdateLayerIsEnabled(UpdateLayerScope updateScope, LayerId layerId, bool isEnabled)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            LayerStack stack = StackupImpl.Stacks.GetByKey(layerId.StackId);
            UpdateLayerImpl(updateScope, layerId,
                l => l.IsEnabled = isEnabled, !stack.IsSymmetric, true);
        }
        /// <summary>
        /// Sets a property, or removes it when value is null, on the layer with this id in every
        /// stack. The mirror is skipped when the caller asks, or when the property is symmetry
        /// independent for that stack's layer type.
        /// </summary>
        public void UpdateLayerProperty(UpdateLayerScope updateScope, LayerId layerId, string propertyName, object value, bool skipSymmetricLayerUpdate = false)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            foreach (LayerStack stack in StackupImpl.Stacks)
            {
                if (stack.Layers.ContainsKey(layerId.Id))
                {
                    layer = stack.Layers.GetByKey(layerId.Id);
                    UpdateLayerImpl(updateScope, layer.LayerId,
                        l =>
                        {
                            if (value != null)
                            {
                                l.Properties[propertyName] = value;
                            }
                            else
                            {
                                l.Properties.Remove(propertyName);
                            }
                        }, skipSymmetricLayerUpdate || IsLayerPropertySymmetryIndependent(layer.Type, propertyName));
                }
            }
        }

        /// <summary>
        /// Applies a material to the layer in every stack that holds it, and to the mirrors,
        /// through LayerHelper.ApplyLayerMaterial with the layer's own type. keepLayerProperties is
        /// passed through unchanged.
        /// </summary>
        public void UpdateLayerMaterial(UpdateLayerScope updateScope, LayerId layerId, IEntity material, bool keepLayerProperties = false)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            foreach (LayerStack stack in StackupImpl.Stacks)
            {
                if (stack.Layers.ContainsKey(layerId.Id))
                {
                    layer = stack.Layers.GetByKey(layerId.Id);
                    UpdateLayerImpl(updateScope, layer.LayerId,
                        l =>
                        {
                            LayerHelper.ApplyLayerMaterial(l.Type, l.Properties, material, keepLayerProperties);
                        }, false);
                }
            }
        }

        /// <summary>
        /// Only queues the layer for a rebuild on the outer scope, so a non-null scope is required.
        /// </summary>
        public void RebuildLayerProperties(UpdateLayerScope updateScope, LayerId layerId)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            updateScope.OuterScope.LayersToRebuildProperties.Add(layer);
        }

        /// <summary>
        /// Central helper for layer edits. It runs the setter on the layer with layerId.Id in every
        /// stack that contains it; the StackId in layerId does not restrict the search. It queues
        /// rebuilds on the outer scope and updates the mirror. With a null scope nothing is queued,
        /// so the caller must rebuild.
        /// </summary>
        private void UpdateLayerImpl(UpdateLayerScope updateScope, LayerId layerId, Action<Layer> setter, bool skipSymmetricLayerUpdate, bool skipRebuildProperties = false)
        {
            foreach (LayerStack stack in StackupImpl.Stacks)
            {
                if (stack.Layers.ContainsKey(layerId.Id))
                {
                    // Mirror lookups need the info, so a missing info is built before the setter
                    // runs.
                    if (null == stack.LayerStackInfo)
                    {
                        UpdateLayerStackInfo(stack);
                    }

                    Layer layer = stack.Layers.GetByKey(layerId.Id);
                    ITypeMetadata prevLayerType = layer.Type;
                    bool prevLayerIsEnabled = layer.IsEnabled;
                    setter(layer);
                    if (!skipRebuildProperties)
                    {
                        updateScope?.OuterScope.LayersToRebuildProperties.Add(layer);
                    }

                    // Comparing the type and enabled state before and after the setter decides
                    // whether the stack's info is queued for a refresh.
                    if (layer.Type != prevLayerType || layer.IsEnabled != prevLayerIsEnabled)
                    {
                        updateScope?.OuterScope.StacksToRebuildInfo.Add(stack);
                    }

                    if (!skipSymmetricLayerUpdate && stack.IsSymmetric)
                    {
                        Guid? symmetricLayerId = stack.LayerStackInfo?.GetSymmetricMasterLayer(layerId.Id)?.Id;
                        Layer symmetricLayer = symmetricLayerId.HasValue ? stack.Layers.Dictionary.GetOrDefault(symmetricLayerId.Value) : null;

                        if (symmetricLayer != null)
                        {
                            // The mirror gets the same setter and a queued property rebuild even
                            // when skipRebuildProperties is set. A change to the mirror's type or
                            // enabled state is not checked separately.
                            setter(symmetricLayer);
                            updateScope?.OuterScope.LayersToRebuildProperties.Add(symmetricLayer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves a layer next to a reference layer. In a symmetric stack, the moved layer's mirror
        /// is then moved next to the reference's mirror, on the opposite side. The result comes
        /// from the first move, and the mirror moves only if that move succeeded and both mirrors
        /// were found. Afterwards every stack's info is refreshed.
        /// </summary>
        public bool MoveLayer(Guid stackId, Guid layerId, Guid refLayerId, bool insertBefore)
        {
            ILayer symmetricLayer = null;
            ILayer symmetricRefLayer = null;
            bool symmInsertBefore = !insertBefore;

            if (StackupImpl.Stacks.GetByKey(stackId).IsSymmetric)
            {
                ILayerStackInfo stackInfo = StackupImpl.Stacks.GetByKey(stackId).LayerStackInfo;

                symmetricLayer = stackInfo.GetSymmetricMasterLayer(layerId);
                symmetricRefLayer = stackInfo.GetSymmetricMasterLayer(refLayerId);

                // When the moved layer is itself the reference's mirror, it cannot serve as its
                // own mirror's reference while it is moving, so a neighbour of it is used. For a
                // master index below MasterStackMidIndex, the code prefers the layer above and
                // inserts after it, falling back to the layer below and inserting before.
                // Otherwise the preference is reversed.
                if (layerId == symmetricRefLayer?.Id)
                {
                    ILayer aboveSymRefLayer = symmetricRefLayer.GetLayerAbove(false);
                    ILayer belowSymRefLayer = symmetricRefLayer.GetLayerBelow(false);
                    if (stackInfo.MasterLayers.FirstIndexWhere(l => l == symmetricRefLayer) < stackInfo.MasterStackMidIndex)
                    {
                        if (aboveSymRefLayer != null)
                        {
                            symmetricRefLayer = aboveSymRefLayer;
                            symmInsertBefore = false;
                        }
                        else if (belowSymRefLayer != null)
                        {
                            symmetricRefLayer = belowSymRefLayer;
                            symmInsertBefore = true;
                        }
                    }
                    else
                    {
                        if (belowSymRefLayer != null)
                        {
                            symmetricRefLayer = belowSymRefLayer;
                            symmInsertBefore = true;
                        }
                        else if (aboveSymRefLayer != null)
                        {
                            symmetricRefLayer = aboveSymRefLayer;
                            symmInsertBefore = false;
                        }
                    }
                }
            }

            bool result = MoveLayerImpl(stackId, layerId, refLayerId, insertBefore);

            if (result && symmetricLayer != null && symmetricRefLayer != null)
            {
                MoveLayerImpl(stackId, symmetricLayer.Id, symmetricRefLayer.Id, symmInsertBefore);
            }

            // Every stack is refreshed, not only the stack where the move happened.
            UpdateAllLayerStackInfos();

            return result;
        }
        /// <summary>
        /// Removes a layer and its surface finish layer; in a symmetric stack it also removes the
        /// mirror and the mirror's surface finish. It then refreshes the info and clears dependent
        /// references. When switchOfSharedLayers is set, SwitchOffSharedStateIfRequired runs after
        /// each removal.
        /// </summary>
        public void DeleteLayer(LayerId layerId, bool switchOfSharedLayers = false)
        {
            Layer layer = StackupImpl.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", nameof(layerId));
            }

            // The info and the mirror id are read before anything is removed, so the lookups still
            // find the layer.
            ILayerStackInfo stackInfo = Stackup.GetLayerStackInfo(layerId.StackId);
            LayerStack stack = StackupImpl.Stacks.GetByKey(layerId.StackId);
            Guid? symmetricLayerId = !stack.IsSymmetric ? null : stackInfo.GetSymmetricMasterLayer(layerId.Id)?.Id;

            // Surface finish layers are also looked up before removal. In a non-symmetric stack
            // the mirror lookup receives a null id.
            ILayer surfaceFinishLayer = TryGetSurfaceFinishLayer(layerId.StackId, layer.Id);
            ILayer symmetricSurfaceFinishLayer = TryGetSurfaceFinishLayer(layerId.StackId, symmetricLayerId);

            // The removed Layer object is kept so that it can be passed to the shared-state
            // switch-off after it has left the list.
            Layer currentLayerObject = stack.Layers.Dictionary.GetOrDefault(layerId.Id);
            stack.Layers.RemoveByKey(layerId.Id);
            if (surfaceFinishLayer is not null)
            {
                stack.Layers.RemoveByKey(surfaceFinishLayer.Id);
            }

            if (switchOfSharedLayers)
            {
                SwitchOffSharedStateIfRequired(stack, stackInfo, currentLayerObject);
            }

            if (symmetricLayerId.HasValue)
            {
                currentLayerObject = stack.Layers.Dictionary.GetOrDefault(symmetricLayerId.Value);
                stack.Layers.RemoveByKey(symmetricLayerId.Value);
                if (symmetricSurfaceFinishLayer is not null)
                {
                    stack.Layers.RemoveByKey(symmetricSurfaceFinishLayer.Id);
                }

                if (switchOfSharedLayers)
                {
                    SwitchOffSharedStateIfRequired(stack, stackInfo, currentLayerObject);
                }
            }

            // The info is refreshed right after the removals, before the span and transmission
            // line cleanup below.
            UpdateLayerStackInfo(stack);

            // Span endpoints that point at the removed layer or its mirror are set to null rather
            // than removed.
            ClearSpanReferences(stack, layerId.Id, symmetricLayerId);

            // Lines on the removed layer or its mirror are dropped; the surviving lines lose their
            // references to either.
            StackupImpl.TransmissionLines.RemoveAll(tl => tl.Id.StackId == layerId.StackId && (tl.Id.LayerId == layerId.Id || tl.Id.LayerId == symmetricLayerId));

            ClearTransmissionLineReferences(layerId.Id, symmetricLayerId);
        }

        /// <summary>
        /// Sets to null the via and drill span endpoints of the stack that point at the removed
        /// layer or its mirror.
        /// </summary>
        private static void ClearSpanReferences(LayerStack stack, Guid layerId, Guid? symmetricLayerId)
        {
            // When symmetricLayerId is null, an endpoint that is already null matches the second
            // test and is set to null again, which changes nothing.
            foreach (ViaSpan span in stack.ViaSpans)
            {
                if (span.StartLayerId == layerId || span.StartLayerId == symmetricLayerId)
                {
                    span.StartLayerId = null;
                }
                if (span.StopLayerId == layerId || span.StopLayerId == symmetricLayerId)
                {
                    span.StopLayerId = null;
                }
            }
            foreach (DrillSpan span in stack.DrillSpans)
            {
                if (span.StartLayerId == layerId || span.StartLayerId == symmetricLayerId)
                {
                    span.StartLayerId = null;
                }
                if (span.StopLayerId == layerId || span.StopLayerId == symmetricLayerId)
                {
                    span.StopLayerId = null;
                }
            }
        }

        /// <summary>
        /// Sets to null the top and bottom references of every transmission line that point at the
        /// removed layer or its mirror.
        /// </summary>
        private void ClearTransmissionLineReferences(Guid layerId, Guid? symmetricLayerId)
        {
            // The loop covers lines of every stack, so a line in another stack whose reference has
            // the same layer id is cleared too. As with spans, a null mirror id only re-nulls
            // references that are already null.
            foreach (TransmissionLine tl in StackupImpl.TransmissionLines)
            {
                if (tl.BottomRefLayerId == layerId || tl.BottomRefLayerId == symmetricLayerId)
                {
                    tl.BottomRefLayerId = null;
                }

                if (tl.TopRefLayerId == layerId || tl.TopRefLayerId == symmetricLayerId)
                {
                    tl.TopRefLayerId = null;
                }
            }
        }
        #endregion
    }
}
