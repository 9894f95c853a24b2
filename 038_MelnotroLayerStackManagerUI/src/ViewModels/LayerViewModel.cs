/*
 * Presents one stackup layer as an editable row. It copies the declared fields and the layer
 * type's default properties from the source ILayer, and writes edits back through the layer
 * editor. Changes to TypeId, Name, IsShared or IsEnabled, or to a Properties entry keyed by a
 * default property of the layer type, reach OnLayerPropertyChanged. That method hands this view
 * model as ILayerData to UpdateLayer inside UpdateSource. A LayerChangedMessage for the same
 * document and layer reloads the row, unless the layer has left the stackup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Properties;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerViewModel : DocumentViewChildViewModelBase, ILayerData, IEntityDefinition
    {
        public const string CViewId = "Layer";
        /// <summary>
        /// Example: a null id gives "Layer.(Null)"; otherwise the id's string form follows
        /// "Layer.".
        /// </summary>
        public static string GetViewId(LayerId? layerId) => layerId.HasValue ? $"{CViewId}.{layerId}" : $"{CViewId}.(Null)";

        public override string ViewId => GetViewId(this.SourceLayer.LayerId);

        public LayerViewModel(DocumentViewChildViewModelBase documentChildViewModel, ILayer layer) : base(documentChildViewModel)
        {
            this.SourceLayer = layer;
            // Subscribed in the constructor, so later changes to Properties reach
            // OnPropertiesDictionaryChanged.
            this.Properties.DictionaryChanged += this.OnPropertiesDictionaryChanged;

            // The validation manager is pointed at the source layer rather than at this view
            // model.
            this.ValidationManager.ExternalValidationTarget = this.SourceLayer;
        }

        #region Source Data Access

        private ILayer SourceLayer { get; }

        private ILayerEditor LayerEditor => this.Document.DocumentEditor?.LayerEditor;

        #endregion

        #region ILayerData implementation

        public LayerId LayerId => SourceLayer.LayerId;

        #region IEntity implementation

        public Guid Id => this.SourceLayer.Id;
        public bool HasPrimitives => this.SourceLayer.HasPrimitives;

        /// <summary>
        /// With no layer editor nothing is editable. An indexer name is reduced to its property
        /// name and allowed only if the layer type declares it and the editor permits its metadata
        /// id. Of the declared members only TypeId, Name and IsEnabled are editable, so IsShared
        /// and every other name return false.
        /// </summary>
        public bool CanEditProperty(string propertyName)
        {
            if (this.LayerEditor == null)
                return false;

            string actualPropertyName;
            if (CollectionHelper.PropertyIsIndexer(propertyName, out actualPropertyName))
            {
                var metadata = this.SourceLayer.Type.DefaultProperties.Dictionary.GetOrDefault(actualPropertyName);
                return metadata != null && LayerEditor.CanEditProperty(this.LayerId, metadata.Id);
            }

            if (propertyName == nameof(TypeId))
                return true;
            if (propertyName == nameof(Name))
                return true;
            if (propertyName == nameof(IsEnabled))
                return true;

            return false;
        }
        private Guid typeId;

        public Guid TypeId
        {
            get { return this.typeId; }
            set { this.SetAndNotify(ref this.typeId, value, () => OnLayerPropertyChanged()); }
        }

        private string name;

        public string Name
        {
            get { return this.name; }
            set { this.SetAndNotify(ref this.name, value, () => OnLayerPropertyChanged()); }
        }

        private bool isShared;

        public bool IsShared
        {
            get { return this.isShared; }
            set { this.SetAndNotify(ref this.isShared, value, () => OnLayerPropertyChanged()); }
        }

        private bool isEnabled;

        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set { this.SetAndNotify(ref this.isEnabled, value, () => OnLayerPropertyChanged()); }
        }
        #endregion
        #endregion

        #region Track Changes (Sync with Design/Library State)

        /// <summary>
        /// The layer counts as valid while GetLayer still finds its LayerId in the document
        /// stackup.
        /// </summary>
        private bool IsValidSourceObject()
        {
            return this.Document.Stackup.GetLayer(this.SourceLayer.LayerId) != null;
        }

        #region Event Handling

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            this.Messenger.Register<LayerChangedMessage>(this, this.OnLayerChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            this.Messenger.Unregister<LayerChangedMessage>(this, this.OnLayerChangedMessage);
        }

        private void OnLayerChangedMessage(LayerChangedMessage message)
        {
            // Both the document id and the layer id must match this view model before it reloads.
            if (message.DocumentId != this.Document?.DocumentId || message.LayerId != this.LayerId)
                return;

            this.UpdateFromSource();
        }
        #endregion

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            // Once the layer has left the stackup the copy is skipped, leaving the last values in
            // place.
            if (!IsValidSourceObject())
                return;

            // Update all view properties from design data
            this.UpdateDeclaredProperties();
            // Keys come from the layer type's default properties, not from the layer's own values,
            // so a default property the layer has no value for is still present, holding what
            // GetOrDefault returns for a missing key.
            this.Properties.SynchronizeWith(this.SourceLayer.Type.DefaultProperties.ToDictionary(
                p => p.PropertyName, 
                p => this.SourceLayer.Properties.GetOrDefault(p.PropertyName)));
        }

        /// <summary>
        /// Each assignment goes through a setter whose change callback is OnLayerPropertyChanged.
        /// </summary>
        private void UpdateDeclaredProperties()
        {
            this.TypeId = this.SourceLayer.TypeId;
            this.IsEnabled = this.SourceLayer.IsEnabled;
            this.Name = this.SourceLayer.Name;
            this.IsShared = this.SourceLayer.IsShared;
        }

        #region Document Change Handling

        private void OnPropertiesDictionaryChanged(object sender, DictionaryChangedEventArgs e)
        {
            // Only keys the layer type declares as default properties lead to a write-back; other
            // keys change the dictionary alone.
            if (this.SourceLayer.Type.DefaultProperties.Dictionary.GetOrDefault((string)e.Key) != null)
                this.OnLayerPropertyChanged();
        }

        private void OnLayerPropertyChanged()
        {
            // The action name is the UIAction_ChangeLayerProperty resource formatted with the
            // layer's display name; UpdateLayer gets this view model as the data and the stack id
            // from the layer's LayerId.
            this.UpdateSource(String.Format(Resources.UIAction_ChangeLayerProperty, this.SourceLayer.DisplayName), () =>
            {
                Document.DocumentServices.LayerEditor.UpdateLayer(this, this.SourceLayer.LayerId.StackId);
            });
        }
        #endregion
        #endregion

        #region IEntityDefinition

        /// <summary>
        /// Revision id and date come from the source layer, while Properties exposes this view
        /// model's dictionary, so the definition shows edited values.
        /// </summary>
        Guid IEntityDefinition.RevisionId => ((IEntityDefinition)this.SourceLayer).RevisionId;
        DateTime IEntityDefinition.RevisionDate => ((IEntityDefinition)this.SourceLayer).RevisionDate;
        IReadOnlyDictionary<string, object> IEntityDefinition.Properties => this.Properties;

        #endregion

        /// <summary>
        /// Keyed by property name and filled from the layer type's default properties in
        /// UpdateFromSourceCore.
        /// </summary>
        public ObservableDictionary<string, object> Properties { get; } = new ObservableDictionary<string, object>();
    }
}
