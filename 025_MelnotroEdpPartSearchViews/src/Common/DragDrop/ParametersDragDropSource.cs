/*
 * Drag source for parameter name/value pairs. MakeRequest wraps the dictionary, the drag image and
 * the originating element in a ParametersDragDropRequest for the supply-data inserter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class ParametersDragDropSource : DragDropSourceBase
    {
        public IDictionary<string, string> Parameters { get; }

        public ParametersDragDropSource(IBusyIndicator busyIndicator, Func<Bitmap> dragImageCreator,
            IDictionary<string, string> parameters)
            : base(busyIndicator, dragImageCreator)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// A null dictionary gives no request, while an empty one still does. The image factory
        /// runs at this point, on each call.
        /// </summary>
        public ParametersDragDropRequest MakeRequest(UIElement sourceElement)
        {
            if (Parameters == null)
            {
                return null;
            }
            return new ParametersDragDropRequest
            {
                Parameters = Parameters,
                Source = new DragDropSourceContext(DragImageCreator?.Invoke(), sourceElement)
            };
        }
    }
}
