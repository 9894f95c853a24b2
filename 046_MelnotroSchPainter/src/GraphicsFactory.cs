/*
 * Maps each schematic object kind to the object that draws it. A static dictionary, filled once in
 * the static constructor, holds one drawer instance per listed kind. GetGraphicalObjectDrawing
 * looks up a kind and falls back to a plain DrawGraphObjectBase for kinds that are not listed. The
 * stored instances are reused for every object of their kind, so any state a drawer keeps is
 * shared across all draws of that kind.
 */
using Rt_Schematic;
using System.Collections.Generic;

namespace Melnotro.Sch.Painter
{
    public static class GraphicsFactory
    {
        /// <summary>
        /// Read-only after the static constructor; no code here adds or removes entries later.
        /// </summary>
        private static readonly Dictionary<TObjectId, IDrawGraphObject> dictionaryDrawing;

        /// <summary>
        /// Runs once, before GraphicsFactory is first used, so every lookup sees the full table.
        /// </summary>
        static GraphicsFactory()
        {
            // Several kinds share a drawer class, but each entry gets its own instance. The three
            // text kinds use ComplexTextDrawGraphObject, both label kinds use
            // LabelDrawGraphObject, eSchGroup and eSchLayer use GroupDrawGraphObject, both
            // parameter kinds use SchParameterDrawGraphObject, and eSchMechanical is drawn by
            // LineDrawGraphObject. Listing a kind twice makes the collection initializer throw,
            // which fails static initialization of the whole class.
            dictionaryDrawing = new Dictionary<TObjectId, IDrawGraphObject>
            {
                { TObjectId.eDocument, new DrawGraphObject.DocumentDrawGraphObject() },
                { TObjectId.eRectangle, new DrawGraphObject.RectangleDrawGraphObject() },
                { TObjectId.eSchMechanical, new DrawGraphObject.LineDrawGraphObject() },
                { TObjectId.eSchBusEntry, new DrawGraphObject.BusEntryDrawGraphObject() },
                { TObjectId.eViolationMarker, new DrawGraphObject.ErrorMarkerDrawGraphObject() },
                { TObjectId.eJunction, new DrawGraphObject.JunctionDrawGraphObject() },
                { TObjectId.eSchLibrary, new DrawGraphObject.SchLibDrawGraphObject() },
                { TObjectId.eRoundRectangle, new DrawGraphObject.RoundRectangleDrawGraphObject() },
                { TObjectId.eArc, new DrawGraphObject.ArcDrawGraphObject() },
                { TObjectId.eEllipticalArc, new DrawGraphObject.EllipticalArcDrawGraphObject() },
                { TObjectId.eSchPieChart, new DrawGraphObject.PieDrawGraphObject() },
                { TObjectId.eEllipse, new DrawGraphObject.EllipseDrawGraphObject() },
                { TObjectId.eSchLabel, new DrawGraphObject.LabelDrawGraphObject() },
                { TObjectId.eTrueTypeText, new DrawGraphObject.ComplexTextDrawGraphObject() },
                { TObjectId.eVQROMText, new DrawGraphObject.ComplexTextDrawGraphObject() },
                { TObjectId.eOpenTypeText, new DrawGraphObject.ComplexTextDrawGraphObject() },
                { TObjectId.eSchParameter, new DrawGraphObject.SchParameterDrawGraphObject() },
                { TObjectId.eSchImplementationParameter, new DrawGraphObject.SchParameterDrawGraphObject() },
                { TObjectId.ePolygon, new DrawGraphObject.PolygonDrawGraphObject() },
                { TObjectId.ePolyline, new DrawGraphObject.PolyLineDrawGraphObject() },
                { TObjectId.eSchComponent, new DrawGraphObject.SchComponentDrawGraphObject() },
                { TObjectId.eParameterSet, new DrawGraphObject.ParameterSetDrawGraphObject() },
                { TObjectId.eNetLabel, new DrawGraphObject.NetLabelDrawGraphObject() },
                { TObjectId.eWire, new DrawGraphObject.WireDrawGraphObject() },
                { TObjectId.eBus, new DrawGraphObject.BusDrawGraphObject() },
                { TObjectId.eHarnessConnector, new DrawGraphObject.HarnessConnectorDrawGraphObject() },
                { TObjectId.eHarnessEntry, new DrawGraphObject.HarnessEntryDrawGraphObject() },
                { TObjectId.eSheetEntry, new DrawGraphObject.SheetEntryDrawGraphObject() },
                { TObjectId.eSheetSymbol, new DrawGraphObject.SheetSymbolDrawGraphObject() },
                { TObjectId.eSchGroup, new DrawGraphObject.GroupDrawGraphObject() },
                { TObjectId.eSchTextFrame, new DrawGraphObject.TextFrameDrawGraphObject() },
                { TObjectId.eSchImage, new DrawGraphObject.ImageDrawGraphObject() },
                { TObjectId.eSchNote, new DrawGraphObject.NoteDrawGraphObject() },
                { TObjectId.eSchPort, new DrawGraphObject.PortDrawGraphObject() },
                { TObjectId.eSchLayer, new DrawGraphObject.GroupDrawGraphObject() },
                { TObjectId.eSchPowerObject, new DrawGraphObject.PowerObjectDrawGraphObject() },
                { TObjectId.eSchPin, new DrawGraphObject.PinDrawGraphObject() },
                { TObjectId.eSymbol, new DrawGraphObject.SymbolDrawGraphObject() },
                { TObjectId.eSchSignalHarness, new DrawGraphObject.SignalHarnessDrawGraphObject() },
                { TObjectId.eSchNoErc, new DrawGraphObject.NoErcDrawGraphObject() },
                { TObjectId.eBezier, new DrawGraphObject.BezierDrawGraphObject() },
                { TObjectId.eSchGromLabel, new DrawGraphObject.LabelDrawGraphObject() },
                { TObjectId.eCrossSheetConnector, new DrawGraphObject.CrossSheetConnectorDrawGraphObject() },
                { TObjectId.eBlanket, new DrawGraphObject.BlanketDrawGraphObject() },
                { TObjectId.eCompileMask, new DrawGraphObject.CompileMaskDrawGraphObject() },
                { TObjectId.eSchProbes, new DrawGraphObject.ProbeDrawGraphObject() },
                { TObjectId.eSchConnectionLines, new DrawGraphObject.ConnectionLineDrawGraphObject() },
                { TObjectId.eSchCommentThread, new DrawGraphObject.CommentThreadDrawGraphObject() },
                { TObjectId.eSchComment, new DrawGraphObject.CommentThreadNoteDrawGraphObject() }
            };
        }

        public static IDrawGraphObject GetGraphicalObjectDrawing(TObjectId objectKind)
        {
            IDrawGraphObject result;
            // Never returns null. An unlisted kind gets a new DrawGraphObjectBase on every call
            // rather than a cached one, so two lookups of an unknown kind return different
            // instances.
            if (!dictionaryDrawing.TryGetValue(objectKind, out result))
            {
                result = new DrawGraphObjectBase();
            }

            return result;
        }
    }
}
