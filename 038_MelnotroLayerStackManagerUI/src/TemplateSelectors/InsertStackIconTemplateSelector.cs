/*
 * Picks an icon template for a LayerStackInsertDirection value by looking up a resource from the
 * container, so each direction needs its own DataTemplate resource.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.UI.TemplateSelectors
{
    /// <summary>
    /// Provides templates for values of type LayerStackInsertDirection.
    /// </summary>
    public class InsertStackIconTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is LayerStackInsertDirection)
            {
                var direction = (LayerStackInsertDirection) item;
                if (container is FrameworkElement)
                {
                    // The enum member's name is spliced into the key, so a direction named X looks
                    // up "InsertXDataTemplate". A missing resource gives null rather than the base
                    // template.
                    var insertTemplateKey = string.Concat("Insert", direction, "DataTemplate");

                    var element = (FrameworkElement) container;
                    var template = element.TryFindResource(insertTemplateKey) as DataTemplate;
                    return template;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
