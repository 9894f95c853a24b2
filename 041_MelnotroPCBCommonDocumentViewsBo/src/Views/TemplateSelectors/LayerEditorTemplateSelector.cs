/*
 * Chooses the editor template for a layer row. A layer-pair view model gets LayerPairTemplate, and
 * every other item, null included, gets MechanicalTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.TemplateSelectors
{
    public class LayerEditorTemplateSelector : DataTemplateSelector
    {
      public override DataTemplate SelectTemplate(object item, DependencyObject container)
      {
        var element = container as FrameworkElement;
        // Without a FrameworkElement there is nothing to search for resources, so no template is
        // chosen.
        if (element == null)
            return null;
        if (item is LayerPairEditorViewModel)
        {
            return element.FindResource("LayerPairTemplate") as DataTemplate;
        }
        return element.FindResource("MechanicalTemplate") as DataTemplate;
          
      }
    }
}
