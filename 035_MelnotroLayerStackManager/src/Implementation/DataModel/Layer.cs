/*
 * Represents one layer of a layer stack, with identity, naming, type and revision data, flags, and
 * two property sets: its own entries in Properties and a derived AggregatedProperties view. Each
 * layer holds the Stackup it was built with and asks it for neighbouring layers using its LayerId,
 * so navigation results depend on both that Stackup and the current StackId. Clone and CopyTo fill
 * the own properties first and only then call AggregatedProperties.Update. The interface members
 * expose the aggregated view to ILayer and IEntity callers, while IEntityDefinition callers see
 * the own entries.
 */
using System;
using System.Collections.Generic;

using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    internal class Layer : ObservableObject, ILayer
    {
        public Layer(Stackup stackup, Guid id, string source)
        {
            Stackup = stackup;
            Id = id;
            Source = source;
            Properties = new LayerPropertyCollection(this);
            AggregatedProperties = new AggregatedLayerPropertyCollection(this);
        }

        /// <summary>
        /// Used only for the neighbour queries below; a copy made with Clone(LayerStack) shares it
        /// with the source layer.
        /// </summary>
        private Stackup Stackup { get; }

        public Guid Id { get; }

        public LayerId LayerId => new LayerId(Id, StackId);

        public string Source { get; }

        /// <summary>
        /// Pairs the Id with the short display name, which is Name.
        /// </summary>
        public EntityReference Reference => new EntityReference(Id, ((IEntity)this).ShortDisplayName);

        /// <summary>
        /// Reads the "Thickness" entry from the aggregated default properties, with null as the
        /// GetOrDefault fallback, so a missing entry yields LengthValue.Zero; an entry that is
        /// present has to be a LengthValue for the cast to succeed.
        /// </summary>
        public LengthValue Thickness => (LengthValue?)((IReadOnlyDictionary<string, object>)AggregatedProperties.DefaultProperties).GetOrDefault("Thickness", null) ?? LengthValue.Zero;

        public Guid StackId
        {
            get { return stackId; }
            set { SetAndNotify(ref stackId, value); }
        }

        public string Name
        {
            get { return name; }
            set { SetAndNotify(ref name, value); }
        }

        public int? LayerNumber
        {
            get { return routingLayerNumber; }
            set { SetAndNotify(ref routingLayerNumber, value); }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { SetAndNotify(ref displayName, value); }
        }

        public ITypeMetadata Type
        {
            get { return type; }
            set { SetAndNotify(ref type, value); }
        }

        public Guid TypeId
        {
            get { return typeId; }
            set { SetAndNotify(ref typeId, value); }
        }

        public Guid RevisionId
        {
            get { return revisionId; }
            set { SetAndNotify(ref revisionId, value); }
        }

        public DateTime RevisionDate
        {
            get { return revisionDate; }
            set { SetAndNotify(ref revisionDate, value); }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { SetAndNotify(ref isReadOnly, value); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetAndNotify(ref isEnabled, value); }
        }

        public bool IsShared
        {
            get { return isShared; }
            set { SetAndNotify(ref isShared, value); }
        }

        public bool HasPrimitives
        {
            get { return hasPrimitives; }
            set { SetAndNotify(ref hasPrimitives, value); }
        }

        public LayerPropertyCollection Properties { get; }

        public AggregatedLayerPropertyCollection AggregatedProperties { get; }

        /// <summary>
        /// A null or empty DisplayName falls back to the string form of Id, so the result is never
        /// empty.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(DisplayName))
            {
                return Id.ToString();
            }
            return DisplayName;
        }
		
        /// <summary>
        /// Keeps this layer's Id and stack id but binds the copy to another Stackup, as
        /// LayerStack.Clone does for every layer.
        /// </summary>
        public Layer Clone(Stackup stackup)
        {
            return CloneImpl(stackup, stackId);
        }

        /// <summary>
        /// Keeps the current Stackup but stamps the copy with the given stack's Id, so the copy
        /// belongs to that stack while still asking the same Stackup for its neighbours.
        /// </summary>
        public Layer Clone(LayerStack layerStack)
        {
            return CloneImpl(Stackup, layerStack.Id);
        }

        private Layer CloneImpl(Stackup stackup, Guid layerStackId)
        {
            var layer = new Layer(stackup, Id, Source)
            {
                stackId = layerStackId,
                name = name,
                displayName = displayName,
                isEnabled = isEnabled,
                isReadOnly = isReadOnly,
                revisionDate = revisionDate,
                revisionId = revisionId,
                type = type,
                typeId = typeId,
                isShared = isShared
            };

            // Property values are copied as references into the new layer's own collection;
            // AggregatedProperties.Update runs only after all entries are in place.
            foreach (var property in Properties)
            {
                layer.Properties[property.Key] = property.Value;
            }
            layer.AggregatedProperties.Update();

            return layer;
        }

        /// <summary>
        /// Delegates to the Stackup with this layer's LayerId; skipDisabled and filter are passed
        /// through unchanged.
        /// </summary>
        public IEnumerable<Layer> GetLayersAbove(bool skipDisabled = false, Func<ILayer, bool> filter = null)
        {
            return Stackup.GetLayersAbove(LayerId, skipDisabled, filter);
        }


        public Layer GetLayerAbove(bool skipDisabled = false, Func<ILayer, bool> filter = null)
        {
            return Stackup.GetLayerAbove(LayerId, skipDisabled, filter);
        }


        public IEnumerable<Layer> GetLayersBelow(bool skipDisabled = false, Func<ILayer, bool> filter = null)
        {
            return Stackup.GetLayersBelow(LayerId, skipDisabled, filter);
        }


        public Layer GetLayerBelow(bool skipDisabled = false, Func<ILayer, bool> filter = null)
        {
            return Stackup.GetLayerBelow(LayerId, skipDisabled, filter);
        }

        private string GetActualName()
        {
            return Name;
        }

        private string GetActualDisplayName()
        {
            return DisplayName;
        }

        private int? GetActualLayerNumber()
        {
            return LayerNumber;
        }

        IEnumerable<ILayer> ILayer.GetLayersAbove(bool skipDisabled, Func<ILayer, bool> filter)
        {
            return GetLayersAbove(skipDisabled, filter);
        }

        ILayer ILayer.GetLayerAbove(bool skipDisabled, Func<ILayer, bool> filter)
        {
            return GetLayerAbove(skipDisabled, filter);
        }

        IEnumerable<ILayer> ILayer.GetLayersBelow(bool skipDisabled, Func<ILayer, bool> filter)
        {
            return GetLayersBelow(skipDisabled, filter);
        }

        ILayer ILayer.GetLayerBelow(bool skipDisabled, Func<ILayer, bool> filter)
        {
            return GetLayerBelow(skipDisabled, filter);
        }

        /// <summary>
        /// The explicit interface members route names and the layer number through the GetActual
        /// helpers, which return the plain Name, DisplayName and LayerNumber.
        /// </summary>
        string ILayerData.Name => GetActualName();

        int? ILayer.LayerNumber => GetActualLayerNumber();

        /// <summary>
        /// ILayer and IEntity callers see the aggregated defaults, while IEntityDefinition below
        /// sees only this layer's own entries.
        /// </summary>
        IReadOnlyDictionary<string, object> ILayer.Properties => AggregatedProperties.DefaultProperties;

        IReadOnlyDictionary<string, object> IEntity.Properties => AggregatedProperties.DefaultProperties;

        IReadOnlyDictionary<string, object> IEntityDefinition.Properties => Properties;

        IEnumerable<object> IEntity.ShortDisplayNameParts => new object[] { Name };

        IEnumerable<object> IEntity.DisplayNameParts => new object[] { DisplayName };

        string IEntity.ShortDisplayName => GetActualName();

        string IEntity.DisplayName => GetActualDisplayName();

        /// <summary>
        /// Fills an existing layer, which keeps its own Id, Source and Stackup. IsShared is
        /// assigned through its setter, while the other values go straight to fields.
        /// LayerStack.CopyTo calls this on a freshly created layer and then resets its StackId.
        /// </summary>
        public void CopyTo(Layer layer)
        {
            layer.stackId = stackId;
            layer.name = name;
            layer.displayName = displayName;
            layer.isEnabled = isEnabled;
            layer.isReadOnly = isReadOnly;
            layer.revisionDate = revisionDate;
            layer.revisionId = revisionId;
            layer.type = type;
            layer.typeId = typeId;
            layer.IsShared = isShared;

            foreach (var property in Properties)
            {
                layer.Properties[property.Key] = property.Value;
            }
            layer.AggregatedProperties.Update();
        }

        private Guid stackId;

        private string name;

        private int? routingLayerNumber;
        
        private string displayName;
        
        private ITypeMetadata type;
        
        private Guid typeId;
        
        private Guid revisionId;
        
        private DateTime revisionDate;
        
        private bool isReadOnly;

        private bool isEnabled;

        private bool isShared;

        private bool hasPrimitives;
    }

}
