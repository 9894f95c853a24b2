/*
 * Chooses the value template for a row of the layer property grid from the row's property
 * metadata. It maps the property's type to a resource key and looks the template up in the
 * container's resources. When there is no item or property, or no key is chosen, it uses the empty
 * template.
 */
namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class LayerPropertyGridValueTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not LayerPropertyGridItem give a null property and end up with the
            // empty template.
            var layerItem = item as LayerPropertyGridItem;
            return this.SelectTemplateCore(layerItem?.Property, container);
        }

        protected virtual DataTemplate SelectTemplateCore(IPropertyMetadata property, DependencyObject container)
        {
            var templateKey = property != null ? this.SelectTemplateKey(property) : null;
            // A null key returned by an override of SelectTemplateKey also falls back to the empty
            // template.
            if (templateKey == null)
            {
                templateKey = LayerPropertyGridResourceKeys.EmptyTemplate;
            }
            // The container must be a FrameworkElement, and FindResource throws when the key is
            // not found in its resource scope.
            return (DataTemplate)((FrameworkElement)container).FindResource(templateKey);
        }

        protected virtual ComponentResourceKey SelectTemplateKey(IPropertyMetadata property)
        {
            // The first matching branch wins, and the default template applies when none match.
            // For example, an enum-typed property with an ExtensibleTypeId gets the entity
            // template, and a CLR enum gets ClrEnumTemplate even if its IsEnum metadata is also
            // true.
            var templateKey = LayerPropertyGridResourceKeys.DefaultTemplate;
            if (typeof(IDimValue).IsAssignableFrom(property.PropertyType))
            {
                templateKey = LayerPropertyGridResourceKeys.DimValueTemplate;
            }
            else if (property.ExtensibleTypeId != null)
            {
                templateKey = LayerPropertyGridResourceKeys.EntityValueTemplate;
            }
            else if (property.PropertyType == typeof(DateTime))
            {
                templateKey = LayerPropertyGridResourceKeys.DateTemplate;
            }
            else if (property.PropertyType == typeof(bool))
            {
                templateKey = LayerPropertyGridResourceKeys.BoolTemplate;
            }
            else if (property.PropertyType == typeof(Color))
            {
                templateKey = LayerPropertyGridResourceKeys.ColorTemplate;
            }
            else if (property.PropertyType.IsEnum)
            {
                templateKey = LayerPropertyGridResourceKeys.ClrEnumTemplate;
            }
            else if (property.IsEnum)
            {
                templateKey = LayerPropertyGridResourceKeys.EnumTemplate;
            }
            return templateKey;
        }
    }
}
