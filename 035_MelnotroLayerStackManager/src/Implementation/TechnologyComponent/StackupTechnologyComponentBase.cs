/*
 * Base for stackup technology components. It exposes the component's providers, feature
 * negotiation and document services through IStackupTechnologyComponent and ILinkedObjectsProvider
 * by forwarding each explicit interface member to a protected member that derived classes
 * override. After a data transaction, PostProcessDataChanges runs a fixed pipeline. In it, each
 * entity editor's own post-processing runs before the matching overridable hook. The default hooks
 * recompute derived data: layer numbers and display names, via and drill span lengths and auto
 * names, impedance profile names and transmission line reference offsets. These helpers read the
 * stackup and write results back only through the StackupDataModel update methods.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.TechnologyComponent
{
    /// <summary>
    /// TComponent is the concrete component type handed to ComponentBase and must itself implement
    /// IStackupTechnologyComponent.
    /// </summary>
    public abstract class StackupTechnologyComponentBase<TComponent> : ComponentBase<TComponent>, IStackupTechnologyComponent, ILinkedObjectsProvider
        where TComponent : class, IStackupTechnologyComponent
    {
        #region IStackupTechnologyComponent

        /// <summary>
        /// Explicit interface members forward to protected counterparts, so outside callers go
        /// through the interface while subclasses override the protected versions.
        /// </summary>
        void IStackupTechnologyComponent.NegotiateFeatureSet(NegotiateFeatureSetEventArgs e)
        {
            this.NegotiateFeatureSet(e);
        }

        void IStackupTechnologyComponent.OnFeatureSetChanged()
        {
            this.OnFeatureSetChanged();
        }
        void IStackupTechnologyComponent.PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
            this.PostProcessDataChanges(transactionContext);
        }

        /// <summary>
        /// These providers are null unless a subclass overrides the protected virtual properties
        /// further down.
        /// </summary>
        ILayerSchemaProvider IStackupTechnologyComponent.LayerSchemaProvider => this.LayerSchemaProvider;
        ILayerSchemaExtensionProvider IStackupTechnologyComponent.LayerSchemaExtensionProvider => this.LayerSchemaExtensionProvider;
        
        IStackupTemplateProvider IStackupTechnologyComponent.StackupTemplateProvider => this.StackupTemplateProvider;
        IEntityLibrary IStackupTechnologyComponent.DefaultMaterials { get => DefaultMaterials; }
        IStackupDocumentServicesProvider IStackupTechnologyComponent.CreateDocumentServicesProvider(IStackupDocument document)
        {
            return this.CreateDocumentServicesProvider(document);
        }

        /// <summary>
        /// Each subclass must build the document services provider; the interface method above
        /// forwards to it for every document passed in.
        /// </summary>
        protected abstract IStackupDocumentServicesProvider CreateDocumentServicesProvider(IStackupDocument document);


        #endregion

        #region Constructors
        /// <summary>
        /// Only passes its arguments on to ComponentBase; no state of its own is set here.
        /// </summary>
        public StackupTechnologyComponentBase(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies) : base(owner, parentContainer, dependencies)
        {
        }

        /// <summary>
        /// The same FeaturesProvider instance is registered twice: under its concrete type and as
        /// IFeaturesProvider.
        /// </summary>
        protected override void SetupComponentContainer()
        {
            base.ComponentContainer.Configure(config =>
            {
                // Always register our internal FeaturesProvider as the default implementation of IFeaturesProvider.
                var featuresProvider = new FeaturesProvider();
                config.RegisterInstance(featuresProvider, LifetimePolicy.Singleton);
                config.RegisterInstance<IFeaturesProvider>(featuresProvider, LifetimePolicy.Transient);
            });
        }
        #endregion

        #region Virtual methode

        /// <summary>
        /// Empty default hooks; subclasses override them to take part in feature set negotiation or
        /// to react to a changed feature set.
        /// </summary>
        protected virtual void NegotiateFeatureSet(NegotiateFeatureSetEventArgs e)
        {
        }

        protected virtual void OnFeatureSetChanged()
        {
        }

        /// <summary>
        /// The order is fixed: stackup, layer stacks, layers, via spans, drill spans, impedance
        /// profiles, transmission lines, then the transmission line calculator and the integration
        /// editor. Within each kind the editor's internal step runs before the component hook, so
        /// the hook sees what the editor already changed, and span and transmission line updates
        /// run after the layer hook.
        /// </summary>
        protected virtual void PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
            var services = transactionContext.Document.DocumentServices;
            ((IStackupEntityEditorInternal)services.StackupEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessStackupDataChanges(transactionContext);
            ((IStackupEntityEditorInternal)services.LayerStackEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessLayerStacksDataChanges(transactionContext);
            ((IStackupEntityEditorInternal)services.LayerEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessLayersDataChanges(transactionContext);
            ((IStackupEntityEditorInternal)services.ViaSpanEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessViaSpansDataChanges(transactionContext);
            ((IStackupEntityEditorInternal)services.DrillSpanEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessDrillSpansDataChanges(transactionContext);
            ((IStackupEntityEditorInternal)services.ImpedanceProfileEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessImpedanceProfilesDataChanges(transactionContext);
            ((IStackupEntityEditorInternal)services.TransmissionLineEditor)?.PostProcessDataChanges(transactionContext);
            this.PostProcessTransmissionLinesDataChanges(transactionContext);
            // Unlike the editors, the calculator is called without a null check, so the document
            // services must provide one.
            services.TransmissionLineCalculator.PostProcessDataChanges(transactionContext);
            // Integration is optional: a missing provider or a missing editor skips this step.
            services.IntegrationServicesProvider?.IntegrationEditor?.PostProcessDataChanges(transactionContext);
        }

        protected virtual void PostProcessStackupDataChanges(IStackupDataTransactionContext transactionContext)
        {
        }

        protected virtual void PostProcessLayerStacksDataChanges(IStackupDataTransactionContext transactionContext)
        {
        }

        /// <summary>
        /// Both updates share one outer layer update scope. Numbering runs first because the
        /// display names are built from the layer numbers.
        /// </summary>
        protected virtual void PostProcessLayersDataChanges(IStackupDataTransactionContext transactionContext)
        {
            using (transactionContext.StackupDataModel.NewUpdateLayerScope())
            {
                UpdateLayerNumbers(transactionContext.StackupDataModel);
                // The layer editor's StackId is handed to the naming service for both the
                // shared-name and the auto-name lookups.
                UpdateLayerNaming(transactionContext.StackupDataModel, transactionContext.EditorSettings.LayerEditorSettings.StackId);
            }
        }

        protected virtual void PostProcessViaSpansDataChanges(IStackupDataTransactionContext transactionContext)
        {
            // Recomputes lengths and then auto names for every via span in every stack.
            UpdateViaSpanLengths(transactionContext.StackupDataModel);
            UpdateViaSpansNaming(transactionContext.StackupDataModel);
        }

        protected virtual void PostProcessDrillSpansDataChanges(IStackupDataTransactionContext transactionContext)
        {
            UpdateDrillSpanLengths(transactionContext.StackupDataModel);
            UpdateDrillSpansNaming(transactionContext.StackupDataModel);
        }

        protected virtual void PostProcessImpedanceProfilesDataChanges(IStackupDataTransactionContext transactionContext)
        {
            UpdateImpedanceProfileNaming(transactionContext.StackupDataModel);
        }

        protected virtual void PostProcessTransmissionLinesDataChanges(IStackupDataTransactionContext transactionContext)
        {
            UpdateTransmissionLinesRefMetric(transactionContext.StackupDataModel);
        }
        #endregion Virtual methode

        #region protected methods

        /// <summary>
        /// Numbers restart at 1 in each stack and count only layers in the "Usage/LayerNumbering"
        /// group, in the order the stack lists them; every other layer gets a null number. Example:
        /// layers A (in group), B (not in group) and C (in group) become 1, null, 2.
        /// </summary>
        protected void UpdateLayerNumbers(DataModel.StackupDataModel stackupDataModel)
        {
            using (var updateLayerScope = stackupDataModel.NewUpdateLayerScope())
            {
                foreach (ILayerStack layerStack in stackupDataModel.Stackup.Stacks)
                {
                    int layerNumber = 1;
                    foreach (ILayer layer in layerStack.Layers)
                    {
                        if (layer.BelongsToGroup("Usage/LayerNumbering"))
                            stackupDataModel.UpdateLayerNumber(updateLayerScope, layer.LayerId, layerNumber++);
                        else
                            stackupDataModel.UpdateLayerNumber(updateLayerScope, layer.LayerId, null);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns a name only to layers whose name is null or empty, preferring a shared layer
        /// name and falling back to an auto name; existing names are kept. Every layer then gets a
        /// display name of "number - name" when it has a number and just the name otherwise, so
        /// number 3 and name Top give "3 - Top".
        /// </summary>
        protected void UpdateLayerNaming(DataModel.StackupDataModel stackupDataModel, Guid? stackId)
        {
            using (var updateLayerScope = stackupDataModel.NewUpdateLayerScope())
            {
                foreach (ILayerStack layerStack in stackupDataModel.Stackup.Stacks)
                {
                    foreach (ILayer layer in layerStack.Layers)
                    {
                        if (string.IsNullOrEmpty(layer.Name))
                        {
                            string name = stackupDataModel.StackupInfoService.GetSharedLayerName(layer.LayerId, stackId) ??
                                          stackupDataModel.StackupInfoService.GetLayerAutoName(layer.LayerId, stackId, false);

                            stackupDataModel.UpdateLayerName(updateLayerScope, layer.LayerId, name);
                        }
                        string layerDisplayName = (layer.LayerNumber != null) ? $"{layer.LayerNumber} - {layer.Name}" : layer.Name;
                        stackupDataModel.UpdateLayerDisplayName(updateLayerScope, layer.LayerId, layerDisplayName);
                    }
                }
            }
        }

        /// <summary>
        /// For each via span, stores its length counted in master layers and counted in electric
        /// master layers. Either length is null when an end layer cannot be located.
        /// </summary>
        protected void UpdateViaSpanLengths(DataModel.StackupDataModel stackupDataModel)
        {
            foreach (ILayerStack layerStack in stackupDataModel.Stackup.Stacks)
            {
                foreach (IViaSpan viaSpan in layerStack.ViaSpans)
                {
                    int? layerSpanLength = GetLayerSpanLength(stackupDataModel.Stackup, viaSpan.ViaSpanId.StackId, viaSpan.StartLayerId, viaSpan.StopLayerId);
                    int? electricLayerSpanLength = GetElectricLayerSpanLength(stackupDataModel.Stackup, viaSpan.ViaSpanId.StackId, viaSpan.StartLayerId, viaSpan.StopLayerId);
                    stackupDataModel.UpdateViaSpanLengths(viaSpan.ViaSpanId, layerSpanLength, electricLayerSpanLength);
                }
            }
        }
        /// <summary>
        /// Auto names are recomputed and written for every via span on each pass, whether or not
        /// the span changed.
        /// </summary>
        protected void UpdateViaSpansNaming(DataModel.StackupDataModel stackupDataModel)
        {
            foreach (ILayerStack layerStack in stackupDataModel.Stackup.Stacks)
            {
                foreach (IViaSpan viaSpan in layerStack.ViaSpans)
                {
                    string name = stackupDataModel.StackupInfoService.GetViaSpanAutoName(viaSpan.ViaSpanId, LayerSpanAutoNameType.ViaSpan);

                    stackupDataModel.UpdateViaSpanAutoName(viaSpan.ViaSpanId, name);
                }
            }
        }

        /// <summary>
        /// Acts only when the layer type's schema extension names a material reference property and
        /// the layer holds an EntityReference in it. The material is looked up in the document's
        /// material library, or else the default material library. If the material is found, the
        /// property declares an ExtensibleTypeId, and the material is neither of that type nor
        /// accepted by IsLayerMaterialCompatible, it is replaced by the layer's default material. A
        /// material that cannot be found is left as is.
        /// </summary>
        protected void UpdateLayerMaterialType(IStackupDataTransactionContext transactionContext, ILayer layer, DataModel.StackupDataModel.UpdateLayerScope updateLayerScope)
        {
            if (string.IsNullOrEmpty(layer.Type.GetSchemaExtension()?.MaterialRefPropertyName))
                return;

            var document = transactionContext.Document as IStackupDocumentInternal;
            string propertyName = layer.Type.GetSchemaExtension().MaterialRefPropertyName;
            if (layer.Properties.ContainsKey(propertyName))
            {
                // Validate the material type properties and fix eventually wrong type information
                if (layer.Properties[propertyName] is EntityReference entityRef)
                {
                    var lmtProperty = layer.Type.DefaultProperties.GetByKey(propertyName);
                    var entityLibraries = transactionContext.Document?.MaterialLibrary?.Library ??
                                          transactionContext.Document?.DefaultMaterialLibrary;
                    var oldMaterialEntity = entityLibraries?.GetEntity(entityRef.Id) ?? entityLibraries?.GetEntity(entityRef.Id);
                    if (oldMaterialEntity != null)
                    {
                        if (lmtProperty.ExtensibleTypeId != null &&
                            !(oldMaterialEntity.Type.IsOfType(lmtProperty.ExtensibleTypeId.Value) ||
                              IsLayerMaterialCompatible(layer, oldMaterialEntity)))
                        {
                            SetDefaultMaterial(document?.DocumentServices?.StackupInfoService,
                                transactionContext.StackupDataModel, layer.LayerId, updateLayerScope);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns false when either argument is null; otherwise tests the material against one
        /// default material type chosen from the layer's isolation kind.
        /// </summary>
        private bool IsLayerMaterialCompatible(ILayer layer, IEntity oldMaterial)
        {
            if (layer == null || oldMaterial == null)
                return false;

            Guid layerMaterialType = Guid.Empty;
            if (layer.IsIsolationCore())
                layerMaterialType = DefaultMaterialsSchemaTypes.PrepregLayerMaterialTypeId;
            if (layer.IsIsolationPrepreg())
                layerMaterialType = DefaultMaterialsSchemaTypes.CoreLayerMaterialTypeId;
            return oldMaterial.Type.IsOfType(layerMaterialType);
        }

        /// <summary>
        /// Does nothing when there is no info service or when it yields no default material for the
        /// layer.
        /// </summary>
        private void SetDefaultMaterial(IStackupInfoService stackupInfoService, DataModel.StackupDataModel stackupDataModel, LayerId layerId, DataModel.StackupDataModel.UpdateLayerScope updateLayerScope)
        {
            var defaultLayerMaterial = stackupInfoService?.GetDefaultLayerMaterial(stackupDataModel.Stackup, layerId);
            if (defaultLayerMaterial != null)
            {
                stackupDataModel.UpdateLayerMaterial(updateLayerScope, layerId, defaultLayerMaterial, false);
            }
        }

        /// <summary>
        /// Same length computation as UpdateViaSpanLengths, applied to the drill spans of every
        /// stack.
        /// </summary>
        private void UpdateDrillSpanLengths(DataModel.StackupDataModel stackupDataModel)
        {
            foreach (ILayerStack layerStack in stackupDataModel.Stackup.Stacks)
            {
                foreach (IDrillSpan drillSpan in layerStack.DrillSpans)
                {
                    int? layerSpanLength = GetLayerSpanLength(stackupDataModel.Stackup, drillSpan.DrillSpanId.StackId, drillSpan.StartLayerId, drillSpan.StopLayerId);
                    int? electricLayerSpanLength = GetElectricLayerSpanLength(stackupDataModel.Stackup, drillSpan.DrillSpanId.StackId, drillSpan.StartLayerId, drillSpan.StopLayerId);
                    stackupDataModel.UpdateDrillSpanLengths(drillSpan.DrillSpanId, layerSpanLength, electricLayerSpanLength);
                }
            }
        }
        /// <summary>
        /// Writes a freshly computed auto name for every drill span in every stack.
        /// </summary>
        protected void UpdateDrillSpansNaming(DataModel.StackupDataModel stackupDataModel)
        {
            foreach (ILayerStack layerStack in stackupDataModel.Stackup.Stacks)
            {
                foreach (IDrillSpan drillSpan in layerStack.DrillSpans)
                {
                    string name = stackupDataModel.StackupInfoService.GetDrillSpanAutoName(drillSpan.DrillSpanId, LayerSpanAutoNameType.ViaSpan);

                    stackupDataModel.UpdateDrillSpanAutoName(drillSpan.DrillSpanId, name);
                }
            }
        }

        /// <summary>
        /// Impedance profiles belong to the whole stackup rather than to a stack, so one loop
        /// covers them all.
        /// </summary>
        protected void UpdateImpedanceProfileNaming(DataModel.StackupDataModel stackupDataModel)
        {
            foreach (IImpedanceProfile impedanceProfile in stackupDataModel.Stackup.ImpedanceProfiles)
            {
                string name = stackupDataModel.StackupInfoService.GetImpedanceProfileAutoName(impedanceProfile.Id);

                stackupDataModel.UpdateImpedanceProfileAutoName(impedanceProfile.Id, name);
            }
        }

        /// <summary>
        /// For each transmission line, stores the signed distance of its top and bottom reference
        /// layers from its signal layer, counted in the electric layers of its stack.
        /// </summary>
        protected void UpdateTransmissionLinesRefMetric(DataModel.StackupDataModel stackupDataModel)
        {
            foreach (ITransmissionLine transmissionLine in stackupDataModel.Stackup.TransmissionLines)
            {
                // Disabled lines, and lines that are not the actual line for their id, have their
                // configuration cleared and get no offsets computed.
                if (transmissionLine.IsEnabled == false || stackupDataModel.Stackup.GetActualTransmissionLine(transmissionLine.Id) != transmissionLine)
                {
                    stackupDataModel.UpdateTransmissionLineConfiguration(transmissionLine.Id, null);
                    continue;
                }

                ILayerStackInfo layerStackInfo = stackupDataModel.Stackup.GetLayerStackInfo(transmissionLine.Id.StackId);
                int layerIndex = layerStackInfo.ElectricLayers.FirstIndexWhere(l => l.Id == transmissionLine.Id.LayerId);
                // A missing reference layer id becomes -1, the same as a failed lookup, so both
                // cases end as a null offset below.
                int topLayerIndex = (transmissionLine.TopRefLayerId != null) ? layerStackInfo.ElectricLayers.FirstIndexWhere(l => l.Id == transmissionLine.TopRefLayerId) : -1;
                int bottomLayerIndex = (transmissionLine.BottomRefLayerId != null) ? layerStackInfo.ElectricLayers.FirstIndexWhere(l => l.Id == transmissionLine.BottomRefLayerId) : -1;

                // Offsets are signed. With the signal layer at index 3, a top reference at index 1
                // gives -2 and a bottom reference at index 5 gives +2.
                int? topOffset = (layerIndex  < 0 || topLayerIndex < 0)     ? null : (int?)(topLayerIndex - layerIndex);
                int? bottomOffset = (layerIndex  < 0 || bottomLayerIndex < 0)     ? null : (int?)(bottomLayerIndex - layerIndex);
                stackupDataModel.UpdateTransmissionLineRefMetrics(transmissionLine.Id, topOffset, bottomOffset);
            }
        }

        /// <summary>
        /// Span in master layers, computed as stop index minus start index, or null if either end
        /// has no master index. For example, start 2 and stop 5 give 3.
        /// </summary>
        protected int? GetLayerSpanLength(IStackup stackup, Guid stackId, Guid? startLayerId, Guid? stopLayerId)
        {
            ILayerStackInfo layerStackInfo = stackup.GetLayerStackInfo(stackId);
            var startIndex = layerStackInfo.GetMasterLayerIndex(startLayerId);
            var stopIndex = layerStackInfo.GetMasterLayerIndex(stopLayerId);
            return ((stopIndex != null) && (startIndex != null)) ? stopIndex - startIndex : (int?)null;
        }

        /// <summary>
        /// Uses the first match of the start layer and the last match of the stop layer among the
        /// electric master layers; a negative index means not found and yields null. Start 1 and
        /// stop 4 give 3, and a stop above the start gives a negative length.
        /// </summary>
        protected int? GetElectricLayerSpanLength(IStackup stackup, Guid stackId, Guid? startLayerId, Guid? stopLayerId)
        {
            ILayerStackInfo layerStackInfo = stackup.GetLayerStackInfo(stackId);
            var startIndex = layerStackInfo.ElectricMasterLayers.FirstIndexWhere(l => l.Id == startLayerId);
            var stopIndex = layerStackInfo.ElectricMasterLayers.LastIndexWhere(l => l.Id == stopLayerId);
            return (stopIndex >= 0 && startIndex >= 0) ? stopIndex - startIndex : (int?)null;
        }
        #endregion

        #region Abstract
        /// <summary>
        /// Backs the ILinkedObjectsProvider members below, which call it without a null check, so a
        /// subclass must set it before those members are used.
        /// </summary>
        protected ILinkedObjectsProvider LinkedObjectsProvider { get; set; }
        /// <summary>
        /// Null by default; subclasses override these to supply the schema, extension, template and
        /// default material providers exposed through IStackupTechnologyComponent.
        /// </summary>
        protected virtual ILayerSchemaProvider LayerSchemaProvider
        {
            get => null;
        }
        protected virtual ILayerSchemaExtensionProvider LayerSchemaExtensionProvider
        {
            get => null;
        }

        protected virtual IStackupTemplateProvider StackupTemplateProvider
        {
            get => null;
        }
        protected virtual IEntityLibrary DefaultMaterials
        {
            get => null;
        }
        #endregion Abstract

        #region ILinkedObjectsProvider
        IReadOnlyDictionary<string, object> ILinkedObjectsProvider.GetLinkedObjectsForType(Guid typeId) => LinkedObjectsProvider.GetLinkedObjectsForType(typeId);
        IReadOnlyDictionary<string, object> ILinkedObjectsProvider.GetLinkedObjectsForProperty(PropertyId propertyId) => LinkedObjectsProvider.GetLinkedObjectsForProperty(propertyId);
        #endregion ILinkedObjectsProvider
    }
}
