/*
 * WCF service contract for reading and changing a library's data over the wire. Its operations
 * fall into four groups: types, type extensions, entities and entity extensions. Each group
 * exchanges DTO objects and looks items up by Guid, except entity extensions, which use
 * EntityExtensionId.
 */
namespace Melnotro.ExtensibleLibraries.Service
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Describes the service of the extensible library.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public interface IExtensibleLibraryService
    {
        /// <summary>
        /// Only members marked OperationContract become part of the WCF service, so any new
        /// operation needs this attribute to reach clients.
        /// </summary>
        [OperationContract]
        void ClearAll();

        [OperationContract]
        void ClearAllEntities();

        //Type Metadata

        [OperationContract]
        IEnumerable<TypeMetadataDto> GetInheritedTypes(Guid baseTypeId);

        [OperationContract]
        TypeMetadataDto GetTypeMetadata(Guid typeId);

        /// <summary>
        /// Add and Update take the whole DTO, with no separate id argument, so the DTO's own fields
        /// must say which item is meant.
        /// </summary>
        [OperationContract]
        void AddType(TypeMetadataDto type);

        [OperationContract]
        void UpdateType(TypeMetadataDto type);

        /// <summary>
        /// Removal takes only the id, so callers do not need to fetch the DTO first.
        /// </summary>
        [OperationContract]
        void RemoveType(Guid typeId);

        //Type Extension Metadata

        [OperationContract]
        TypeExtensionMetadataDto GetTypeExtensionMetadataForType(Guid typeId);

        [OperationContract]
        IEnumerable<TypeExtensionMetadataDto> GetAllTypeExtensions();

        [OperationContract]
        TypeExtensionMetadataDto GetTypeExtensionMetadata(Guid typeExtensionId);

        [OperationContract]
        void AddTypeExtension(TypeExtensionMetadataDto typeExtension);

        [OperationContract]
        void UpdateTypeExtension(TypeExtensionMetadataDto typeExtension);

        [OperationContract]
        void RemoveTypeExtension(Guid typeExtensionId);

        //Entities

        [OperationContract]
        IEnumerable<EntityDto> GetAllEntities();

        [OperationContract]
        IEnumerable<EntityDto> GetEntitiesOfType(Guid typeId);

        [OperationContract]
        EntityDto GetEntity(Guid entityId);

        [OperationContract]
        void AddEntity(EntityDto entity);

        [OperationContract]
        void UpdateEntity(EntityDto entity);

        [OperationContract]
        void RemoveEntity(Guid entityId);

        //Entity Extensions

        [OperationContract]
        IEnumerable<EntityExtensionDto> GetAllEntityExtensions();

        [OperationContract]
        IEnumerable<EntityExtensionDto> GetEntityExtensionsForEntity(Guid entityId);

        /// <summary>
        /// An entity extension is keyed by EntityExtensionId rather than a single Guid, and its get
        /// and remove operations need that whole key.
        /// </summary>
        [OperationContract]
        EntityExtensionDto GetEntityExtension(EntityExtensionId entityExtensionId);

        [OperationContract]
        void AddEntityExtension(EntityExtensionDto entity);

        [OperationContract]
        void UpdateEntityExtension(EntityExtensionDto entity);

        [OperationContract]
        void RemoveEntityExtension(EntityExtensionId entityExtensionId);
    }
}
