/*
 * Holds one grid row for a layer of a stackup document. It copies the layer's state into
 * observable properties and pushes the user's edits back through the document's layer editor. It
 * refreshes itself when messenger messages arrive for its own document, layer or stack. It also
 * keeps the list of layer types the row can switch to. Every refresh first checks that the stackup
 * still holds the layer, so a row whose layer can no longer be found stops updating.
 */
namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.ExtensibleLibraries.Wpf;
    using Melnotro.ExtensibleLibraries.Wpf.Implementation;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Validation;
    using Melnotro.LayerStackManager.LayerSchema;
    using Melnotro.LayerStackManager.Messages;
    using Melnotro.LayerStackManager.Services;
    using Melnotro.LayerStackManager.UI.Messages;
    using Melnotro.LayerStackManager.UI.Properties;
    using Melnotro.LayerStackManager.UI.ViewModels;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>Grid row type for layers.</summary>
    public class LayerGridRow : EntityGridRow, ILayerData
    {
        /// <summary>
        /// Backing fields that mirror the source layer; UpdateDeclaredPropertiesFromSource fills
        /// them.
        /// </summary>
        private bool isShared;
        private bool isEnabled;
        private string name;
        private int? layerNumber;
        private object layerBrushOrResourceKey;
        private LayerState layerState;

        #region Construction and destruction

        public LayerGridRow(LayerGrid grid, ILayer layer)
            : base(grid, layer)
        {
            this.SourceLayer = layer;
            // The layer is the external validation target, and GetExternalValidationAnnotations
            // reads that layer's annotations from the document's validation result.
            this.ValidationManager.ExternalValidationTarget = layer;
        }

        #endregion

        #region IsWeaklyAttached implementation

        /// <summary>
        /// These three registrations pair with UnsubscribeMessenger; any handler added here must
        /// also be removed there, or messages keep reaching a detached row.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            this.Messenger.Register<DocumentFeatureSetChangedMessage>(this, this.OnDocumentFeatureSetChangedMessage);
            this.Messenger.Register<LayerChangedMessage>(this, this.OnLayerChangedMessage);
            this.Messenger.Register<LayerStackChangedMessage>(this, this.OnStackChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            this.Messenger.Unregister<DocumentFeatureSetChangedMessage>(this, this.OnDocumentFeatureSetChangedMessage);
            this.Messenger.Unregister<LayerChangedMessage>(this, this.OnLayerChangedMessage);
            this.Messenger.Unregister<LayerStackChangedMessage>(this, this.OnStackChangedMessage);
        }

        /// <summary>
        /// A feature-set change in this row's document causes a full refresh, because editability
        /// and values may depend on it.
        /// </summary>
        private void OnDocumentFeatureSetChangedMessage(DocumentFeatureSetChangedMessage message)
        {
            if (message.DocumentId == this.Document.DocumentId)
            {
                this.UpdateFromSource();
            }
        }

        private void OnLayerChangedMessage(LayerChangedMessage message)
        {
            if (message.DocumentId == this.Document.DocumentId)
            {
                // Only the Id part of the two layer ids is compared here, not the stack id.
                if (message.LayerId.Id == this.SourceLayer.LayerId.Id)
                {
                    this.UpdateFromSource();
                }
            }
        }

        private void OnStackChangedMessage(LayerStackChangedMessage message)
        {
            if (message.DocumentId == this.Document.DocumentId)
            {
                // A change to this layer's stack refreshes only the compatible layer types, which
                // are read from that stack's info.
                if (message.StackId == this.SourceLayer.LayerId.StackId)
                {
                    this.UpdateCompatibleLayersFromSource();
                }
            }
        }

        #endregion

        #region Public properties

        /// <summary>Gets the grid owner.</summary>
        public new LayerGrid Grid => (LayerGrid)base.Grid;

        #endregion

        #region Private properties

        /// <summary>
        /// This is a soft cast, so it gives null when the grid's document is not an
        /// IStackupDocumentInternal, and the members that dereference it would then throw.
        /// </summary>
        private IStackupDocumentInternal Document => this.Grid.Document as IStackupDocumentInternal;

        #endregion

        #region Public properties

        /// <summary>Gets the source layer model.</summary>
        public ILayer SourceLayer { get; private set; }

        #endregion

        #region ILayerData implementation

        /// <summary>Gets a value indicating whether the layer is shared.</summary>
        public bool IsShared
        {
            get { return this.isShared; }
            set { this.SetAndNotify(ref this.isShared, value); }
        }

        /// <summary>Gets a value indicating whether there are primitives on the layer.</summary>
        public bool HasPrimitives => ((ILayerData)this.SourceLayer).HasPrimitives;

        /// <summary>Gets a value indicating whether the layer is enabled.</summary>
        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set { this.SetAndNotify(ref this.isEnabled, value); }
        }

        /// <summary>Gets/sets the name of the layer.</summary>
        public string Name
        {
            get { return this.name; }
            set { this.SetAndNotify(ref this.name, value); }
        }

        /// <summary>Gets the physical number of the layer.</summary>
        public int? LayerNumber
        {
            get { return this.layerNumber; }
            private set { this.SetAndNotify(ref this.layerNumber, value); }
        }

        /// <summary>Gets the color of the layer or the key of a brush resource.</summary>
        public object LayerBrushOrResourceKey
        {
            get { return this.layerBrushOrResourceKey; }
            set { this.SetAndNotify(ref this.layerBrushOrResourceKey, value); }
        }

        /// <summary>Gets the state of the layer.</summary>
        public LayerState LayerState
        {
            get { return this.layerState; }
            set { this.SetAndNotify(ref this.layerState, value); }
        }

        #endregion

        #region Source properties

        /// <summary>Gets compatible layer types for this layer from the layer editor.</summary>
        public ObservableCollection<ITypeMetadata> CompatibleLayerTypes { get; } = new ObservableCollection<ITypeMetadata>();

        #endregion

        #region EntityGridRow overridables

        /// <summary>
        /// Every entity property edit sends the whole row back to the layer through
        /// UpdateSourceLayer.
        /// </summary>
        protected override void OnEntityPropertyChanged(string propertyName, IPropertyMetadata property, object propertyValue)
        {
            this.UpdateSourceLayer();
        }

        /// <summary>
        /// The body is empty and base is not called, so a type id change triggers nothing from this
        /// row.
        /// </summary>
        protected override void OnTypeIdChanged()
        {
        }

        /// <summary>Determines whether a property can be edited on the specified row.</summary>
        public override bool CanEditProperty(PropertyId propertyId)
        {
            // The checks run in order. Without a layer editor nothing is editable, and base can
            // veto. Attached properties are editable without asking the layer editor. Everything
            // else is decided per layer and property by the layer editor.
            if (this.Document.DocumentEditor?.LayerEditor == null)
                return false;
            if (!base.CanEditProperty(propertyId))
                return false;
            if (this.ExtendedProperties?.Dictionary.GetOrDefault(propertyId)?.Metadata is IAttachedPropertyMetadata)
                return true;

            return this.Document.DocumentEditor.LayerEditor.CanEditProperty(this.SourceLayer.LayerId, propertyId);
        }

        private bool IsValidSourceObject()
        {
            // The row counts as valid only while GetLayer still finds a layer with this id.
            return this.Document.Stackup.GetLayer(this.SourceLayer.LayerId) != null;
        }

        /// <summary>Updates the grid with data from the source entity.</summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            // Base runs even when the layer is gone. Compatible types and the
            // LayerRowUpdatedFromSourceMessage follow only for a valid source.
            base.UpdateFromSourceCore(initializing);

            if (!this.IsValidSourceObject())
                return;

            this.UpdateCompatibleLayersFromSource();

            this.Messenger.Send(new LayerRowUpdatedFromSourceMessage(this, this));
        }

        /// <summary>Updates declared properties with data from the source entity.</summary>
        protected override void UpdateDeclaredPropertiesFromSource()
        {
            if (!this.IsValidSourceObject())
                return;

            // The row is editable if at least one extended property is editable, and an empty
            // property set gives false.
            this.CanEdit = this.ExtendedProperties.Any(ep => this.CanEditProperty(ep.PropertyId));
            // Deleting needs a layer editor in DocumentServices and an entity that is explicitly
            // not read-only; a null Entity gives false.
            this.CanDelete = this.Document.DocumentServices?.LayerEditor != null && this.Entity?.IsReadOnly == false;

            this.IsEnabled = this.SourceLayer.IsEnabled;
            this.IsShared = this.SourceLayer.IsShared;
            this.Name = this.SourceLayer.Name;
            this.LayerNumber = this.SourceLayer.LayerNumber;
            // The brush or resource key is resolved through the grid's resource key provider.
            this.LayerBrushOrResourceKey = this.SourceLayer.GetLayerBrushOrResourceKey(this.Grid.LayerBrushResourceKeyProvider);
        }

        #endregion

        #region UpdateFromSource methods

        private void UpdateCompatibleLayersFromSource()
        {
            if (!this.IsValidSourceObject())
                return;

            // Silence the UpdateSourceLayer() calls in this method
            using (this.NewUpdateFromSourceScope())
            {
                // When there is no layer editor, the list ends up holding only the row's current
                // type.
                var compatibleLayerTypes = new List<ITypeMetadata>();
                if (this.Document.DocumentEditor?.LayerEditor != null)
                {
                    // Abstract types are dropped because a row cannot be switched to them.
                    compatibleLayerTypes.AddRange(this.Document.Stackup.GetLayerStackInfo(this.SourceLayer.LayerId.StackId).GetCompatibleLayerTypesForLayer(this.SourceLayer.LayerId.Id).Where(layerType => !layerType.IsAbstract));
                }
                // The current type is always kept selectable. For example, if the stack offers [A,
                // B] and the row's type is C, the list becomes [A, B, C].
                if (!compatibleLayerTypes.Contains(this.Type))
                {
                    compatibleLayerTypes.Add(this.Type);
                }

                // The collection property has no setter, so the same instance stays bound and only
                // its contents are brought in line with the computed list.
                this.CompatibleLayerTypes.SynchronizeWith(compatibleLayerTypes);
            }
        }

        #endregion

        #region Update methods

        /// <summary>Sinchronizes properties to source object.</summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void PropertyChangingRequested(string propertyName)
        {
            base.PropertyChangingRequested(propertyName);

            // Materials for certain layers should occur to be synchronized only after the assignment.
            if (this.SourceLayer.Type.GetSchemaExtension()?.MaterialRefPropertyName == propertyName)
            {
                // The match uses the schema extension's material reference property name, and a
                // type without a schema extension never matches. The layer is then pushed with
                // ForceUpdateMaterial set in the editor settings.
                this.UpdateSourceLayer(c => c.LayerEditorSettings.ForceUpdateMaterial = true);
            }
        }

        #endregion

        #region UpdateSource methods

        private void UpdateSourceLayer(System.Action<EditorSettings> config = null)
        {
            // The push runs inside UpdateSource with an action description formatted from the
            // layer's display name. The row itself is passed as the layer data, and config is
            // forwarded unchanged, null included.
            this.UpdateSource(string.Format(Resources.UIAction_ChangeLayerProperty, this.SourceLayer.DisplayName), () =>
            {
                this.Document.DocumentServices.LayerEditor.UpdateLayer(this, this.SourceLayer.LayerId.StackId, config);
            });
        }

        #endregion

        #region Validation

        protected override IEnumerable<ValidationAnnotation> GetExternalValidationAnnotations()
        {
            // Annotations come from the document's latest validation result for the source layer
            // rather than from the row.
            return this.Document.ValidationResult.GetAnnotationsForTarget(this.SourceLayer);
        }

        #endregion
    }
}
