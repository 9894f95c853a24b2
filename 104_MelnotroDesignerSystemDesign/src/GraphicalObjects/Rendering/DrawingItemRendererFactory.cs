/*
 * Maps each drawing item to the renderer class that draws it. The choice is made by the item's
 * ItemType tag, and the item is cast to the matching document-item class. The factory keeps no
 * state and is exported to MEF under IDrawingItemRendererFactory. Each new renderer receives the
 * page renderer it belongs to and has OnRendererInitialized called once before it is returned. An
 * unrecognised type raises an exception instead of returning null.
 */
using System;
using System.ComponentModel.Composition;
using Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Callouts;
using Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry;
using Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Note;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    /// <summary>
    /// Defines a factory for drawing item renderers.
    /// </summary>
    [Export(typeof(IDrawingItemRendererFactory))]
    public class DrawingItemRendererFactory : IDrawingItemRendererFactory
    {
        /// <summary>
        /// Creates a renderer for a drawing item.
        /// </summary>
        /// <param name="item">The drawing item.</param>
        /// <param name="pageRenderer">The page renderer.</param>
        /// <returns>The renderer.</returns>
        public IDrawingItemRenderer CreateRendererForDrawingItem(DrawingDocumentItem item, IDrawingPageRenderer pageRenderer)
        {
            // This stays null only on the default path, and that path throws, so the call after
            // the switch always has a renderer.
            IDrawingItemRenderer result = null;
            // The casts below trust ItemType. An item whose tag disagrees with its actual class
            // fails with InvalidCastException rather than reaching the default branch.
            switch (item.ItemType)
            {
                case DrawingDocumentItemType.Line:
                    result = new LineDrawingItemRenderer((LineDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Callout:
                    // The Callout and Note item classes are written with full namespaces. This
                    // picks the SystemDesign types explicitly from among the several imported
                    // namespaces.
                    result = new CalloutDrawingItemRenderer((SystemDesign.Interfaces.Data.Document.Page.Items.Callout.CalloutDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Note:
                    result = new NoteDrawingItemRenderer((SystemDesign.Interfaces.Data.Document.Page.Items.Note.NoteDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Rectangle:
                    result = new RectangleDrawingItemRenderer((RectangleDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Circle:
                    result = new CircleDrawingItemRenderer((CircleDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Text:
                    result = new TextDrawingItemRenderer((TextDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Picture:
                    result = new PictureDrawingItemRenderer((PictureDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Module:
                    result = new ModuleDrawingItemRenderer((ModuleDocumentItem) item, pageRenderer);
                    break;
                case DrawingDocumentItemType.ModuleEntry:
                    result = new ModuleEntryDrawingItemRenderer((ModuleEntryDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Connection:
                    result = new ConnectionDrawingItemRenderer((ConnectionDocumentItem) item, pageRenderer);
                    break;
                case DrawingDocumentItemType.ConnectionPoint:
                    // ConnectionPointDocumentItem is likewise qualified, here through the
                    // Implementation.Connection namespace.
                    result = new ConnectionPointDrawingItemRenderer((Implementation.Connection.ConnectionPointDocumentItem) item, pageRenderer);
                    break;
                case DrawingDocumentItemType.PowerPort:
                    result = new PowerPortDrawingItemRenderer((PowerPortDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.LinkedProperty:
                    result = new LinkedPropertyDrawingItemRenderer((LinkedPropertyDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.FunctionalBlock:
                    result = new FunctionalBlockItemRenderer((FunctionalBlockDocumentItem)item, pageRenderer);
                    break;
                // Connection groups and item groups both cast to GroupDrawingDocumentItem and
                // share one renderer class.
                case DrawingDocumentItemType.ConnectionGroup:
                case DrawingDocumentItemType.ItemsGroup:
                    result = new GroupDrawingItemRenderer((GroupDrawingDocumentItem)item, pageRenderer);
                    break;
                // Arc and Arc3 both cast to ArcDocumentItem and get an ArcDrawingItemRenderer.
                case DrawingDocumentItemType.Arc:
                case DrawingDocumentItemType.Arc3:
                    result = new ArcDrawingItemRenderer((Implementation.Geometry.ArcDocumentItem)item, pageRenderer);
                    break;
                case DrawingDocumentItemType.Region:
                    result = new RegionDrawingItemRenderer((Implementation.Geometry.RegionDocumentItem)item, pageRenderer);
                    break;
                // A new DrawingDocumentItemType member needs a case here. Without one, creating
                // its renderer fails with a plain Exception that carries no message.
                default:
                    throw new Exception();
            }

            // This runs after the constructor has finished, exactly once for each renderer the
            // factory creates.
            result.OnRendererInitialized();

            return result;
        }
    }
}
