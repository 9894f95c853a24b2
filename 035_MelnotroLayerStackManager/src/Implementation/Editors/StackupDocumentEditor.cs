/*
 * Gives a stackup document its sub-editors and loads whole document data into it. The sub-editors
 * are exposed only while the document is writable. A template is read from a Uri by deserializing
 * it, or taken as data. InstantiateDocumentTemplate then turns it into a copy with fresh ids, and
 * LoadDocumentData writes that copy into the document inside a loading scope and a new transaction
 * scope. The load synchronizes features and layer type extensions, loads the stackup, picks
 * default features when none were given, and resets change tracking for new documents.
 * PostProcessDataChanges gives the document a new revision id and date after an edit that touched
 * objects, unless a load is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.IO;
using Melnotro.Infrastructure.Mapping;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.Document;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.LayerStackManager.Services;
using Config = Melnotro.LayerStackManager.Implementation.Document.Configuration.Config;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    /// <summary>
    /// Editor bound to one StackupDocument; every property and load below goes through that
    /// document's container, data source and feature set manager.
    /// </summary>
    internal class StackupDocumentEditor : StackupEntityEditorBase, IStackupDocumentEditorInternal
    {
        public StackupDocumentEditor(StackupDocument document)
            : base(document)
        {
            // The mapper is resolved once, keyed by Config.DocumentDataMapping. It is reused for
            // every object copy in the load and instantiate methods, so it must already be
            // registered in the document container when the editor is built.
            var mapperProvider = this.Document.DocumentContainer.Resolve<IMapperProvider>();
            this.DataMapper = mapperProvider.GetMapper(Config.DocumentDataMapping);
        }
        
        /// <summary>
        /// Mirrors the document's read-only state; each sub-editor property below checks it on
        /// every access rather than caching it.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this.Document.IsReadOnly;
            }
        }
        
        private StackupDocument Document
        {
            get
            {
                // Narrows the base Document to StackupDocument, the type the constructor takes.
                return (StackupDocument)base.Document;
            }
        }
        
        private ILayerStackManagerComponent LsmComponent
        {
            get
            {
                return this.Document.LsmComponent;
            }
        }

        private IMapper DataMapper { get; }
        
        /// <summary>
        /// Gets an instance of stackup editor. Returns null if the storage is opened in read-only mode.
        /// </summary>
        public IStackupEditorInternal StackupEditor
        {
            get
            {
                // Yields null in read-only mode, and also when DocumentServices itself is null,
                // because of the null-conditional access; callers must handle null in both cases.
                return IsReadOnly ? null : this.DocumentServices?.StackupEditor;
            }
        }

        /// <summary>
        /// Gets an instance of stackup layer stack editor. Returns null if the storage is opened in read-only mode.
        /// </summary>
        public ILayerStackEditorInternal StackEditor
        {
            get
            {
                return IsReadOnly ? null : this.DocumentServices?.LayerStackEditor;
            }
        }

        /// <summary>
        /// Gets an instance of stackup layer editor. Returns null if the storage is opened in read-only mode.
        /// </summary>
        public ILayerEditorInternal LayerEditor
        {
            get
            {
                return IsReadOnly ? null : this.DocumentServices?.LayerEditor;
            }
        }

        /// <summary>
        /// Gets an instance of stackup via span editor. Returns null if the storage is opened in read-only mode.
        /// </summary>
        public IViaSpanEditorInternal ViaSpanEditor
        {
            get
            {
                return IsReadOnly ? null : this.DocumentServices?.ViaSpanEditor;
            }
        }

        /// <summary>
        /// Gets an instance of stackup drill span editor. Returns null if the storage is opened in read-only mode.
        /// </summary>
        public IDrillSpanEditorInternal DrillSpanEditor
        {
            get
            {
                return IsReadOnly ? null : this.DocumentServices?.DrillSpanEditor;
            }
        }

        /// <summary>
        /// Gets an instance of stackup impedance profile editor. Returns null if the storage is opened in read-only mode.
        /// </summary>
        public IImpedanceProfileEditorInternal ImpedanceProfileEditor
        {
            get
            {
                return IsReadOnly ? null : this.DocumentServices?.ImpedanceProfileEditor;
            }
        }

        /// <summary>
        /// Gets an instance of transmission line editor used to edit transmission line traces. 
        /// </summary>
        public ITransmissionLineEditorInternal TransmissionLineEditor
        {
            get
            {
                // Like the other sub-editors, this returns null in read-only mode, even though its
                // summary does not say so.
                return IsReadOnly ? null : this.DocumentServices?.TransmissionLineEditor;
            }
        }
        
        /// <summary>
        /// Gets an instance of a board editor, used to access stackup/planning data in PCBDOC context.
        /// </summary>
        public IBoardEditor BoardEditor
        {
            get
            {
                // Read-only mode also yields null here.
                return IsReadOnly ? null : this.DocumentServices?.BoardEditor;
            }
        }

        /// <summary>
        /// Thin wrapper that passes the context and scope option to the document's data source.
        /// Callers dispose the returned scope and call Complete on it, as LoadDocumentData does.
        /// </summary>
        protected DocumentEditorScope BeginDocumentEditorScope(object context = null
            , TransactionScopeOption scopeOption = TransactionScopeOption.Required)
        {
            return this.Document.DataSource.BeginDocumentEditorScope(context, scopeOption);
        }

        /// <summary>
        /// Loads the document data from the specified template, and updates DocumentTemplateUri/DocumentTemplateId properties
        /// of the stackup document. Note that this method does not save the template revision info 
        /// (see <see cref="IStackupDocumentInput.NewRevision"/> method for that).
        /// </summary>
        /// <param name="documentTemplateUri">Template document Uri to copy via LoadDocumentData method.</param>
        /// <param name="isNewDocument">Loads document data as new document and updates RevisionDate, RevisionId and DataChanged flag.</param>
        public void LoadDocumentTemplate(Uri documentTemplateUri, bool isNewDocument = false)
        {
            // Reads the template through the component's document serializer from the Uri's
            // resource stream, discarding the out value and passing null as the last argument.
            StackupDocumentData documentTemplate = LsmComponent.GetDocumentDataSerializer().Deserialize(
                documentTemplateUri.GetResourceStream(), out var _, null);

            LoadDocumentTemplate(documentTemplate, isNewDocument);
        }

        /// <summary>
        /// Loads the document data from the specified template, and updates DocumentTemplateUri/DocumentTemplateId properties
        /// of the stackup document. Note that this method does not save the template revision info 
        /// (see <see cref="IStackupDocumentInput.NewRevision"/> method for that).
        /// </summary>
        /// <param name="documentTemplate">Template document to copy via LoadDocumentData method.</param>
        /// <param name="isNewDocument">Loads document data as new document and updates RevisionDate, RevisionId and DataChanged flag.</param>
        public void LoadDocumentTemplate(IStackupDocumentData documentTemplate, bool isNewDocument = false)
        {
            // The template is first copied with fresh ids, so the loaded objects never share ids
            // with the template itself; the load is tagged as UpdateDocumentSource.LoadTemplate.
            IStackupDocumentData documentData = InstantiateDocumentTemplate(documentTemplate);
            LoadDocumentData(documentData, isNewDocument, UpdateDocumentSource.LoadTemplate);
        }

        /// <summary>
        /// Loads document data, as well as document and template uri's, synchronizes auto-generated objects and sets the revision info if required.
        /// Supports undo(loading document will reset undo/redo stack).
        /// </summary>
        /// <param name="stackupDocument">Source document.</param>
        /// <param name="isNewDocument">Loads document data as new document and updates RevisionDate, RevisionId and DataChanged flag.</param>
        /// <param name="updateDocumentSource">Source trigger to track updates.</param>
        public void LoadDocumentData(IStackupDocumentData stackupDocument, bool isNewDocument = false, UpdateDocumentSource updateDocumentSource = UpdateDocumentSource.UserEdit)
        {
            // The loading scope encloses the transaction and the ResetChanges call below, so both
            // run while the document is in its loading state.
            using (Document.LoadingNewDocumentDataScopeManager.NewScope())
            {
                // RequiresNew gives the load its own transaction even if the caller already has
                // one open; updateDocumentSource travels as the scope's context.
                using (var scope = BeginDocumentEditorScope(updateDocumentSource
                    , TransactionScopeOption.RequiresNew))
                {
                    // Only a new document takes its revision from the source; otherwise the
                    // current revision info is left alone here. Default values are replaced: a
                    // source with RevisionDate equal to DateTime.MinValue gets the current UTC
                    // time, and one with Guid.Empty gets a new Guid.
                    if (isNewDocument)
                    {
                        scope.DocumentDataContext.RevisionDate = stackupDocument.RevisionDate;
                        scope.DocumentDataContext.RevisionId = stackupDocument.RevisionId;

                        if (scope.DocumentDataContext.RevisionDate == default(DateTime))
                        {
                            scope.DocumentDataContext.RevisionDate = DateTime.UtcNow;
                        }

                        if (scope.DocumentDataContext.RevisionId == default(Guid))
                        {
                            scope.DocumentDataContext.RevisionId = Guid.NewGuid();
                        }
                    }

                    // Features are matched by Id. Two source features with the same Id make
                    // ToDictionary throw before anything is synchronized.
                    scope.DocumentDataContext.FeatureSet.SynchronizeWith(
                        stackupDocument.FeatureSet.ToDictionary(fd => fd.Id));

                    // Type extensions are matched by Id. Missing ones are created as
                    // TypeExtensionMetadata carrying the source Id, and the last callback copies
                    // the source's values into each target through the mapper.
                    scope.DocumentDataContext.TypeExtensions.SynchronizeWith(
                        stackupDocument.LayerTypeExtensions.ToDictionary(te => te.Id),
                        (src, dst) => src.Id == dst.Id,
                        src => new TypeExtensionMetadata(src.Id),
                        null,
                        (src, dst) =>
                        {
                            DataMapper.Map(src, dst);
                        });

                    // The stackup must be loaded before defaults are chosen, since the branches
                    // below read its Type and its Stacks.
                    scope.StackupDataModel.LoadStackupData(stackupDocument.Stackup);

                    // add standard features
                    if (this.Document?.DocumentDataProvider?.IsPcbLibrary == true)
                    {                    
                        // For a PCB library only the standard stackup feature is added, and only
                        // when the loaded set is empty.
                        if (scope.DocumentDataContext.FeatureSet.Count == 0)
                        {
                            scope.DocumentDataContext.FeatureSet.Add(
                                FeatureDescriptors.StandardStackupFeature);
                        }
                    }
                    else
                    {
                        // Defaults are chosen only when the source brought no features; a
                        // non-empty loaded set is kept as it is.
                        if (scope.DocumentDataContext.FeatureSet.Count == 0)
                        {
                            // Any stackup type other than Standard or PrintedElectronics throws
                            // here, before scope.Complete is reached.
                            switch(scope.Stackup.Type)
                            {
                                case StackupType.Standard:
                                    scope.DocumentDataContext.FeatureSet.Add(
                                        FeatureDescriptors.StandardStackupFeature);
                                    break;
                                case StackupType.PrintedElectronics:
                                    scope.DocumentDataContext.FeatureSet.Add(
                                        FeatureDescriptors.PrintedElectronicsStackupFeature);
                                    break;
                                default:
                                    throw new Exception($"Unknown stackup type: {scope.Stackup.Type}");
                            }

                            // More than one stack adds rigid-flex, except for printed electronics.
                            // For example, a Standard stackup with 2 stacks ends with the standard
                            // and rigid-flex features; a PrintedElectronics one with 2 stacks gets
                            // only its own feature.
                            if (scope.DocumentDataContext.Stackup.Stacks.Count > 1
                                && scope.Stackup.Type != StackupType.PrintedElectronics)
                            {
                                scope.DocumentDataContext.FeatureSet.Add(
                                    FeatureDescriptors.RigidFlexFeature);
                            }

                            // The impedance calculator is added whenever the feature set manager
                            // has it registered, whatever the stackup contains.
                            if (this.Document.FeatureSetManager.Features.ContainsKey(FeatureDescriptors.ImpedanceCalculatorFeature.Id))
                            {
                                scope.DocumentDataContext.FeatureSet.Add(
                                    FeatureDescriptors.ImpedanceCalculatorFeature);
                            }

                            // The drill span feature needs three things: at least one stack with
                            // drill spans, a registered feature, and that feature reporting
                            // IsAvailable. Null stacks or null DrillSpans lists count as having no
                            // spans.
                            if (scope.DocumentDataContext.Stackup.Stacks.Any(x => x?.DrillSpans?.Count > 0)
                                && this.Document.FeatureSetManager.Features.ContainsKey(FeatureDescriptors.DrillSpanFeatureId))
                            {
                                var drillSpanFeature = this.Document.FeatureSetManager.Features[FeatureDescriptors.DrillSpanFeatureId];

                                if (drillSpanFeature.IsAvailable)
                                {
                                    scope.DocumentDataContext.FeatureSet.Add(drillSpanFeature.FeatureDescriptor);
                                }
                            }
                        }
                    }

                    // The manager gets the final set, loaded or defaulted, before the transaction
                    // completes.
                    this.Document.FeatureSetManager.ChangeFeatureSet(scope.DocumentDataContext.FeatureSet);
                    scope.Complete();
                }
            
                if (isNewDocument)
                {
                    // Runs after the transaction scope is disposed but still inside the loading
                    // scope, and only for new documents.
                    Document.DataSource.ResetChanges();
                }
            }
        }

        /// <summary>
        /// Converts template document to independent document with new ids of the objects.
        /// </summary>
        /// <param name="templateDocument">Input stackup document.</param>
        /// <returns>Document with new ids of the objects.</returns>
        public IStackupDocumentData InstantiateDocumentTemplate(IStackupDocumentData templateDocument)
        {
            // Each object in the copy gets a new Guid except branches, branch sections and their
            // stacks, which keep the template's ids.
            var document = new StackupDocumentData()
            {
                DocumentId = Guid.NewGuid()
            };

            DataMapper.Map(templateDocument, document);

            // Revision info is assigned after the mapping, so the template's revision id and date
            // are never carried over.
            document.RevisionId = Guid.NewGuid();
            document.RevisionDate = DateTime.UtcNow;
            
            // These lists receive the template's own feature and extension objects, not copies.
            document.FeatureSet.AddRange(templateDocument.FeatureSet);
            document.LayerTypeExtensions.AddRange(templateDocument.LayerTypeExtensions);

            var stackup = new StackupData();

            DataMapper.Map(templateDocument.Stackup, stackup);

            document.Stackup = stackup;

            // These maps link template ids to new ids. They are filled while stacks are walked and
            // later used to rewrite every reference held by spans, transmission lines and branch
            // stacks.
            var newLayerIdMap = new Dictionary<Guid, Guid>();
            var newStackIdMap = new Dictionary<Guid, Guid>();
            
            foreach (var stack in templateDocument.Stackup.Stacks)
            {
                var newStack = new LayerStackData()
                {
                    Id = Guid.NewGuid()
                };

                DataMapper.Map(stack, newStack);

                stackup.Stacks.Add(newStack);

                newStackIdMap.Add(stack.Id, newStack.Id);

                // add layers
                foreach (var layer in stack.Layers)
                {
                    Guid layerId;

                    // The layer map spans all stacks, so a layer id that appears in several stacks
                    // gets one shared new id. For example, layer A in stacks 1 and 2 becomes the
                    // same new id X in both.
                    if (!newLayerIdMap.TryGetValue(layer.Id, out layerId))
                    {
                        layerId = Guid.NewGuid();
                        newLayerIdMap.Add(layer.Id, layerId);
                    }

                    var newLayer = new LayerData()
                    {
                        Id = layerId
                    };

                    DataMapper.Map(layer, newLayer);

                    newStack.Layers.Add(newLayer);
                }

                // add via spans
                foreach (var viaSpan in stack.ViaSpans)
                {
                    var newViaSpan = new ViaSpanData()
                    {
                        Id = Guid.NewGuid()
                    };

                    // Layers are added before spans so their ids are already mapped. A span
                    // pointing at a layer that is absent from this stack and from every earlier
                    // one makes the dictionary lookup throw KeyNotFoundException.
                    DataMapper.Map(viaSpan, newViaSpan);

                    if (newViaSpan.StartLayerId.HasValue)
                    {
                        newViaSpan.StartLayerId = newLayerIdMap[newViaSpan.StartLayerId.Value];
                    }

                    if (newViaSpan.StopLayerId.HasValue)
                    {
                        newViaSpan.StopLayerId = newLayerIdMap[newViaSpan.StopLayerId.Value];
                    }

                    newStack.ViaSpans.Add(newViaSpan);
                }
                
                // add drill spans
                foreach (var drillSpan in stack.DrillSpans)
                {
                    var newDrillSpan = new DrillSpanData()
                    {
                        Id = Guid.NewGuid()
                    };

                    // Drill spans are remapped the same way as via spans, with the same lookup
                    // rule for start and stop layers.
                    DataMapper.Map(drillSpan, newDrillSpan);

                    if (newDrillSpan.StartLayerId.HasValue)
                    {
                        newDrillSpan.StartLayerId = newLayerIdMap[newDrillSpan.StartLayerId.Value];
                    }

                    if (newDrillSpan.StopLayerId.HasValue)
                    {
                        newDrillSpan.StopLayerId = newLayerIdMap[newDrillSpan.StopLayerId.Value];
                    }

                    newStack.DrillSpans.Add(newDrillSpan);
                }
            }

            // Profile ids are recorded here because transmission line ids are built from them
            // next.
            var newProfileIdMap = new Dictionary<Guid, Guid>();

            // add impedance profiles
            foreach(var impedanceProfile in templateDocument.Stackup.ImpedanceProfiles)
            {
                var newImpedanceProfile = new ImpedanceProfileData()
                {
                    Id = Guid.NewGuid()
                };

                DataMapper.Map(impedanceProfile, newImpedanceProfile);
                    
                stackup.ImpedanceProfiles.Add(newImpedanceProfile);
                
                newProfileIdMap.Add(impedanceProfile.Id, newImpedanceProfile.Id);
            }

            // add transmission lines
            foreach (var tline in templateDocument.Stackup.TransmissionLines)
            {
                // A transmission line's id is composite, so it is rebuilt from the three maps
                // instead of taking a new Guid. Its profile, layer and stack must all exist in the
                // template, or the lookup throws.
                var newProfileId = new TransmissionLineId(newProfileIdMap[tline.Id.ProfileId],
                     newLayerIdMap[tline.Id.LayerId], newStackIdMap[tline.Id.StackId]);

                var tlineData = new TransmissionLineData()
                {
                    Id = newProfileId
                };

                DataMapper.Map(tline, tlineData);

                // Reference layers are remapped with the same strict lookup as span layers.
                if (tlineData.TopRefLayerId.HasValue)
                {
                    tlineData.TopRefLayerId = newLayerIdMap[tlineData.TopRefLayerId.Value];
                }

                if (tlineData.BottomRefLayerId.HasValue)
                {
                    tlineData.BottomRefLayerId = newLayerIdMap[tlineData.BottomRefLayerId.Value];
                }

                stackup.TransmissionLines.Add(tlineData);
            }
            
            // add branches and branch sections            
            foreach (var branch in templateDocument.Stackup.Branches)
            {
                // Branch objects keep their template ids; only the references inside them are
                // rewritten.
                var branchData = new BranchData()
                {
                    Id = branch.Id
                };

                DataMapper.Map(branch, branchData);

                foreach (var branchSection in branch.BranchSections)
                {
                    var branchSectionData = new BranchSectionData()
                    {
                        Id = branchSection.Id
                    };

                    DataMapper.Map(branchSection, branchSectionData);

                    foreach (var branchSectionStack in branchSection.Stacks)
                    {
                        var branchSectionStackData = new BranchSectionStackData()
                        {
                            Id = branchSectionStack.Id
                        };

                        DataMapper.Map(branchSectionStack, branchSectionStackData);

                        // The stack reference is remapped strictly, so an unknown stack id throws.
                        if (branchSectionStackData.LayerStackId.HasValue)
                        {
                            branchSectionStackData.LayerStackId = newStackIdMap[branchSectionStackData.LayerStackId.Value];
                        }

                        // Layer references are rewritten only when both the layer part and the
                        // stack part are known. Otherwise the template's LayerId is kept
                        // unchanged, with no error.
                        if (branchSectionStackData.LayerId.HasValue)
                        {
                            if (newLayerIdMap.ContainsKey(branchSectionStackData.LayerId.Value.Id))
                            {
                                if (newStackIdMap.ContainsKey(branchSectionStackData.LayerId.Value.StackId))
                                {
                                    branchSectionStackData.LayerId = new LayerId(
                                         newLayerIdMap[branchSectionStackData.LayerId.Value.Id],
                                         newStackIdMap[branchSectionStackData.LayerId.Value.StackId]);
                                }
                            }
                        }

                        // The parent layer follows the same lenient rule as LayerId.
                        if (branchSectionStackData.ParentLayerId.HasValue)
                        {
                            if (newLayerIdMap.ContainsKey(branchSectionStackData.ParentLayerId.Value.Id))
                            {
                                if (newStackIdMap.ContainsKey(branchSectionStackData.ParentLayerId.Value.StackId))
                                {
                                    branchSectionStackData.ParentLayerId = new LayerId(
                                         newLayerIdMap[branchSectionStackData.ParentLayerId.Value.Id],
                                         newStackIdMap[branchSectionStackData.ParentLayerId.Value.StackId]);
                                }
                            }
                        }

                        branchSectionData.Stacks.Add(branchSectionStackData);
                    }

                    branchData.BranchSections.Add(branchSectionData);
                }
                stackup.Branches.Add(branchData);
            }

            // filter-out invalid branches
            if (!stackup.Branches.SelectMany(x => x.BranchSections).Any())
            {
                // Branches are dropped only when none of them has any section. If one branch has a
                // section, every branch is kept, including empty ones.
                stackup.Branches.Clear();
            }

            return document;
        }

        /// <summary>
        /// Gives the document a new revision id and UTC date when the transaction touched objects.
        /// Nothing changes while new document data is loading or when no objects were affected.
        /// </summary>
        internal void PostProcessDataChanges(IStackupDocumentDataTransactionContext transactionContext)
        {
            if (!this.Document.IsLoadingNewDocumentData && transactionContext.TransactionStateTracker.HasAffectedObjects())
            {
                transactionContext.DocumentDataContext.RevisionId = Guid.NewGuid();
                transactionContext.DocumentDataContext.RevisionDate = DateTime.UtcNow;
            }
        }
        
        /// <summary>
        /// The explicit interface overloads always load the template as an existing document, so
        /// isNewDocument is false and no revision info is copied.
        /// </summary>
        void IStackupDocumentEditor.LoadDocumentTemplate(Uri documentTemplateUri)
        {
            LoadDocumentTemplate(documentTemplateUri, false);
        }

        void IStackupDocumentEditor.LoadDocumentTemplate(IStackupDocumentData documentTemplate)
        {
            LoadDocumentTemplate(documentTemplate, false);
        }

        /// <summary>
        /// The explicit interface properties return the same instances as the public ones,
        /// including null in read-only mode.
        /// </summary>
        IStackupEditor IStackupDocumentEditor.StackupEditor => StackupEditor;

        ILayerStackEditor IStackupDocumentEditor.StackEditor => StackEditor;

        ILayerEditor IStackupDocumentEditor.LayerEditor => LayerEditor;

        IViaSpanEditor IStackupDocumentEditor.ViaSpanEditor => ViaSpanEditor;

        IDrillSpanEditor IStackupDocumentEditor.DrillSpanEditor => DrillSpanEditor;

        IImpedanceProfileEditor IStackupDocumentEditor.ImpedanceProfileEditor => ImpedanceProfileEditor;

        ITransmissionLineEditor IStackupDocumentEditor.TransmissionLineEditor => TransmissionLineEditor;
    }
}
