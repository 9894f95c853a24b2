/*
 * Adapts a LinkedPropertyDocumentItem to ILinkedPropertySource. Getters read the property directly
 * and fall back to defaults when no property is wrapped. Setters turn each edit into commands
 * through the inherited host-based helpers. Visibility, label and lock flags change on the
 * property itself, while SetValue writes to the source object behind the property, or to
 * CustomSource using SourceCustomSetExpression when those are set. Each setter does nothing when
 * Property is null.
 */
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Helpers;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using ColorConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.ColorConverter;
using FontStyle = Rt_SystemDesign.FontStyle;
using FontStyleConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.FontStyleConverter;


namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class LinkedPropertySourceAdapter<THost, TSource> : DrawingObjectSupplementalAdapter<LinkedPropertyDocumentItem>, ILinkedPropertySource
        where THost : DrawingDocumentItem where TSource : class
    {
        protected THost HostItem { get; set; }
        /// <summary>
        /// Built with a null property, so its getters return defaults or null and its setters do
        /// nothing. It also has a null host and Document.
        /// </summary>
        public static LinkedPropertySourceAdapter<THost, TSource> EmptyAdapter { get; } =
            new LinkedPropertySourceAdapter<THost, TSource>(null);

        /// <summary>
        /// The base receives the property's Parent only when that parent is an
        /// ItemsHostDrawingDocumentItem. HostItem casts the same parent to THost and throws if it
        /// is another type.
        /// </summary>
        public LinkedPropertySourceAdapter(LinkedPropertyDocumentItem property) : base(property?.Parent as ItemsHostDrawingDocumentItem)
        {
            HostItem = (THost)property?.Parent;
            Property = property;
        }
        public LinkedPropertyDocumentItem Property { get; }
        public FontStyle GetFontStyle()
        {
            // Falls back to the rendering defaults when there is no property or it has no font or
            // color.
            return FontStyleConverter.ConvertTo(Property?.Font ?? RenderingDefaults.DefaultFontStyle, Property?.Color ?? RenderingDefaults.DefaultFontColor);
        }
        /// <summary>
        /// When set, CustomSource and SourceCustomSetExpression replace the object and expression
        /// that SetValue writes to. Otherwise both come from the property.
        /// </summary>
        public TSource CustomSource { get; set; }
        public Expression<Func<TSource, string>> SourceCustomSetExpression { get; set; }

        public Position GetPosition()
        {
            if (Property != null)
            {
                // Rounding precision comes from the document options and is 3 when the document or
                // its options are missing.
                var prec = Property.Document?.DocumentOptions?.PrimaryTolerancePrecision ?? 3;
                return PositionConverter.ConvertTo(Property.Location,Property.Autoposition, prec);
            }
            return new Position();
        }

        public string GetValue()
        {
            return Property?.Value;
        }
        public bool GetVisible()
        {
            return Property?.IsVisible ?? false;
        }
        public bool GetShowPropertyName()
        {
            return Property?.ShowPropertyName ?? false;
        }
        public void SetShowPropertyName(bool show)
        {
            if (Property != null)
            {
                ExecutePropertyChangeCommand<bool>(Property, item => item.ShowPropertyName, show, DrawingDocumentItemType.LinkedProperty);
            }
        }
        public bool GetLockPropertyValue()
        {
            return Property?.LockPropertyValue ?? false;
        }
        public void SetLockPropertyValue(bool @lock)
        {
            if (Property != null)
            {
                ExecutePropertyChangeCommand<bool>(Property, item => item.LockPropertyValue, @lock, DrawingDocumentItemType.LinkedProperty);
            }
        }
        public void SetFontStyle(FontStyle fontStyle)
        {
            if (Property != null)
            {
                // Font and color are applied as two separate command executions, and the font
                // change passes no item type.
                ExecutePropertyChangeCommand<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle>(Property, item => item.PropertyFont, FontStyleConverter.ConvertFrom(fontStyle), null);
                ExecutePropertyChangeCommand<Color>(Property, item => item.Color, ColorConverter.ConvertFrom(fontStyle.Color), DrawingDocumentItemType.LinkedProperty);
            }
        }

        public void SetPosition(Position position)
        {
            if (Property != null)
            {
                // The offset is relative to the current point. For example, moving to (10, 5) from
                // an observable point of (4, 2) gives an offset of (6, 3).
                var offset = new Vector(position.X - Property.ObservablePoint.X, position.Y - Property.ObservablePoint.Y);
                var property = Property;
                ExecutePropertyChangeCommand(builder =>
                {
                    builder.AddPropertyChangeCommand(property, p => p.Offset, offset);

                    // Turning autoposition on from off also resets Order to 0, and any other
                    // combination stores Autoposition as false.
                    if (!Property.Autoposition && position.Autoposition)
                    {
                        builder.AddPropertyChangeCommand(property, p => p.Autoposition, true);
                        builder.AddPropertyChangeCommand(property, p => p.Order, 0);
                    }
                    else
                    {
                        builder.AddPropertyChangeCommand(property, p => p.Autoposition, false);
                    }                    
                    
                    // Invalidates the property itself, because the delegate overload adds no host
                    // invalidation.
                    builder.AddInvalidateVisualCommand(property);                    
                });
            }
        }

        public void SetValue(string value)
        {
            if (Property != null)
            {
                // The cast to object lets the null-coalescing operator choose between CustomSource
                // and the untyped source from the property.
                var source = (object)CustomSource ?? Property.GetSource();
                var expression = SourceCustomSetExpression ??
                                 ExpressionHelper.ToExpression<TSource, string>(Property.PropertyValuePath, (TSource)source);
                // Module entries use a dedicated builder command and return early, so the generic
                // property change is not executed as well.
                if (Property.Parent is ModuleEntryDocumentItem)
                {
                    ExecutePropertyChangeCommand(builder =>
                    {
                        builder.ChangeModuleEntryDesignator(Property.Parent as ModuleEntryDocumentItem, (TSource)source,
                            expression, value);
                    });
                    return;
                }
                ExecutePropertyChangeCommand((TSource)source, expression, value, DrawingDocumentItemType.LinkedProperty);
            }
        }

        public void SetVisible(bool visible)
        {
            if (Property != null)
            {
                ExecutePropertyChangeCommand<bool>(Property,item=>item.IsVisible,visible, DrawingDocumentItemType.LinkedProperty);
            }
        }

        public IFontDrawingPrimitive GetPrimitiveFont()
        {
            // A new font adapter is created on each call and given its imports. It wraps Property
            // even when Property is null.
            var font = new FontDrawingAdapter(Property);
            ComponentCompositionService.SatisfyImportsOnce(font);
            return font;
        }
    }
}
