/*
 * Presents a linked property as a drawing-object parameter. Name and value are read straight from
 * the wrapped property, and renaming goes through the inherited command helpers.
 */
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using System.Resources;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Infrastructure.Helpers;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class DrawingObjectParameterAdapter<TSource> : LinkedPropertySourceAdapter<DrawingDocumentItem, TSource>, IDrawingObjectParameter, IDrawingParameter where TSource : class
    {
        public DrawingObjectParameterAdapter(LinkedPropertyDocumentItem property) : base(property)
        {
        }



        public string GetName()
        {
            // Null when the adapter was built with a null property.
            return Property?.Name;
        }

        public void SetName(string value)
        {
            if (Property != null)
            {
                var source = Property.GetSource();
                // The expression follows PropertyNamePath on the property's source, so the new
                // name is written to that source object. The cast to TSource throws if the source
                // has another type, and the host is invalidated for LinkedProperty items.
                var expression = ExpressionHelper.ToExpression<TSource, string>(Property.PropertyNamePath, (TSource)source);
                ExecutePropertyChangeCommand((TSource)source, expression, value, DrawingDocumentItemType.LinkedProperty);
            }
        }

        public string Name => GetName();

        public string Value => GetValue();
    }
}
