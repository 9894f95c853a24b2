/*
 * Chooses a column template resource key and resolves it through a static cache shared by all
 * instances. The default key is used unless the column's first attached property is the enabled
 * flag or the column's property name is Weight. Weight is checked last, so it wins if both hold.
 * Templates that are found stay cached for the life of the process.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;

namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    public class LayerGridColumnTemplateSelector : ColumnTemplateSelector
    {
        // Static cache of DataTemplate's is required, TryFindResource
        // is too slow, its quite observable when scroll layerGrid with large layer stack.

        private static readonly Dictionary<ComponentResourceKey, DataTemplate> cacheDataTemplates = new Dictionary<ComponentResourceKey, DataTemplate>();

        protected override DataTemplate SelectTemplateCore(IColumnInfo columnInfo, DependencyObject container)
        {
            ComponentResourceKey key = LayerGridResourceKeys.DefaultColumnTemplate;
            // Only the first attached property among the column's properties is checked. A null
            // column info or property list leaves the default key.
            if (columnInfo?.Properties?.FirstOrDefault(ep => ep.Metadata is IAttachedPropertyMetadata) is var property && property != null)
            {
                if (property.Metadata.Id == LayerGridAttachedProperties.IsEnabledProperty.Id)
                {
                    key = LayerGridResourceKeys.IsEnabledColumnTemplate;
                }
            }
            if (columnInfo?.PropertyName == "Weight")
            {
                key = LayerGridResourceKeys.WeightColumnTemplate;
            }
            if (cacheDataTemplates.TryGetValue(key, out var template))
            {
                return template;
            }
            // On a cache miss the container is searched as a FrameworkElement, and the cast throws
            // for any other DependencyObject. A null result is not cached, so a missing resource
            // is searched for again on every call.
            template = (DataTemplate)((FrameworkElement)container).TryFindResource(key);
            if (template != null)
            {
                cacheDataTemplates.Add(key, template);
            }
            return template;
        }
    }
}
