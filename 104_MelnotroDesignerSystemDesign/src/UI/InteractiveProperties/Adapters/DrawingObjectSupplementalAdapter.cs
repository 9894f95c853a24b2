/*
 * Base for adapters that edit items held by an ItemsHostDrawingDocumentItem. The host's Document
 * feeds the command builder, and both overloads forward to the host-based
 * ExecutePropertyChangeCommand. As a result, each change through them invalidates the host instead
 * of the edited item.
 */
using System;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Infrastructure.Helpers;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public abstract class DrawingObjectSupplementalAdapter<T> : ChangeableObjectAdapter
    {
        private readonly ItemsHostDrawingDocumentItem host;

        /// <summary>
        /// A null host gives a null Document, which is stored as is.
        /// </summary>
        protected DrawingObjectSupplementalAdapter(ItemsHostDrawingDocumentItem host) : base(host?.Document)
        {
            this.host = host;
        }

        protected void ExecutePropertyChangeCommand<TParam>(T source, Expression<Func<T, TParam>> projection, TParam value, DrawingDocumentItemType? itemType = null)
        {
            ExecutePropertyChangeCommand(host, source, projection, value, itemType);
        }
        /// <summary>
        /// Unlike the overload above, the source does not have to be T. This lets callers edit the
        /// object behind an item, such as a linked property's source.
        /// </summary>
        protected void ExecutePropertyChangeCommand<TSource, TParam>(TSource source, Expression<Func<TSource, TParam>> projection, TParam value, DrawingDocumentItemType? itemType = null)
        {
            ExecutePropertyChangeCommand(host, source, projection, value, itemType);
        }
    }
}
