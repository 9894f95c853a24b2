/*
 * Represents one row of an entity grid as a dictionary view model keyed by property name. The row
 * is backed either by an existing entity or by a new entity of a given type that has no Entity
 * yet. The grid's column info decides which extended properties the row holds.
 * UpdateFromSourceCore rebuilds that set and copies in values from the entity, or from the row's
 * own CLR properties for attached properties. Cell edits raise indexer notifications, which
 * OnPropertyChanged turns into data-source updates, and attached properties are mirrored between
 * indexer entries and real properties in both directions. The row refreshes when the grid's
 * columns change, or when an aggregated data-source message concerns its entity or type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Abstractions;
using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.ExtensibleLibraries.Implementation;
using Melnotro.ExtensibleLibraries.Wpf.Properties;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    public class EntityGridRow : DictionaryViewModelBase<object>, IEntityDefinition
    {
        protected EntityGrid Grid { get; }
        private Guid typeId;
        public ITypeMetadata Type { get; private set; }
        public Guid EntityId { get; }
        public IEntity Entity { get; private set; }
        protected IReadOnlyHashedList<string, IColumnInfo> ColumnsInfo => Grid?.ColumnsInfo;
        protected IReadOnlyHashedCollection<PropertyId, PropertyMetadataEx> ExtendedProperties { get; private set; }

        private bool canEdit;
        private bool canDelete;

        /// <summary>
        /// Wraps an existing entity: identity, type and source are taken from it, and the entity is
        /// registered as the external validation target.
        /// </summary>
        public EntityGridRow(EntityGrid grid, IEntity entity) : base(grid.UIService, grid.Messenger, grid.UndoRecorder)
        {
            Grid = grid;
            TypeId = entity.TypeId;
            Type = entity.Type;
            Entity = entity;
            EntityId = entity.Id;
            Source = Entity.Source;
            ValidationManager.ExternalValidationTarget = entity;
            // This handler is removed in DisposeCore. Until then, the grid's event holds a
            // reference to this row.
            grid.ColumnsChanged += OnGridColumnsChanged;
        }

        /// <summary>
        /// Creates a row for a new entity. A fresh Id is generated and Entity stays null, so IsNew
        /// is true.
        /// </summary>
        public EntityGridRow(EntityGrid grid, ITypeMetadata type, string source) : base(grid.UIService, grid.Messenger, grid.UndoRecorder)
        {
            Grid = grid;
            TypeId = type.Id;
            Type = type;
            EntityId = Guid.NewGuid();
            Source = source;
            grid.ColumnsChanged += OnGridColumnsChanged;
        }

        public string Source { get; }
        public bool IsNew => Entity == null;
        public string EntityTypeName => Type?.DisplayName;

        public Guid TypeId
        {
            get { return typeId; }
            // Setting TypeId runs OnTypeIdChanged, which sends the type change to the data source
            // for existing entities.
            set { SetAndNotify(ref typeId, value, nameof(TypeId), OnTypeIdChanged); }
        }

        public bool CanEdit
        {
            get { return canEdit; }
            protected set
            {
                SetAndNotify(ref canEdit, value, nameof(CanEdit));
            }
        }

        public bool CanDelete
        {
            get
            {
                return canDelete;
            }

            protected set
            {
                SetAndNotify(ref canDelete, value, nameof(CanDelete));
            }
        }

        public bool TypeHasProperty(PropertyId propertyId)
        {
            return ExtendedProperties?.Dictionary.ContainsKey(propertyId) == true;
        }

        private bool IsPropertyEditable(PropertyId propertyId)
        {
            var ep = ExtendedProperties?.Dictionary.GetOrDefault(propertyId);
            return ep != null && !ep.Metadata.IsReadOnly;
        }

        /// <summary>
        /// A property must exist for this type with non-read-only metadata. Beyond that, editing is
        /// allowed for new rows, for entities that are not read-only, or for properties whose
        /// IsMetadataReadOnly is false. For example, a read-only entity still allows a property
        /// whose IsMetadataReadOnly is false.
        /// </summary>
        public virtual bool CanEditProperty(PropertyId propertyId)
        {
            if(!IsPropertyEditable(propertyId))
                return false;
            var ep = ExtendedProperties?.Dictionary.GetOrDefault(propertyId);
            return IsNew || !Entity.IsReadOnly || !ep.Metadata.IsMetadataReadOnly;
        }

        private void OnGridColumnsChanged(object sender, EventArgs e)
        {
            UpdateFromSource();
        }

        protected override void DisposeCore()
        {
            Grid.ColumnsChanged -= OnGridColumnsChanged;
            base.DisposeCore();
        }

        /// <summary>
        /// An indexer notification means a cell value changed. The column's extended property for
        /// this row's type is looked up. An attached property is copied into the real CLR property
        /// of the same name, and any non-null metadata is passed to OnEntityPropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if(!string.IsNullOrEmpty(propertyName))
            {
                if (propertyName.PropertyIsIndexer(out var propertyKey))
                {
                    var value = this[propertyKey];
                    IPropertyMetadata property = ColumnsInfo.Dictionary.GetOrDefault(propertyKey)?.GetExtendedPropertyForType(Type)?.Metadata;
                    if (property is IAttachedPropertyMetadata)
                    {
                        GetType().GetPropertySetter(property.Id.Name)?.Invoke(this, value);
                    }
                    if (property != null)
                    {
                        OnEntityPropertyChanged(propertyName, property, value);
                    }
                }
                else
                {
                    // Any other property name may be the CLR side of an attached property. If so,
                    // its getter value is copied into the matching indexer entry.
                    var ep = ExtendedProperties?.Where(e => (e?.Metadata as IAttachedPropertyMetadata)?.PropertyName == propertyName).FirstOrDefault();
                    if (ep != null)
                    {
                        var getter = GetType().GetPropertyGetter(propertyName);
                        if(getter != null)
                        {
                            this[ep.PropertyId.Name] = getter(this);
                        }
                    }
                }
            }
        }

        protected virtual void OnTypeIdChanged()
        {
            // Nothing is sent during initialization, for new rows, or while the grid is in edit
            // mode. Only existing entities outside edit mode reach the data source.
            if(!IsInitialized || Entity == null || Grid.IsEditMode)
                return;
            UpdateSource(string.Format(Resources.UIAction_EntityTypeChange, Entity.DisplayName), () => Grid.DataSource.UpdateEntityType(Entity.Id, TypeId));
        }

        protected virtual void OnEntityPropertyChanged(string propertyName, IPropertyMetadata property, object propertyValue)
        {
            if(!IsInitialized || Entity == null || Grid.IsEditMode)
                return;
            // Attached properties live on the row object itself, so they are never written through
            // SetEntityProperty.
            if(property is IAttachedPropertyMetadata)
                return;
            UpdateSource(string.Format(Resources.UIAction_EntityPropertyChange, property.DisplayName, Entity.DisplayName), () => Grid.DataSource.SetEntityProperty(Entity.Id, property.Id, propertyValue));
        }

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
        }

        private void OnExtensibleLibrariesDataSourceAggregatedMessage(ExtensibleLibrariesDataSourceAggregatedMessage message)
        {
            // Only messages from this grid's data source are handled. The row reloads if its
            // entity or its properties changed, or if property metadata was added for a type that
            // this row's Type IsOfType.
            if(message.Sender != Grid.DataSource)
                return;
            if (message.GetEntityMessages<EntityChangedMessage>().ContainsKey(EntityId)
                || message.GetEntityMessages<EntityPropertiesChangedMessage>().ContainsKey(EntityId)
                || message.GetPropertyMessages<PropertyMetadataAddedMessage>().Any(m => Type.IsOfType(m.PropertyId.TypeId)))
            {
                UpdateFromSource();
            }
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);
            // On a refresh, an existing entity's current type replaces the stored one. A new row
            // resolves Type from TypeId when it is still missing.
            if(!initializing)
            {
                if(Entity != null)
                {
                    TypeId = Entity.TypeId;
                    Type = Entity.Type;
                }
                if(Type == null)
                {
                    Type = Grid.DataSource.GetTypeMetadata(TypeId);
                }
            }

            // Add all properties defined for the entity type by columns
            var properties = new HashedCollection<PropertyId, PropertyMetadataEx>(ep => ep.PropertyId);
            // Each column adds the extended property it defines for this row's type. Columns
            // without one for this type are skipped.
            foreach (var ep in ColumnsInfo.Select(ci => ci.GetExtendedPropertyForType(Type)).Where(ep => ep != null))
            {
                properties.Add(ep);
            }
            ExtendedProperties = properties;

            // This runs after ExtendedProperties is rebuilt, because CanEdit is computed from that
            // set.
            UpdateDeclaredPropertiesFromSource();

            // Values come from the entity, or from this row's getters for attached properties. The
            // row's entries are then synchronized with this map.
            var values = ExtendedProperties
                            .ToDictionary(ep => ep.PropertyId.Name, ep => GetSourcePropertyValue(ep.Metadata));
            this.SynchronizeWith(values);
        }

        protected virtual void UpdateDeclaredPropertiesFromSource()
        {
            CanEdit = ExtendedProperties.Any(ep => CanEditProperty(ep.PropertyId));
            // New rows can always be deleted. Existing rows can be deleted only when the entity is
            // not read-only.
            CanDelete = IsNew || Entity?.IsReadOnly == false;
        }

        private object GetSourcePropertyValue(IPropertyMetadata property)
        {
            // An attached property reads the same-named CLR property on this row. Any other
            // property reads the entity's property bag, which yields null for new rows because
            // Entity is null.
            if (property is IAttachedPropertyMetadata)
            {
                return GetType().GetPropertyGetter(property.Id.Name)?.Invoke(this);
            }
            return Entity?.Properties.GetOrDefault(property.Id.Name);
        }

        protected override IValidationResult ExternalValidateCore()
        {
            var annotations = GetExternalValidationAnnotations();
            var result = new ValidationResult(Grid.DataSource.ValidationResult.ValidationContext);
            // An annotation aimed at an attached CLR property is re-targeted to the indexer name
            // of its extended property. Every other annotation keeps its own property name.
            foreach (var annotation in annotations)
            {
                var ep = ExtendedProperties?.Where(e => (e?.Metadata as IAttachedPropertyMetadata)?.PropertyName == annotation.PropertyName).FirstOrDefault();
                if (ep != null)
                {
                    result.Annotations.Add(new ValidationAnnotation(annotation.Target, ep.PropertyId.Name.GetIndexerPropertyName(), annotation.Content, annotation.Severity));
                }
                else
                {
                    result.Annotations.Add(new ValidationAnnotation(annotation.Target, annotation.PropertyName, annotation.Content, annotation.Severity));
                }
            }
            return result;
        }

        protected virtual System.Collections.Generic.IEnumerable<ValidationAnnotation> GetExternalValidationAnnotations()
        {
            return Grid.DataSource.ValidationResult.GetAnnotationsForTarget(Entity);
        }

        Guid IEntityDefinition.Id => EntityId;
        Guid IEntityDefinition.TypeId => TypeId;
        /// <summary>
        /// New rows have no revision, so each read produces a fresh revision id and the current UTC
        /// time.
        /// </summary>
        Guid IEntityDefinition.RevisionId => Entity?.RevisionId ?? System.Guid.NewGuid();
        DateTime IEntityDefinition.RevisionDate => Entity?.RevisionDate ?? DateTime.UtcNow;
        System.Collections.Generic.IReadOnlyDictionary<string, object> IEntityDefinition.Properties
        {
            get
            {
                // Only the type's default properties are exported, keyed by property name, and
                // entries with null values are dropped.
                return Type.DefaultProperties
                            .Select(p => new { Property = p, PropertyValue = this[p.Id.Name] })
                            .Where(x => x.PropertyValue != null)
                            .ToDictionary(x => x.Property.Id.Name, x => x.PropertyValue);
            }
        }
    }
}
