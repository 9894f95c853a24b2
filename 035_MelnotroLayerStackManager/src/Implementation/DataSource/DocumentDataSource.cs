/*
 * Wraps one stackup document's model in a transactional data source, so edits happen inside scopes
 * and the base class tracks the changes they make. The constructor creates a child container from
 * the document's container, and InitializeCore fills it with mappers and validators and takes the
 * mapper and validator provider from it. Editor scopes pair a base scope with the state trackers
 * of the outer scope and of the scope itself. Hooks on the outer scope pass completion, commit and
 * rollback to the document. CollectDataChangeMessages turns tracked changes into removed, changed
 * and added messages plus one aggregated message for the whole document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Implementation.DataSource.Configuration;
using Melnotro.LayerStackManager.Implementation.Document;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    /// <summary>
    /// Holds the document's DocumentDataContext. It is also the data view that IStackupDocumentData
    /// exposes, through the explicit interface members at the end of the class.
    /// </summary>
    internal class DocumentDataSource : TransactionalDataSourceBase, IStackupDocumentData
    {
        public DocumentDataSource(StackupDocument document)
            : base(document.DocumentContainer.Resolve<IMessenger>(), true)
        {
            Document = document;
            // Create a child container ot the document's container. This enables the registration of singletons
            // that are for documents only, but do not leak outside this particular document.
            Container = document.DocumentContainer.CreateChildContainer();            
            // Called last, after Document and Container are assigned. InitializeCore reads
            // Container, so calling Initialize earlier would leave it null.
            Initialize();
        }

        protected override void InitializeCore()
        {
            // The base setup runs first. The document-specific registrations below then go on top
            // of it.
            base.InitializeCore();

            // Mappers and validators are registered in the per-document child container, so they
            // do not reach the shared document container. Registration happens before the
            // providers are resolved below.
            Config.ConfigureMappers(Container);
            Config.ConfigureValidators(Container);

            var mapperProvider = Container.Resolve<IMapperProvider>();
            // The mapper is selected by the mapping key in Config. The setter is internal, so
            // other types in the assembly can replace it after initialization.
            ApiToModelMapper = mapperProvider.GetMapper(Config.ApiToModelMapping);

            ValidatorProvider = Container.Resolve<IValidatorProvider>();
        }


        /// <summary>
        /// Exposes the base class's protected tracker to the rest of the assembly, read-only, under
        /// the same name.
        /// </summary>
        internal ObjectStateTracker DataStateTracker
        {
            get { return base.DataStateTracker; }
        }

        private StackupDocument Document { get; }

        private IDIContainer Container { get; }

        internal IMapper ApiToModelMapper { get; set; }

        private IValidatorProvider ValidatorProvider { get; set; }

        /// <summary>
        /// Overrides the base factory for the data context. The object it returns is what the
        /// DataContext property below casts back.
        /// </summary>
        protected override object CreateDataContext()
        {
            // Creates and returns the initial implementation model (root objects) of the document.
            return new DocumentDataContext();
        }

        /// <summary>
        /// The cast relies on CreateDataContext producing a DocumentDataContext.
        /// </summary>
        private DocumentDataContext DataContext
        {
            get { return (DocumentDataContext)base.DataContext; }
        }

        /// <summary>
        /// Each selector passed to Create tells the tracker which nested objects of the context to
        /// follow. These are layer property collections, the default properties of aggregated layer
        /// properties, drill and via spans, impedance profiles, transmission lines, branches with
        /// their sections and section stacks, the enum values of type and type-extension
        /// properties, and the feature set. The CollectAndAggregate methods below query the tracker
        /// by type, such as Layer, ViaSpan or BranchSection, for these objects.
        /// </summary>
        protected override ObjectGraphTracker CreateDataContextTracker()
        {
            // Create the object graph tracker that keeps track of newly added, changed and removed object
            // of the initial implementation model document.
            return ObjectGraphTracker.Create<DocumentDataContext>(DataContext,
                dc => dc.Stackup.Stacks.Select(ls => ls.Layers.Select(l => l.Properties)),
                dc => dc.Stackup.Stacks.Select(ls => ls.Layers.Select(l => l.AggregatedProperties.DefaultProperties)),

                dc => dc.Stackup.Stacks.Select(ls => ls.DrillSpans.Select(ds => ds)),
                dc => dc.Stackup.Stacks.Select(ls => ls.ViaSpans.Select(vs => vs)),
                dc => dc.Stackup.ImpedanceProfiles.Select(ip => ip),

                dc => dc.Stackup.TransmissionLines.Select(tl => tl),
                dc => dc.Stackup.Branches.Select(br => br),
                dc => dc.Stackup.Branches.Select(br => br.BranchSections.Select(bs => bs)),
                dc => dc.Stackup.Branches.Select(br => br.BranchSections.Select(bs => bs.Stacks.Select(s => s))),

                dc => dc.Types.Select(t => t.Properties.Select(p => p.EnumValues)),
                dc => dc.TypeExtensions.Select(te => te.Properties.Select(p => p.EnumValues)),
                dc => dc.FeatureSet.Select(f => f)
            );
        }

        /// <summary>
        /// Runs the base logic before sending the message, so listeners that receive it see the
        /// base class's updated state.
        /// </summary>
        protected override void HasChangesChanged()
        {
            base.HasChangesChanged();

            // The message carries the document id, so listeners can tell which open document
            // changed.
            Messenger.Send(new DocumentDataSourceChangedMessage(this, Document.DocumentId));
        }

        protected override void OnAfterComplete(IDataTransactionScope scope)
        {
            // Nested scopes skip this, so the document is told only once, when the outermost scope
            // completes. It gets the tracker of the outer scope, which holds every change made
            // across the nested scopes.
            if (scope.IsOuter)
            {
                // Notify document that end of changes has occurred
                Document.AfterCompleteDocumentChanges(scope, DataContext, GetScopeDataStateTracker(scope.GetOuterScope()));
            }

            // The base completion logic runs only after the document has handled the end of its
            // changes.
            base.OnAfterComplete(scope);
        }

        /// <summary>
        /// The document is notified before the base class runs its commit step. Its hook can
        /// therefore still see the pending changes through the outer scope's tracker.
        /// </summary>
        protected override void OnBeforeOuterCommit(IDataTransactionScope scope)
        {
            // Notify document that is about to commit document changes
            Document.BeforeCommitDocumentChanges(scope, DataContext, GetScopeDataStateTracker(scope.GetOuterScope()));

            base.OnBeforeOuterCommit(scope);
        }

        protected override void OnAfterEnd(IDataTransactionScope scope)
        {
            // Unlike the other hooks, the base logic runs first here, and the document is told
            // afterwards.
            base.OnAfterEnd(scope);

            if (scope.IsOuter)
            {
                // Only a rolled-back outermost scope notifies the document. A scope that ends
                // normally was already handled in OnAfterComplete.
                if (scope.IsRolledback)
                {
                    // Notify document on rollback
                    Document.AfterRollBackDocumentChanges(scope, DataContext, GetScopeDataStateTracker(scope.GetOuterScope()));
                }
            }
        }

        /// <summary>
        /// Gets a read-only collection of all known type extensions.
        /// </summary>
        internal IReadOnlyHashedCollection<Guid, TypeExtensionMetadata> TypeExtensions
        {
            get { return DataContext.TypeExtensions; }
        }

        /// <summary>
        /// Gets the root implementation object of the document as a read-only object graph.
        /// </summary>
        internal IStackup Stackup
        {
            get { return DataContext.Stackup; }
        }

        /// <summary>
        /// Create a copy of the current stackup.
        /// </summary>
        internal Implementation.DataModel.Stackup CloneStackup()
        {
            // Passes Document to Clone. The returned Stackup is a separate copy, not the graph
            // that DataContext holds.
            return DataContext.Stackup.Clone(Document);
        }

        /// <summary>
        /// Returns a editor scope that is ensuring a writable version of the document.
        /// </summary>
        internal DocumentEditorScope BeginDocumentEditorScope(object context = null, TransactionScopeOption scopeOption = TransactionScopeOption.Required)
        {
            // The scope option is passed through to the base class. By default it is Required, as
            // in System.Transactions. BeginEditorScope below passes no option.
            var scope = base.BeginScope(context, scopeOption);
            // If reading a tracker or building the editor scope throws, the scope just opened
            // would stay open. The catch disposes it, and the bare throw rethrows the original
            // exception with its stack trace.
            try
            {
                // get the data state tracker of the border scope
                var outerTracker = GetScopeDataStateTracker(scope.GetOuterScope());
                // get the data state tracker of this scope
                var innerTracker = GetScopeDataStateTracker(scope);
                // The document editor scope receives the whole DataContext, including types,
                // extensions and the feature set. BeginEditorScope below hands over only the
                // Stackup.
                return new DocumentEditorScope(Document, DataContext, scope, outerTracker, innerTracker);
            }
            catch
            {
                scope.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Returns a editor scope that is ensuring a writable version of the document.
        /// </summary>
        public EditorScope BeginEditorScope(object context = null)
        {
            // A public variant that does the same as BeginDocumentEditorScope, but gives callers
            // an EditorScope limited to the stackup graph.
            var scope = base.BeginScope(context);
            try
            {
                // get the data state tracker of the border scope
                var outerTracker = GetScopeDataStateTracker(scope.GetOuterScope());
                // get the data state tracker of this scope
                var innerTracker = GetScopeDataStateTracker(scope);
                return new EditorScope(Document, DataContext.Stackup, scope, outerTracker, innerTracker);
            }
            catch
            {
                // Same cleanup as above: the base scope is disposed before the exception moves on,
                // so a failed call leaves no scope open.
                scope.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Exposes the protected base ResetChanges to the rest of the assembly without adding any
        /// logic.
        /// </summary>
        internal void ResetChanges()
        {
            base.ResetChanges();
        }

        protected override void ValidateDataContext(IDataTransactionScope scope)
        {
            // Old results are cleared first, so after this method ValidationResult holds only what
            // this pass finds.
            base.ValidationResult.ClearAll();

            // Asks for a validator registered for IStackupDocument with a null name, bound to this
            // document.
            var documentValidator = ValidatorProvider.GetValidatorFor<IStackupDocument>(Document, (string)null);

            // If no validator is registered, the result is null and nothing is merged.
            // ValidationResult then stays empty after the clear above.
            IValidationResult documentValidationResult = documentValidator?.Validate();

            if (documentValidationResult != null)
                base.ValidationResult.Merge(documentValidationResult);
        }

        /// <summary>
        /// Results that the base class cannot attach to a specific object are announced as one
        /// document-level message, keyed by document id.
        /// </summary>
        protected override void SendUnspecifiedValidationResultChangedMessage()
        {
            Messenger.Send(new DocumentValidationResultChangedMessage(this, Document.DocumentId));
        }

        protected override void CollectDataChangeMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages)
        {
            // The base messages go into the list first, so the document-specific messages below
            // follow them.
            base.CollectDataChangeMessages(dataStateTracker, dataChangeMessages);

            var documentId = Document.DocumentId;
            // Every specific message below is also added to this object, so one listener can react
            // to all changes of the document at once.
            var aggregatedMessage = new StackupDocumentAggregatedMessage(this, documentId);

            // Find addded, deleted or modified objects and collect important messages
            if (dataStateTracker.GetState(DataContext.FeatureSet)?.IsModified == true)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new DocumentFeatureSetChangedMessage(this, documentId));
            }

            if (dataStateTracker.GetState(DataContext.Stackup)?.IsModified == true)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new StackupChangedMessage(this, documentId));
            }

            if (dataStateTracker.GetState(DataContext.Stackup.Stacks)?.IsModified == true)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new LayerStackCollectionChangedMessage(this, documentId));
            }

            // Messages follow a fixed order: feature set, stackup, stack collection, stacks,
            // layers, via spans, drill spans, impedance profiles, transmission lines, then
            // branches, sections and section stacks. For example, if only one layer was modified,
            // the list gets a LayerChangedMessage for it, then the aggregated message that holds
            // it.
            CollectAndAggregateStackMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            CollectAndAggregateLayerMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            CollectAndAggregateViaSpanMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            CollectAndAggregateDrillSpanMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            // Collection-level messages, such as this one for the profile list, come before the
            // per-profile messages on the next call.
            if (dataStateTracker.GetState(DataContext.Stackup.ImpedanceProfiles)?.IsModified == true)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ImpedanceProfileCollectionChangedMessage(this, documentId));
            }

            CollectAndAggregateImpedanceProfileMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            CollectAndAggregateTransmissionLineMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            if (dataStateTracker.GetState(DataContext.Stackup.Branches)?.IsModified == true)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new BranchCollectionChangedMessage(this, documentId));
            }

            // Branches come before their sections, and sections before section stacks, so
            // listeners get parents before children.
            CollectAndAggregateBranchMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);
            CollectAndAggregateBranchSectionMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);
            CollectAndAggregateBranchSectionStackMessages(dataStateTracker, dataChangeMessages, aggregatedMessage);

            // Add the aggregated change message to the message list.
            // This will notify about any change to the document and its sub-objects.
            dataChangeMessages.Add(aggregatedMessage);
        }

        /// <summary>
        /// Same pattern as the other per-type collectors. Removed, then modified, then added
        /// objects, each reported under its BranchSectionStackId.
        /// </summary>
        private void CollectAndAggregateBranchSectionStackMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedBranchSection in dataStateTracker.GetObjectsInState<BranchSectionStack>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchSectionStackRemovedMessage(this, documentId, removedBranchSection.BranchSectionStackId));
            }

            // Leaving out added and removed objects gives each object at most one of the three
            // messages. An object that was added and then edited is reported only as added.
            foreach (var changedBranchSectionStack in dataStateTracker.GetObjectsInState<BranchSectionStack>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchSectionStackChangedMessage(this, documentId, changedBranchSectionStack.BranchSectionStackId));
            }

            foreach (var addedBranchSection in dataStateTracker.GetObjectsInState<BranchSectionStack>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchSectionStackAddedMessage(this, documentId, addedBranchSection.BranchSectionStackId));
            }
        }

        /// <summary>
        /// Branches are reported by Id, in removed, changed, added order, with the same rule that
        /// an object gets at most one message.
        /// </summary>
        private void CollectAndAggregateBranchMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedBranch in dataStateTracker.GetObjectsInState<Branch>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchRemovedMessage(this, documentId, removedBranch.Id));
            }

            foreach (var changedBranch in dataStateTracker.GetObjectsInState<Branch>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchChangedMessage(this, documentId, changedBranch.Id));
            }

            foreach (var addedBranch in dataStateTracker.GetObjectsInState<Branch>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchAddedMessage(this, documentId, addedBranch.Id));
            }
        }

        /// <summary>
        /// Branch sections use BranchSectionId and the same removed, changed, added order as the
        /// other collectors.
        /// </summary>
        private void CollectAndAggregateBranchSectionMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedBranchSection in dataStateTracker.GetObjectsInState<BranchSection>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchSectionRemovedMessage(this, documentId, removedBranchSection.BranchSectionId));
            }

            foreach (var changedBranchSection in dataStateTracker.GetObjectsInState<BranchSection>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchSectionChangedMessage(this, documentId, changedBranchSection.BranchSectionId));
            }

            foreach (var addedBranchSection in dataStateTracker.GetObjectsInState<BranchSection>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage, new BranchSectionAddedMessage(this, documentId, addedBranchSection.BranchSectionId));
            }
        }

        /// <summary>
        /// Reports each stack's own state first. It then checks each stack's child collections.
        /// </summary>
        private void CollectAndAggregateStackMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedLayerStack in dataStateTracker.GetObjectsInState<LayerStack>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new LayerStackRemovedMessage(this, documentId, removedLayerStack.Id));
            }

            foreach (var changedLayerStack in dataStateTracker.GetObjectsInState<LayerStack>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new LayerStackChangedMessage(this, documentId, changedLayerStack.Id));
            }

            foreach (var addedLayerStack in dataStateTracker.GetObjectsInState<LayerStack>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new LayerStackAddedMessage(this, documentId, addedLayerStack.Id));
            }

            // This loop walks the stacks currently in the model, not the tracker's lists. For each
            // one it reports a changed Layers, ViaSpans or DrillSpans collection under the stack's
            // Id.
            foreach (var changedLayerStack in DataContext.Stackup.Stacks)
            {
                if (dataStateTracker.GetState(changedLayerStack.Layers)?.IsModified == true)
                {
                    CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                        new LayerCollectionChangedMessage(this, documentId, changedLayerStack.Id));
                }

                if (dataStateTracker.GetState(changedLayerStack.ViaSpans)?.IsModified == true)
                {
                    CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                        new ViaSpanCollectionChangedMessage(this, documentId, changedLayerStack.Id));
                }

                if (dataStateTracker.GetState(changedLayerStack.DrillSpans)?.IsModified == true)
                {
                    CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                        new DrillSpanCollectionChangedMessage(this, documentId, changedLayerStack.Id));
                }
            }
        }

        /// <summary>
        /// Unlike the other collectors, this one also turns changes in a layer's aggregated
        /// property collection into layer-changed messages.
        /// </summary>
        private void CollectAndAggregateLayerMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            // The results are kept in hash sets so the aggregated-properties loop below can check
            // membership quickly.
            var removedLayers = new HashSet<Layer>(dataStateTracker.GetObjectsInState<Layer>(s => s.IsRemoved));
            foreach (var removedLayer in removedLayers)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new LayerRemovedMessage(this, documentId, removedLayer.LayerId));
            }

            var modifiedLayers = new HashSet<Layer>(dataStateTracker.GetObjectsInState<Layer>(s => s.IsModified && !s.IsAdded && !s.IsRemoved));
            foreach (var changedLayer in modifiedLayers)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new LayerChangedMessage(this, documentId, changedLayer.LayerId));
            }

            var addedLayers = new HashSet<Layer>(dataStateTracker.GetObjectsInState<Layer>(s => s.IsAdded));
            // Suppose layer A is modified and so is its aggregated property collection, while
            // layer B has only its aggregated collection modified. A got its LayerChangedMessage
            // above and is skipped here. B gets one here.
            foreach (var changedAggregatedlayerProperties in dataStateTracker.GetObjectsInState<AggregatedLayerPropertyCollection>(s => s.IsModified))
            {
                // Layers already reported as removed, modified or added are skipped, so they do
                // not also get a changed message from their property collection.
                if (!removedLayers.Contains(changedAggregatedlayerProperties.Layer)
                    && !modifiedLayers.Contains(changedAggregatedlayerProperties.Layer)
                    && !addedLayers.Contains(changedAggregatedlayerProperties.Layer))
                {
                    CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                        new LayerChangedMessage(this, documentId, changedAggregatedlayerProperties.Layer.LayerId));
                }
            }

            // Added layers are reported after the aggregated-properties loop, so the order is
            // removed, changed, property-changed, then added.
            foreach (var addedLayer in addedLayers)
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                        new LayerAddedMessage(this, documentId, addedLayer.LayerId));
            }
        }

        /// <summary>
        /// Via spans are reported by ViaSpanId in removed, changed, added order, each object at
        /// most once.
        /// </summary>
        private void CollectAndAggregateViaSpanMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedViaSpan in dataStateTracker.GetObjectsInState<ViaSpan>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ViaSpanRemovedMessage(this, documentId, removedViaSpan.ViaSpanId));
            }

            foreach (var changedViaSpan in dataStateTracker.GetObjectsInState<ViaSpan>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ViaSpanChangedMessage(this, documentId, changedViaSpan.ViaSpanId));
            }

            foreach (var addedViaSpan in dataStateTracker.GetObjectsInState<ViaSpan>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ViaSpanAddedMessage(this, documentId, addedViaSpan.ViaSpanId));
            }
        }

        /// <summary>
        /// Drill spans follow the same scheme, keyed by DrillSpanId.
        /// </summary>
        private void CollectAndAggregateDrillSpanMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedDrillSpan in dataStateTracker.GetObjectsInState<DrillSpan>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new DrillSpanRemovedMessage(this, documentId, removedDrillSpan.DrillSpanId));
            }

            foreach (var changedDrillSpan in dataStateTracker.GetObjectsInState<DrillSpan>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new DrillSpanChangedMessage(this, documentId, changedDrillSpan.DrillSpanId));
            }

            foreach (var addedDrillSpan in dataStateTracker.GetObjectsInState<DrillSpan>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new DrillSpanAddedMessage(this, documentId, addedDrillSpan.DrillSpanId));
            }
        }

        /// <summary>
        /// Impedance profiles are keyed by Id, in removed, changed, added order.
        /// </summary>
        private void CollectAndAggregateImpedanceProfileMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedImpedanceProfile in dataStateTracker.GetObjectsInState<ImpedanceProfile>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ImpedanceProfileRemovedMessage(this, documentId, removedImpedanceProfile.Id));
            }

            foreach (var changedImpedanceProfile in dataStateTracker.GetObjectsInState<ImpedanceProfile>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ImpedanceProfileChangedMessage(this, documentId, changedImpedanceProfile.Id));
            }

            foreach (var addedImpedanceProfile in dataStateTracker.GetObjectsInState<ImpedanceProfile>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new ImpedanceProfileAddedMessage(this, documentId, addedImpedanceProfile.Id));
            }
        }

        /// <summary>
        /// Transmission lines are keyed by Id, in removed, changed, added order.
        /// </summary>
        private void CollectAndAggregateTransmissionLineMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage)
        {
            var documentId = Document.DocumentId;

            foreach (var removedTransmissionLine in dataStateTracker.GetObjectsInState<TransmissionLine>(s => s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new TransmissionLineRemovedMessage(this, documentId, removedTransmissionLine.Id));
            }

            foreach (var changedTransmissionLine in dataStateTracker.GetObjectsInState<TransmissionLine>(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new TransmissionLineChangedMessage(this, documentId, changedTransmissionLine.Id));
            }

            foreach (var addedTransmissionLine in dataStateTracker.GetObjectsInState<TransmissionLine>(s => s.IsAdded))
            {
                CollectAndAggregateMessage(dataChangeMessages, aggregatedMessage,
                    new TransmissionLineAddedMessage(this, documentId, addedTransmissionLine.Id));
            }
        }

        /// <summary>
        /// Every overload does the same two steps. The message goes into the flat list that the
        /// base class receives, and into the aggregated message. Overload resolution on the
        /// message's declared base type picks which overload runs, and so which AddMessage overload
        /// gets the message.
        /// </summary>
        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, MessageBase message)
        {
            dataChangeMessages.Add(message);
            aggregatedMessage.AddMessage(message);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, LayerStackMessageBase stackMessage)
        {
            dataChangeMessages.Add(stackMessage);
            aggregatedMessage.AddMessage(stackMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, LayerMessageBase layerMessage)
        {
            dataChangeMessages.Add(layerMessage);
            aggregatedMessage.AddMessage(layerMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, ViaSpanMessageBase viaSpanMessage)
        {
            dataChangeMessages.Add(viaSpanMessage);
            aggregatedMessage.AddMessage(viaSpanMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, DrillSpanMessageBase drillSpanMessage)
        {
            dataChangeMessages.Add(drillSpanMessage);
            aggregatedMessage.AddMessage(drillSpanMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, ImpedanceProfileMessageBase impedanceProfileMessage)
        {
            dataChangeMessages.Add(impedanceProfileMessage);
            aggregatedMessage.AddMessage(impedanceProfileMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, TransmissionLineMessageBase transmissionLineMessage)
        {
            dataChangeMessages.Add(transmissionLineMessage);
            aggregatedMessage.AddMessage(transmissionLineMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, BranchSectionStackMessageBase branchSectionMessage)
        {
            dataChangeMessages.Add(branchSectionMessage);
            aggregatedMessage.AddMessage(branchSectionMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, BranchSectionMessageBase branchSectionMessage)
        {
            dataChangeMessages.Add(branchSectionMessage);
            aggregatedMessage.AddMessage(branchSectionMessage);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, StackupDocumentAggregatedMessage aggregatedMessage, BranchMessageBase branchSectionMessage)
        {
            dataChangeMessages.Add(branchSectionMessage);
            aggregatedMessage.AddMessage(branchSectionMessage);
        }

        #region Implementation of IDocumentData

        /// <summary>
        /// The version, revision id and revision date come from the data context.
        /// </summary>
        Version IStackupDocumentData.Version => DataContext.Version;

        /// <summary>
        /// The document id comes from the owning document, not from the data context, so it matches
        /// the id used in every message above.
        /// </summary>
        Guid IStackupDocumentData.DocumentId => this.Document.DocumentId;

        Guid IStackupDocumentData.RevisionId => DataContext.RevisionId;

        DateTime IStackupDocumentData.RevisionDate => DataContext.RevisionDate;

        IEnumerable<IFeatureDescriptor> IStackupDocumentData.FeatureSet => DataContext.FeatureSet;

        /// <summary>
        /// Exposes the context's TypeExtensions under the interface name LayerTypeExtensions.
        /// </summary>
        IEnumerable<ITypeExtensionMetadata> IStackupDocumentData.LayerTypeExtensions => DataContext.TypeExtensions;

        IStackupData IStackupDocumentData.Stackup => DataContext.Stackup;

        /// <summary>
        /// These three strings are plain auto-properties held on the data source itself. They are
        /// not forwarded to DataContext like the members above.
        /// </summary>
        public string VaultGuid { get; set; }

        public string VaultItemGuid { get; set; }

        public string VaultRevisionGuid { get; set; }

        #endregion
    }
}
