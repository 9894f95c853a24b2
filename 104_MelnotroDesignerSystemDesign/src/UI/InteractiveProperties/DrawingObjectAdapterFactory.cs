/*
 * Chooses the property adapter for a drawing object, first by an exact type lookup in a table and
 * then by a fallback for connection items. It returns null when neither applies. The adapter
 * receives the drawing object, or in the fallback its connection group, together with the document
 * adapter.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ConnectionEntries;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ModuleEntry;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Module;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    public class DrawingObjectAdapterFactory
    {
        /// <summary>
        /// Keys are matched against GetType() exactly, so a subclass of a listed item type does not
        /// find its base type's adapter. Each adapter type needs a public constructor taking the
        /// drawing object and the document adapter, or Activator.CreateInstance fails at run time.
        /// </summary>
        private static readonly Dictionary<Type, Type> PrimitiveTypeAdapterType = new Dictionary<Type, Type>
        {
            { typeof(ModuleDocumentItem), typeof(ModuleDrawingObjectAdapter) },
            { typeof(ModuleEntryDocumentItem), typeof(ModuleEntryDrawingObjectAdapter) },
            { typeof(ConnectionGroupDrawingDocumentItem), typeof(ConnectionDrawingObjectAdapter) },
                                                        
            { typeof(LineDocumentItem), typeof(LineDrawingObjectAdapter) },
            { typeof(CircleDocumentItem), typeof(CircleDrawingObjectAdapter) },
            { typeof(RectangleDocumentItem), typeof(RectangleDrawingObjectAdapter) },
            { typeof(PictureDocumentItem), typeof(PictureDrawingObjectAdapter) },
            { typeof(TextDocumentItem), typeof(TextDrawingObjectAdapter) },
            { typeof(NoteDocumentItem), typeof(NoteDrawingObjectAdapter) },
            { typeof(ArcDocumentItem), typeof(ArcDrawingObjectAdapter) },
            { typeof(RegionDocumentItem), typeof(RegionDrawingObjectAdapter) },
        };

        private static DrawingObjectAdapter CreateAdapterByDrawingObjectType(DrawingObject drawingObject, DrawingDocumentAdapter document)
        {
            var type = drawingObject.GetType();
            if (!PrimitiveTypeAdapterType.ContainsKey(type))
            {
                return null;
            }

            // Activator.CreateInstance picks the constructor from the runtime types of the two
            // arguments. Exceptions thrown by that constructor arrive wrapped in a
            // TargetInvocationException.
            return (DrawingObjectAdapter)Activator.CreateInstance(PrimitiveTypeAdapterType[type], drawingObject, document);
        }

        public static DrawingObjectAdapter GetGraphicalObjectAdapter(DrawingObject drawingObject, DrawingDocumentAdapter document)
        {
            var adapter = CreateAdapterByDrawingObjectType(drawingObject, document);
            // Connection items absent from the table go one of two ways. A
            // ConnectionPointDocumentItem with a logical object gets an entry adapter, and every
            // other connection item gets an adapter for its whole connection group. Callers must
            // handle a null result for anything else.
            if (adapter == null && drawingObject is ConnectionDocumentItemBase)
            {
                var connectionPointDocumentItem = drawingObject as ConnectionPointDocumentItem;
                if (connectionPointDocumentItem?.LogicalObject != null)
                {
                    adapter = new Adapters.Entries.ConnectionEntries.ConnectionEntryDrawingObjectAdapter(connectionPointDocumentItem, document);
                }
                else
                {
                    adapter = new ConnectionDrawingObjectAdapter(((ConnectionDocumentItemBase)drawingObject).ConnectionGroup, document);
                }
            }

            return adapter;
        }
    }
}
