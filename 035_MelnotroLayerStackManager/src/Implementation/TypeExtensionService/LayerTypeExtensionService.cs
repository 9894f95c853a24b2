/*
 * Exposes the type extensions stored in a stackup document through the extensible-library service
 * interface. Reads look up TypeExtensionMetadata models in the document's data source and map them
 * to DTOs. Writes open a document editor scope, validate the request, map between DTO and model,
 * and complete the scope. Type metadata and entity operations are not backed by the document:
 * collection queries return empty sequences and the other members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.Document;
using Melnotro.LayerStackManager.Implementation.TypeExtensionService.Configuration;

namespace Melnotro.LayerStackManager.Implementation.TypeExtensionService
{
    class LayerTypeExtensionService : IExtensibleLibraryService
    {

        /// <summary>
        /// Both mappers are fetched once from the shared Config.MapperProvider by configuration
        /// name; ModelToDtoMapper serves reads and DtoToModelMapper serves writes.
        /// </summary>
        public LayerTypeExtensionService(StackupDocument document)
        {
            Document = document;

            ModelToDtoMapper = Config.MapperProvider.GetMapper(Config.ModelToDtoMapping);
            DtoToModelMapper = Config.MapperProvider.GetMapper(Config.DtoToModelMapping);
        }

        private StackupDocument Document { get; }

        private DocumentDataSource DataSource => Document.DataSource;

        private IMapper ModelToDtoMapper { get; }

        private IMapper DtoToModelMapper { get; }

        public void ClearAll() => throw new NotSupportedException();

        public void ClearAllEntities() => throw new NotSupportedException();

        /// <summary>
        /// Returns an empty sequence instead of throwing, so enumerating inherited types over this
        /// source finds none.
        /// </summary>
        public IEnumerable<TypeMetadataDto> GetInheritedTypes(Guid baseTypeId) => Enumerable.Empty<TypeMetadataDto>();

        public TypeMetadataDto GetTypeMetadata(Guid typeId) => throw new NotSupportedException();

        public void AddType(TypeMetadataDto type) => throw new NotSupportedException();

        public void UpdateType(TypeMetadataDto type) => throw new NotSupportedException();

        public void RemoveType(Guid typeId) => throw new NotSupportedException();

        /// <summary>
        /// Scans the extensions for the first one whose ExtendedTypeId equals typeId and maps only
        /// that one; the result is null when none matches.
        /// </summary>
        public TypeExtensionMetadataDto GetTypeExtensionMetadataForType(Guid typeId)
        {
            return DataSource.TypeExtensions.Where(x => x.ExtendedTypeId.Equals(typeId)).Select(x => ModelToDtoMapper.Map<TypeExtensionMetadataDto>(x)).FirstOrDefault();
        }

        public IEnumerable<TypeExtensionMetadataDto> GetAllTypeExtensions() => throw new NotSupportedException();

        public TypeExtensionMetadataDto GetTypeExtensionMetadata(Guid typeExtensionId)
        {
            // GetOrDefault yields null for an unknown id, and that result is handed to the mapper
            // as is.
            return ModelToDtoMapper.Map<TypeExtensionMetadataDto>(DataSource.TypeExtensions.Dictionary.GetOrDefault(typeExtensionId));
        }

        public void AddTypeExtension(TypeExtensionMetadataDto typeExtension)
        {
            // Required joins an ambient transaction when one exists; the throws below leave the
            // scope before scope.Complete is reached.
            using (var scope = DataSource.BeginDocumentEditorScope(null, System.Transactions.TransactionScopeOption.Required))
            {
                // Both checks run before anything is added: first a duplicate id, then an extended
                // type that the document's layer schema data source does not know, each reported
                // as ArgumentException.
                if (scope.DocumentDataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtension.Id) != null)
                    throw new ArgumentException($"Type extension already exists: {typeExtension.Id}", nameof(typeExtension));

                if (Document.LayerSchemaDataSource.GetTypeMetadata(typeExtension.ExtendedTypeId) == null)
                    throw new ArgumentException($"Type not found: {typeExtension.ExtendedTypeId}", nameof(typeExtension));

                var internalTypeExtension = DtoToModelMapper.Map<TypeExtensionMetadata>(typeExtension);

                scope.DocumentDataContext.TypeExtensions.Add(internalTypeExtension);

                scope.Complete();
            }
        }

        public void UpdateTypeExtension(TypeExtensionMetadataDto typeExtension)
        {
            using (var scope = DataSource.BeginDocumentEditorScope(null, System.Transactions.TransactionScopeOption.Required))
            {
                TypeExtensionMetadata typeExtensionMetadataModel = scope.DocumentDataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtension.Id);
                if (typeExtensionMetadataModel == null)
                    throw new ArgumentException($"Type extension not found: {typeExtension.Id}", nameof(typeExtension));

                // Maps the DTO onto the existing model instance in place instead of replacing the
                // entry in the collection.
                DtoToModelMapper.Map<TypeExtensionMetadataDto, TypeExtensionMetadata>(typeExtension, typeExtensionMetadataModel);

                scope.Complete();
            }
        }

        public void RemoveTypeExtension(Guid typeExtensionId)
        {
            using (var scope = DataSource.BeginDocumentEditorScope(null, System.Transactions.TransactionScopeOption.Required))
            {
                // An unknown id throws ArgumentException before the scope is completed.
                TypeExtensionMetadata internalTypeExtension = scope.DocumentDataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtensionId);
                if (internalTypeExtension == null)
                    throw new ArgumentException($"Type extension not found: {typeExtensionId}", nameof(typeExtensionId));

                scope.DocumentDataContext.TypeExtensions.Remove(internalTypeExtension);

                scope.Complete();
            }
        }


        /// <summary>
        /// Entity and entity-extension listings return empty sequences, while single-item access
        /// and edits throw NotSupportedException.
        /// </summary>
        public IEnumerable<EntityDto> GetAllEntities() => Enumerable.Empty<EntityDto>();

        public IEnumerable<EntityDto> GetEntitiesOfType(Guid typeId) => Enumerable.Empty<EntityDto>();

        public EntityDto GetEntity(Guid entityId) => throw new NotSupportedException();

        public void AddEntity(EntityDto entity) => throw new NotSupportedException();

        public void UpdateEntity(EntityDto entity) => throw new NotSupportedException();

        public void RemoveEntity(Guid entityId) => throw new NotSupportedException();


        public IEnumerable<EntityExtensionDto> GetAllEntityExtensions() => Enumerable.Empty<EntityExtensionDto>();

        public IEnumerable<EntityExtensionDto> GetEntityExtensionsForEntity(Guid entityId) => Enumerable.Empty<EntityExtensionDto>();

        public EntityExtensionDto GetEntityExtension(EntityExtensionId entityExtensionId) => throw new NotSupportedException();

        public void AddEntityExtension(EntityExtensionDto entityExtension) => throw new NotSupportedException();

        public void UpdateEntityExtension(EntityExtensionDto entityExtension) => throw new NotSupportedException();

        public void RemoveEntityExtension(EntityExtensionId entityExtensionId) => throw new NotSupportedException();
    }
}
