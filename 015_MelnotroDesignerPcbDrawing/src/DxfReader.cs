/*
 * Imports a DXF drawing through the Teigha database API and turns its lines, arcs, circles,
 * polylines and texts into drawing document items. ReadDocument must succeed first, because it
 * loads the database that every later call reads. ReadAndTranslateToNativeObjects then opens a
 * transaction, caches the text styles, flattens model space by recursing into block references,
 * and hands each supported entity to a converter for its type. Each converter scales DXF units to
 * points with PointsPerUnit, adds the insertion offset of the owning block, and lowers the shared
 * minXCoord and minYCoord fields. After conversion, a negative minimum causes all produced items
 * to be shifted so the drawing starts at zero or above.
 */
namespace Melnotro.Designer.PcbDrawing
{
    #region Using declarations

    using System;
    using System.CodeDom;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Melnotro.Designer.PcbDrawing.Contracts;
    using Melnotro.Designer.PcbDrawing.Implementation.Editing.Items;
    using Melnotro.Designer.PcbDrawing.Implementation.Editing.Items.Geometry.Region;
    using Melnotro.Designer.PcbDrawing.Implementation.Extensions;
    using Melnotro.Designer.PcbDrawing.Native.Primitive;
    using ArcDocumentItem = Melnotro.Designer.PcbDrawing.Contracts.ArcDocumentItem;
    using CircleDocumentItem = Melnotro.Designer.PcbDrawing.Contracts.CircleDocumentItem;
    using DrawingDocument = Melnotro.Designer.PcbDrawing.Contracts.DrawingDocument;
    using DrawingDocumentItem = Melnotro.Designer.PcbDrawing.Contracts.DrawingDocumentItem;
    using FontStyle = Melnotro.Designer.PcbDrawing.Contracts.FontStyle;
    using HorizontalAlignment = Melnotro.Designer.PcbDrawing.Contracts.HorizontalAlignment;
    using Line = Teigha.DatabaseServices.Line;
    using VerticalAlignment = Melnotro.Designer.PcbDrawing.Contracts.VerticalAlignment;

    #endregion

    /// <summary>
    /// Holds one loaded DXF database together with the settings and running coordinate minimums
    /// used while it is converted. The two [Import] fields are filled by MEF composition, so an
    /// instance must be composed before conversion reports progress or sizes fonts.
    /// </summary>
    public class DxfReader
    {
        #region Private fields

        /// <summary>
        /// Set by ReadDocument and left null when loading fails. GetDatabaseSettings and
        /// ReadAndTranslateToNativeObjects dereference it without a check, so they need a prior
        /// successful ReadDocument.
        /// </summary>
        private Teigha.DatabaseServices.Database database;

        /// <summary>
        /// Stored by ReadAndTranslateToNativeObjects for the conversion run. The converters receive
        /// the document as a parameter instead of reading this field.
        /// </summary>
        private DrawingDocument document;

        /// <summary>
        /// Running minimum X, in points, over everything converted so far. It starts at zero, so it
        /// only drops below zero when some item extends left of the origin, and that is what
        /// triggers the final shift.
        /// </summary>
        private double minXCoord;

        /// <summary>
        /// Running minimum Y in points, kept the same way as minXCoord and read together with it
        /// when the shift offset is built.
        /// </summary>
        private double minYCoord;

        [Import]
        private IMeasurementUnitsService measurementUnitsService;

        /// <summary>
        /// Supplies PointsPerUnit, DefaultLineWidth and FontFamily to every converter, so it must
        /// be set before any Dxf*ToNative method runs.
        /// </summary>
        private DxfImportSettings importSettings;

        [Import]
        private IUiService uiService;

