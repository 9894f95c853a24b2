// Interface of LinkedPropertyCreator.
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public interface ILinkedPropertyCreator
    {
        LinkedPropertyDocumentItem Create(int id, DrawingDocumentItem host, string parentPropertyName = null);
        void Create<T>(Page.DrawingDocumentPage page, T host) where T : ItemsHostDrawingDocumentItem;
        Melnotro.Infrastructure.Commands.Interfaces.ICommand GetCreateLinkedPropertyCommand<T>(Page.DrawingDocumentPage page, T host) where T : ItemsHostDrawingDocumentItem;
    }
}
