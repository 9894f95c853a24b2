/*
 * Keeps an in-memory graph of service clients, type metadata, type extensions, entities and entity
 * extensions, and lets callers read and edit it through transactional scopes supplied by
 * TransactionalDataSourceBase. Each public mutator opens BeginScope, checks its arguments against
 * the DataContext dictionaries, makes its edits inside DataContext.NewDataChangeScope and then
 * calls Complete, so calls can nest inside a caller's scope. The ValidateDataContext override runs
 * the registered validators over added or modified objects and throws when errors remain. The
 * CollectDataChangeMessages override turns tracked state into one message per changed object plus
 * a single aggregated message. SetSources reloads everything through ExternalDataSynchronizer and
 * CommitChangesToSources pushes tracked changes out; both put a flag in the scope's Items that
 * OnAfterCommit uses to reset the state tracker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Melnotro.ExtensibleLibraries.DataSource.Configuration;
using Melnotro.ExtensibleLibraries.DataSource.Implementation;
using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.ExtensibleLibraries.DataSource
{
    public class ExtensibleLibraryDataSource : TransactionalDataSourceBase, IExtensibleLibraryDataSource
    {
        /// <summary>
        /// Gives the base class the IMessenger from the container passed in, and builds its own
        /// child container before initializing.
        /// </summary>
        public ExtensibleLibraryDataSource(IDIContainer dicontainer)
            :base(dicontainer.Resolve<IMessenger>(), doResetChangesOnCommit: true)
        {
            // Registrations made by ConfigureMappers and ConfigureValidators go into this child
            // container rather than into the container passed in.
            DIContainer = dicontainer.CreateChildContainer();
            // Registers this instance in the child container so that services resolved from it can
            // be handed this data source.
            DIContainer.Configure(config => config.RegisterInstance(this, LifetimePolicy.ContainerController));

            // Has to come after DIContainer is assigned, because InitializeCore below resolves the
            // mapper provider, validators and services from it.
            Initialize();
        }

        protected override void InitializeCore()
        {
            base.InitializeCore();

            // Mappers and validators are registered before the providers are resolved and queried
            // below, so that GetMapper and GetValidatorFor can find what Config registers.
            ConfigureMappers();
            ConfigureValidators();

            var mapperProvider = DIContainer.Resolve<IMapperProvider>();
            // The four mappers are looked up by the mapping keys in Config. Of these, only
            // ApiToDCMapper is used in this class, where it copies API definitions onto
            // DataContext objects. The others are internal, for use by other classes in the
            // assembly.
            DtoToDCMapper = mapperProvider.GetMapper(Config.DtoToDCMapping);
            DCToDtoMapper = mapperProvider.GetMapper(Config.DCToDtoMapping);
            ApiToDCMapper = mapperProvider.GetMapper(Config.ApiToDCMapping);
            DCToDCMapper = mapperProvider.GetMapper(Config.DCToDCMapping);

            ServiceClientFactory = DIContainer.Resolve<IServiceClientFactory>();
            ValidatorProvider = DIContainer.Resolve<IValidatorProvider>();
            // TryResolve is used here, unlike the other lookups, so LinkedObjectsProvider may be
            // null when no provider is registered.
            LinkedObjectsProvider = DIContainer.TryResolve<ILinkedObjectsProvider>();
            // Created last, after the mappers and providers are assigned. It receives this data
            // source, so it can reach the internal members declared below.
            DataSynchronizer = new ExternalDataSynchronizer(this);
        }

        #region Properties

        internal IDIContainer DIContainer { get; }
        private IServiceClientFactory ServiceClientFactory { get; set; }
        private IValidatorProvider ValidatorProvider { get; set; }
        internal ILinkedObjectsProvider LinkedObjectsProvider { get; private set; }
        internal IMapper DtoToDCMapper { get; private set; }
        internal IMapper DCToDtoMapper { get; private set; }
        internal IMapper ApiToDCMapper { get; private set; }
        internal IMapper DCToDCMapper { get; private set; }
        internal ExternalDataSynchronizer DataSynchronizer { get; private set; }

        /// <summary>
        /// Hides the base property with a typed view. The cast holds because CreateDataContext
        /// always returns a DataContext.
        /// </summary>
        internal new DataContext DataContext => (DataContext) base.DataContext;
        internal new ObjectGraphTracker DataContextTracker => base.DataContextTracker;

        #endregion Properties

        #region TransactionalDataSourceBase implementation

        /// <summary>
        /// Factory the base class uses for its data context. Passing this lets the context reach
        /// back to the data source.
        /// </summary>
        protected override object CreateDataContext()
        {
            return new DataContext(this);
        }

        protected override ObjectGraphTracker CreateDataContextTracker()
        {
            // Each selector is a path from the DataContext to a collection handed to the tracker.
            // Clients, types, type extensions, entities and entity extensions are reached together
            // with their nested properties, enum values, linked objects and extension collections.
            // A new collection added to these classes needs a matching selector here before it is
            // part of this tracked graph.
            return ObjectGraphTracker.Create(DataContext,
                dc => dc.Clients,
                dc => dc.Types.Select(t => t.TypeExtensions),
                dc => dc.Types.Select(t => t.InheritedTypes),
                dc => dc.Types.Select(t => t.Entities),
                dc => dc.Types.Select(t => t.Properties.Select(p => p.EnumValues)),
                dc => dc.Types.Select(t => t.Properties.Select(p => p.LinkedObjects)),
                dc => dc.Types.Select(t => t.AggregatedProperties.DefaultProperties),
                dc => dc.Types.Select(t => t.LinkedObjects),
                dc => dc.TypeExtensions.Select(te => te.EntityExtensions),
                dc => dc.TypeExtensions.Select(te => te.Properties.Select(p => p.EnumValues)),
                dc => dc.Entities.Select(e => e.EntityExtensions),
                dc => dc.Entities.Select(e => e.Properties),
                dc => dc.Entities.Select(e => e.AggregatedProperties.DefaultProperties),
                dc => dc.EntityExtensions.Select(e => e.Properties));
        }

        /// <summary>
        /// Virtual so that a subclass can replace the mapping registrations. InitializeCore calls
        /// it before any mapper is fetched.
        /// </summary>
        protected virtual void ConfigureMappers()
        {
            Config.ConfigureMappers(DIContainer);
        }

        /// <summary>
        /// Virtual hook for validator registrations. It runs before ValidatorProvider is resolved
        /// in InitializeCore.
        /// </summary>
        protected virtual void ConfigureValidators()
        {
            Config.ConfigureValidators(DIContainer);
        }

        /// <summary>
        /// Resets DataStateTracker only when the committing scope is the outermost one and its
        /// Items hold the boolean true under "ResetStateAfterCommit". A missing key, a non-bool
        /// value or false leaves the tracker as it is. Inner scope commits never reset it, even
        /// when they set the flag.
        /// </summary>
        protected override void OnAfterCommit(IDataTransactionScope scope)
        {
            base.OnAfterCommit(scope);

            bool resetStateAfterCommitArg;
            if (scope.IsOuter && 
                scope.Items.TryGetValue("ResetStateAfterCommit", out var resetStateAfterCommitObj) &&
                resetStateAfterCommitObj is bool)
            {
                resetStateAfterCommitArg = (bool) resetStateAfterCommitObj;
                if (resetStateAfterCommitArg)
                    DataStateTracker.Reset();
            }
        }

        /// <summary>
        /// Validates, in this fixed order, type metadata, type extensions, entities and entity
        /// extensions taken from the scope's state tracker. An object qualifies when it is added,
        /// or modified but not new, and is not removed. So an object both added and removed in the
        /// same scope is skipped.
        /// </summary>
        protected override void ValidateDataContext(IDataTransactionScope scope)
        {
            var stateTracker = GetScopeDataStateTracker(scope);

            foreach (var typeMetadata in stateTracker.GetObjectsInState<TypeMetadata>(
                x => (x.IsAdded || (x.IsModified && !x.IsNew)) && !x.IsRemoved))
            {
                // Earlier results for this object are cleared first, so an object that is now
                // valid does not keep stale errors in the shared ValidationResult.
                ValidationResult.ClearForTarget(typeMetadata);
                // GetValidatorFor may return null when nothing is registered for the object. In
                // that case the object adds no result.
                var typeMetadataValidationResult = ValidatorProvider.GetValidatorFor(typeMetadata, DataContext)?.Validate();
                if (typeMetadataValidationResult != null)
                    ValidationResult.Merge(typeMetadataValidationResult);
            }

            foreach (var typeExtensionMetadata in stateTracker.GetObjectsInState<TypeExtensionMetadata>(
                x => (x.IsAdded || (x.IsModified && !x.IsNew)) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(typeExtensionMetadata);
                var typeExtensionMetadataValidationResult = ValidatorProvider.GetValidatorFor(typeExtensionMetadata, DataContext)?.Validate();
                if (typeExtensionMetadataValidationResult != null)
                    ValidationResult.Merge(typeExtensionMetadataValidationResult);
            }

            foreach (var entity in stateTracker.GetObjectsInState<Entity>(
                x => (x.IsAdded || (x.IsModified && !x.IsNew)) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(entity);
                var entityValidationResult = ValidatorProvider.GetValidatorFor(entity, DataContext)?.Validate();
                if (entityValidationResult != null)
                    ValidationResult.Merge(entityValidationResult);
            }

            foreach (var entityExtension in stateTracker.GetObjectsInState<EntityExtension>(
                x => (x.IsAdded || (x.IsModified && !x.IsNew)) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(entityExtension);
                var entityExtensionValidationResult = ValidatorProvider.GetValidatorFor(entityExtension, DataContext)?.Validate();
                if (entityExtensionValidationResult != null)
                    ValidationResult.Merge(entityExtensionValidationResult);
            }

            // HasErrors is checked on the whole accumulated ValidationResult, so errors recorded
            // earlier for objects not revisited in this pass can also cause the throw. The
            // exception carries a Clone, not the shared instance.
            if (ValidationResult.HasErrors)
                throw new ValidationException((IValidationResult) ValidationResult.Clone());
        }

        /// <summary>
        /// Messages are appended in this order: type and property messages walked depth-first from
        /// each root type, then removed entities, then modified entities with any type change, then
        /// property-collection changes, then added entities. Each message also goes into one
        /// aggregated message, which is appended last.
        /// </summary>
        protected override void CollectDataChangeMessages(
            ObjectStateTracker dataStateTracker,
            List<IMessage> dataChangeMessages)
        {
            var aggregateMessage = new ExtensibleLibrariesDataSourceAggregatedMessage(this);

            // Shared across the whole recursive type walk. A property reachable through several
            // types' AggregatedProperties is then reported only for the first type that reaches
            // it.
            var processedPropertyIds = new HashSet<PropertyId>();
            // Only root types start a walk. Their descendants are reached through the recursion
            // over InheritedTypes.
            foreach (var type in DataContext.Types.Where(t => t.BaseType == null))
            {
                CollectAndAggregateTypeRelatedMessages(dataChangeMessages, dataStateTracker, type, aggregateMessage, processedPropertyIds);
            }

            var removedEntities = new HashSet<Entity>();
            foreach (var entityState in dataStateTracker.GetStates<Entity>().Where(s => s.IsRemoved))
            {
                var entity = (Entity) entityState.Target;
                // Uses the TypeId the entity had before this change set when the tracker holds a
                // Guid original for it. Example: an entity retyped from A to B and then removed is
                // reported as removed from A.
                var originalEntityType = entityState.GetOriginalProperty(nameof(Entity.TypeId)) is Guid originalTypeId
                    ? originalTypeId
                    : entity.TypeId;
                CollectAndAggregateMessage(dataChangeMessages,
                    new EntityRemovedMessage(this, entity.Id, originalEntityType), aggregateMessage);
                removedEntities.Add(entity);
            }

            var nonModifiableEntities = new HashSet<Entity>();
            // Modified entities that were neither added nor removed in the same change set.
            foreach (var entityState in dataStateTracker.GetStates<Entity>().Where(s => s.IsModified && !s.IsAdded && !s.IsRemoved))
            {
                var entity = (Entity) entityState.Target;

                CollectAndAggregateMessage(dataChangeMessages,
                    new EntityChangedMessage(this, entity.Id, entity.TypeId), aggregateMessage);

                // A Guid original value for TypeId means the type changed, which adds an
                // EntityTypeChangedMessage after the EntityChangedMessage for the same entity.
                var originalEntityType = entityState.GetOriginalProperty(nameof(Entity.TypeId));
                if (originalEntityType is Guid)
                {
                    CollectAndAggregateMessage(dataChangeMessages, 
                        new EntityTypeChangedMessage(this, entity.Id, entity.TypeId, (Guid)originalEntityType), aggregateMessage);
                }

                nonModifiableEntities.Add(entity);
            }

            var addedEntities = new HashSet<Entity>(dataStateTracker.GetObjectsInState<Entity>(s => s.IsAdded));

            // Property-collection changes are reported only for entities that were not added or
            // removed, since those already get an added or removed message. A modified entity can
            // get both EntityChangedMessage and EntityPropertiesChangedMessage.
            foreach (var aggregatedEntityProperties in dataStateTracker.GetObjectsInState<AggregatedEntityPropertyCollection>(s => s.IsModified))
            {
                if (!removedEntities.Contains(aggregatedEntityProperties.Entity) &&
                    !addedEntities.Contains(aggregatedEntityProperties.Entity))
                {
                    CollectAndAggregateMessage(dataChangeMessages,
                        new EntityPropertiesChangedMessage(this, aggregatedEntityProperties.Entity.Id,
                            aggregatedEntityProperties.Entity.TypeId), aggregateMessage);
                }
            }

            // Added entities are reported last, after all removals and changes.
            foreach (var entity in addedEntities)
            {
                CollectAndAggregateMessage(dataChangeMessages,
                    new EntityAddedMessage(this, entity.Id, entity.TypeId), aggregateMessage);
            }

            // The aggregate goes in after every single message it contains.
            dataChangeMessages.Add(aggregateMessage);
        }

        /// <summary>
        /// Emits messages for one type, then recurses into its inherited types, so a parent's
        /// messages always come before its children's. A removed type yields only
        /// TypeRemovedMessage and an added type only TypeAddedMessage. Any other type, including
        /// one the tracker has no state for, may yield TypeChangedMessage, a property-collection
        /// change and per-property messages.
        /// </summary>
        private void CollectAndAggregateTypeRelatedMessages(
            List<IMessage> dataChangeMessages,
            ObjectStateTracker stateTracker,
            TypeMetadata type,
            ExtensibleLibrariesDataSourceAggregatedMessage aggregatedMessage,
            HashSet<PropertyId> processedPropertyIds)
        {
            var typeState = stateTracker.GetState(type);

            // typeState can be null for an untracked type. Then neither this test nor the IsAdded
            // test below is true, so the type falls into the unchanged or modified branch.
            if (typeState?.IsRemoved == true)
            {
                CollectAndAggregateMessage(dataChangeMessages, 
                    new TypeRemovedMessage(this, type.Id, type.BaseTypeId), aggregatedMessage);
            }
            else if (typeState?.IsAdded != true)
            {
                if (typeState?.IsModified == true)
                {
                    CollectAndAggregateMessage(dataChangeMessages, 
                        new TypeChangedMessage(this, type.Id, type.BaseTypeId), aggregatedMessage);
                }

                // When the tracker holds no state for the aggregated property collection, both the
                // collection message and all per-property messages are skipped for this type.
                var aggregatedPropertiesState = stateTracker.GetState(type.AggregatedProperties);

                if (aggregatedPropertiesState != null)
                {
                    if (aggregatedPropertiesState.IsModified)
                    {
                        CollectAndAggregateMessage(dataChangeMessages, 
                            new TypePropertyCollectionChangedMessage(this, type.Id, type.BaseTypeId), aggregatedMessage);
                    }

                    foreach (var propertyMetadata in type.AggregatedProperties)
                    {
                        if (!processedPropertyIds.Contains(propertyMetadata.Id))
                        {
                            // Only properties the tracker has state for produce a message and are
                            // marked as processed. A property with no state can be looked at again
                            // from a derived type.
                            var propertyMetadataState = stateTracker.GetState(propertyMetadata);

                            if (propertyMetadataState != null)
                            {
                                // Removed wins over added, and for a property that is neither
                                // removed nor added only a modification produces a message.
                                if (propertyMetadataState.IsRemoved)
                                {
                                    CollectAndAggregateMessage(dataChangeMessages, 
                                        new PropertyMetadataRemovedMessage(this, propertyMetadata.Id), aggregatedMessage);
                                }
                                else if (!propertyMetadataState.IsAdded)
                                {
                                    if (propertyMetadataState.IsModified)
                                    {
                                        CollectAndAggregateMessage(dataChangeMessages, 
                                            new PropertyMetadataChangedMessage(this, propertyMetadata.Id), aggregatedMessage);
                                    }
                                }
                                else
                                {
                                    CollectAndAggregateMessage(dataChangeMessages, 
                                        new PropertyMetadataAddedMessage(this, propertyMetadata.Id), aggregatedMessage);
                                }

                                processedPropertyIds.Add(propertyMetadata.Id);
                            }
                        }
                    }
                }
            }
            else
            {
                CollectAndAggregateMessage(dataChangeMessages, 
                    new TypeAddedMessage(this, type.Id, type.BaseTypeId), aggregatedMessage);
            }

            // Checked for every type, including added and removed ones, because it comes after the
            // if/else chain.
            var inheritedTypesState = stateTracker.GetState(type.InheritedTypes);
            if (inheritedTypesState != null && inheritedTypesState.IsModified)
            {
                CollectAndAggregateMessage(dataChangeMessages,
                    new InheritedTypeCollectionChangedMessage(this, type.Id, type.BaseTypeId), aggregatedMessage);
            }

            // Depth-first recursion with the same list, aggregate and processed-property set.
            foreach (var inheritedType in type.InheritedTypes)
            {
                CollectAndAggregateTypeRelatedMessages(
                    dataChangeMessages,
                    stateTracker,
                    inheritedType,
                    aggregatedMessage,
                    processedPropertyIds);
            }
        }

        /// <summary>
        /// Each overload adds the message to the flat list and then to the aggregate, so both hold
        /// messages in the same order.
        /// </summary>
        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, EntityMessageBase message,
            ExtensibleLibrariesDataSourceAggregatedMessage aggregatedMessage)
        {
            dataChangeMessages.Add(message);
            aggregatedMessage.AddMessage(message);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, TypeMessageBase message,
            ExtensibleLibrariesDataSourceAggregatedMessage aggregatedMessage)
        {
            dataChangeMessages.Add(message);
            aggregatedMessage.AddMessage(message);
        }

        private void CollectAndAggregateMessage(List<IMessage> dataChangeMessages, PropertyMetadataMessageBase message,
            ExtensibleLibrariesDataSourceAggregatedMessage aggregatedMessage)
        {
            dataChangeMessages.Add(message);
            aggregatedMessage.AddMessage(message);
        }

        #endregion TransactionalDataSourceBase implementation

        #region Sources

        /// <summary>
        /// Live view of the DataContext client collection, not a snapshot.
        /// </summary>
        public IEnumerable<ISourceDefinition> Sources => DataContext.Clients;

        public void SetSources(IEnumerable<ISourceDefinition> sources)
        {
            // Reloading would throw away pending edits, so the call is refused while any are
            // uncommitted.
            if (HasChanges)
                throw new ArgumentException("Set sources is not allowed due to uncommited data changes");

            sources = sources ?? throw new ArgumentNullException(nameof(sources));

            // One scope covers deactivating the old clients, creating the new ones and reloading
            // the data. An exception thrown inside leaves the scope without Complete being called.
            using (var scope = BeginScope())
            {
                // Old clients are deactivated before the collection is cleared, while they can
                // still be reached.
                foreach (var oldClient in DataContext.Clients)
                    oldClient.Deactivate();

                DataContext.Clients.Clear();

                foreach (var source in sources)
                {
                    // The duplicate-name check runs before the empty-name check, so a second
                    // source with a blank name is reported as a duplicate.
                    if (DataContext.Clients.ContainsKey(source.Name))
                        throw new ArgumentException("Source already exists: " + source.Name, nameof(source));

                    if (string.IsNullOrWhiteSpace(source.Name))
                        throw new ArgumentException("Source name can not be empty", nameof(source));

                    if (string.IsNullOrWhiteSpace(source.Uri.ToString()))
                        throw new ArgumentException("Source uri can not be empty", nameof(source));

                    // Each client is created and activated before it is added, so
                    // DataContext.Clients only gains activated clients.
                    var client = ServiceClientFactory.CreateClient(source);
                    client.Activate();

                    DataContext.Clients.Add(client);
                }

                // All loaded data is dropped so that UpdateAllFromSource fills the context only
                // from the new clients.
                DataContext.Types.Clear();
                DataContext.TypeExtensions.Clear();
                DataContext.Entities.Clear();
                DataContext.EntityExtensions.Clear();
                
                DataSynchronizer.UpdateAllFromSource();

                var outerScope = scope;
                // Makes OnAfterCommit call DataStateTracker.Reset when this scope commits as the
                // outermost one.
                outerScope.Items["ResetStateAfterCommit"] = true;

                scope.Complete();
            }
        }

        public void RefreshSources()
        {
            // Discards pending changes first, since SetSources refuses to run while HasChanges is
            // true.
            ResetChanges();
            // ToList takes a snapshot because Sources is the live client collection, which
            // SetSources clears before reading the sources back.
            SetSources(Sources.ToList());
        }

        #endregion Sources

        #region Types

        /// <summary>
        /// Returns direct children only. Guid.Empty selects the types whose BaseTypeId is empty,
        /// that is the root types. An unknown id gives an empty list, not null.
        /// </summary>
        public IEnumerable<ITypeMetadata> GetInheritedTypes(Guid baseTypeId)
        {
            if (baseTypeId.Equals(Guid.Empty))
            {
                return DataContext.Types.Where(x => x.BaseTypeId.Equals(baseTypeId)).ToList();
            }

            var baseType =
                    DataContext.Types.Dictionary.GetOrDefault(baseTypeId, 
                    (TypeMetadata)null); 

            return baseType != null ? 
                baseType.InheritedTypes.ToList() : 
                new List<TypeMetadata>();
        }

        /// <summary>
        /// Guid.Empty returns every type. Otherwise the base type's GetDerivedTypes result is
        /// returned, and an unknown id gives an empty list.
        /// </summary>
        public IEnumerable<ITypeMetadata> GetDerivedTypes(Guid baseTypeId)
        {
            if (baseTypeId.Equals(Guid.Empty))
                return DataContext.Types.ToList();

            var baseType =
                DataContext.Types.Dictionary.GetOrDefault(baseTypeId,
                    (TypeMetadata)null);

            return baseType != null ? 
                baseType.GetDerivedTypes().ToList() : 
                new List<TypeMetadata>();
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public ITypeMetadata GetTypeMetadata(Guid typeId)
        {
            return DataContext.Types.Dictionary.GetOrDefault(typeId, (TypeMetadata)null);
        }

        public bool IsTypeMetadataExist(Guid typeId)
        {
            return DataContext.Types.Dictionary.ContainsKey(typeId);
        }

        /// <summary>
        /// False when typeIdToCheck is unknown. Otherwise the answer comes from the type's IsOfType
        /// for requiredTypeId.
        /// </summary>
        public bool IsTypeOfType(Guid typeIdToCheck, Guid requiredTypeId)
        {
            var typeMetadaToCheck =
                    DataContext.Types.Dictionary.GetOrDefault(typeIdToCheck,
                        (TypeMetadata)null);

            return typeMetadaToCheck != null
                   && typeMetadaToCheck.IsOfType(requiredTypeId);
        }

        /// <summary>
        /// Creates a type owned by the named source. The source must already be a client name, and
        /// this is checked before a scope is opened. The type id must be new, and a non-empty
        /// BaseTypeId must name an existing type. Returns the new TypeMetadata.
        /// </summary>
        public ITypeMetadata AddType(ITypeDefinition typeDefinition, string source)
        {
            typeDefinition = typeDefinition ?? throw new ArgumentNullException(nameof(typeDefinition));

            if (!DataContext.Clients.ContainsKey(source))
                throw new ArgumentException("Source not found: " + source, nameof(source));

            ITypeMetadata returnType = null;
            using (var transactionScope = BeginScope())
            {
                var oldType = DataContext.Types.Dictionary.GetOrDefault(typeDefinition.Id, (TypeMetadata) null);

                if (oldType != null)
                    throw new ArgumentException(string.Format("Type already exists: {0}", typeDefinition.Id),
                        nameof(typeDefinition));

                if (!typeDefinition.BaseTypeId.Equals(Guid.Empty)
                    && DataContext.Types.Dictionary.GetOrDefault(typeDefinition.BaseTypeId,
                        (TypeMetadata)null) == null)
                    throw new ArgumentException(string.Format("Base type not found: {0}", typeDefinition.BaseTypeId),
                        nameof(typeDefinition));

                using (DataContext.NewDataChangeScope())
                {
                    // The id and source are fixed in the constructor. ApiToDCMapper then copies
                    // the remaining definition fields onto the object.
                    var type = new TypeMetadata(typeDefinition.Id, source);

                    ApiToDCMapper.Map(typeDefinition, type);

                    // The type joins DataContext.Types before its properties are created.
                    DataContext.Types.Add(type);

                    foreach (var newProperty in typeDefinition.Properties)
                    {
                        // A null type-extension id marks a property declared on the type itself.
                        // GetTypeProperty and the other property methods use the same rule to
                        // choose the type branch.
                        var typeProperty = new PropertyMetadata(new PropertyId(type.Id, null, newProperty.PropertyName), type.Source);
                        ApiToDCMapper.Map(newProperty, typeProperty);
                        type.Properties.Add(typeProperty);
                    }

                    returnType = type;
                }

                transactionScope.Complete();
            }

            return returnType;
        }

        /// <summary>
        /// Replaces a type's definition: maps the base data, drops properties absent from the
        /// definition, then updates or creates the rest. The type must exist and any non-empty
        /// BaseTypeId must resolve. Properties held in type extensions are not touched.
        /// </summary>
        public void UpdateType(ITypeDefinition typeDefinition)
        {
            typeDefinition = typeDefinition ?? throw new ArgumentNullException(nameof(typeDefinition));

            using (var transactionScope = BeginScope())
            {
                var oldType = DataContext.Types.Dictionary.GetOrDefault(typeDefinition.Id, (TypeMetadata)null);

                if (oldType == null)
                    throw new ArgumentException(string.Format("Type not found: {0}", typeDefinition.Id),
                        nameof(typeDefinition));

                if (!typeDefinition.BaseTypeId.Equals(Guid.Empty)
                    && DataContext.Types.Dictionary.GetOrDefault(typeDefinition.BaseTypeId,
                        (TypeMetadata)null) == null)
                    throw new ArgumentException(string.Format("Base type not found: {0}", typeDefinition.BaseTypeId),
                        nameof(typeDefinition));

                using (DataContext.NewDataChangeScope())
                {
                    // update type base data
                    ApiToDCMapper.Map(typeDefinition, oldType);

                    // remove removed properties
                    foreach (var updatedProperty in oldType.Properties.Where(
                                p => !typeDefinition.Properties.ContainsKey(p.Id.Name)).ToList())
                    {
                        // The list was copied with ToList above, so removing from
                        // oldType.Properties here does not disturb the enumeration.
                        oldType.Properties.Remove(updatedProperty);
                    }

                    // update or create other properties
                    foreach (var newProperty in typeDefinition.Properties)
                    {
                        var propertyId = new PropertyId(oldType.Id, null, newProperty.PropertyName);
                        // Properties are matched by name. A name not yet on the type gets a new
                        // PropertyMetadata with the type's own source.
                        var oldProperty = oldType.Properties.Dictionary.GetOrDefault(newProperty.PropertyName,
                            (PropertyMetadata) null);
                        if (oldProperty == null)
                        {
                            var newTypeProperty = new PropertyMetadata(propertyId, oldType.Source);
                            ApiToDCMapper.Map(newProperty, newTypeProperty);
                            oldType.Properties.Add(newTypeProperty);
                        }
                        else
                        {
                            ApiToDCMapper.Map(newProperty, oldProperty);
                        }
                    }
                }

                transactionScope.Complete();
            }
        }


        /// <summary>
        /// Removes one type by id and throws ArgumentException when it is unknown.
        /// </summary>
        public void RemoveType(Guid typeId)
        {
            using (var transactionScope = BeginScope())
            {
                var oldType = DataContext.Types.Dictionary.GetOrDefault(typeId, (TypeMetadata)null);

                if (oldType == null)
                    throw new ArgumentException(string.Format("Type not found: {0}", typeId), nameof(typeId));

                using (DataContext.NewDataChangeScope())
                {
                    DataContext.Types.Remove(oldType);
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Returns null, never throws, when any step of the lookup fails. With a TypeExtensionId
        /// the property is found by name in that extension, and TypeId is not consulted. Without
        /// one, the type's AggregatedProperties are searched by the full PropertyId.
        /// </summary>
        public IPropertyMetadata GetTypeProperty(PropertyId propertyId)
        {
            if (propertyId.TypeExtensionId is Guid extensionId)
            {
                var typeExtensionMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(
                    propertyId.TypeExtensionId.Value, (TypeExtensionMetadata) null);

                if (typeExtensionMetadata == null)
                    return null;

                return typeExtensionMetadata.Properties.Dictionary.GetOrDefault(propertyId.Name,
                    (PropertyMetadata) null);
            }
            var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(propertyId.TypeId, 
                (TypeMetadata) null);

            if (typeMetadata == null)
                return null;

            return typeMetadata.AggregatedProperties.Dictionary.GetOrDefault(propertyId, (PropertyMetadata) null);
        }

        /// <summary>
        /// Places the new property according to its source. When the source matches the type's own,
        /// the property goes on the type. Otherwise it goes into the type extension owned by that
        /// source, which is created on first use. Example: a type loaded from source A and a call
        /// with source B first creates a B extension for the type, then adds the property there.
        /// </summary>
        public IPropertyMetadata AddTypeProperty(Guid typeId, IPropertyDefinition propertyDefinition, string source)
        {
            propertyDefinition = propertyDefinition ?? throw new ArgumentNullException(nameof(propertyDefinition));

            if (!DataContext.Clients.ContainsKey(source))
                throw new ArgumentException("Source not found: " + source, nameof(source));

            IPropertyMetadata returnProperty = null;
            using (var transactionScope = BeginScope())
            {
                var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(typeId, (TypeMetadata)null);

                if (typeMetadata == null)
                    throw new ArgumentException(string.Format("Type not found: {0}", typeId), nameof(typeId));

                using (DataContext.NewDataChangeScope())
                {
                    bool isInheritedProperty;

                    // Same source as the type: the property belongs to the type itself and its id
                    // carries no extension id.
                    if (typeMetadata.Source == source)
                    {
                        var propertyId = new PropertyId(typeId, null, propertyDefinition.PropertyName);
                        var oldProperty = typeMetadata.Properties.Dictionary.GetOrDefault(
                            propertyDefinition.PropertyName, (PropertyMetadata) null);
                        // Only true when the definition is itself a PropertyMetadata declared on
                        // an ancestor type. Then the name clash is allowed and the mapped copy is
                        // returned without being added to the collection.
                        isInheritedProperty = IsInheritedProperty(propertyDefinition as PropertyMetadata, typeMetadata);
                        if (oldProperty != null && !IsInheritedProperty(propertyDefinition as PropertyMetadata, typeMetadata))
                            throw new ArgumentException("Property already exists: " + propertyDefinition.PropertyName,
                                nameof(propertyDefinition));

                        var propertyMetdata = new PropertyMetadata(propertyId, source);
                        ApiToDCMapper.Map(propertyDefinition, propertyMetdata);
                        if (!isInheritedProperty)
                            typeMetadata.Properties.Add(propertyMetdata);

                        returnProperty = propertyMetdata;
                    }
                    else
                    {
                        var typeExtension =
                            typeMetadata.TypeExtensions.Where(x => x.Source == source).FirstOrDefault();
                        if (typeExtension == null)
                        {
                            // A new extension gets a fresh id and records the extended type. It is
                            // added to DataContext.TypeExtensions.
                            typeExtension = new TypeExtensionMetadata(Guid.NewGuid(), source)
                            {
                                ExtendedTypeId = typeId
                            };
                            DataContext.TypeExtensions.Add(typeExtension);
                        }

                        // The property id carries both the type id and the extension id, which
                        // routes later lookups to the extension branch.
                        var propertyId = new PropertyId(typeId, typeExtension.Id, propertyDefinition.PropertyName);
                        var oldProperty = typeExtension.Properties.Dictionary.GetOrDefault(
                            propertyDefinition.PropertyName, (PropertyMetadata) null);
                        isInheritedProperty = IsInheritedProperty(propertyDefinition as PropertyMetadata, typeMetadata);
                        if (oldProperty != null && !isInheritedProperty)
                            throw new ArgumentException("Property already exists: " + propertyDefinition.PropertyName,
                                nameof(propertyDefinition));

                        var propertyMetadata = new PropertyMetadata(propertyId, source);
                        ApiToDCMapper.Map(propertyDefinition, propertyMetadata);
                        if (!isInheritedProperty)
                            typeExtension.Properties.Add(propertyMetadata);

                        returnProperty = propertyMetadata;
                    }
                }

                transactionScope.Complete();
            }

            return returnProperty;
        }

        /// <summary>
        /// Walks the BaseType chain upward from the parent of currentType. Returns true when the
        /// property's Id.TypeId matches any ancestor. Example: for C derived from B derived from A,
        /// a property with TypeId A gives true and one with TypeId C gives false. A null property
        /// gives false.
        /// </summary>
        private bool IsInheritedProperty(PropertyMetadata existedProperty, TypeMetadata currentType)
        {
            if (existedProperty == null)
                return false;

            TypeMetadata baseType = currentType.BaseType;
            while (baseType != null)
            {
                if (existedProperty.Id.TypeId == baseType.Id)
                {
                    return true;
                }
                baseType = baseType.BaseType;
            }

            return false;
        }

        /// <summary>
        /// Maps a new definition onto an existing property and returns it. With a TypeExtensionId
        /// the property is found in that extension by name. Otherwise only the type's own
        /// Properties are searched, not its aggregated ones, so an inherited property has to be
        /// addressed by its declaring type's id. Missing objects throw ArgumentException.
        /// </summary>
        public IPropertyMetadata UpdateTypeProperty(PropertyId propertyId, IPropertyDefinition propertyDefinition)
        {
            propertyDefinition = propertyDefinition ?? throw new ArgumentNullException(nameof(propertyDefinition));

            IPropertyMetadata returnProperty = null;
            using (var transactionScope = BeginScope())
            {
                using (DataContext.NewDataChangeScope())
                {
                    if (propertyId.TypeExtensionId is Guid)
                    {
                        var typeExtensionMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(
                            propertyId.TypeExtensionId.Value, (TypeExtensionMetadata) null);

                        if (typeExtensionMetadata == null)
                            throw new ArgumentException(
                                $"Type extension not found: {propertyId.TypeExtensionId.Value}",
                                nameof(propertyId));

                        var oldProperty = typeExtensionMetadata.Properties.Dictionary.GetOrDefault(
                            propertyId.Name, (PropertyMetadata) null);

                        if (oldProperty == null)
                            throw new ArgumentException(
                                $"Property not found: {propertyId}",
                                nameof(propertyId));

                        ApiToDCMapper.Map(propertyDefinition, oldProperty);
                        returnProperty = oldProperty;
                    }
                    else
                    {
                        var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(
                            propertyId.TypeId, (TypeMetadata) null);
                        if (typeMetadata == null)
                            throw new ArgumentException(
                                $"Type not found: {propertyId.TypeId}",
                                nameof(propertyId));

                        var oldProperty = typeMetadata.Properties.Dictionary.GetOrDefault(
                            propertyId.Name, (PropertyMetadata) null);

                        if (oldProperty == null)
                            throw new ArgumentException(
                                $"Property not found: {propertyId}",
                                nameof(propertyId));

                        ApiToDCMapper.Map(propertyDefinition, oldProperty);
                        returnProperty = oldProperty;
                    }
                }

                transactionScope.Complete();
            }

            return returnProperty;
        }

        /// <summary>
        /// Resolves the property in the same way as UpdateTypeProperty and removes it from the
        /// collection that holds it.
        /// </summary>
        public void RemoveTypeProperty(PropertyId propertyId)
        {
            using (var transactionScope = BeginScope())
            {
                using (DataContext.NewDataChangeScope())
                {
                    if (propertyId.TypeExtensionId is Guid)
                    {
                        var typeExtensionMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(
                            propertyId.TypeExtensionId.Value, (TypeExtensionMetadata) null);

                        if (typeExtensionMetadata == null)
                            throw new ArgumentException(
                                $"Type extension not found: {propertyId.TypeExtensionId.Value}",
                                nameof(propertyId));

                        var propertyToRemove = typeExtensionMetadata.Properties.Dictionary.GetOrDefault(
                            propertyId.Name, (PropertyMetadata) null);

                        if (propertyToRemove == null)
                            throw new ArgumentException(
                                $"Property not found: {propertyId}",
                                nameof(propertyId));

                        typeExtensionMetadata.Properties.Remove(propertyToRemove);
                    }
                    else
                    {
                        var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(
                            propertyId.TypeId, (TypeMetadata) null);
                        if (typeMetadata == null)
                            throw new ArgumentException(
                                $"Type not found: {propertyId.TypeId}",
                                nameof(propertyId));

                        var propertyToRemove = typeMetadata.Properties.Dictionary.GetOrDefault(
                            propertyId.Name, (PropertyMetadata) null);

                        if (propertyToRemove == null)
                            throw new ArgumentException(
                                $"Property not found: {propertyId}",
                                nameof(propertyId));

                        typeMetadata.Properties.Remove(propertyToRemove);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Changes only PropertyName. Id.Name keeps the old name, and GetRenamedProperties reports
        /// the difference. A null or empty new name is rejected, but whitespace is not.
        /// </summary>
        public void RenameTypeProperty(PropertyId propertyId, string newPropertyName)
        {
            if (string.IsNullOrEmpty(newPropertyName))
                throw new ArgumentException(string.Format("Property name can not be empty"), nameof(newPropertyName));

            using (var transactionScope = BeginScope())
            {
                using (DataContext.NewDataChangeScope())
                {
                    if (propertyId.TypeExtensionId is Guid)
                    {
                        var typeExtensionMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(
                            propertyId.TypeExtensionId.Value, (TypeExtensionMetadata) null);

                        if (typeExtensionMetadata == null)
                            throw new ArgumentException(
                                $"Type extension not found: {propertyId.TypeExtensionId.Value}",
                                nameof(propertyId));

                        var propertyToRename = typeExtensionMetadata.Properties.Dictionary.GetOrDefault(
                            propertyId.Name, (PropertyMetadata) null);

                        if (propertyToRename == null)
                            throw new ArgumentException(
                                $"Property not found: {propertyId}",
                                nameof(propertyId));

                        // Extension properties are renamed in place, just like type properties.
                        propertyToRename.PropertyName = newPropertyName;
                    }
                    else
                    {
                        var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(
                            propertyId.TypeId, (TypeMetadata) null);
                        if (typeMetadata == null)
                            throw new ArgumentException(
                                $"Type not found: {propertyId.TypeId}",
                                nameof(propertyId));

                        var propertyToRename = typeMetadata.Properties.Dictionary.GetOrDefault(
                            propertyId.Name, (PropertyMetadata) null);

                        if (propertyToRename == null)
                            throw new ArgumentException(
                                $"Property not found: {propertyId}",
                                nameof(propertyId));

                        propertyToRename.PropertyName = newPropertyName;
                    }
                }

                transactionScope.Complete();
            }
        }

        #endregion Types

        #region Entities

        /// <summary>
        /// Returns a snapshot list, so later changes to the context do not alter what the caller
        /// holds.
        /// </summary>
        public IEnumerable<IEntity> GetAllEntities()
        {
            return DataContext.Entities.ToList();
        }

        /// <summary>
        /// Includes entities of derived types, as decided by IsOfType on each entity's Type.
        /// </summary>
        public IEnumerable<IEntity> GetEntitiesOfType(Guid typeId)
        {
            return DataContext.Entities.Where(x => x.Type.IsOfType(typeId)).ToList();
        }

        public IEntity GetEntity(Guid entityId)
        {
            return DataContext.Entities.Dictionary.GetOrDefault(entityId, (Entity)null);
        }

        /// <summary>
        /// Null when the entity is unknown.
        /// </summary>
        public EntityReference? GetEntityReference(Guid entityId)
        {
            return DataContext.Entities.Dictionary.GetOrDefault(entityId, (Entity)null)?.Reference;
        }

        /// <summary>
        /// Adds a bare Entity with the given id and source, then calls UpdateEntity to fill in data
        /// and properties. UpdateEntity opens its own nested scope and can find the entity because
        /// it was already added to DataContext.Entities.
        /// </summary>
        public void AddEntity(IEntityDefinition entity, string source)
        {
            entity = entity ?? throw new ArgumentNullException(nameof(entity));

            using (var transactionScope = BeginScope())
            {
                using (DataContext.NewDataChangeScope())
                {
                    var oldEntity = DataContext.Entities.Dictionary.GetOrDefault(entity.Id, (Entity) null);

                    if (oldEntity != null)
                        throw new ArgumentException(string.Format("Entity already exists: {0}", entity.Id), nameof(entity));

                    // The type is checked here before the entity is added, and UpdateEntity checks
                    // it again.
                    if (DataContext.Types.Dictionary.GetOrDefault(entity.TypeId, (TypeMetadata)null) == null)
                        throw new ArgumentException(string.Format("Type not found: {0}", entity.TypeId), nameof(entity));

                    var newEntity = new Entity(entity.Id, source);
                    DataContext.Entities.Add(newEntity);

                    UpdateEntity(entity);
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Copies base data with ApiToDCMapper, then spreads the definition's property values
        /// across the entity and its entity extensions. Each property name must resolve in the
        /// type's AggregatedProperties.DefaultProperties, or the call throws before any property is
        /// written.
        /// </summary>
        public void UpdateEntity(IEntityDefinition entity)
        {
            entity = entity ?? throw new ArgumentNullException(nameof(entity));

            using (var transactionScope = BeginScope())
            {
                var entityToUpdate = DataContext.Entities.Dictionary.GetOrDefault(entity.Id, (Entity) null);

                if (entityToUpdate == null)
                    throw new ArgumentException(string.Format("Entity not found: {0}", entity.Id), nameof(entity));

                var type = DataContext.Types.Dictionary.GetOrDefault(entity.TypeId, (TypeMetadata) null);

                if (type == null)
                    throw new ArgumentException(string.Format("Type not found: {0}", entity.TypeId), nameof(entity));

                using (DataContext.NewDataChangeScope())
                {
                    ApiToDCMapper.Map(entity, entityToUpdate);

                    // Pairs each supplied name with the type's default property metadata of that
                    // name. Null marks a name the type does not define.
                    var typePropertyMetadata = entity.Properties.Select(kv =>
                        new
                        {
                            PropertyName = kv.Key,
                            Property = type.AggregatedProperties.DefaultProperties.Dictionary.GetOrDefault(kv.Key, 
                                (PropertyMetadata) null),
                            PropertyValue = kv.Value
                        });

                    var undefinedProperty = typePropertyMetadata.Where(x => x.Property == null).FirstOrDefault();

                    if (undefinedProperty != null)
                    {
                        throw new ArgumentException(
                            "Property not defined: " + undefinedProperty.PropertyName,
                            nameof(entity));
                    }

                    // Grouping by extension id splits the values by owner. Example: "Color"
                    // declared on the type and "Rating" in extension X form a null group for the
                    // entity and an X group for its X extension. An owner with no supplied values
                    // gets no group and is not touched.
                    var extensionProperties = typePropertyMetadata.GroupBy(x => x.Property.Id.TypeExtensionId);
                    foreach (var extensionProperty in extensionProperties)
                    {
                        if (extensionProperty.Key is Guid extensionId)
                        {
                            var typeExtensionMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(
                                extensionId, (TypeExtensionMetadata) null);

                            if (typeExtensionMetadata == null)
                                throw new ArgumentException(
                                    $"Type extension not found: {extensionId}",
                                    nameof(entity));

                            var entityExtensionId = new EntityExtensionId(entity.Id, extensionId);
                            // The entity extension is keyed by the pair of entity id and extension
                            // id. It is created with the extension's source when it does not exist
                            // yet.
                            var entityExtensionMetadata = DataContext.EntityExtensions.Dictionary.GetOrDefault(
                                entityExtensionId, (EntityExtension) null);
                            if (entityExtensionMetadata == null)
                            {
                                entityExtensionMetadata = new EntityExtension(
                                    entityExtensionId, typeExtensionMetadata.Source);
                                DataContext.EntityExtensions.Add(entityExtensionMetadata);
                            }

                            // Values are passed keyed by full PropertyId, not by name.
                            entityExtensionMetadata.Properties.SynchronizeWith(
                                extensionProperty.ToDictionary(
                                    x => x.Property.Id,
                                    x => x.PropertyValue));
                        }
                        else
                        {
                            entityToUpdate.Properties.SynchronizeWith(
                                extensionProperty.ToDictionary(
                                    x => x.Property.Id,
                                    x => x.PropertyValue));
                        }
                    }
                }

                transactionScope.Complete();
            }
        }

        public void RemoveEntity(Guid entityId)
        {
            using (var transactionScope = BeginScope())
            {
                var entity = DataContext.Entities.Dictionary.GetOrDefault(entityId, (Entity) null);

                if (entity == null)
                    throw new ArgumentException(string.Format("Entity not found: {0}", entityId), nameof(entityId));

                using (DataContext.NewDataChangeScope())
                {
                    DataContext.Entities.Remove(entity);
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Sets one property value, or removes it when propertyValue is null. The property must be
        /// in the entity type's AggregatedProperties, looked up by full PropertyId.
        /// </summary>
        public void SetEntityProperty(Guid entityId, PropertyId propertyId, object propertyValue)
        {
            using (var transactionScope = BeginScope())
            {
                var entity = DataContext.Entities.Dictionary.GetOrDefault(entityId, (Entity) null);

                if (entity == null)
                    throw new ArgumentException(string.Format("Entity not found: {0}", entityId), nameof(entityId));

                var typeDefinition = entity.Type.AggregatedProperties.Dictionary.GetOrDefault(propertyId, 
                    (PropertyMetadata) null);
                if (typeDefinition == null)
                    throw new ArgumentException(
                        string.Format("Property not found: {0}", propertyId), nameof(propertyId));

                using (DataContext.NewDataChangeScope())
                {
                    if (propertyId.TypeExtensionId is Guid extensionId)
                    {
                        var typeExtensionMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(
                            extensionId, (TypeExtensionMetadata) null);

                        if (typeExtensionMetadata == null)
                            throw new ArgumentException(
                                $"Type extension not found: {extensionId}",
                                nameof(propertyId));

                        var entityExtensionId = new EntityExtensionId(entityId, extensionId);
                        // Looked up through the entity's own EntityExtensions collection.
                        var entityExtensionMetadata = entity.EntityExtensions.Dictionary.GetOrDefault(
                            entityExtensionId, (EntityExtension) null);

                        // An entity extension is created only when there is a value to store.
                        // Removing from an extension that does not exist does nothing, thanks to
                        // the null-conditional below.
                        if (entityExtensionMetadata == null && propertyValue != null)
                        {
                            entityExtensionMetadata = new EntityExtension(
                                entityExtensionId, typeExtensionMetadata.Source);
                            DataContext.EntityExtensions.Add(entityExtensionMetadata);
                        }

                        if (propertyValue == null)
                        {
                            entityExtensionMetadata?.Properties.Remove(propertyId);
                        }
                        else
                        {
                            entityExtensionMetadata.Properties[propertyId] = propertyValue;
                        }
                    }
                    else
                    {
                        if (propertyValue == null)
                        {
                            entity.Properties.Remove(propertyId);
                        }
                        else
                        {
                            entity.Properties[propertyId] = propertyValue;
                        }
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Removal is a set to null, which takes the removal path in SetEntityProperty.
        /// </summary>
        public void RemoveEntityProperty(Guid entityId, PropertyId propertyId)
        {
            SetEntityProperty(entityId, propertyId, null);
        }

        /// <summary>
        /// Moves an entity to another existing type. Both the id and the object reference are set
        /// before ApplyTypeMetadata runs. CollectDataChangeMessages reads the original TypeId
        /// through GetOriginalProperty(nameof(Entity.TypeId)) to emit EntityTypeChangedMessage.
        /// </summary>
        public void UpdateEntityType(Guid entityId, Guid typeId)
        {
            using (var transactionScope = BeginScope())
            {
                var entityToUpdate = DataContext.Entities.Dictionary.GetOrDefault(entityId, (Entity) null);

                if (entityToUpdate == null)
                    throw new ArgumentException(string.Format("Entity not found: {0}", entityId), nameof(entityId));

                var type = DataContext.Types.Dictionary.GetOrDefault(typeId, (TypeMetadata) null);

                if (type == null)
                    throw new ArgumentException(string.Format("Type not found: {0}", typeId), nameof(typeId));

                using (DataContext.NewDataChangeScope())
                {
                    entityToUpdate.TypeId = typeId;
                    entityToUpdate.Type = type;

                    entityToUpdate.ApplyTypeMetadata();
                }

                transactionScope.Complete();
            }
        }
        
        /// <summary>
        /// Validates a definition without touching the shared ValidationResult. Returns null when
        /// no validator is registered for it.
        /// </summary>
        public IValidationResult ValidateEntityDefinition(IEntityDefinition entityDefinition)
        {
            return ValidatorProvider.GetValidatorFor(entityDefinition, DataContext)?.Validate();
        }
        
        #endregion Entities

        #region IExtensibleLibraryDataSource implementation

        /// <summary>
        /// Maps each modified property's original id to its current name, for properties whose
        /// PropertyName no longer equals Id.Name. Example: renaming "Colour" to "Color" yields the
        /// id ending in "Colour" mapped to "Color".
        /// </summary>
        public IReadOnlyDictionary<PropertyId, string> GetRenamedProperties()
        {
            return DataStateTracker.GetModifiedObjects<PropertyMetadata>()
                .Where(p => p.Id.Name != p.PropertyName)
                .ToDictionary(p => p.Id, p => p.PropertyName);
        }

        public bool HaveModifiedProperties()
        {
            // A null result from GetModifiedObjects makes the lifted comparison false, so the
            // method returns false rather than throwing.
            return DataStateTracker.GetModifiedObjects<AggregatedTypePropertyCollection>()?.Count > 0;
        }

        /// <summary>
        /// Explicit interface member exposing the base ValidationResult.
        /// </summary>
        IValidationResult IExtensibleLibraryDataSource.ValidationResult => ValidationResult;

        /// <summary>
        /// Pushes all tracked changes to the sources through the synchronizer. It returns early,
        /// without opening a scope, when nothing is affected. The reset flag only takes effect if
        /// this scope is the outermost one.
        /// </summary>
        public void CommitChangesToSources()
        {
            if (!DataStateTracker.HasAffectedObjects())
                return;
            using (var scope = BeginScope())
            {
                scope.Items["ResetStateAfterCommit"] = true;
                DataSynchronizer.UpdateSources(DataStateTracker);

                scope.Complete();
            }
        }

        /// <summary>
        /// Makes the base ResetChanges callable through this class's public surface.
        /// </summary>
        public new void ResetChanges()
        {
            base.ResetChanges();
        }

        /// <summary>
        /// Deactivates every client, then empties the context and discards pending changes, all in
        /// one scope. Collections are cleared with dependents first: entity extensions and entities
        /// before type extensions and types.
        /// </summary>
        public void ClearAllAndResetChanges()
        {
            using (var transactionScope = BeginScope())
            {
                foreach (var oldClient in DataContext.Clients)
                    oldClient.Deactivate();

                DataContext.Clients.Clear();
                DataContext.EntityExtensions.Clear();
                DataContext.Entities.Clear();
                DataContext.TypeExtensions.Clear();
                DataContext.Types.Clear();
                ResetChanges();

                transactionScope.Complete();
            }
        }

        #endregion IExtensibleLibraryDataSource implementation
    }
}
