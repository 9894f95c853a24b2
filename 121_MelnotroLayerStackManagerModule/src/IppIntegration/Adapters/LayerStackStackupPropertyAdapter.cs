/*
 * Presents one property of one stackup layer as an editable value for a property grid. Attached
 * properties (IsEnabled, Name, TypeId) map to fields on the layer itself, while all other
 * properties live in the layer's property dictionary. Edits are checked against the property's
 * min/max limits, turned into a full layer data object and sent to the document's layer editor.
 * The editor call is wrapped in an undo scope and the UI service's exception barrier. Initialize
 * must be called before any value is set, because the undo recorder and the UI service are used
 * then.
 */
using System;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Integrations.Stackup;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Module.Properties;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
    public class LayerStackStackupPropertyAdapter : ILayerStackStackupProperty
    {
        private readonly ILayer sourceLayer;
        private readonly ILayerStackStackupEntity stackupEntity;
        private readonly IStackupDocumentInternal stakupDocument;

        private IUndoRecorder undoRecorder;
        private IUIService uiService;

        /// <summary>
        /// Starts with no annotations; StackupEntityAdapter may add a validation message after
        /// construction.
        /// </summary>
        public IValidationResult ValidationResult { get; } = new ValidationResult(new ValidationAnnotation[0]);

        public LayerStackStackupPropertyAdapter(ILayerStackStackupEntity stackupEntity, IStackupDocumentInternal stakupDocument, ILayer sourceLayer, IPropertyMetadata property)
        {
            Property = property;

            this.sourceLayer = sourceLayer;
            this.stakupDocument = stakupDocument;
            this.stackupEntity = stackupEntity;
        }

        public void Initialize(IUndoRecorder recoder, IUIService uiservice)
        {            
            this.undoRecorder = recoder;            
            this.uiService = uiservice;
        }

        public string DisplayName
        {
            get { return Property.ActualDisplayName; }
        }

        public IPropertyMetadata Property { get; }

        /// <summary>
        /// For attached properties, editability comes only from the metadata's read-only flag.
        /// Other properties need a source layer and a layer editor that allows editing this
        /// property id on that layer.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                if (Property is IAttachedPropertyMetadata)
                    return !Property.IsReadOnly;

                var layerEditor = stakupDocument?.DocumentEditor?.LayerEditor;

                return sourceLayer != null && layerEditor != null && layerEditor.CanEditProperty(sourceLayer.LayerId, Property.Id);
            }
        }

        public object PropertyValue
        {
            get { return GetPropertyValue(); }
            set { SetPropertyValue(value); }
        }

        public object EntityLibraryProvider
        {
            get { return this.stakupDocument.MaterialLibrary; }
        }

        public object UiService
        {
            get { return this.uiService; }
        }

        /// <summary>
        /// Returns null when there is no source layer, when an attached property is not one of the
        /// three known names, or when the layer has no entry for the property name.
        /// </summary>
        public object GetPropertyValue()
        {
            if (sourceLayer == null)
                return null;

            if (Property is IAttachedPropertyMetadata)
            {
                switch (Property.PropertyName)
                {
                    case "IsEnabled":
                        return sourceLayer.IsEnabled;
                    case "Name":
                        return sourceLayer.Name;
                    case "TypeId":
                        return sourceLayer.TypeId;
                    default:
                        return null;
                }
            }

            return sourceLayer.Properties.GetOrDefault(Property.PropertyName, null);
        }

        /// <summary>
        /// Does nothing if the document has no layer editor or the value is outside the property's
        /// limits, so out-of-range input is silently dropped.
        /// </summary>
        public void SetPropertyValue(object value)
        {
            if (stakupDocument?.DocumentServices?.LayerEditor == null || !IsPropertyInputValueValid(value))
                return;

            // Sets the material to be updated when the edited property is the layer type's
            // material reference, so that changing that reference also refreshes the material it
            // points to.
            bool forceUpdateMaterial = sourceLayer.Type.GetSchemaExtension().MaterialRefPropertyName == Property.PropertyName;

            UpdateSource(string.Format(Resources.UIAction_ChangeLayerProperty, sourceLayer.DisplayName),
                () => stakupDocument.DocumentServices.LayerEditor.UpdateLayer(GetCurrentLayerData(value), sourceLayer.LayerId.StackId, config => { config.LayerEditorSettings.ForceUpdateMaterial = forceUpdateMaterial; }));
        }

        /// <summary>
        /// Only dimensional values that the layer already has are range-checked. A property missing
        /// from the layer, or input that is not an IDimValue, passes. For example, with MinValue
        /// 0.1 and MaxValue 5, an input of 7 is rejected.
        /// </summary>
        private bool IsPropertyInputValueValid(object value)
        {
            if (!sourceLayer.Properties.ContainsKey(Property.PropertyName))
                return true;

            if (sourceLayer.Properties[Property.PropertyName] is IDimValue)
            {
                var dimValue = value as IDimValue;
                if (dimValue != null)
                {
                    var inputValue = new DimValue(dimValue);

                    if (Property.MinValue > inputValue)
                        return false;

                    if (Property.MaxValue < inputValue)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unless skipUndoRecord is set, the update runs inside an undo scope. Complete is reached
        /// only when the update returns normally, so a throwing update does not complete the scope.
        /// The barrier passes any exception to onErrorAction if one is given.
        /// </summary>
        private void UpdateSource(string actionName, Action updateAction, Action<Exception> onErrorAction = null, bool skipUndoRecord = false)
        {
            Action action = skipUndoRecord
                ? updateAction
                : () => { using (var scope = this.undoRecorder.BeginScope(actionName)) { updateAction(); scope.Complete(); } };
            
            this.uiService.ExceptionBarrier(action, actionName, this, onErrorAction);
        }

        /// <summary>
        /// Copies the layer's identity and revision fields, then overwrites only the edited value.
        /// For attached properties, a value of the wrong type (for example, a string for IsEnabled)
        /// leaves the copied value in place.
        /// </summary>
        private ILayerData GetCurrentLayerData(object value)
        {
            LayerData result = new LayerData
            {
                HasPrimitives = sourceLayer.HasPrimitives,
                Id = sourceLayer.Id,
                IsEnabled = sourceLayer.IsEnabled,
                Name = sourceLayer.Name,
                RevisionDate = sourceLayer.RevisionDate,
                RevisionId = sourceLayer.RevisionId,
                TypeId = sourceLayer.TypeId
            };

            if (Property is IAttachedPropertyMetadata)
            {
                switch (Property.PropertyName)
                {
                    case "IsEnabled":
                        if (value is bool)
                        {
                            result.IsEnabled = (bool)value;
                        }
                        break;
                    case "Name":
                        result.Name = value?.ToString();
                        break;
                    case "TypeId":
                        if (value is Guid)
                        {
                            result.TypeId = (Guid)value;
                        }
                        break;
                }
            }
            else
            {
                // Non-attached values are stored under the property name in the new data's
                // Properties.
                result.Properties[Property.PropertyName] = value;
            }

            return result;
        }
    }
}
