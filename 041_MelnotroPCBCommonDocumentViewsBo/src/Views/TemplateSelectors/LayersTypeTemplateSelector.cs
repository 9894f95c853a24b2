/*
 * Chooses the node template for the layer tree. It tests the item's runtime type against tree
 * adapters, layer view models and the header in a fixed order, and looks up the matching template
 * by key in the container's resources. The first match wins, which matters only if one listed type
 * derives from another.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;
using System.Windows.Controls;
using System.Windows;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.TemplateSelectors
{
    public class LayersTypeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
           var element = container as FrameworkElement;
           // A container that is not a FrameworkElement cannot search resources, so null is
           // returned before any type test.
           if (element == null)
              return null;
            // FindResource throws when no resource has the key, and the as cast gives null when
            // the resource found is not a DataTemplate. The same holds for every lookup below.
            if (item is SignalLayerCollectionTreeAdapter)
            {
                return element.FindResource("SignalLayerCollectionNodeTemplate") as DataTemplate;
            }
            if (item is ComponentLayerSourceCollectionTreeAdapter)
            {
                return element.FindResource("ComponentLayerCollectionNodeTemplate") as DataTemplate;
            }
            if (item is MechanicalLayerCollectionTreeAdapter)
            {
                return element.FindResource("MechanicalLayerCollectionNodeTemplate") as DataTemplate;
            }
            if (item is OtherLayerCollectionTreeAdapter)
            {
                return element.FindResource("OtherLayerCollectionRowTemplate") as DataTemplate;
            }
            if(item is SignalAndPlaneLayerViewModel)
            {
                return element.FindResource("SignalLayerNodeTemplate") as DataTemplate;
            }
            if (item is MechanicalLayerViewModel)
            {
                return element.FindResource("MechanicalLayersNodeTemplate") as DataTemplate;
            }
            if (item is ComponentLayerViewModel)
            {
                return element.FindResource("ComponentLayersNodeTemplate") as DataTemplate;
            }
            if (item is OtherLayerViewModel)
            {
                return element.FindResource("OtherLayerNodeTemplate") as DataTemplate;
            }
            if (item is LayersTreeListHeader)
            {
                return element.FindResource("ComponentLayersHeaderNodeTemplate") as DataTemplate;
            }
            if(item is ComponentLayerStackGroupTreeAdapter)
            {
                return element.FindResource("LayerStackCollectionNodeTemplate") as DataTemplate;
            }
            // Items of no listed type, null included, get the base selector's result, which is
            // null for WPF's DataTemplateSelector.
            return base.SelectTemplate(item, container);
        }
    }
}
