/*
 * Sends local changes to external data services and pulls their data back into the shared
 * DataContext, picking the service for each object by that object's Source name. The push path,
 * UpdateSources, walks an ObjectStateTracker inside one TransactionScope. It handles types, then
 * type extensions, then entities, then entity extensions, adding, updating or removing each at its
 * own service as a mapped DTO. The pull methods query every client in parallel through PLINQ and
 * map the returned DTOs onto local objects, creating them when unknown. When a service returns
 * nothing for an id, the local object is removed. Each pull runs inside a DataContext change
 * scope, and the nested calls open scopes of their own.
 */
namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Transactions;
    using Melnotro.Infrastructure;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Data;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Mapping;
    using Melnotro.ExtensibleLibraries.Service;

    /// <summary>
    /// Holds no state of its own beyond the data source; every member reads the context, clients
    /// and mappers through it.
    /// </summary>
    internal class ExternalDataSynchronizer
    {
        /// <summary>
        /// The data source supplies the context, the client collection and both mappers used by the
        /// push and pull methods.
        /// </summary>
        public ExternalDataSynchronizer(ExtensibleLibraryDataSource dataSource)
        {
            DataSource = dataSource;
        }

        private ExtensibleLibraryDataSource DataSource { get; }

        /// <summary>
        /// Evaluated on each access rather than captured in the constructor, as are the properties
        /// below.
        /// </summary>
        private DataContext DataContext => DataSource.DataContext;

        /// <summary>
        /// Clients keyed by name; an object's Source string is the key used to find the service
        /// that owns it.
        /// </summary>
        private IReadOnlyHashedCollection<string, IServiceClient> Clients => DataContext.Clients;

        /// <summary>
        /// Used by the pull methods to copy a service DTO onto an existing local object in place.
        /// </summary>
        private IMapper DtoToDCMapper => DataSource.DtoToDCMapper;

        /// <summary>
        /// Used by the push methods to build the DTO that is sent to a service.
        /// </summary>
        private IMapper DCToDToMapper => DataSource.DCToDtoMapper;

        /// <summary>
        /// Pushes every change recorded in the tracker to the owning services, inside one
        /// transaction scope that is completed only if no call throws.
        /// </summary>
        public void UpdateSources(ObjectStateTracker dataStateTracker)
        {
            using (var scope = new TransactionScope())
            {
                // Runs inside the transaction scope, before any service call below.
                DataContext.ApplyTypePropertyRenaming(dataStateTracker);

                // Apply all changes onto types.
                var updatedTypes = new HashSet<Guid>();
                // Removal is tested before addition, so a state flagged both removed and added
                // only issues a remove call at its source.
                foreach (var objectState in dataStateTracker.GetStates<TypeMetadata>())
                {
                    var type = (TypeMetadata)objectState.Target;
                    if (objectState.IsRemoved)
                    {
                        RemoveFromSource(type);
                    }
                    else if (objectState.IsAdded)
                    {
                        AddToSource(type);
                    }
                    else if ((objectState.IsModified && !objectState.IsRemoved && !objectState.IsNew)
                             || dataStateTracker.IsModified(type.Properties))
                    {
                        // Reached when the state is modified and not new, or when the tracker
                        // reports the type's Properties collection as modified even though the
                        // type's own state is not.
                        UpdateAtSource(type);
                    }
                    // The id is recorded whatever branch ran, including none, so the follow-up
                    // loops below never send a second call for a type handled here, not even a
                    // removed one.
                    updatedTypes.Add(type.Id);
                }

                // Catches property collection changes whose owning type had no state of its own.
                // For example, if type A is modified and its collection is also affected, A is
                // already in the set and only one UpdateType call goes out.
                foreach (var typeProperty in dataStateTracker.GetAffectedObjects<TypePropertyCollection>())
                {
                    TypeMetadata type = typeProperty.Type;
                    // A collection with no owning type is skipped.
                    if (type != null && !updatedTypes.Contains(type.Id))
                    {
                        UpdateAtSource(type);
                        updatedTypes.Add(type.Id);
                    }
                }

                // Apply all changes onto type extensions.
                var updatedTypeExtensions = new HashSet<Guid>();
                foreach (var objectState in dataStateTracker.GetStates<TypeExtensionMetadata>())
                {
                    var typeExtension = (TypeExtensionMetadata)objectState.Target;
                    if (objectState.IsRemoved)
                    {
                        RemoveFromSource(typeExtension);
                    }
                    else if (objectState.IsAdded)
                    {
                        AddToSource(typeExtension);
                    }
                    else if ((objectState.IsModified && !objectState.IsRemoved && !objectState.IsNew)
                             || dataStateTracker.IsModified(typeExtension.Properties))
                    {
                        UpdateAtSource(typeExtension);
                    }
                    updatedTypeExtensions.Add(typeExtension.Id);
                }

                foreach (var typeExtensionProperty in dataStateTracker.GetAffectedObjects<TypeExtensionPropertyCollection>())
                {
                    TypeExtensionMetadata typeExtension = typeExtensionProperty.TypeExtension;
                    if (typeExtension != null && !updatedTypeExtensions.Contains(typeExtension.Id))
                    {
                        UpdateAtSource(typeExtension);
                        updatedTypeExtensions.Add(typeExtension.Id);
                    }
                }
                // A property change marks its owning type and, when it has one, its type extension
                // as changed, each looked up in the local context by id.
                foreach (var propertyMetadata in dataStateTracker.GetAffectedObjects<PropertyMetadata>())
                {
                    // Mark affected types and type extensions as changed.
                    if (!updatedTypes.Contains(propertyMetadata.Id.TypeId))
                    {
                        TypeMetadata type = DataContext.Types.Dictionary.GetOrDefault(propertyMetadata.Id.TypeId);
                        // A type id with no local type is skipped rather than sent.
                        if (type != null)
                        {
                            UpdateAtSource(type);
                            updatedTypes.Add(type.Id);
                        }
                    }

                    // TypeExtensionId is optional; only properties that carry one touch a type
                    // extension.
                    if (propertyMetadata.Id.TypeExtensionId.HasValue)
                    {
                        if (!updatedTypeExtensions.Contains(propertyMetadata.Id.TypeExtensionId.Value))
                        {
                            TypeExtensionMetadata typeExtension = DataContext.TypeExtensions.Dictionary.GetOrDefault(propertyMetadata.Id.TypeExtensionId.Value);
                            if (typeExtension != null)
                            {
                                UpdateAtSource(typeExtension);
                                updatedTypeExtensions.Add(typeExtension.Id);
                            }
                        }
                    }
                }

                // Apply all changes onto entities.
                var updatedEntities = new HashSet<Guid>();
                // Entities are handled after all type and type extension changes, with the same
                // remove, add, update rules.
                foreach (var objectState in dataStateTracker.GetStates<Entity>())
                {
                    var entity = (Entity)objectState.Target;
                    if (objectState.IsRemoved)
                    {
                        RemoveFromSource(entity);
                    }
                    else if (objectState.IsAdded)
                    {
                        AddToSource(entity);
                    }
                    else if ((objectState.IsModified && !objectState.IsRemoved && !objectState.IsNew)
                             || dataStateTracker.IsModified(entity.Properties))
                    {
                        UpdateAtSource(entity);
                    }
                    // Recorded for every entity state so the collection loop below skips it.
                    updatedEntities.Add(entity.Id);
                }

                foreach (var entityProperty in dataStateTracker.GetAffectedObjects<EntityPropertyCollection>())
                {
                    Entity entity = entityProperty.Entity;
                    if (entity != null && !updatedEntities.Contains(entity.Id))
                    {
                        UpdateAtSource(entity);
                        updatedEntities.Add(entity.Id);
                    }
                }

                // Apply all changes onto entity extensions.
                var updatedEntityExtensions = new HashSet<EntityExtensionId>();
                // Entity extensions are keyed by the composite EntityExtensionId, so the set
                // relies on that type's equality.
                foreach (var objectState in dataStateTracker.GetStates<EntityExtension>())
                {
                    var entityExtension = (EntityExtension)objectState.Target;
                    if (objectState.IsRemoved)
                    {
                        RemoveFromSource(entityExtension);
                    }
                    else if (objectState.IsAdded)
                    {
                        AddToSource(entityExtension);
                    }
                    else if ((objectState.IsModified && !objectState.IsRemoved && !objectState.IsNew)
                             || dataStateTracker.IsModified(entityExtension.Properties))
                    {
                        UpdateAtSource(entityExtension);
                    }
                    updatedEntityExtensions.Add(entityExtension.Id);
                }

                foreach (var entityExtensionProperty in dataStateTracker.GetAffectedObjects<EntityExtensionPropertyCollection>())
                {
                    EntityExtension entityExtension = entityExtensionProperty.EntityExtension;
                    if (entityExtension != null && !updatedEntityExtensions.Contains(entityExtension.Id))
                    {
                        UpdateAtSource(entityExtension);
                        updatedEntityExtensions.Add(entityExtension.Id);
                    }
                }

                // If any service call above throws, this line is not reached and the scope is
                // disposed without being marked complete.
                scope.Complete();
            }
        }

        /// <summary>
        /// Maps the type to a DTO and asks the service named by the type's Source to add it.
        /// </summary>
        private void AddToSource(TypeMetadata type)
        {
            IServiceClient client = Clients.Dictionary[type.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<TypeMetadataDto>(type);
            dataService.AddType(dto);
        }

        /// <summary>
        /// Sends the full mapped type, not only the changed members.
        /// </summary>
        private void UpdateAtSource(TypeMetadata type)
        {
            IServiceClient client = Clients.Dictionary[type.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<TypeMetadataDto>(type);
            dataService.UpdateType(dto);
        }

        /// <summary>
        /// Removal sends only the id, so no mapping is needed.
        /// </summary>
        private void RemoveFromSource(TypeMetadata type)
        {
            IServiceClient client = Clients.Dictionary[type.Source];
            var dataService = client.Service;
            dataService.RemoveType(type.Id);
        }

        /// <summary>
        /// Same pattern as for types, resolved through the extension's own Source.
        /// </summary>
        private void AddToSource(TypeExtensionMetadata typeExtension)
        {
            IServiceClient client = Clients.Dictionary[typeExtension.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<TypeExtensionMetadataDto>(typeExtension);
            dataService.AddTypeExtension(dto);
        }

        /// <summary>
        /// Sends the full mapped extension to its owning service.
        /// </summary>
        private void UpdateAtSource(TypeExtensionMetadata typeExtension)
        {
            IServiceClient client = Clients.Dictionary[typeExtension.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<TypeExtensionMetadataDto>(typeExtension);
            dataService.UpdateTypeExtension(dto);
        }

        /// <summary>
        /// Only the id is sent for removal.
        /// </summary>
        private void RemoveFromSource(TypeExtensionMetadata typeExtension)
        {
            IServiceClient client = Clients.Dictionary[typeExtension.Source];
            var dataService = client.Service;
            dataService.RemoveTypeExtension(typeExtension.Id);
        }

        /// <summary>
        /// Entities are routed by their own Source, which may differ from the Source of their type.
        /// </summary>
        private void AddToSource(Entity entity)
        {
            IServiceClient client = Clients.Dictionary[entity.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<EntityDto>(entity);
            dataService.AddEntity(dto);
        }

        /// <summary>
        /// Sends the full mapped entity to its owning service.
        /// </summary>
        private void UpdateAtSource(Entity entity)
        {
            IServiceClient client = Clients.Dictionary[entity.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<EntityDto>(entity);
            dataService.UpdateEntity(dto);
        }

        /// <summary>
        /// Only the entity id is sent for removal.
        /// </summary>
        private void RemoveFromSource(Entity entity)
        {
            IServiceClient client = Clients.Dictionary[entity.Source];
            var dataService = client.Service;
            dataService.RemoveEntity(entity.Id);
        }

        /// <summary>
        /// Entity extensions are routed by their own Source.
        /// </summary>
        private void AddToSource(EntityExtension entityExtension)
        {
            IServiceClient client = Clients.Dictionary[entityExtension.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<EntityExtensionDto>(entityExtension);
            dataService.AddEntityExtension(dto);
        }

        /// <summary>
        /// Sends the full mapped entity extension to its owning service.
        /// </summary>
        private void UpdateAtSource(EntityExtension entityExtension)
        {
            IServiceClient client = Clients.Dictionary[entityExtension.Source];
            var dataService = client.Service;
            var dto = DCToDToMapper.Map<EntityExtensionDto>(entityExtension);
            dataService.UpdateEntityExtension(dto);
        }

        /// <summary>
        /// Only the composite id is sent for removal.
        /// </summary>
        private void RemoveFromSource(EntityExtension entityExtension)
        {
            IServiceClient client = Clients.Dictionary[entityExtension.Source];
            var dataService = client.Service;
            dataService.RemoveEntityExtension(entityExtension.Id);
        }

        /// <summary>
        /// Updates all types and entities info from sources data services.
        /// </summary>
        public void UpdateAllFromSource()
        {
            // Types are refreshed before entities, and both run inside one outer change scope that
            // encloses the scopes the nested calls open.
            using (DataContext.NewDataChangeScope())
            {
                // Starts from the types every service returns for Guid.Empty as base, recursing
                // through their descendants and loading each type's extensions.
                UpdateInheritedTypesFromSource(Guid.Empty, true, true);
                UpdateAllEntitiesFromSource(true);
            }
        }

        /// <summary>
        /// Same type refresh as UpdateAllFromSource, without the entity pass.
        /// </summary>
        public void UpdateAllTypesFromSource()
        {
            using (DataContext.NewDataChangeScope())
            {
                UpdateInheritedTypesFromSource(Guid.Empty, true, true);
            }
        }

        public void UpdateTypeFromSource(Guid typeId)
        {
            using (DataContext.NewDataChangeScope())
            {
                // Every client is queried concurrently. The query is not ordered, so if more than
                // one service returns data for the id, the one that wins is not fixed. If no
                // service returns data, the local type with that id, if any, is removed.
                var metadata = Clients.AsParallel()
                                      .Select(x => new { Source = x.Name, Data = x.Service.GetTypeMetadata(typeId) })
                                      .Where(x => x.Data != null)
                                      .FirstOrDefault();
                if (metadata == null)
                {
                    TypeMetadata type = DataContext.Types.Dictionary.GetOrDefault(typeId);
                    if (type != null)
                        UpdateTypeFromSourceData(type, null);
                }
                else
                    UpdateTypeFromSourceData(metadata.Data, metadata.Source);
            }
        }

        /// <summary>
        /// Asks only the service named by the type's Source; if it returns null the local type is
        /// removed.
        /// </summary>
        public void UpdateTypeFromSource(TypeMetadata type)
        {
            using (DataContext.NewDataChangeScope())
            {
                var dataService = Clients.Dictionary[type.Source].Service;
                var typeMetadata = dataService.GetTypeMetadata(type.Id);
                UpdateTypeFromSourceData(type, typeMetadata);
            }
        }

        /// <summary>
        /// Refreshes the types that the services report as inheriting from baseTypeId. Clients with
        /// an empty result are dropped, and the rest are applied in the order the parallel query
        /// yields them.
        /// </summary>
        public void UpdateInheritedTypesFromSource(Guid baseTypeId, bool includingExtensions, bool deepUpdate)
        {
            using (DataContext.NewDataChangeScope())
            {
                var sourcedTypeMetadata = Clients.AsParallel()
                                                 .Select(x => new { Source = x.Name, Data = x.Service.GetInheritedTypes(baseTypeId) })
                                                 .Where(x => x.Data.Any())
                                                 .ToList();
                foreach (var sourceData in sourcedTypeMetadata)
                {
                    foreach (var type in sourceData.Data)
                    {
                        // Each type is created locally if unknown and then mapped, before its
                        // extensions are loaded.
                        UpdateTypeFromSourceData(type, sourceData.Source);
                        if (includingExtensions)
                            UpdateTypeExtensionsForType(type.Id);
                    }
                }
                // Recursion starts only after all direct children from all sources are mapped, so
                // a level is complete before the next is fetched. For example, children C1 from
                // one source and C2 from another are both mapped, then C1's subtree is loaded,
                // then C2's, each level querying every client again.
                if (deepUpdate)
                {
                    foreach (var sourceData in sourcedTypeMetadata)
                    {
                        foreach (var type in sourceData.Data)
                        {
                            UpdateInheritedTypesFromSource(type.Id, includingExtensions, deepUpdate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the local type by the DTO's id and creates it with the given source only when
        /// absent; an existing type is passed on unchanged, and source is not applied to it here.
        /// </summary>
        private void UpdateTypeFromSourceData(TypeMetadataDto sourceType, string source)
        {
            TypeMetadata type = DataContext.Types.Dictionary.GetOrDefault(sourceType.Id);
            if (type == null && sourceType != null)
            {
                type = new TypeMetadata(sourceType.Id, source);
                DataContext.Types.Add(type);
            }

            UpdateTypeFromSourceData(type, sourceType);
        }

        /// <summary>
        /// A null DTO removes the local type; otherwise the mapper overwrites the existing object
        /// in place, keeping its identity.
        /// </summary>
        private void UpdateTypeFromSourceData(TypeMetadata type, TypeMetadataDto sourceType)
        {
            if (sourceType == null)
            {
                DataContext.Types.Remove(type);
            }
            else
            {
                DtoToDCMapper.Map(sourceType, type);
            }
        }

        /// <summary>
        /// Same lookup as for types: every client is queried concurrently, the winner among several
        /// answers is not fixed, and no answer removes the local extension.
        /// </summary>
        public void UpdateTypeExtensionFromSource(Guid typeExtensionId)
        {
            using (DataContext.NewDataChangeScope())
            {
                var metadata = Clients.AsParallel()
                    .Select(x => new
                    {
                        Source = x.Name,
                        Data = x.Service.GetTypeExtensionMetadata(typeExtensionId)
                    })
                    .Where(x => x.Data != null)
                    .FirstOrDefault();
                if (metadata == null)
                {
                    TypeExtensionMetadata typeExtension = DataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtensionId);
                    if (typeExtension != null)
                        UpdateTypeExtensionFromSourceData(typeExtension, null);
                }
                else
                    UpdateTypeExtensionFromSourceData(metadata.Data, metadata.Source);
            }
        }

        /// <summary>
        /// Asks only the service named by the extension's Source; a null answer removes the local
        /// extension.
        /// </summary>
        public void UpdateTypeExtensionFromSource(TypeExtensionMetadata typeExtension)
        {
            using (DataContext.NewDataChangeScope())
            {
                var dataService = Clients.Dictionary[typeExtension.Source].Service;
                var typeExtensionMetadata = dataService.GetTypeExtensionMetadata(typeExtension.Id);
                UpdateTypeExtensionFromSourceData(typeExtension, typeExtensionMetadata);
            }
        }

        /// <summary>
        /// Each client returns at most one extension DTO for the type; clients returning null are
        /// dropped and the rest are applied one after another.
        /// </summary>
        public void UpdateTypeExtensionsForType(Guid typeId)
        {
            using (DataContext.NewDataChangeScope())
            {
                var tempMetadata = Clients.AsParallel()
                    .Select(x => new
                    {
                        Source = x.Name,
                        Data = x.Service.GetTypeExtensionMetadataForType(typeId)
                    })
                    .Where(x => x.Data != null)
                    .ToList();
                foreach (var sourceData in tempMetadata)
                {
                    UpdateTypeExtensionFromSourceData(sourceData.Data, sourceData.Source);
                }
            }
        }

        /// <summary>
        /// Creates the local extension with the given source only when none exists for the DTO's
        /// id, then maps onto it.
        /// </summary>
        private void UpdateTypeExtensionFromSourceData(TypeExtensionMetadataDto sourceTypeExtension, string source)
        {
            TypeExtensionMetadata typeExtension = DataContext.TypeExtensions.Dictionary.GetOrDefault(sourceTypeExtension.Id);
            if (typeExtension == null && sourceTypeExtension != null)
            {
                typeExtension = new TypeExtensionMetadata(sourceTypeExtension.Id, source);
                DataContext.TypeExtensions.Add(typeExtension);
            }

            UpdateTypeExtensionFromSourceData(typeExtension, sourceTypeExtension);
        }

        /// <summary>
        /// A null DTO removes the extension; otherwise the DTO is mapped onto the existing object.
        /// </summary>
        private void UpdateTypeExtensionFromSourceData(TypeExtensionMetadata typeExtension, TypeExtensionMetadataDto sourceTypeExtension)
        {
            if (sourceTypeExtension == null)
            {
                DataContext.TypeExtensions.Remove(typeExtension);
            }
            else
            {
                DtoToDCMapper.Map(sourceTypeExtension, typeExtension);
            }
        }

        /// <summary>
        /// Follows the same first-answer-wins lookup across clients as the type and extension
        /// methods.
        /// </summary>
        public void UpdateEntityFromSource(Guid entityId, bool includingExtensions)
        {
            using (DataContext.NewDataChangeScope())
            {
                var sourcedEntity = Clients.AsParallel()
                                           .Select(x => new { Source = x.Name, Data = x.Service.GetEntity(entityId) })
                                           .Where(x => x.Data != null)
                                           .FirstOrDefault();
                if (sourcedEntity == null)
                {
                    Entity entity = DataContext.Entities.Dictionary.GetOrDefault(entityId);
                    if (entity != null)
                        UpdateEntityFromSourceData(entity, null);
                }
                else
                    UpdateEntityFromSourceData(sourcedEntity.Data, sourcedEntity.Source);
                // Extensions are refreshed only when some service returned the entity, so a
                // removed entity triggers no extension query.
                if (includingExtensions && sourcedEntity != null)
                    UpdateEntityExtensionsForEntityFromSource(entityId);
            }
        }

        /// <summary>
        /// Asks only the service named by the entity's Source, and refreshes extensions only if it
        /// returned data.
        /// </summary>
        public void UpdateEntityFromSource(Entity entity, bool includingExtensions)
        {
            using (DataContext.NewDataChangeScope())
            {
                var dataService = Clients.Dictionary[entity.Source].Service;
                var entityData = dataService.GetEntity(entity.Id);
                UpdateEntityFromSourceData(entity, entityData);
                if (includingExtensions && entityData != null)
                    UpdateEntityExtensionsForEntityFromSource(entity.Id);
            }
        }

        /// <summary>
        /// Loads every entity from every client. With extensions, each entity costs one more
        /// parallel query across all clients: 3 clients and 100 entities make 3 calls plus 300
        /// extension calls.
        /// </summary>
        public void UpdateAllEntitiesFromSource(bool includingExtensions)
        {
            using (DataContext.NewDataChangeScope())
            {
                var sourcedEntities = Clients.AsParallel()
                                            .Select(x => new
                                            {
                                                Source = x.Name,
                                                Data = x.Service.GetAllEntities()
                                            })
                                            .Where(x => x.Data.Any())
                                            .ToList();
                foreach (var sourceData in sourcedEntities)
                {
                    foreach (var entity in sourceData.Data)
                    {
                        UpdateEntityFromSourceData(entity, sourceData.Source);
                        if (includingExtensions)
                            UpdateEntityExtensionsForEntityFromSource(entity.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the full load, restricted to entities the services report for typeId.
        /// </summary>
        public void UpdateEntitiesOfTypeFromSource(Guid typeId, bool includingExtensions)
        {
            using (DataContext.NewDataChangeScope())
            {
                var sourcedEntities = Clients.AsParallel()
                                            .Select(x => new
                                            {
                                                Source = x.Name,
                                                Data = x.Service.GetEntitiesOfType(typeId)
                                            })
                                            .Where(x => x.Data.Any())
                                            .ToList();
                foreach (var sourceData in sourcedEntities)
                {
                    foreach (var entity in sourceData.Data)
                    {
                        UpdateEntityFromSourceData(entity, sourceData.Source);
                        if (includingExtensions)
                            UpdateEntityExtensionsForEntityFromSource(entity.Id);
                    }
                }
            }
        }


        /// <summary>
        /// Reads sourceEntity.Id before anything else, so it needs a non-null DTO. A newly created
        /// entity takes the given source; an existing one keeps its own.
        /// </summary>
        private void UpdateEntityFromSourceData(EntityDto sourceEntity, string source)
        {
            Entity entity = DataContext.Entities.Dictionary.GetOrDefault(sourceEntity.Id);
            if (entity == null)
            {
                entity = new Entity(sourceEntity.Id, source);
                DataContext.Entities.Add(entity);
            }

            UpdateEntityFromSourceData(entity, sourceEntity);
        }

        /// <summary>
        /// Opens its own change scope. On removal it returns early, so a removed entity is never
        /// added to the scope's UpdatedFromSourceEntities; the using block still disposes the
        /// scope.
        /// </summary>
        private void UpdateEntityFromSourceData(Entity entity, EntityDto sourceEntity)
        {
            using (var scope = DataContext.NewDataChangeScope())
            {
                if (sourceEntity == null)
                {
                    DataContext.Entities.Remove(entity);
                    return;
                }
                DtoToDCMapper.Map(sourceEntity, entity);
                // Recorded only after mapping succeeds, so the scope lists entities actually
                // refreshed from a source.
                scope.UpdatedFromSourceEntities.Add(entity);
            }
        }

        /// <summary>
        /// As with types, when several services return the extension, the one that wins is not
        /// fixed. If no service returns it, the local extension with that id, if any, is removed.
        /// </summary>
        public void UpdateEntityExtensionFromSource(EntityExtensionId entityExtensionId)
        {
            using (DataContext.NewDataChangeScope())
            {
                var sourceEntityExtension = Clients.AsParallel()
                                                    .Select(x => new { Source = x.Name, Data = x.Service.GetEntityExtension(entityExtensionId) })
                                                    .Where(x => x.Data != null)
                                                    .FirstOrDefault();
                if (sourceEntityExtension == null)
                {
                    EntityExtension entityExtension = DataContext.EntityExtensions.Dictionary.GetOrDefault(entityExtensionId);
                    if (entityExtension != null)
                        UpdateEntityExtensionFromSourceData(entityExtension, null);
                }
                else
                    UpdateEntityExtensionFromSourceData(sourceEntityExtension.Data, sourceEntityExtension.Source);
            }
        }

        /// <summary>
        /// Asks only the service named by the extension's Source; a null answer removes the local
        /// extension.
        /// </summary>
        public void UpdateEntityExtensionFromSource(EntityExtension entityExtension)
        {
            using (DataContext.NewDataChangeScope())
            {
                var dataService = Clients.Dictionary[entityExtension.Source].Service;
                var entityExtensionData = dataService.GetEntityExtension(entityExtension.Id);
                UpdateEntityExtensionFromSourceData(entityExtension, entityExtensionData);
            }
        }

        /// <summary>
        /// Collects extensions for the entity from every client that returns a non-empty list,
        /// applying each under the source that returned it.
        /// </summary>
        public void UpdateEntityExtensionsForEntityFromSource(Guid entityId)
        {
            using (DataContext.NewDataChangeScope())
            {
                var sourcedEntityExtensions = Clients.AsParallel()
                                            .Select(x => new
                                            {
                                                Source = x.Name,
                                                Data = x.Service.GetEntityExtensionsForEntity(entityId)
                                            })
                                            .Where(x => x.Data.Any())
                                            .ToList();
                foreach (var sourceData in sourcedEntityExtensions)
                {
                    foreach (var entityExtension in sourceData.Data)
                    {
                        UpdateEntityExtensionFromSourceData(entityExtension, sourceData.Source);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the local extension with the given source when none exists for the composite id,
        /// maps onto it, and returns the local object.
        /// </summary>
        private EntityExtension UpdateEntityExtensionFromSourceData(EntityExtensionDto sourceEntityExtension, string source)
        {
            EntityExtension entityExtension = DataContext.EntityExtensions.Dictionary.GetOrDefault(sourceEntityExtension.Id);
            if (entityExtension == null)
            {
                entityExtension = new EntityExtension(sourceEntityExtension.Id, source);
                DataContext.EntityExtensions.Add(entityExtension);
            }

            UpdateEntityExtensionFromSourceData(entityExtension, sourceEntityExtension);

            return entityExtension;
        }

        /// <summary>
        /// Mirrors the entity version: removal returns early without recording, and a successful
        /// mapping adds the extension to the scope's UpdatedFromSourceEntityExtensions.
        /// </summary>
        private void UpdateEntityExtensionFromSourceData(EntityExtension entityExtension, EntityExtensionDto sourceEntityExtension)
        {
            using (var scope = DataContext.NewDataChangeScope())
            {
                if (sourceEntityExtension == null)
                {
                    DataContext.EntityExtensions.Remove(entityExtension);
                    return;
                }
                DtoToDCMapper.Map(sourceEntityExtension, entityExtension);
                scope.UpdatedFromSourceEntityExtensions.Add(entityExtension);
            }
        }
    }
}
