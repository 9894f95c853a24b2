/*
 * Keeps in-memory observable collections of service clients, type metadata, type extensions,
 * entities and entity extensions, each keyed by its id, and keeps the links between them
 * consistent. Changes are grouped in nested DataChangeScope objects. When the outermost scope
 * commits, types and type extensions are pruned and relinked first. Entities and entity extensions
 * are then pruned, relinked, filled from raw source values and reconverted against their metadata,
 * using the lists of changed objects held by the scope's StateTracker. ApplyTypePropertyRenaming
 * is a separate path that replaces renamed property metadata and moves stored values to the new
 * property ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
	internal class DataContext : ObservableObject
	{
		public DataContext( ExtensibleLibraryDataSource dataSource )
		{
			this.DataSource		= dataSource;
			
			// The root commit relies on this order: the type hierarchy is rebuilt first because
			// RebuildEntities drops entities and extensions whose type or type extension is no
			// longer in the collections. CreateScope passes true exactly when the manager has no
			// outer scope yet.
			DataChangeScopeManager = new NestedScopeManager< DataChangeScope >(
				OnRootScopeCommitting: scope => 
				                       {                         
				                           RebuildTypeHierarchy();
				                           RebuildEntities( scope );
				                           // The tracker is disposed only after RebuildEntities
				                           // has read its affected and modified objects.
				                           scope.StateTracker.Dispose();
				                       },
				OnBeforeScopeCommiting: null,
				OnScopeCommitted: null,
				OnInnerScopeCreatedAndAttached: scope => scope.StateTracker.RegisterSource( this.DataSource.DataContextTracker ),
				CreateScope: ( manager, context ) => new DataChangeScope( manager.OuterScope == null )
			);
		}

		private ExtensibleLibraryDataSource DataSource
		{ get; }

		private ExternalDataSynchronizer DataSynchronizer
		{ get { return this.DataSource.DataSynchronizer; } }

		private IMapper DCtoDCMapper
		{ get { return this.DataSource.DCToDCMapper; } }

		public ObservableHashedCollection< string, IServiceClient > Clients
		{ get; } = new ObservableHashedCollection< string, IServiceClient >( x => x.Name );

		public ObservableHashedCollection< Guid, TypeMetadata > Types
		{ get; } = new ObservableHashedCollection< Guid, TypeMetadata >( x => x.Id );

		public ObservableHashedCollection< Guid, TypeExtensionMetadata > TypeExtensions
		{ get; } = new ObservableHashedCollection< Guid, TypeExtensionMetadata >( x => x.Id );

		public ObservableHashedCollection< Guid, Entity > Entities
		{ get; } = new ObservableHashedCollection< Guid, Entity >( x => x.Id );

		public ObservableHashedCollection< EntityExtensionId, EntityExtension > EntityExtensions
		{ get; } = new ObservableHashedCollection< EntityExtensionId, EntityExtension >( x => x.Id );

		private NestedScopeManager< DataChangeScope > DataChangeScopeManager
		{ get; set; }

		/// <summary>
		/// The manager handles nesting, so only the commit of the outermost scope triggers the
		/// rebuild.
		/// </summary>
		internal DataChangeScope NewDataChangeScope()
		{
            return DataChangeScopeManager.NewScope( context: null );
        }
        		
		private void RebuildTypeHierarchy()
		{
			// Each pass removes one level, so passes repeat until no type is left whose base type
			// is missing.
			while ( Types.RemoveAll( t => !t.BaseTypeId.Equals( Guid.Empty ) && !Types.ContainsKey( t.BaseTypeId ) ) > 0 )
			{
			}
			// Type extensions whose extended type was pruned above are dropped before relinking,
			// so later passes never meet them.
			TypeExtensions.RemoveAll( t => !Types.ContainsKey( t.ExtendedTypeId ) );
			// Guid.Empty marks types with no base type, so the walk starts at the roots and goes
			// down level by level.
			RebuildInheritedTypesHierarchy( Guid.Empty );
		}

		/// <summary>
		/// Each type is relinked and its aggregated properties refreshed before its derived types
		/// are visited.
		/// </summary>
		private void RebuildTypeHierarchy( TypeMetadata type )
		{
			UpdateRelations( type );
			// The query is copied to a list because UpdateRelations can remove items from
			// TypeExtensions while the loop runs.
			foreach ( TypeExtensionMetadata typeExtension in TypeExtensions.Where( te => te.ExtendedTypeId.Equals( type.Id ) ).ToList() )
				UpdateRelations( typeExtension );
			type.AggregatedProperties.Update();

			RebuildInheritedTypesHierarchy( type.Id );
		}

		private void RebuildInheritedTypesHierarchy( Guid baseTypeId )
		{
			// The list copy lets UpdateRelations remove a type from Types without breaking the
			// enumeration.
			foreach ( TypeMetadata inheritedType in Types.Where( t => t.BaseTypeId.Equals( baseTypeId ) ).ToList() )
				RebuildTypeHierarchy( inheritedType );
		}
		
		private void RebuildEntities( DataChangeScope scope )
		{
			// Removed entities also leave the scope's updated-from-source set, so the raw-property
			// step below skips them.
			foreach ( Entity entity in Entities.Where( e => !Types.ContainsKey( e.TypeId ) ).ToList() )
			{
				Entities.Remove( entity );
				scope.UpdatedFromSourceEntities.Remove( entity );
			}
			// An entity extension is kept only while both its type extension and its entity still
			// exist.
			foreach ( EntityExtension entityExtension in EntityExtensions.Where( ex => !TypeExtensions.ContainsKey( ex.Id.TypeExtensionId ) || !Entities.ContainsKey( ex.Id.EntityId ) ).ToList() )
			{
				EntityExtensions.Remove( entityExtension );
				scope.UpdatedFromSourceEntityExtensions.Remove( entityExtension );
			}

			foreach ( Entity entity in Entities.ToList() )
				UpdateRelations( entity );
			foreach ( EntityExtension entityExtension in EntityExtensions.ToList() )
				UpdateRelations( entityExtension );
			// Raw values are applied once and then set to null. false is passed because the next
			// loop applies raw values to the extensions.
			foreach ( Entity entity in scope.UpdatedFromSourceEntities )
			{
				SynchronizeEntityPropertiesFromRawProperties( entity, false );
				entity.RawProperties = null;
			}
			foreach ( EntityExtension entityExtension in scope.UpdatedFromSourceEntityExtensions )
			{
				SynchronizeEntityExtensionPropertiesFromRawProperties( entityExtension );
				entityExtension.RawProperties = null;
			}
            
			// A type counts as affected if it is tracked itself, if its aggregated property
			// collection is tracked, or if it owns a tracked property that still resolves through
			// Types.
			var affectedProperties = new HashSet< PropertyMetadata >( scope.StateTracker.GetAffectedObjects< PropertyMetadata >() );
            var affectedTypes      = new HashSet< TypeMetadata >( scope.StateTracker.GetAffectedObjects< TypeMetadata >() );
			affectedTypes.UnionWith( scope.StateTracker.GetAffectedObjects< AggregatedTypePropertyCollection >().Select( x => x.Type ) );
			affectedTypes.UnionWith( affectedProperties.Where( x => Types.ContainsKey( x.Id.TypeId ) ).Select( x => Types[ x.Id.TypeId ] ) );
			
			// Entities are gathered from every kind of change: tracked entities, the owners of
			// tracked extensions, owners of modified property collections, all entities of
			// affected types, and entities refreshed from the source.
			var entitiesToUpdate	= new HashSet< Entity >( scope.StateTracker.GetAffectedObjects< Entity >() );
			entitiesToUpdate.UnionWith( scope.StateTracker.GetAffectedObjects< EntityExtension >().Select( x => x.ExtendedEntity ) );
			entitiesToUpdate.UnionWith( scope.StateTracker.GetModifiedObjects< EntityPropertyCollection >().Select( x => x.Entity ) );
			entitiesToUpdate.UnionWith( scope.StateTracker.GetModifiedObjects< EntityExtensionPropertyCollection >().Select( x => x.EntityExtension.ExtendedEntity ) );
            entitiesToUpdate.UnionWith( affectedTypes.SelectMany( x => x.Entities ) );
			entitiesToUpdate.UnionWith( scope.UpdatedFromSourceEntities );
			
			// Values are converted only when the entity's own type is affected. For example, if
			// only an extension's property collection changed and the type is not affected,
			// convertValues is false and only the aggregated properties are refreshed.
			foreach ( Entity entity in entitiesToUpdate )
				UpdateEntityPropertiesHierarchy( entity, convertValues: affectedTypes.Contains( entity.Type ), removeNotExisted: true );
		}
		
		/// <summary>
		/// Raw values are matched by property name against the type's default aggregated
		/// properties. A null or missing raw value leaves the id out, and the cleanup loop then
		/// deletes it. For example, raw {Name: "x", Old: 1} with only Name defined leaves just
		/// Name's id in Properties.
		/// </summary>
		private void SynchronizeEntityPropertiesFromRawProperties( Entity entity, Boolean includingExtensions )
		{
			if ( includingExtensions ) 
			{
				foreach ( EntityExtension entityExtension in entity.EntityExtensions )
					SynchronizeEntityExtensionPropertiesFromRawProperties( entityExtension );
			}
				
			var usedProperties = new HashSet< PropertyId >();
			foreach ( PropertyMetadata property in entity.Type.AggregatedProperties.DefaultProperties )			
			{
				if ( entity.RawProperties.GetOrDefault( property.Id.Name, null ) is Object value )
				{
					entity.Properties[ property.Id ] = value;
					usedProperties.Add( property.Id );
				}
			}
			
			// The key list is copied first because Properties is changed while it is being walked.
			foreach ( PropertyId propertyId in entity.Properties.Keys.Except( usedProperties ).ToList() )
				entity.Properties.Remove( propertyId );
		}
		
		/// <summary>
		/// Works like the entity version, but matches names only against the type extension's own
		/// properties.
		/// </summary>
		private void SynchronizeEntityExtensionPropertiesFromRawProperties( EntityExtension entityExtension )
		{
			var usedProperties = new HashSet< PropertyId >();
			
			foreach ( PropertyMetadata property in entityExtension.TypeExtension.Properties )			
			{
				if ( entityExtension.RawProperties.GetOrDefault( property.Id.Name, null ) is Object value )
				{
					entityExtension.Properties[ property.Id ] = value;
					usedProperties.Add( property.Id );
				}
			}
			
			foreach ( PropertyId propertyId in entityExtension.Properties.Keys.Except( usedProperties ).ToList() )
				entityExtension.Properties.Remove( propertyId );
		}
		     
		/// <summary>
		/// A type whose base id is set but not present in Types is removed from the collection, and
		/// nothing else is updated for it.
		/// </summary>
		private void UpdateRelations( TypeMetadata type )
		{
			TypeMetadata baseType = null;
			if ( !type.BaseTypeId.Equals( Guid.Empty ) )
			{
				baseType = Types.Dictionary.GetOrDefault( type.BaseTypeId, null );
				if ( baseType == null )
				{
					Types.Remove( type );
					return;
				}
			}
			
			// Moves the type from the old base's InheritedTypes to the new one's, so both sides of
			// the link agree.
			if ( type.BaseType != baseType )
			{
				type.BaseType?.InheritedTypes.Remove( type );
				type.BaseType = baseType;
				type.BaseType?.InheritedTypes.AddOrReplace( type );
			}
			
            // Linked objects are refreshed only when a provider exists. A null result from the
            // provider clears the type's or property's linked objects.
            if ( DataSource.LinkedObjectsProvider != null )
			{
				IReadOnlyDictionary< string, object > typeLinkedObject = DataSource.LinkedObjectsProvider.GetLinkedObjectsForType( type.Id );
                if ( typeLinkedObject != null )
                    type.LinkedObjects.SynchronizeWith( typeLinkedObject );
                else
                    type.LinkedObjects.Clear();
                
                foreach ( PropertyMetadata propertyMetadata in type.Properties )
                {
                    IReadOnlyDictionary< string, object > propertyLinkedObject = DataSource.LinkedObjectsProvider.GetLinkedObjectsForProperty( propertyMetadata.Id );
                    if ( propertyLinkedObject != null )
                        propertyMetadata.LinkedObjects.SynchronizeWith( propertyLinkedObject );
                    else
                        propertyMetadata.LinkedObjects.Clear();
                }
            }
		}
		
		/// <summary>
		/// A type extension whose extended type is missing is removed. Otherwise it is moved into
		/// the right type's TypeExtensions list and its properties' linked objects are refreshed.
		/// </summary>
		private void UpdateRelations( TypeExtensionMetadata typeExtension )
		{
			TypeMetadata type = Types.Dictionary.GetOrDefault( typeExtension.ExtendedTypeId, null );
			if ( type == null )
			{
				TypeExtensions.Remove( typeExtension );
				return;
			}
			
			if ( typeExtension.ExtendedType != type )
			{
				typeExtension.ExtendedType?.TypeExtensions.Remove( typeExtension );
				typeExtension.ExtendedType = type;
				typeExtension.ExtendedType?.TypeExtensions.AddOrReplace( typeExtension );
			}
			
            if ( DataSource.LinkedObjectsProvider != null )
			{
                foreach ( PropertyMetadata propertyMetadata in typeExtension.Properties )
                {
                    IReadOnlyDictionary< string, object > propertyLinkedObject = DataSource.LinkedObjectsProvider.GetLinkedObjectsForProperty( propertyMetadata.Id );
                    if ( propertyLinkedObject != null )
                        propertyMetadata.LinkedObjects.SynchronizeWith( propertyLinkedObject );
                    else
                        propertyMetadata.LinkedObjects.Clear();
                }
            }          
		}
		
		/// <summary>
		/// An entity whose type id is not in Types is removed.
		/// </summary>
		private void UpdateRelations( Entity entity )
		{
			TypeMetadata type = Types.Dictionary.GetOrDefault( entity.TypeId, null );
			if ( type == null )
			{
				Entities.Remove( entity );
				return;
			}
			
			if ( entity.Type != type )
			{
				entity.Type?.Entities.Remove( entity );
				entity.Type = type;
				entity.Type?.Entities.AddOrReplace( entity );
                // The entity's extension list is rebuilt from the global collection only when its
                // type link changes.
                entity.EntityExtensions.SynchronizeWith( EntityExtensions.Where( x => x.Id.EntityId.Equals( entity.Id ) ).ToDictionary( x => x.Id ) );
			}
		}
		
		/// <summary>
		/// The extension is relinked on both sides: in the type extension's list and in the
		/// extended entity's list.
		/// </summary>
		private void UpdateRelations( EntityExtension entityExtension )
		{
			TypeExtensionMetadata typeExtension = TypeExtensions.Dictionary.GetOrDefault( entityExtension.Id.TypeExtensionId, null );
			if ( typeExtension == null )
			{
				EntityExtensions.Remove( entityExtension );
				return;
			}
			
			Entity entity = Entities.Dictionary.GetOrDefault( entityExtension.Id.EntityId, null );
			if ( entity == null )
			{
				EntityExtensions.Remove( entityExtension );
				return;
			}
			
			if ( entityExtension.TypeExtension != typeExtension )
			{
				entityExtension.TypeExtension?.EntityExtensions.Remove( entityExtension );
				entityExtension.TypeExtension = typeExtension;
				entityExtension.TypeExtension?.EntityExtensions.AddOrReplace( entityExtension );
			}
			
			if ( entityExtension.ExtendedEntity != entity )
			{
				entityExtension.ExtendedEntity?.EntityExtensions.Remove( entityExtension );
				entityExtension.ExtendedEntity = entity;
				entityExtension.ExtendedEntity?.EntityExtensions.AddOrReplace( entityExtension );
			}
		}
		
		/// <summary>
		/// Extensions are converted before the entity. AggregatedProperties.Update runs whether or
		/// not values were converted.
		/// </summary>
		private void UpdateEntityPropertiesHierarchy( Entity entity, Boolean convertValues, Boolean removeNotExisted = true )
		{
			if ( convertValues )
			{
				foreach ( EntityExtension entityExtension in entity.EntityExtensions )
					entityExtension.ApplyTypeMetadata( removeNotExisted );
				entity.ApplyTypeMetadata( removeNotExisted );
			}
			
			entity.AggregatedProperties.Update();
		}
		
		/// <summary>
		/// Works in two passes. The first pass removes every renamed property's metadata and stores
		/// its non-null values, keyed by owner and old id. The second pass adds new metadata under
		/// the new name and restores the values. Because every old id is removed first, a new name
		/// that equals another renamed property's old name is already free when it is added.
		/// </summary>
		public void ApplyTypePropertyRenaming( ObjectStateTracker dataStateTracker )
		{
			var affectedTypes		= new HashSet< TypeMetadata >( );
			var affectedEntities	= new HashSet< Entity >( );
			
			// Only tracked property metadata whose IsRenamed flag is set is processed.
			var modifiedProperties = dataStateTracker.GetObjectsInState< PropertyMetadata >( s => ( s.Target as PropertyMetadata ).IsRenamed );
			var typeEntityProperties = new Dictionary< Tuple< Entity, PropertyId >, object >();
			var entityExtensionProperties = new Dictionary< Tuple< EntityExtension, PropertyId >, object >();
			foreach ( PropertyMetadata modifiedProperty in modifiedProperties )
			{
				if ( modifiedProperty.Id.TypeExtensionId != null )
				{
					// A property with a TypeExtensionId belongs to that extension and its values
					// sit on entity extensions. Otherwise the values sit on the entities of the
					// owning type.
					TypeExtensionMetadata typeExtension = TypeExtensions[ modifiedProperty.Id.TypeExtensionId.Value ];
					typeExtension.Properties.Remove( modifiedProperty );
					foreach ( EntityExtension entityExtension in typeExtension.EntityExtensions )
					{
						// Null values are not carried over, so after the rename such properties
						// are simply absent.
						if ( entityExtension.Properties.TryGetValue( modifiedProperty.Id, out var propertyValue ) && propertyValue != null )
						{
							entityExtension.Properties.Remove( modifiedProperty.Id );
							entityExtensionProperties.Add( new Tuple< EntityExtension, PropertyId >( entityExtension, modifiedProperty.Id ), propertyValue );
						}
					}
					
					affectedTypes.Add( typeExtension.ExtendedType );
					affectedEntities.UnionWith( typeExtension.ExtendedType.Entities );
				}
				else
				{
					TypeMetadata type = Types[ modifiedProperty.Id.TypeId ];				
					type.Properties.Remove( modifiedProperty );
					foreach ( Entity entity in type.Entities )
					{
						if ( entity.Properties.TryGetValue( modifiedProperty.Id, out var propertyValue ) && propertyValue != null )
						{
							entity.Properties.Remove( modifiedProperty.Id );
							typeEntityProperties.Add( new Tuple< Entity, PropertyId >( entity, modifiedProperty.Id ), propertyValue );
							affectedEntities.Add( entity );
						}
					}
					
					affectedTypes.Add( type );
					affectedEntities.UnionWith( type.Entities );
				}
			}
			
			foreach ( PropertyMetadata modifiedProperty in modifiedProperties )
			{
                if ( modifiedProperty.Id.TypeExtensionId != null )
                {
                    TypeExtensionMetadata typeExtension = TypeExtensions[ modifiedProperty.Id.TypeExtensionId.Value ];
                    // The new id keeps TypeId and TypeExtensionId and takes the new PropertyName.
                    // The mapper then copies the remaining metadata from the old object.
                    PropertyId propertyId = new PropertyId( modifiedProperty.Id.TypeId, modifiedProperty.Id.TypeExtensionId, modifiedProperty.PropertyName );
                    PropertyMetadata newPropertyMetadata = new PropertyMetadata( propertyId, modifiedProperty.Source );
                    DCtoDCMapper.Map( modifiedProperty, newPropertyMetadata );
                    typeExtension.Properties.Add( newPropertyMetadata );
                    foreach ( EntityExtension entityExtension in typeExtension.EntityExtensions )
                    {
                        if ( entityExtensionProperties.TryGetValue( new Tuple< EntityExtension, PropertyId >( entityExtension, modifiedProperty.Id ), out var propertyValue ) )
                            entityExtension.Properties.Add( propertyId, propertyValue );
                    }
                }
                else
                {
                    TypeMetadata type = Types[ modifiedProperty.Id.TypeId ];
                    PropertyId propertyId = new PropertyId( modifiedProperty.Id.TypeId, modifiedProperty.Id.TypeExtensionId, modifiedProperty.PropertyName );
                    PropertyMetadata newPropertyMetadata = new PropertyMetadata( propertyId, modifiedProperty.Source );
                    DCtoDCMapper.Map( modifiedProperty, newPropertyMetadata );
                    type.Properties.Add( newPropertyMetadata );
                    foreach ( Entity entity in type.Entities )
                    {
                        if ( typeEntityProperties.TryGetValue( new Tuple< Entity, PropertyId >( entity, modifiedProperty.Id ), out var propertyValue ) )
                            entity.Properties.Add( propertyId, propertyValue );
                    }
                }
            }
						
			// Types are rebuilt before entities, and entities are refreshed without conversion or
			// removal, so the values moved above stay as they are.
			foreach ( TypeMetadata type in affectedTypes )
				RebuildTypeHierarchy( type );
			foreach ( Entity entity in affectedEntities )
				UpdateEntityPropertiesHierarchy( entity, convertValues: false, removeNotExisted: false );
		}
	}
}