        /// <summary>
        /// Compared against the summed radius vectors in CompleteArcInitialization, to skip
        /// normalizing a vector of zero length.
        /// </summary>
        private readonly Vector zeroVector = new Vector(0, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Returns false instead of throwing when the file cannot be read; in that case the
        /// database field is null again.
        /// </summary>
        public bool ReadDocument(string dxfFileName)
        {
            try
            {
                // Creates an empty database without default objects, then fills it from the DXF
                // file. Any exception from either step is caught below.
                this.database = new Teigha.DatabaseServices.Database(false, false);
                this.database.DxfIn(dxfFileName, "");
            }
            catch
            {
                this.database = null;
                return false;
            }

            return true;
        }

        public DxfDatabaseSettings GetDatabaseSettings()
        {
            // Copies only the drawing's insertion units, which callers can use to choose
            // PointsPerUnit before conversion.
            return new DxfDatabaseSettings
            {
                Units = this.database.Insunits
            };
        }

        /// <summary>
        /// Converts the loaded drawing into document items inside one transaction. The returned
        /// collection is a fully built list, so it stays valid after the DXF objects are disposed
        /// in the finally block. An unknown text alignment throws out of this method, after the
        /// opened objects have been disposed.
        /// </summary>
        public IEnumerable<DrawingDocumentItem> ReadAndTranslateToNativeObjects(DrawingDocument document, DxfImportSettings importSettings, UiProgressData progressData)
        {
            // These fields must be set before conversion starts, because the unit, line-width and
            // font helpers read importSettings.
            this.document = document;
            this.importSettings = importSettings;

            Teigha.DatabaseServices.TransactionManager tm = this.database.TransactionManager;

            using (tm.StartTransaction())
            {
                // Opens the text style table so that styles can later be looked up by ObjectId
                // while texts are converted.
                using (Teigha.DatabaseServices.SymbolTable symbolTable =
                        tm.GetObject(this.database.TextStyleTableId, Teigha.DatabaseServices.OpenMode.ForRead, false) as
                            Teigha.DatabaseServices.SymbolTable)
                {
                    Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject> styles = new Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject>();
                    this.DxfStylesToDictionary(tm, symbolTable, styles);

                    IEnumerable<DrawingDocumentItem> result = null;

                    // Collects every object from model space, with block references expanded into
                    // their contents. Filtering happens lazily in the Where below, but disposal
                    // covers the whole unfiltered list.
                    IEnumerable<Teigha.DatabaseServices.DBObject> dxfObjects = this.GetAllDxfObjects();

                    try
                    {
                        result = this.DxfObjectsToNativeObjects(
                                    dxfObjects.Where(o => this.IsAppropriateObject(o)), document, styles, progressData);
                    }
                    finally
                    {
                        // All objects opened through GetObject are disposed here, including those
                        // the filter skipped. The disposal runs even when conversion throws.
                        dxfObjects.ToList().ForEach(o => o.Dispose());
                        styles.Values.ToList().ForEach(s => s.Dispose());
                    }

                    return result;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Opens each text style record for reading and stores it under its ObjectId. The
        /// ContainsKey guard keeps a repeated id from throwing on Add. The caller owns the opened
        /// records and disposes them.
        /// </summary>
        private void DxfStylesToDictionary(
            Teigha.DatabaseServices.TransactionManager tm,
            Teigha.DatabaseServices.SymbolTable symbolTable,
            Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject> symbolStyles)
        {
            foreach (Teigha.DatabaseServices.ObjectId symbolTableRecordId in symbolTable)
            {
                if (!symbolStyles.ContainsKey(symbolTableRecordId))
                {
                    symbolStyles.Add(symbolTableRecordId, tm.GetObject(symbolTableRecordId,
                                                              Teigha.DatabaseServices.OpenMode.ForRead, false));
                }
            }
        }

        /// <summary>
        /// Returns the flattened contents of model space as opened DBObjects; the caller must
        /// dispose them. The block table and model space record are disposed here by their using
        /// blocks.
        /// </summary>
        private IEnumerable<Teigha.DatabaseServices.DBObject> GetAllDxfObjects()
        {
            Teigha.DatabaseServices.TransactionManager tm = this.database.TransactionManager;
            List<Teigha.DatabaseServices.DBObject> explodedObjects = new List<Teigha.DatabaseServices.DBObject>();

            using (Teigha.DatabaseServices.BlockTable blockTable =
                (Teigha.DatabaseServices.BlockTable)tm.GetObject(this.database.BlockTableId, Teigha.DatabaseServices.OpenMode.ForRead, false))
            {
                using (Teigha.DatabaseServices.BlockTableRecord modelSp =
                    tm.GetObject(blockTable[Teigha.DatabaseServices.BlockTableRecord.ModelSpace], Teigha.DatabaseServices.OpenMode.ForRead, false) as Teigha.DatabaseServices.BlockTableRecord)
                {
                    explodedObjects.AddRange(this.ExplodeBlock(modelSp, tm));
                }
            }
            return explodedObjects;
        }

        /// <summary>
        /// Walks a block record recursively. Each block reference is replaced by the contents of
        /// the block it points to, so nested inserts are expanded at any depth, and the reference
        /// object itself never reaches the output list.
        /// </summary>
        private List<Teigha.DatabaseServices.DBObject> ExplodeBlock(Teigha.DatabaseServices.BlockTableRecord record, Teigha.DatabaseServices.TransactionManager tm)
        {
            List<Teigha.DatabaseServices.DBObject> explodedObjects = new List<Teigha.DatabaseServices.DBObject>();

            foreach (Teigha.DatabaseServices.ObjectId id in record)
            {
                // Entities whose DXF class name is INSERT are treated as block references and
                // expanded instead of being added.
                if (this.IsBlockReferenceObject(id))
                {
                    using (Teigha.DatabaseServices.BlockReference br = (Teigha.DatabaseServices.BlockReference)tm.GetObject(id, Teigha.DatabaseServices.OpenMode.ForRead, false))
                    {
                        using (Teigha.DatabaseServices.BlockTableRecord blockRecord = tm.GetObject(br.BlockTableRecord, Teigha.DatabaseServices.OpenMode.ForRead) as Teigha.DatabaseServices.BlockTableRecord)
                        {
                            explodedObjects.AddRange(this.ExplodeBlock(blockRecord, tm));
                            // Skips the Add below, so only the referenced block's entities are
                            // kept. The using blocks still dispose the reference and its record.
                            continue;
                        }
                    }
                }
                explodedObjects.Add(tm.GetObject(id, Teigha.DatabaseServices.OpenMode.ForRead, false));
            }
            return explodedObjects;
        }

        /// <summary>
        /// Returns the first directly owned reference to this block, or null when there is none.
        /// The caller disposes the result.
        /// </summary>
        private Teigha.DatabaseServices.BlockReference GetBlockReference(Teigha.DatabaseServices.BlockTableRecord record)
        {
            Teigha.DatabaseServices.ObjectIdCollection ids = record.GetBlockReferenceIds(true, false);

            if (ids.Count > 0)
            {
                return (Teigha.DatabaseServices.BlockReference)this.database.TransactionManager.GetObject(ids[0], Teigha.DatabaseServices.OpenMode.ForRead, false);
            }
            return null;
        }

        /// <summary>
        /// Only these six entity kinds pass to conversion; anything else, such as splines or
        /// hatches, is dropped without notice.
        /// </summary>
        private bool IsAppropriateObject(Teigha.DatabaseServices.DBObject obj)
        {
            return obj is Teigha.DatabaseServices.Line || obj is Teigha.DatabaseServices.DBText ||
                   obj is Teigha.DatabaseServices.Circle || obj is Teigha.DatabaseServices.Polyline ||
                   obj is Teigha.DatabaseServices.MText || obj is Teigha.DatabaseServices.Arc;
        }

        private bool IsBlockReferenceObject(Teigha.DatabaseServices.ObjectId objId)
        {
            return objId.ObjectClass.DxfName == "INSERT";
        }

        /// <summary>
        /// Converts each visible entity with the converter that matches its type and tracks
        /// progress. Closed polylines become a single region, and open ones become a set of
        /// separate lines. Afterwards, if any converter pushed a minimum coordinate below zero,
        /// every item is moved by the amount needed to bring that minimum back to zero.
        /// </summary>
        private IEnumerable<DrawingDocumentItem> DxfObjectsToNativeObjects(
            IEnumerable<Teigha.DatabaseServices.DBObject> dxfObjects,
            DrawingDocument document,
            Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject> symbolStyles,
            UiProgressData progressData)
        {
            List<DrawingDocumentItem> nativeObjects = new List<DrawingDocumentItem>();
            int progressIndex = 0;
            // Counts the filtered entities, invisible ones included, to serve as the progress
            // maximum. Progress below is reported only for visible entities.
            int progressMax = dxfObjects.Count();

            foreach (Teigha.DatabaseServices.DBObject dxfObj in dxfObjects)
            {
                if (dxfObj is Teigha.DatabaseServices.Entity)
                {
                    Teigha.DatabaseServices.Entity ent = dxfObj as Teigha.DatabaseServices.Entity;
                    // Hidden entities are skipped completely; they add no item and report no
                    // progress.
                    if (ent.Visible)
                    {
                        // Computed in DXF units; each converter scales it to points together with
                        // the entity's own coordinates.
                        Vector blockOffs = this.GetBlockOffset(ent);
                        if (dxfObj is Teigha.DatabaseServices.Line)
                        {
                            nativeObjects.Add(this.DxfLineToNative(dxfObj as Teigha.DatabaseServices.Line, document, blockOffs));
                        }
                        else if (dxfObj is Teigha.DatabaseServices.DBText)
                        {
                            nativeObjects.Add(this.DxfTextToNative(dxfObj as Teigha.DatabaseServices.DBText, document, symbolStyles, blockOffs));
                        }
                        else if (dxfObj is Teigha.DatabaseServices.Circle)
                        {
                            nativeObjects.Add(this.DxfCircleToNative(dxfObj as Teigha.DatabaseServices.Circle, document, blockOffs));
                        }
                        else if (dxfObj is Teigha.DatabaseServices.Arc)
                        {
                            nativeObjects.Add(this.DxfArcToNative(dxfObj as Teigha.DatabaseServices.Arc, document, blockOffs));
                        }
                        else if (dxfObj is Teigha.DatabaseServices.Polyline)
                        {
                            Teigha.DatabaseServices.Polyline poly = dxfObj as Teigha.DatabaseServices.Polyline;
                            if (poly.Closed)
                            {
                                nativeObjects.Add(this.DxfPolylineToNativeRegion(poly, document, blockOffs));
                            }
                            else
                            {
                                nativeObjects.AddRange(this.DxfPolylineToNativeLines(poly, document, blockOffs));
                            }
                        }
                        else if (dxfObj is Teigha.DatabaseServices.MText)
                        {
                            nativeObjects.Add(this.DxfMTextToNative(dxfObj as Teigha.DatabaseServices.MText, document, symbolStyles, blockOffs));
                        }

                        uiService.ReportProgress(progressData, "Processing entities... ", progressMax, ++progressIndex);
                    }
                }
            }

            // The minimums start at zero, so this test only passes when some item has a negative
            // coordinate.
            if (minXCoord < 0 || minYCoord < 0)
            {
                // Moves only the axes that went negative. For example, minXCoord = -5 and
                // minYCoord = 0 give the offset (5, 0), so X values rise by 5 and Y values stay as
                // they are.
                Vector offset = new Vector(Math.Abs(Math.Min(minXCoord, 0)), Math.Abs(Math.Min(minYCoord, 0)));

                progressIndex = 0;
                progressMax = nativeObjects.Count;

                foreach (DrawingDocumentItem item in nativeObjects)
                {
                    uiService.ReportProgress(progressData, "Fitting graphical objects... ", progressMax,
                                             ++progressIndex);
                    this.FitDrawingItem(item, offset);
                }
            }
            return nativeObjects;
        }

        /// <summary>
        /// Returns the translation, in DXF units, that places an entity from an exploded block at
        /// its insertion point. For an owner block that has a reference, this is the reference
        /// position plus the offset of the block that owns the reference, summed up the nesting
        /// chain. Only the insertion position is used; no rotation or scale is read from the
        /// reference.
        /// </summary>
        private Vector GetBlockOffset(Teigha.DatabaseServices.Entity entity)
        {
            Teigha.DatabaseServices.ObjectId blockId = entity.BlockId;

            using (Teigha.DatabaseServices.DBObject obj = this.database.TransactionManager.GetObject(blockId, Teigha.DatabaseServices.OpenMode.ForRead, false))
            {
                if (obj != null && obj is Teigha.DatabaseServices.BlockTableRecord)
                {
                    Teigha.DatabaseServices.BlockTableRecord record = obj as Teigha.DatabaseServices.BlockTableRecord;

                    using (Teigha.DatabaseServices.BlockReference br = this.GetBlockReference(record))
                    {
                        if (br != null)
                        {
                            // Recurses through the reference's own owner block, so a block
                            // inserted inside another block adds both insertion positions.
                            return (Vector)this.DxfPointToNative(br.Position) + this.GetBlockOffset(br);
                        }
                        // With no reference to the owner record, the minimum corner of that
                        // record's bounds is used as the offset.
                        return (Vector)this.DxfPointToNative(record.Bounds.Value.MinPoint);
                    }
                }
            }
            // Reached when the owner object is not a block record; the zero vector leaves
            // coordinates unchanged.
            return default(Vector);
        }

        /// <summary>
        /// Scales a length by PointsPerUnit. For example, 2 units at 2.5 points per unit give 5
        /// points.
        /// </summary>
        private double DxfUnitsToPoints(double source)
        {
            return source * this.importSettings.PointsPerUnit;
        }

        private Vector DxfUnitsToPoints(Vector source)
        {
            return new Vector(this.DxfUnitsToPoints(source.X), this.DxfUnitsToPoints(source.Y));
        }

        private Point DxfUnitsToPoints(Point source)
        {
            return new Point(this.DxfUnitsToPoints(source.X), this.DxfUnitsToPoints(source.Y));
        }

        /// <summary>
        /// Builds an arc item from the DXF arc. Center, endpoints and radius are scaled to points
        /// and then moved by the scaled block offset. CompleteArcInitialization then derives the
        /// middle point and records the arc's extent in the minimums.
        /// </summary>
        private ArcDocumentItem DxfArcToNative(Teigha.DatabaseServices.Arc dxfArc, DrawingDocument document, Vector blockOffs)
        {
            Vector offset = DxfUnitsToPoints(blockOffs);
            ArcDocumentItem arc = new ArcDocumentItem(document)
            {
                LineStyle = new LineStyle
                {
                    Thickness = this.importSettings.DefaultLineWidth,
                    Color = dxfArc.Color.ColorValue.ToWpfColor()
                },
                CenterPoint = this.DxfUnitsToPoints(this.DxfPointToNative(dxfArc.Center)) + offset,
                ExtremePoint1 = this.DxfUnitsToPoints(this.DxfPointToNative(dxfArc.StartPoint)) + offset,
                ExtremePoint2 = this.DxfUnitsToPoints(this.DxfPointToNative(dxfArc.EndPoint)) + offset,
                Radius = this.DxfUnitsToPoints(dxfArc.Radius),
                StartAngle = dxfArc.StartAngle.ToDegrees(),
                EndAngle = dxfArc.EndAngle.ToDegrees()
            };

            this.CompleteArcInitialization(arc);

            return arc;
        }

        /// <summary>
        /// Converts a line using only X and Y; Z is dropped. Both endpoints are checked against the
        /// minimums so that the final shift accounts for them.
        /// </summary>
        private LineDocumentItem DxfLineToNative(Line dxfLine, DrawingDocument document, Vector blockOffs)
        {
            LineDocumentItem line = new LineDocumentItem(document)
            {
                LineStyle =
                    new LineStyle
                    {
                        Thickness = importSettings.DefaultLineWidth,
                        Color = dxfLine.Color.ColorValue.ToWpfColor()
                    }
            };

            line.StartPoint = this.DxfUnitsToPoints(new Point(dxfLine.StartPoint.X, dxfLine.StartPoint.Y)) + this.DxfUnitsToPoints(blockOffs);
            line.EndPoint = this.DxfUnitsToPoints(new Point(dxfLine.EndPoint.X, dxfLine.EndPoint.Y)) + this.DxfUnitsToPoints(blockOffs);
            this.minXCoord = Math.Min(line.StartPoint.X, this.minXCoord);
            this.minYCoord = Math.Min(line.StartPoint.Y, this.minYCoord);
            this.minXCoord = Math.Min(line.EndPoint.X, this.minXCoord);
            this.minYCoord = Math.Min(line.EndPoint.Y, this.minYCoord);

            return line;
        }

        /// <summary>
        /// Unlike the other converters, this one expects blockOffs that are already scaled to
        /// points, and the endpoints that are already in points too. Callers convert the offset
        /// before passing it.
        /// </summary>
        private LineDocumentItem CreateNativeLineFromPolySegment(Teigha.DatabaseServices.Polyline dxfPoly, DrawingDocument document, Vector blockOffs, Point startPoint, Point endPoint)
        {
            LineDocumentItem line = new LineDocumentItem(document)
            {
                LineStyle =
                    new LineStyle
                    {
                        Thickness = importSettings.DefaultLineWidth,
                        Color = dxfPoly.Color.ColorValue.ToWpfColor()
                    }
            };

            line.StartPoint = startPoint + blockOffs;
            line.EndPoint = endPoint + blockOffs;
            this.minXCoord = Math.Min(line.StartPoint.X, this.minXCoord);
            this.minYCoord = Math.Min(line.StartPoint.Y, this.minYCoord);
            this.minXCoord = Math.Min(line.EndPoint.X, this.minXCoord);
            this.minYCoord = Math.Min(line.EndPoint.Y, this.minYCoord);

            return line;
        }

        /// <summary>
        /// Turns a polyline into separate straight lines between consecutive vertices. Only vertex
        /// positions are read, so arc segment types do not affect the output. A single vertex gives
        /// no line at all, and zero vertices give an empty list.
        /// </summary>
        private IEnumerable<LineDocumentItem> DxfPolylineToNativeLines(Teigha.DatabaseServices.Polyline dxfPoly, DrawingDocument document, Vector blockOffs)
        {
            List<LineDocumentItem> documentLines = new List<LineDocumentItem>();
            int vertexCount = dxfPoly.NumberOfVertices;
            Point? currentPoint = null;
            Point? firstPoint = null;

            for (int index = 0; index <= vertexCount - 1; index++)
            {
                Point point = this.DxfUnitsToPoints(this.DxfPointToNative(dxfPoly.GetPoint3dAt(index)));

                if (!firstPoint.HasValue)
                {
                    firstPoint = point;
                }

                if (currentPoint.HasValue)
                {
                    // Adds the segment from the previous vertex to this one. The first vertex has
                    // no previous point, so it only seeds currentPoint.
                    documentLines.Add(this.CreateNativeLineFromPolySegment(dxfPoly, document, this.DxfUnitsToPoints(blockOffs), currentPoint.Value, point));
                }

                currentPoint = point;
            }

            if (currentPoint.HasValue && firstPoint.HasValue)
            {
                // For a closed polyline, one more line joins the first and last vertex. With
                // vertices A, B and C, this adds A-B, B-C and then A-C.
                if (dxfPoly.Closed)
                {
                    documentLines.Add(this.CreateNativeLineFromPolySegment(dxfPoly, document, this.DxfUnitsToPoints(blockOffs), firstPoint.Value, currentPoint.Value));
                }
            }

            return documentLines;
        }

        /// <summary>
        /// Converts a closed polyline into one region with a transparent fill. Each vertex index
        /// becomes an arc or line segment, chosen by that index's segment type. Arc segments come
        /// from GetArcSegmentAt and line segments from the vertex position.
        /// </summary>
        private DrawingDocumentItem DxfPolylineToNativeRegion(Teigha.DatabaseServices.Polyline dxfPoly, DrawingDocument document, Vector blockOffs)
        {
            RegionDocumentItem region = new RegionDocumentItem(document)
            {
                FillStyle = new FillStyle { Color = Colors.Transparent },
                LineStyle = new LineStyle { Thickness = this.importSettings.DefaultLineWidth, Color = dxfPoly.Color.ColorValue.ToWpfColor() }
            };
            int vertexCount = dxfPoly.NumberOfVertices;
            // Scaled once and reused, because the segment helpers add the offset to values that
            // are already in points.
            Vector offs = this.DxfUnitsToPoints(blockOffs);

            for (int index = 0; index < vertexCount; index++)
            {
                DrawingPolySegment segment;
                segment = dxfPoly.GetSegmentType(index) == Teigha.DatabaseServices.SegmentType.Arc ? this.AddRegionArcSegmentFromPolySegment(dxfPoly, index, offs) : this.AddRegionLineSegmentFromPolySegment(dxfPoly, index, offs);
                region.AddSegment(segment);
            }

            return region;
        }

        /// <summary>
        /// Builds an arc region segment from the polyline's arc at this index. The arc is first
        /// built as an ArcFigure so that CompleteArcInitialization can supply its middle point and
        /// update the minimums. It is then loaded into a SegmentWrapper from its start, end, center
        /// and middle points.
        /// </summary>
        private DrawingPolySegment AddRegionArcSegmentFromPolySegment(Teigha.DatabaseServices.Polyline dxfPoly, int index, Vector blockOffs)
        {
            Teigha.Geometry.CircularArc3d arc3d = dxfPoly.GetArcSegmentAt(index);
            ArcFigure arcFigure = new ArcFigure
            {
                CenterPoint = this.DxfUnitsToPoints(this.DxfPointToNative(arc3d.Center)) + blockOffs,
                ExtremePoint1 = this.DxfUnitsToPoints(this.DxfPointToNative(arc3d.StartPoint)) + blockOffs,
                ExtremePoint2 = this.DxfUnitsToPoints(this.DxfPointToNative(arc3d.EndPoint)) + blockOffs,
                Radius = this.DxfUnitsToPoints(arc3d.Radius),
                StartAngle = arc3d.StartAngle.ToDegrees(),
                EndAngle = arc3d.EndAngle.ToDegrees()
            };

            this.CompleteArcInitialization(arcFigure);

            DrawingPolySegment segment = new DrawingPolySegment { Kind = PolySegmentKind.Arc };
            SegmentWrapper wrapper = new SegmentWrapper(segment);
            wrapper.InitArcByAllArcPoints(arcFigure.ExtremePoint1, arcFigure.ExtremePoint2,
                                                  arcFigure.CenterPoint, arcFigure.MiddlePoint);
            wrapper.UpdateTargetArc();
            // The segment's Point is the arc's start, matching line segments, which store their
            // vertex position.
            segment.Point = arcFigure.ExtremePoint1;

            return segment;
        }

        /// <summary>
        /// A line segment stores only its vertex point plus the offset, and that point is checked
        /// against the minimums.
        /// </summary>
        private DrawingPolySegment AddRegionLineSegmentFromPolySegment(Teigha.DatabaseServices.Polyline dxfPoly, int index, Vector blockOffs)
        {
            Point point = this.DxfUnitsToPoints(this.DxfPointToNative(dxfPoly.GetPoint3dAt(index)));
            DrawingPolySegment segment = new DrawingPolySegment { Kind = PolySegmentKind.Line, Point = point + blockOffs };

            this.minXCoord = Math.Min(segment.Point.X, this.minXCoord);
            this.minYCoord = Math.Min(segment.Point.Y, this.minYCoord);

            return segment;
        }

        /// <summary>
        /// Uses center minus radius for the minimums, so the whole circle counts, not just its
        /// center.
        /// </summary>
        private CircleDocumentItem DxfCircleToNative(Teigha.DatabaseServices.Circle dxfCircle, DrawingDocument document, Vector blockOffs)
        {
            CircleDocumentItem circle = new CircleDocumentItem(document)
            {
                LineStyle =
                    new LineStyle
                    {
                        Thickness = importSettings.DefaultLineWidth,
                        Color = dxfCircle.Color.ColorValue.ToWpfColor()
                    }
            };

            circle.Center = this.DxfUnitsToPoints(new Point(dxfCircle.Center.X, dxfCircle.Center.Y)) + this.DxfUnitsToPoints(blockOffs);
            circle.Radius = this.DxfUnitsToPoints(dxfCircle.Radius);
            this.minXCoord = Math.Min(circle.Center.X - circle.Radius, this.minXCoord);
            this.minYCoord = Math.Min(circle.Center.Y - circle.Radius, this.minYCoord);

            return circle;
        }

        /// <summary>
        /// Derives the arc's middle point from its endpoints. The two radius vectors to the
        /// endpoints add up to a vector along the bisector of the shorter arc, which is flipped
        /// when the sweep EndAngle - StartAngle is above 180 or lies between -180 and 0. A negative
        /// difference d stands for a sweep of d + 360. Example: center (0,0), radius 1, start 0,
        /// end 270. The endpoints (1,0) and (0,-1) sum to (1,-1), and 270 &gt; 180 flips this to
        /// (-1,1), which puts the middle point at 135, halfway along the sweep.
        /// </summary>
        private void CompleteArcInitialization(IArcFigure arc)
        {
            Vector v = (arc.ExtremePoint1 - arc.CenterPoint) + (arc.ExtremePoint2 - arc.CenterPoint);
            double angle = arc.EndAngle - arc.StartAngle;

            if (angle > 180 || angle < 0 && angle > -180)
            {
                v *= -1;
            }
            // Endpoints exactly opposite each other sum to zero, and normalizing would divide by
            // zero length. The vector is left at zero, so MiddlePoint falls on the center.
            if (!Vector.Equals(v, this.zeroVector))
            {
                v.Normalize();
            }
            arc.MiddlePoint = arc.CenterPoint + v * arc.Radius;
            // Called after MiddlePoint is set, so the helper sees all four arc points.
            ArcGeometryHelper.DetermineAnglesByArcPoints(arc);
            // Records the full circle's extent, center minus radius, even for a short arc. This
            // can make the final shift larger than the arc alone would need.
            this.minXCoord = Math.Min(arc.CenterPoint.X - arc.Radius, this.minXCoord);
            this.minYCoord = Math.Min(arc.CenterPoint.Y - arc.Radius, this.minYCoord);
        }

        /// <summary>
        /// Converts single-line text. The rectangle spans the entity's bounds when the database
        /// provides them; otherwise it uses a 100 by 100 box at the insertion position. The font
        /// comes from the cached style, and both alignments are mapped, which throws on modes the
        /// switches do not list. Clipping is turned off.
        /// </summary>
        private TextDocumentItem DxfTextToNative(Teigha.DatabaseServices.DBText dxfText, DrawingDocument document, Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject> symbolStyles, Vector blockOffs)
        {
            TextDocumentItem text = new TextDocumentItem(document);

            text.Text = this.PreprocessText(dxfText.TextString);
            if (dxfText.Bounds.HasValue)
            {
                text.Rect = new Rect(this.DxfUnitsToPoints(this.DxfPointToNative(dxfText.Bounds.Value.MinPoint)) + this.DxfUnitsToPoints(blockOffs), this.DxfUnitsToPoints(this.DxfPointToNative(dxfText.Bounds.Value.MaxPoint)) + this.DxfUnitsToPoints(blockOffs));
            }
            else
            {
                text.Rect = new Rect(this.DxfUnitsToPoints(this.DxfPointToNative(dxfText.Position)) + this.DxfUnitsToPoints(blockOffs), new Size(100, 100));
            }
            // Rect.Top is the smaller Y value, so both the bounds case and the fallback add the
            // lowest corner to the minimums.
            this.minXCoord = Math.Min(text.Rect.Left, this.minXCoord);
            this.minYCoord = Math.Min(text.Rect.Top, this.minYCoord);
            text.Font = this.DxfFontStyleToNative(symbolStyles, dxfText.TextStyleId, dxfText.Height);
            text.VerticalAlignment = this.DxfVerticalAlignmentToNative(dxfText.VerticalMode);
            text.HorizontalAlignment = this.DxfHorizontalAlignmentToNative(dxfText.HorizontalMode);
            text.ClipToBounds = false;

            return text;
        }

        /// <summary>
        /// Converts the multi-line paragraph marker \P into a newline before the other text
        /// substitutions run.
        /// </summary>
        private string PreprocessMultilineContent(string content)
        {
            return content.Replace("\\P", "\n");
        }

        /// <summary>
        /// Converts multi-line text. Without bounds, the rectangle uses the entity's Location with
        /// its Width and Height scaled to points. Unlike single-line text, no alignment is mapped
        /// and the item clips to its bounds.
        /// </summary>
        private TextDocumentItem DxfMTextToNative(Teigha.DatabaseServices.MText dxfText, DrawingDocument document, Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject> symbolStyles, Vector blockOffs)
        {
            TextDocumentItem text = new TextDocumentItem(document);

            text.Text = this.PreprocessText(PreprocessMultilineContent(dxfText.Contents));
            if (dxfText.Bounds.HasValue)
            {
                text.Rect = new Rect(this.DxfUnitsToPoints(this.DxfPointToNative(dxfText.Bounds.Value.MinPoint)) + this.DxfUnitsToPoints(blockOffs), this.DxfUnitsToPoints(this.DxfPointToNative(dxfText.Bounds.Value.MaxPoint)) + this.DxfUnitsToPoints(blockOffs));
            }
            else
            {
                text.Rect = new Rect(this.DxfUnitsToPoints(this.DxfPointToNative(dxfText.Location)) + this.DxfUnitsToPoints(blockOffs), new Size(this.DxfUnitsToPoints(dxfText.Width), this.DxfUnitsToPoints(dxfText.Height)));
            }
            this.minXCoord = Math.Min(text.Rect.Left, this.minXCoord);
            this.minYCoord = Math.Min(text.Rect.Top, this.minYCoord);
            text.Font = this.DxfFontStyleToNative(symbolStyles, dxfText.TextStyleId, dxfText.TextHeight);
            text.ClipToBounds = true;

            return text;
        }

        /// <summary>
        /// Only text whose first character is n is changed here; other text passes through
        /// unchanged.
        /// </summary>
        private string ReplaceNToDiameter(string source)
        {
            if (source.IndexOf("n") == 0)
            {
                return source.Replace("n", "\\U+2205");
            }
            return source;
        }

        /// <summary>
        /// Replaces "%%" control codes with the characters and escape sequences shown, applied in
        /// this order. The code %%o is removed.
        /// </summary>
        private string ReplaceSpecialStrings(string source)
        {
            return source.Replace("%%d", "°").
                        Replace("%%p", "±").
                        Replace("%%u", "\\L").
                        Replace("%%127", "?").
                        Replace("%%128", "ˆ").
                        Replace("%%176", "°").
                        Replace("%%179", "?").
                        Replace("%%c", "\\U+2205").
                        Replace("%%o", "");
        }

        /// <summary>
        /// Runs the control-code substitution before the leading-n check, so a code's replacement
        /// is already in place when that check looks at the first character.
        /// </summary>
        private string PreprocessText(string source)
        {
            string result = this.ReplaceSpecialStrings(source);

            result = this.ReplaceNToDiameter(result);
            return result;
        }

        /// <summary>
        /// Drops Z; everything downstream works in the XY plane.
        /// </summary>
        private Point DxfPointToNative(Teigha.Geometry.Point3d dxfPoint)
        {
            return new Point(dxfPoint.X, dxfPoint.Y);
        }

        /// <summary>
        /// Scales the DXF text height by 2.83464 and PointsPerUnit, then divides by the point value
        /// of one millimetre from the units service. With height 2 and PointsPerUnit 1, the result
        /// is 5.66928 divided by MmsToPoints(1).
        /// </summary>
        private double DxfHeightToFontSize(double height)
        {
            return height * 2.83464 * this.importSettings.PointsPerUnit / this.measurementUnitsService.MmsToPoints(1);
        }

        /// <summary>
        /// The font family always comes from the import settings, not from the DXF style. Only the
        /// bold and italic flags of a cached TextStyleTableRecord are carried over. A missing or
        /// different style record gives the same family and size with no decorations.
        /// </summary>
        private FontStyle DxfFontStyleToNative(Dictionary<Teigha.DatabaseServices.ObjectId, Teigha.DatabaseServices.DBObject> symbolStyles, Teigha.DatabaseServices.ObjectId styleId, double height)
        {
            if (symbolStyles.ContainsKey(styleId))
            {
                Teigha.DatabaseServices.TextStyleTableRecord record = symbolStyles[styleId] as Teigha.DatabaseServices.TextStyleTableRecord;

                if (record != null)
                {
                    FontDecorationFlags decoration = FontDecorationFlags.None;

                    if (record.Font.Bold)
                    {
                        decoration |= FontDecorationFlags.Bold;
                    }
                    if (record.Font.Italic)
                    {
                        decoration |= FontDecorationFlags.Italic;
                    }

                    return new FontStyle { FamilyName = importSettings.FontFamily, Size = this.DxfHeightToFontSize(height), Decorations = decoration };
                }
            }
            return new FontStyle { FamilyName = importSettings.FontFamily, Size = DxfHeightToFontSize(height) };
        }

        /// <summary>
        /// A nonzero pitch is doubled, so 5 gives 10; a pitch of zero falls back to 12.
        /// </summary>
        private double DxfFontPitchToNativeSize(double pitch)
        {
            if (pitch != 0)
            {
                return pitch * 2;
            }
            return 12;
        }

        private VerticalAlignment DxfVerticalAlignmentToNative(Teigha.DatabaseServices.TextVerticalMode alignment)
        {
            switch (alignment)
            {
                // Baseline alignment has no separate counterpart here and is treated as top. Any
                // mode not listed in this switch throws.
                case Teigha.DatabaseServices.TextVerticalMode.TextBase:
                case Teigha.DatabaseServices.TextVerticalMode.TextTop:
                    return VerticalAlignment.Top;
                case Teigha.DatabaseServices.TextVerticalMode.TextBottom:
                    return VerticalAlignment.Bottom;
                case Teigha.DatabaseServices.TextVerticalMode.TextVerticalMid:
                    return VerticalAlignment.Center;
                default:
                    throw new Exception();
            }
        }

        private HorizontalAlignment DxfHorizontalAlignmentToNative(Teigha.DatabaseServices.TextHorizontalMode alignment)
        {
            switch (alignment)
            {
                case Teigha.DatabaseServices.TextHorizontalMode.TextLeft:
                    return HorizontalAlignment.Left;
                case Teigha.DatabaseServices.TextHorizontalMode.TextRight:
                    return HorizontalAlignment.Right;
                case Teigha.DatabaseServices.TextHorizontalMode.TextCenter:
                // Center, middle and fit alignments all map to centred text. Any other horizontal
                // mode throws.
                case Teigha.DatabaseServices.TextHorizontalMode.TextMid:
                case Teigha.DatabaseServices.TextHorizontalMode.TextFit:
                    return HorizontalAlignment.Center;
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// Moves an item by the given offset according to its type. Arcs move all four stored
        /// points, so the middle point stays consistent with the endpoints. Region segments move
        /// their point, and arc segments also move their center. Item types not listed are left
        /// where they are.
        /// </summary>
        private void FitDrawingItem(DrawingDocumentItem item, Vector offs)
        {
            switch (item.ItemType)
            {
                case DrawingDocumentItemType.Line:
                    {
                        LineDocumentItem line = (LineDocumentItem)item;
                        line.StartPoint += offs;
                        line.EndPoint += offs;
                    }
                    break;
                case DrawingDocumentItemType.Circle:
                    {
                        CircleDocumentItem circle = (CircleDocumentItem)item;

                        circle.Center += offs;
                    }
                    break;
                case DrawingDocumentItemType.Text:
                    {
                        TextDocumentItem text = (TextDocumentItem)item;

                        // Rect's location cannot be changed in place here, so a new Rect is built
                        // with the moved corner and the same size.
                        text.Rect = new Rect(text.Rect.TopLeft + offs, text.Rect.Size);
                    }
                    break;
                case DrawingDocumentItemType.Arc:
                    {
                        ArcDocumentItem arc = (ArcDocumentItem)item;

                        arc.CenterPoint += offs;
                        arc.MiddlePoint += offs;
                        arc.ExtremePoint1 += offs;
                        arc.ExtremePoint2 += offs;
                    }
                    break;
                case DrawingDocumentItemType.Region:
                    {
                        RegionDocumentItem region = (RegionDocumentItem)item;
                        foreach (var segment in region.Segments)
                        {
                            segment.Point += offs;
                            if (segment.Kind == PolySegmentKind.Arc)
                            {
                                segment.Center += offs;
                            }
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
