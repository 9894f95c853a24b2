/*
 * Exposes one selected stackup layer as a set of property adapters for a property grid. Initialize
 * looks up the layer by LayerId, lists the Name attached property followed by the layer type's
 * default properties in their default order, and wraps each one in a
 * LayerStackStackupPropertyAdapter. Each adapter is given any validation message the document has
 * for that layer and property, then shares this entity's undo recorder and UI service. LayerId
 * must be set before Initialize. Without it, or when the layer is not found, LayerProperties stays
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Integrations.Stackup;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Controls.Implementation;
using Melnotro.LayerStackManager.UI.Messages;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{

    public class StackupEntityAdapter : BaseLayerStackEntityAdapter, ILayerStackStackupEntity
    {
        internal StackupEntityAdapter() : base(ObjectType.Stackup) { }

        public LayerId? LayerId { get; set; }

        public ILayerStackStackupProperty[] LayerProperties { get; private set; }

        public override void Initialize(IStackupDocument stackupDocument, ILayerStack selectedStack, IUndoRecorder undoRecorder, IUIService uiservice, IMessenger messenger)
        {
            base.Initialize(stackupDocument, selectedStack, undoRecorder, uiservice, messenger);

            // Reset on every Initialize so that a missing layer leaves an empty array rather than
            // an earlier layer's properties.
            LayerProperties = new ILayerStackStackupProperty[0];

            ILayer sourceLayer = this.LayerId.HasValue ? stackupDocument?.Stackup.GetLayer(this.LayerId.Value) : null;
            if (sourceLayer != null)
            {
                // Only the Name attached property is listed, ahead of the type's own properties.
                var properties = new IPropertyMetadata[] { Melnotro.LayerStackManager.UI.Controls.Implementation.LayerGridAttachedProperties.NameProperty }
                .Concat(sourceLayer.Type.DefaultProperties.OrderBy(p => p.DefaultOrdering));

                var result = new List<ILayerStackStackupProperty>();
            
                foreach (var property in properties)
                {
                    var adapter = new LayerStackStackupPropertyAdapter(this, StackupDocument, sourceLayer, property);

                    string propError = GetPropertyError(StackupDocument, sourceLayer, property);
                    
                    if (!string.IsNullOrEmpty(propError))
                    {
                        (adapter.ValidationResult.Annotations as ICollection<ValidationAnnotation>)?.Add(new ValidationAnnotation(adapter, "PropertyValue", propError));
                    }
                
                    adapter.Initialize(this.UndoRecorder, this.Uiservice);

                    result.Add(adapter);
                }

                this.LayerProperties = result.ToArray();
            }
        }

        /// <summary>
        /// Finds error message from stackup document layers returned by <see cref="IValidationResult"/> for warning/error 
        /// whick target equals to <paramref name="sourceLayer"/> and validation property equal to needful property name.
        /// </summary>
        public string GetPropertyError(IStackupDocumentInternal document, ILayer sourceLayer, IPropertyMetadata property)
        {
            if (sourceLayer == null)
                return null;

            var validActions = document.ValidationResult.GetErrorsForTarget(sourceLayer);

            string layerPropertyName = null;
            if (property is IAttachedPropertyMetadata)
            {
                switch (property.PropertyName)
                {
                    case "IsEnabled":
                        layerPropertyName = "IsEnabled";
                        break;
                    case "Name":
                        layerPropertyName = "Name";
                        break;
                    case "TypeId":
                        layerPropertyName = "TypeId";
                        break;
                }
            }
            else
            {
                layerPropertyName =  CollectionHelper.GetIndexerPropertyName(property.PropertyName);
            }

            if (string.IsNullOrEmpty(layerPropertyName))
                return null;

            var validsForProperty = validActions.Where(a => a.PropertyName == layerPropertyName);
            return string.Join(Environment.NewLine, validsForProperty.Select(a => a.Content));
        }
    }
}
