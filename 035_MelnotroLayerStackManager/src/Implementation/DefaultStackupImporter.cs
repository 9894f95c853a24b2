/*
 * Prunes and normalizes a freshly loaded stackup inside the caller's data transaction. It walks
 * the stackup, layers, layer stacks, via spans, drill spans, impedance profiles and transmission
 * lines in that fixed order. Each phase loops over a snapshot of its collection and asks a virtual
 * per-item hook whether to keep the item; a false answer deletes the item, except for transmission
 * lines, which are disabled instead. By default only the layer hook does real work: it drops
 * layers of ignored types and resolves each layer's type against the document's layer schema,
 * while the other hooks keep everything.
 */
using System;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    public class DefaultStackupImporter : IStackupImporter
    {
        /// <summary>
        /// Type ids whose layers the default IgnoreLayer rejects, so ImportLayer returns false and
        /// ImportLayers deletes those layers before their types are ever looked up in the schema.
        /// </summary>
        private static readonly Guid[] IgnoredLayerTypeIds = { BaseLayerSchemaTypes.UnknownLayerTypeId, BaseLayerSchemaTypes.MechanicalTypeId, BaseLayerSchemaTypes.PasteMaskTypeId };

        public DefaultStackupImporter(IStackupDocumentInternal document)
        {
            Document = document;
        }

        protected IStackupDocumentInternal Document { get; }

        protected ITypeMetadataProvider LayerSchema => Document.LayerSchema;

        /// <summary>
        /// All phases act on the same StackupDataModel taken from the transaction context, and they
        /// must run in this order. Layers are processed, and possibly deleted, before stacks,
        /// spans, profiles and transmission lines are visited.
        /// </summary>
        public void ImportStackup(IStackupDataTransactionContext stackupDataTransactionContext)
        {
            StackupDataModel stackupDataModel = stackupDataTransactionContext.StackupDataModel;

            ImportStackup(stackupDataModel);
            ImportLayers(stackupDataModel);
            ImportLayerStacks(stackupDataModel);
            ImportViaSpans(stackupDataModel);
            ImportDrillSpans(stackupDataModel);
            ImportImpedanceProfiles(stackupDataModel);
            ImportTransmissionLines(stackupDataModel);
        }

        private void CorrectLayerPropertyMinMaxValues(StackupDataModel.UpdateLayerScope scope, StackupDataModel stackupDataModel, ILayer layer, string propertyName)
        {
            if (!layer.Properties.ContainsKey(propertyName))
                return;

            if (layer.Properties[propertyName] is IDimValue dimValue)
            {
                var value = new DimValue(dimValue);

                if (!layer.Type.DefaultProperties.TryGetByKey(propertyName, out var propertyDefinition))
                    return;

                if (propertyDefinition.MinValue > value)
                    stackupDataModel.UpdateLayerProperty(scope, layer.LayerId, propertyName, propertyDefinition.MinValue);

                if (propertyDefinition.MaxValue < value)
                    stackupDataModel.UpdateLayerProperty(scope, layer.LayerId, propertyName, propertyDefinition.MaxValue);
            }
        }

        /// <summary>
        /// Empty hook for stackup-wide work, run before any layer or stack is touched.
        /// </summary>
        protected virtual void ImportStackup(StackupDataModel stackupDataModel)
        {
        }

        protected virtual void ImportLayerStacks(StackupDataModel stackupDataModel)
        {
            // ToList takes a snapshot so DeleteLayerStack can change Stacks during the loop; the
            // ContainsKey check skips any stack that is no longer in the live collection when its
            // turn comes.
            foreach (ILayerStack stack in stackupDataModel.Stackup.Stacks.ToList())
            {
                if (!stackupDataModel.Stackup.Stacks.ContainsKey(stack.Id))
                    continue;

                if (!ImportLayerStack(stackupDataModel, stack))
                {
                    stackupDataModel.DeleteLayerStack(stack.Id);
                    continue;
                }
            }
        }

        protected virtual bool ImportLayerStack(StackupDataModel stackupDataModel, ILayerStack stack)
        {
            return true;
        }

        protected virtual void ImportLayers(StackupDataModel stackupDataModel)
        {
            // One update scope is shared by every RebuildLayerProperties call across all stacks;
            // ImportLayer opens its own scope for each layer inside it.
            using (var scope = stackupDataModel.NewUpdateLayerScope())
            {
                foreach (ILayerStack stack in stackupDataModel.Stackup.Stacks)
                {
                    // Snapshot so DeleteLayer can remove entries from stack.Layers while
                    // iterating; the ContainsKey check skips layers already gone from the live
                    // collection.
                    foreach (ILayer layer in stack.Layers.ToList())
                    {
                        if (!stack.Layers.ContainsKey(layer.Id))
                            continue;

                        if (!ImportLayer(stackupDataModel, layer, stack))
                            stackupDataModel.DeleteLayer(layer.LayerId);
                        else
                        {
                            stackupDataModel.RebuildLayerProperties(scope, layer.LayerId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, so the caller deletes the layer, when the type is ignored or cannot be
        /// resolved in LayerSchema. An unknown type id gets one chance through SubstituteLayerType.
        /// With the default substitute, which returns the same id, the second lookup also yields
        /// null and the layer is rejected.
        /// </summary>
        protected virtual bool ImportLayer(StackupDataModel stackupDataModel, ILayer layer, ILayerStack stack)
        {
            if (IgnoreLayer(layer.TypeId))
                return false;

            using (var scope = stackupDataModel.NewUpdateLayerScope())
            {
                ITypeMetadata type = LayerSchema.GetTypeMetadata(layer.TypeId);

                if (type == null)
                {
                    Guid? substituteLayerTypeId = SubstituteLayerType(layer, stack);

                    if (!substituteLayerTypeId.HasValue)
                        return false;

                    type = LayerSchema.GetTypeMetadata(substituteLayerTypeId.Value);

                    if (type == null)
                        return false;
                }

                // The resolved metadata's Id is written back, so after a substitution the layer
                // carries the substitute type id.
                stackupDataModel.UpdateLayerType(scope, layer.LayerId, type.Id);

                return true;
            }
        }

        protected virtual bool IgnoreLayer(Guid layerTypeId) => IgnoredLayerTypeIds.Contains(layerTypeId);

        /// <summary>
        /// Default returns the layer's current type id unchanged, so an unknown type stays unknown;
        /// an override can return null to reject the layer or another id to retype it.
        /// </summary>
        protected virtual Guid? SubstituteLayerType(ILayer layer, ILayerStack stack) => layer.TypeId;

        protected virtual void ImportViaSpans(StackupDataModel stackupDataModel)
        {
            foreach (ILayerStack stack in stackupDataModel.Stackup.Stacks)
            {
                // Snapshot so DeleteViaSpan can alter ViaSpans during the loop; with the default
                // ImportViaSpan every span is kept.
                foreach (IViaSpan viaSpan in stack.ViaSpans.ToList())
                {
                    if (!ImportViaSpan(stackupDataModel, viaSpan, stack))
                        stackupDataModel.DeleteViaSpan(viaSpan.ViaSpanId);
                }
            }
        }

        protected virtual bool ImportViaSpan(StackupDataModel stackupDataModel, IViaSpan viaSpan, ILayerStack stack)
        {
            return true;
        }

        protected virtual void ImportDrillSpans(StackupDataModel stackupDataModel)
        {
            foreach (ILayerStack stack in stackupDataModel.Stackup.Stacks)
            {
                // Snapshot so DeleteDrillSpan can alter DrillSpans during the loop; the default
                // hook keeps every drill span.
                foreach (IDrillSpan drillSpan in stack.DrillSpans.ToList())
                {
                    if (!ImportDrillSpan(stackupDataModel, drillSpan, stack))
                        stackupDataModel.DeleteDrillSpan(drillSpan.DrillSpanId);
                }
            }
        }

        protected virtual bool ImportDrillSpan(StackupDataModel stackupDataModel, IDrillSpan drillSpan, ILayerStack stack)
        {
            return true;
        }

        protected virtual void ImportImpedanceProfiles(StackupDataModel stackupDataModel)
        {
            // Snapshot of the profiles; with the default ImportImpedanceProfile returning true, no
            // profile is deleted.
            foreach (IImpedanceProfile impedanceProfile in stackupDataModel.Stackup.ImpedanceProfiles.ToList())
            {
                if (!ImportImpedanceProfile(stackupDataModel, impedanceProfile))
                    stackupDataModel.DeleteImpedanceProfile(impedanceProfile.Id);
            }
        }

        protected virtual bool ImportImpedanceProfile(StackupDataModel stackupDataModel, IImpedanceProfile impedanceProfile)
        {
            return true;
        }

        protected virtual void ImportTransmissionLines(StackupDataModel stackupDataModel)
        {
            foreach (ITransmissionLine transmissionLine in stackupDataModel.Stackup.TransmissionLines.ToList())
            {
                // A rejected transmission line is kept but switched off through
                // UpdateTransmissionLineIsEnabled rather than deleted.
                if (!ImportTransmissionLine(stackupDataModel, transmissionLine))
                    stackupDataModel.UpdateTransmissionLineIsEnabled(transmissionLine.Id, false);
            }
        }

        protected virtual bool ImportTransmissionLine(StackupDataModel stackupDataModel, ITransmissionLine transmissionLine)
        {
            return true;
        }
    }
}
