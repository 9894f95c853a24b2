using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    ///     <see cref="ColumnTemplateSelector"/> is responsible for providng <see cref="DataTemplate"/> for columns.
    /// </summary>
    public class ColumnTemplateSelector : DataTemplateSelector
    {
        /// <inheritdoc />
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var column = item as EntityGridColumn;
            return SelectTemplateCore(column?.Info, container);
        }

        /// <summary>
        ///     Returns a <see cref="DataTemplate"/> depending on the type of the <see cref="IExtensibleType">metadata</see> 
        ///     being edited. This method is called when <see cref="ColumnTemplateSelector"/> looking for a suitable <see cref="DataTemplate"/>.
        /// </summary>
        /// <param name="columnInfo"> Column information. </param>
        /// <param name="container"> UI container for the <see cref="DataTemplate"/>. </param>
        /// <returns> The <see cref="DataTemplate"/> that should be used. </returns>
        protected virtual DataTemplate SelectTemplateCore(IColumnInfo columnInfo, DependencyObject container)
        {
            var key = EntityGridResourceKeys.DefaultColumnTemplate;

            // Only the first attached property in the column decides; any other attached property
            // keeps the default column template.
            var attachedProperty = columnInfo?.Properties.Where(ep => ep.Metadata is IAttachedPropertyMetadata).FirstOrDefault();
            if (attachedProperty != null)
            {
                if (attachedProperty.PropertyId.Equals(AttachedProperties.RowNumberProperty.Id))
                {
                    key = EntityGridResourceKeys.RowNumberColumnTemplate;
                }
                else if (attachedProperty.PropertyId.Equals(AttachedProperties.SourceProperty.Id))
                {
                    key = EntityGridResourceKeys.SourceNameColumnTemplate;
                }
            }

            // TryFindResource returns null instead of throwing when the key is missing, so the
            // grid falls back to its own template.
            return ((DataTemplate)((FrameworkElement)container).TryFindResource(key));
        }
    }
}
