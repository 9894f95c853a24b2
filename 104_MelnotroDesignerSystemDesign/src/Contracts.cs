using System;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using PdfSharp.Drawing;
using IMessage = global::Infrastructure.Messaging.Interfaces.IMessage;

namespace Melnotro.Designer.SdDrawing.Interfaces.UI
{
    /// <summary>Host UI helpers of the editor: the server module it runs in, notifications, painting suspension, panels.</summary>
    public interface IUiService
    {
        void Initialize(DXP.ServerModule dxpServerModule, bool noUiMode);
        DXP.ServerModule DxpServerModule { get; }
        void PropagateDxpNotification(RT_ClientServerInterface.INotification notification);
        void SuspendWindowPainting(IntPtr handle);
        void ResumeWindowPainting(IntPtr handle);
        void DisplayPropertiesPanel();
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    /// <summary>A host notification passed on to the editor's listeners.</summary>
    public class DxpNotificationEventArgs : EventArgs
    {
        public DxpNotificationEventArgs(RT_ClientServerInterface.INotification notification)
        {
            Notification = notification;
        }

        public RT_ClientServerInterface.INotification Notification { get; }
    }
}

namespace Melnotro.Designer.SystemDesign.Specifications
{
    /// <summary>A condition an object satisfies or not.</summary>
    public interface ISpecification<in T>
    {
        bool IsSatisfiedBy(T item);
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Graphics
{
    /// <summary>Where a drawing goes: the screen's drawing context or a PDF page's graphics (one of them is set).</summary>
    public class RenderingContext
    {
        public DrawingContext ScreenDrawingContext { get; set; }
        public XGraphics PdfDrawingContext { get; set; }

        /// <summary>A drawing context on this target that takes page coordinates of the page renderer.</summary>
        public Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext.PageCoordsAdapterDrawingContextWrapper CreateInPageCoords(
            Melnotro.Designer.SystemDesign.Interfaces.Rendering.IDrawingPageRenderer pageRenderer,
            Melnotro.Infrastructure.Composition.IComponentCompositionService componentCompositionService)
            => Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext.DrawingContextWrapper.CreateInPageCoords(this, pageRenderer, componentCompositionService);
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Data
{
    /// <summary>Moves an item anchored to page edges when the page size or margins change.</summary>
    public interface IAnchorService
    {
        void ApplyAnchorToPrimitive(DrawingDocumentItem item, Vector offset);
        void ApplyAnchorToPrimitive(DrawingDocumentItem item, Vector topLeftOffset, Vector bottomRightOffset);
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Rendering
{
    /// <summary>A note renderer that can tell which element row lies under a page point.</summary>
    public interface INoteDocumentItemRenderer
    {
        NoteElementItem GetNoteElementAtPoint(Point point);
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph
{
    /// <summary>A symbol drawn scaled into a rectangle (entry ends, power port, connection ends).</summary>
    public abstract class BaseGlyph
    {
        protected BaseGlyph(System.Windows.Media.Geometry glyphGeometry)
        {
            GlyphGeometry = glyphGeometry;
        }

        public System.Windows.Media.Geometry GlyphGeometry { get; }
    }

    /// <summary>The glyph of one value of <typeparamref name="T"/>.</summary>
    public class Glyph<T> : BaseGlyph where T : struct
    {
        public Glyph(T type, System.Windows.Media.Geometry glyphGeometry)
            : base(glyphGeometry)
        {
            Type = type;
        }

        public T Type { get; }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.ModuleEntries
{
    /// <summary>Where an entry sits on its module: the side it is docked to and its offset along it.</summary>
    public class ModuleEntryRelativePosition : RelativePosition
    {
        public Dock Dock { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages
{
    /// <summary>Asks the views of a drawing item (or of the items showing a logical object) to redraw.</summary>
    public interface IInvalidateVisualMessage : global::Infrastructure.Messaging.Interfaces.ISpecifiedMessage
    {
    }
}

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    /// <summary>A primitive changed, the properties panel must refresh.</summary>
    public interface IDrawingPrimitiveChangedMessage : IMessage, RT_ClientServerInterface.IViewNotification
    {
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Events
{
    /// <summary>The selection changed, the properties panel must refresh.</summary>
    public interface ISelectionChangedMessage : IMessage, RT_ClientServerInterface.IViewNotification
    {
    }
}

namespace Melnotro.Designer.SystemDesign.Specifications
{
    /// <summary>A specification given by a predicate.</summary>
    public class ExpressionSpecification<T> : ISpecification<T>
    {
        private readonly Func<T, bool> predicate;

        public ExpressionSpecification(Func<T, bool> predicate)
        {
            this.predicate = predicate;
        }

        public bool IsSatisfiedBy(T item) => predicate(item);
    }

    public static class SpecificationExtensions
    {
        /// <summary>Satisfied when both are.</summary>
        public static ISpecification<T> And<T>(this ISpecification<T> first, ISpecification<T> second)
            => new ExpressionSpecification<T>(item => first.IsSatisfiedBy(item) && second.IsSatisfiedBy(item));
    }
}

namespace Melnotro.Designer.SystemDesign.Specifications.GraphicalObjects
{
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    /// <summary>Satisfied by a hit on the page the item is on (any page while the item has none yet).</summary>
    public class HitTestCurrentPageSpecification : ISpecification<DrawingHitTestResult>
    {
        private readonly DrawingDocumentItem item;

        public HitTestCurrentPageSpecification(DrawingDocumentItem item)
        {
            this.item = item;
        }

        public bool IsSatisfiedBy(DrawingHitTestResult hitTestResult)
            => hitTestResult?.Page != null && (item?.Page == null || ReferenceEquals(hitTestResult.Page, item.Page));
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    /// <summary>Argument checks that throw <typeparamref name="TException"/> when the condition does not hold.</summary>
    public static class Contract
    {
        public static void Requires<TException>(bool condition) where TException : Exception, new()
        {
            if (!condition)
                throw new TException();
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    /// <summary>A guide line through an alignment point across the page.</summary>
    public class AlignmentLine
    {
        public AlignmentType AlignmentType { get; set; }
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters
{
    /// <summary>A named text parameter of a document; system and predefined ones cannot be renamed or removed.</summary>
    public class DrawingDocumentParameter : IDrawingParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsSystem { get; set; }
        public bool IsPredefined { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool IsProjectParameter { get; set; }

        public DrawingDocumentParameter Clone() => (DrawingDocumentParameter)MemberwiseClone();
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.UI
{
    using System.Collections.Generic;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    /// <summary>The UIs (editor views) of the open drawing documents.</summary>
    public interface IDrawingDocumentUiService
    {
        void RegisterDrawingDocumentUi(DrawingDocument document, IDrawingDocumentUI ui);
        void UnregisterDrawingDocumentUi(DrawingDocument document);
        IDrawingDocumentUI GetDocumentUi(DrawingDocument document);
        void PropagateDxpNotification(RT_ClientServerInterface.INotification notification);
    }

    [System.ComponentModel.Composition.Export(typeof(IDrawingDocumentUiService))]
    public class DrawingDocumentUiService : IDrawingDocumentUiService
    {
        private readonly Dictionary<DrawingDocument, IDrawingDocumentUI> uis = new Dictionary<DrawingDocument, IDrawingDocumentUI>();

        public void RegisterDrawingDocumentUi(DrawingDocument document, IDrawingDocumentUI ui) => uis[document] = ui;

        public void UnregisterDrawingDocumentUi(DrawingDocument document) => uis.Remove(document);

        /// <summary>The UI of the document, or null when it has none.</summary>
        public IDrawingDocumentUI GetDocumentUi(DrawingDocument document)
            => document != null && uis.TryGetValue(document, out var ui) ? ui : null;

        /// <summary>Hands a host notification to every open document UI.</summary>
        public void PropagateDxpNotification(RT_ClientServerInterface.INotification notification)
        {
            foreach (var ui in new List<IDrawingDocumentUI>(uis.Values))
                ui.DxpNotificationReceived(notification);
        }
    }
}
