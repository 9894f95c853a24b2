namespace Melnotro.ExtensibleLibraries
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System;
    using Melnotro.Infrastructure.Validation;

    /// <summary>
    /// Interface for extensible library data sources.
    /// </summary>
    public interface IExtensibleLibraryDataSource : IEntityLibrary, ITypeMetadataProvider, IEntityProvider, INotifyPropertyChanged, ITypeMetadataSource
    {
        /// <summary>
        /// Enumerates the data sources of the data source.
        /// </summary>
        IEnumerable<ISourceDefinition> Sources { get; }

        /// <summary>
        /// Sets sources for this data source.
        /// </summary>
        /// <param name="sources">
        /// Enumeration of sources.
        /// </param>
        /// <remarks>
        /// NOTE this does not perform refresh. Client code is responsible for refreshing after
        /// setting the sources if necessary. Call <see cref="RefreshSources"/> after calling this
        /// method to refresh content.
        /// </remarks>
        void SetSources(IEnumerable<ISourceDefinition> sources);

        /// <summary>
        /// Adds a new type definition to the data source.
        /// </summary>
        /// <param name="typeDefinition">
        /// The type definition to add to the data source.
        /// </param>
        /// <param name="source">
        /// The source into which the type definition should be added. This must be one of the
        /// existing sources of the extensible library data source.
        /// </param>
        /// <returns>
        /// Returns the added type meta data.
        /// </returns>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        ITypeMetadata AddType(ITypeDefinition typeDefinition, string source);

        /// <summary>
        /// Updates an entity type in the data source.
        /// </summary>
        /// <param name="typeDefinition">
        /// The type definition to update to the data source.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void UpdateType(ITypeDefinition typeDefinition);

        /// <summary>
        /// Removes an entity type from the data source.
        /// </summary>
        /// <param name="typeId">
        /// ID of the entity type to remove.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void RemoveType(Guid typeId);

        /// <summary>
        /// Gets the type metadata for a specific type property metadata.
        /// </summary>
        /// <param name="propertyId">
        /// ID of the property to fetch the type metadata for.
        /// </param>
        IPropertyMetadata GetTypeProperty(PropertyId propertyId);

        /// <summary>
        /// Adds a new type property definition to the data source.
        /// </summary>
        /// <param name="typeId">
        /// The type ID in which the new property should be added.
        /// </param>
        /// <param name="propertyDefinition">
        /// The property definition to add to the data source.
        /// </param>
        /// <param name="source">
        /// The source into which the type property definition should be added in case the type is not defined in library.
        /// This must be one of the existing sources of the library data source.
        /// </param>
        /// <returns>
        /// Returns the added type property definition.
        /// </returns>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// Make sure to call this methods through SetCommandContext to create appropriate command which contains all the changes.
        /// </remarks>
        IPropertyMetadata AddTypeProperty(Guid typeId, IPropertyDefinition propertyDefinition, string source);

        /// <summary>
        /// Updates a type property definition of a specific <see cref="ITypeMetadata"/> in the data source.
        /// </summary>
        /// <param name="propertyId">
        /// The property ID to update.
        /// </param>
        /// <param name="propertyDefinition">
        /// The new property definition of the <see cref="ITypeMetadata"/> to update.
        /// This property definition doesn't contain any changes.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// Make sure to call this methods through SetCommandContext to create appropriate command which contains all the changes.
        /// </remarks>
        IPropertyMetadata UpdateTypeProperty(PropertyId propertyId, IPropertyDefinition propertyDefinition);

        /// <summary>
        /// Removes a type property definition from a specific <see cref="ITypeMetadata"/> in the data source.
        /// </summary>
        /// <param name="propertyId">
        /// The property ID to remove.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// Make sure to call this methods through SetCommandContext to create appropriate command which contains all the changes.
        /// </remarks>
        void RemoveTypeProperty(PropertyId propertyId);

        /// <summary>
        /// Renames a type property definition from a specific <see cref="ITypeMetadata"/> in the data source.
        /// </summary>
        /// <param name="propertyId">
        /// The property ID to remove.
        /// </param>
        /// <param name="newPropertyName">
        /// The property definition to update.
        /// This property definition doesn't contain any changes.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// Make sure to call this methods through SetCommandContext to create appropriate command which contains all the changes.
        /// </remarks>
        void RenameTypeProperty(PropertyId propertyId, string newPropertyName);

        /// <summary>
        /// Adds a new entity to the data source.
        /// </summary>
        /// <param name="entity">
        /// The entity definition to add to the data source.
        /// </param>
        /// <param name="source">
        /// The source into which the entity should be added. This must be one of the existing sources
        /// of the library data source.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void AddEntity(IEntityDefinition entity, string source);

        /// <summary>
        /// Updates an entity in the data source.
        /// </summary>
        /// <param name="entity">
        /// The entity to update to the data source.
        /// Note: This does not include the <see cref="IEntityDefinition.Source"/>.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void UpdateEntity(IEntityDefinition entity);

        /// <summary>
        /// Removes an entity from the data source.
        /// </summary>
        /// <param name="entityId">
        /// ID of the entity to remove.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void RemoveEntity(Guid entityId);

        /// <summary>
        /// Sets an entity property in the data source.
        /// </summary>
        /// <param name="entityId">
        /// ID of the entity to modify.
        /// </param>
        /// <param name="propertyId">
        /// ID of the property to modify. Property ID has to match one type metadata of entity.
        /// </param>
        /// <param name="propertyValue">
        /// The new value of the property.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void SetEntityProperty(Guid entityId, PropertyId propertyId, object propertyValue);

        /// <summary>
        /// Removes an entity property in the data source.
        /// </summary>
        /// <param name="entityId">
        /// ID of the entity to modify.
        /// </param>
        /// <param name="propertyId">
        /// Name of the property to remove. </param>
        /// <remarks>
        /// Note this operation can only be done for optional properties.
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void RemoveEntityProperty(Guid entityId, PropertyId propertyId);

        /// <summary>
        /// To update an entity type in the data source.
        /// </summary>
        /// <param name="entityId">
        /// ID of the entity to update.
        /// </param>
        /// <param name="typeId">
        /// ID of the new entity type.
        /// </param>
        /// <remarks>
        /// NOTE changes in this method don't become persistent until CommitChangesToSources is called.
        /// </remarks>
        void UpdateEntityType(Guid entityId, Guid typeId);

        /// <summary>
        /// Validates an entity definition.
        /// </summary>
        /// <param name="entityDefinition">
        /// Entity definition to validate.
        /// </param>
        IValidationResult ValidateEntityDefinition(IEntityDefinition entityDefinition);

        /// <summary>
        /// Get renamed properties
        /// </summary>
        IReadOnlyDictionary<PropertyId, string> GetRenamedProperties();

        /// <summary>
        /// Have modified properties
        /// </summary>
        bool HaveModifiedProperties();

        /// <summary>
        /// Gets the aggregated validation result (across all types and entities) which is up to date
        /// with the recent modifications to this instance.
        /// </summary>
        IValidationResult ValidationResult { get; }

        /// <summary>
        /// Gets if this data source has changes. Before disposing a data source instance you might
        /// want to check this property to warn the user about unsaved changes.
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        /// Commits all the pending changes in case of an editable database library.
        /// </summary>
        void CommitChangesToSources();

        /// <summary>
        /// Resets all pending changes in case of an editable database library.
        /// </summary>
        void ResetChanges();

        /// <summary>
        /// Clears all anyway and rests changes in case of an editable database library.
        /// </summary>
        void ClearAllAndResetChanges();

        /// <summary>
        /// Refreshes the underlying sources to read their content from scratch.
        /// </summary>
        void RefreshSources();
    }
}
