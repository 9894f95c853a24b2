/*
 * Adapts geometry document items (regions and their segments, circles and lines) to the
 * Rt_SystemDesign property interfaces, so a property editor can read and change them. Getters read
 * the model and convert lengths, angles, colors and styles to the external forms. Setters convert
 * back and apply the change as a document command, either through ExecutePropertyChangeCommand or
 * through CommandContext.Execute. Segment edits go through vertex and arc-angle editors whose
 * command lists run only when non-empty, followed by change notifications.
 * RegionDrawingObjectAdapter creates the segment adapters and satisfies their imports, and those
 * imports must be in place before a segment adapter can edit or build its wrapper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.PropertiesEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Designer.SystemDesign.UI.DesignServices;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry
{
    /// <summary>
    /// Exposes one DrawingPolySegment of a region: its point as length strings in the document's
    /// measurement system, and its arc angle. The two [Import] fields stay null until
    /// SatisfyImportsOnce has run on the instance, as GetRegionSegments does.
    /// </summary>
    public class DrawingObjectRegionSegmentAdapter : ChangeableObjectAdapter, Rt_SystemDesign.IDrawingObjectRegionSegment
    {
        /// <summary>
        /// Built lazily by TargetSegmentWrapper. SetAngle reads this field directly, so while
        /// GetAngle has never been called it is null and every angle request goes on to ChangeArc.
        /// </summary>
        private SegmentWrapper targetSegmentWrapper;
        private readonly DrawingPolySegment segment;
        private readonly RegionDocumentItem region;
        private readonly IPropertyEditorsFactory editorsFactory = new PropertyEditorsFactory();
        /// <summary>
        /// Created on the first ChangeArc with the next segment found at that time, then reused;
        /// this class does not refresh that neighbour later.
        /// </summary>
        private IArcAngleEditor arcAngleEditor;
        /// <summary>
        /// Holds the requested angle only while ChangeArc runs, and SetAngle skips new requests
        /// while it has a value.
        /// </summary>
        private double? currentAngle;
        /// <summary>
        /// Created on the first point edit with the neighbours found then, and reused for later
        /// edits.
        /// </summary>
        private IVertexEditor segmentPointEditor;
        [Import]
        private IPolygonRenderingService polygonRenderingService;
        [Import]
        private IVertexEditorsFactory vertexEditorsFactory;

        public DrawingObjectRegionSegmentAdapter(RegionDocumentItem region, DrawingPolySegment segment) : base(region.Document)
        {
            this.segment = segment;
            this.region = region;
        }

        public DrawingPolySegment Segment => segment;

        /// <summary>
        /// The wrapper receives whatever polygonRenderingService holds at first access, so imports
        /// must be satisfied before this property is read.
        /// </summary>
        public SegmentWrapper TargetSegmentWrapper => targetSegmentWrapper ?? (targetSegmentWrapper = new SegmentWrapper(segment, polygonRenderingService));

        /// <summary>
        /// AddRegionSegment uses this position to pick which existing segment the new one copies.
        /// </summary>
        public int GetIndex()
        {
            return region.GetIndexBySegment(segment);
        }

        public string GetPointX()
        {
            return ConvertPointsToLength(segment.Point.X);
        }

        /// <summary>
        /// The text is parsed in the document's measurement system and converted to points, and the
        /// current Y is kept. Only X changes.
        /// </summary>
        public void SetPointX(string value)
        {
            var ptX = ConvertLengthToPoints(value);
            ChangeSegmentPoint(new System.Windows.Point(ptX, segment.Point.Y));
        }

        public string GetPointY()
        {
            return ConvertPointsToLength(segment.Point.Y);
        }

        /// <summary>
        /// Mirror of SetPointX: X is kept and only Y is replaced.
        /// </summary>
        public void SetPointY(string value)
        {
            var ptY = ConvertLengthToPoints(value);
            ChangeSegmentPoint(new System.Windows.Point(segment.Point.X, ptY));
        }

        public string GetAngle()
        {
            return AngleConverter.ConvertFrom(TargetSegmentWrapper.ArcFullAngle);
        }

        /// <summary>
        /// The edit runs when no wrapper exists yet, when the wrapper's segment is not an arc, or
        /// when its full angle differs from the request. For example, an existing arc of 90 given
        /// 90 again does nothing. The check uses exact double equality.
        /// </summary>
        public void SetAngle(string value)
        {
            var arcAngle = AngleConverter.ConvertTo(value);
            if (targetSegmentWrapper == null || !targetSegmentWrapper.IsArc || (targetSegmentWrapper.ArcFullAngle != arcAngle))
            {
                // currentAngle is set at the start of ChangeArc and cleared once the edit has
                // finished. While it still holds a value, further angle requests are ignored.
                if (!currentAngle.HasValue)
                {
                    ChangeArc(arcAngle);
                }
            }
        }

        /// <summary>
        /// The index and both neighbours are looked up on every call, but they only matter when the
        /// editor is first created. The editor applies the point, and its changed commands then run
        /// as one batch. If it yields no commands, nothing runs and the region is not notified.
        /// </summary>
        private void ChangeSegmentPoint(System.Windows.Point point)
        {
            var index = region.GetIndexBySegment(segment);
            var previousSegment = region.GetPreviousSegmentForIndex(index);
            var nextSegment = region.GetNextSegmentForIndex(index);

            if (segmentPointEditor == null)
            {
                segmentPointEditor = vertexEditorsFactory.NewSimpleVertexEditor(region, previousSegment, segment, nextSegment);
            }

            segmentPointEditor.EditSegments(point);
            
            var commands = segmentPointEditor.GetChangedCommands(region);
            if (!CollectionHelper.IsNullOrEmpty(commands))
            {
                region.Document?.CommandContext.Execute(commands);
                // Tells the region its segment list changed after the commands have run, so
                // listeners see the new geometry.
                region.NotifySegmentsChanged();
            }
        }

        /// <summary>
        /// currentAngle is cleared on both the commands path and the no-commands path.
        /// DrawingPrimitiveChangedMessage is sent only when commands actually ran.
        /// </summary>
        private void ChangeArc(double arcAngle)
        {
            // This is recorded before editing and cleared when the edit has finished.
            currentAngle = arcAngle;
            var index = region.GetIndexBySegment(segment);
            // Only the segment and the one after it are handed to the arc editor, with no previous
            // segment.
            var nextSegment = region.GetNextSegmentForIndex(index);

            if(arcAngleEditor == null)
                arcAngleEditor = editorsFactory.NewArcAngleEditor(segment, nextSegment, polygonRenderingService);

            arcAngleEditor.EditAngle(arcAngle);
            var commands = arcAngleEditor.GetChangedCommands(region);
            if (!CollectionHelper.IsNullOrEmpty(commands))
            {
                region.Document?.CommandContext.Execute(commands);
                currentAngle = null;
                
                region.Document?.Context.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
            currentAngle = null;
        }

        /// <summary>
        /// Formats with the document's DualTolerancePrecision. With no document, null is passed as
        /// the precision.
        /// </summary>
        protected string ConvertPointsToLength(double points)
        {
            return DimensionToUnitValueConverter.ConvertTo(points, GetMeasurementSystem(), region.Document?.DocumentOptions.DualTolerancePrecision);
        }

        protected double ConvertLengthToPoints(string length)
        {
            return DimensionToUnitValueConverter.ConvertFrom(length, GetMeasurementSystem());
        }

        /// <summary>
        /// With no document this falls back to Metric. Any other document system maps to Imperial.
        /// </summary>
        private Rt_SystemDesign.MeasurementSystem GetMeasurementSystem()
        {
            return (region.Document?.MeasurementSystem ?? Designer.SystemDesign.Interfaces.Units.MeasurementSystem.Metric) == Designer.SystemDesign.Interfaces.Units.MeasurementSystem.Metric
            ? Rt_SystemDesign.MeasurementSystem.Metric
            : Rt_SystemDesign.MeasurementSystem.Imperial;
        }
    }

    /// <summary>
    /// Shared base for items that carry a line style. Each style setter builds a new style from the
    /// current one plus one changed value, and applies it to Model.LineStyle through
    /// ExecutePropertyChangeCommand.
    /// </summary>
    public class GeometryDrawingObjectAdapter<TModel> : DrawingItemObjectAdapter<TModel> where TModel : DrawingDocumentItem, ILineStyleHolder
    {
        public GeometryDrawingObjectAdapter(TModel model, DrawingDocumentAdapter document) : base(model, document)
        {

        }

        public override Rt_SystemDesign.ObjectType GetPrimitiveType()
        {
            return Rt_SystemDesign.ObjectType.IDeDXMeGeometry;
        }

        public Rt_SystemDesign.LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(Model.LineStyle);
        }

        public void SetLineStyle(Rt_SystemDesign.LineStyle lineStyle)
        {
            ExecutePropertyChangeCommand(Model, m => m.LineStyle, LineStyleConverter.ConvertFrom(lineStyle));
        }

        public uint GetLineColor()
        {
            // When the model or its style is null, the converted value of Transparent is returned.
            return ColorConverter.ConvertTo(Model?.LineStyle?.Color ?? System.Windows.Media.Colors.Transparent);
        }

        public void SetLineColor(uint value)
        {
            // Comparing against the current converted color skips issuing a command when nothing
            // would change.
            if (value != GetLineColor())
            {
                var newStyle = LineStyleConverter.ConvertFrom(Model?.LineStyle, GetLineStyleSettings(), value);
                ExecutePropertyChangeCommand(Model, documentItem => documentItem.LineStyle, newStyle);
            }
        }

        public object GetThicknessPresetId()
        {
            return Model?.LineStyle?.ThicknessPresetId;
        }

        public void SetThicknessPresetId(object value)
        {
            // A null value is ignored. Otherwise value must be a boxed int, because unboxing any
            // other boxed type to int? throws InvalidCastException. The method also returns early
            // when the preset id is unchanged.
            if (value != null && (int?)value != (int?)GetThicknessPresetId())
            {
                // Only the thickness preset id is passed, as a named argument, with the current
                // style and settings.
                var newStyle = LineStyleConverter.ConvertFrom(Model?.LineStyle, GetLineStyleSettings(), thicknessPresetId: (int?)value);
                ExecutePropertyChangeCommand(Model, documentItem => documentItem.LineStyle, newStyle);
            }
        }

        public object GetDashPatternPresetId()
        {
            return Model?.LineStyle?.DashPatternPresetId;
        }

        public void SetDashPatternPresetId(object value)
        {
            // Follows the same null and type rules as SetThicknessPresetId, but for the dash
            // pattern id.
            if (value != null && (int?)value != (int?)GetDashPatternPresetId())
            {
                var newStyle = LineStyleConverter.ConvertFrom(Model?.LineStyle, GetLineStyleSettings(), dashPatternPresetId: (int?)value);
                ExecutePropertyChangeCommand(Model, documentItem => documentItem.LineStyle, newStyle);
            }
        }
    }

    public class RegionDrawingObjectAdapter : GeometryDrawingObjectAdapter<RegionDocumentItem>, Rt_SystemDesign.IDrawingObjectRegion
    {
        public RegionDrawingObjectAdapter(RegionDocumentItem model, DrawingDocumentAdapter document) : base(model, document)
        {

        }

        public override Rt_SystemDesign.ObjectType GetPrimitiveType()
        {
            return Rt_SystemDesign.ObjectType.eRegionObject;
        }

        public Rt_SystemDesign.FillStyle GetFillStyle()
        {
            return FillStyleConverter.ConvertTo(Model.FillStyle);
        }

        public void SetFillStyle(Rt_SystemDesign.FillStyle fillStyle)
        {
            ExecutePropertyChangeCommand(Model, m => m.FillStyle, FillStyleConverter.ConvertFrom(fillStyle));
        }

        /// <summary>
        /// Builds fresh adapters on every call, so cached editors, wrappers and currentAngle do not
        /// carry over from earlier calls. SatisfyImportsOnce fills each adapter's [Import] fields
        /// before it is returned.
        /// </summary>
        public Rt_SystemDesign.IDrawingObjectRegionSegment[] GetRegionSegments()
        {
            var adapters = new List<DrawingObjectRegionSegmentAdapter>();
            foreach (var segment in Model.Segments)
            {
                var regionSegmentAdapter = new DrawingObjectRegionSegmentAdapter(Model, segment);
                ComponentCompositionService.SatisfyImportsOnce(regionSegmentAdapter);
                adapters.Add(regionSegmentAdapter);
            }
            return adapters.ToArray();
        }

        public void AddRegionSegment(Rt_SystemDesign.IDrawingObjectRegionSegment currentSegment)
        {
            // With no current segment the last node is used; for example, 4 nodes gives index 3.
            int index = Model.NodesCount-1;
            if (currentSegment != null)
            {
                index = currentSegment.GetIndex();
            }

            var segment = new DrawingPolySegment();
            // The new segment copies the point of the segment at that index. If the lookup returns
            // null, it falls back to (0, 0).
            segment.Point = new System.Windows.Point((Model.GetSegmentByIndex(index)?.Point.X).GetValueOrDefault(0),
                (Model.GetSegmentByIndex(index)?.Point.Y).GetValueOrDefault(0));

            var newSegment = segment;
            // The segment at that index is passed to InsertSegmentCommand as the reference for
            // placing the new one.
            Model.Document?.CommandContext.Execute(new InsertSegmentCommand(Model, newSegment, Model.GetSegmentByIndex(index)));
            Model.Document?.Context.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        public void RemoveRegionSegment(Rt_SystemDesign.IDrawingObjectRegionSegment segment)
        {
            // Only segment adapters created by this class can be removed. Any other implementation
            // is ignored and sends no message.
            if (segment is DrawingObjectRegionSegmentAdapter drawingObjectRegionSegmentAdapter)
            {
                Model.Document?.CommandContext.Execute(new RemoveSegmentCommand(Model, drawingObjectRegionSegmentAdapter.Segment));
                // Removal notifies the region's segment change and also sends the primitive
                // message, while AddRegionSegment sends only the message.
                Model.NotifySegmentsChanged();
                Model.Document?.Context.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
        }
    }

    /// <summary>
    /// Circle values are plain doubles passed straight to and from the model, with no unit
    /// conversion, unlike the segment adapter.
    /// </summary>
    public class CircleDrawingObjectAdapter : GeometryDrawingObjectAdapter<CircleDocumentItem>, Rt_SystemDesign.IDrawingObjectCircle
    {
        public CircleDrawingObjectAdapter(CircleDocumentItem model, DrawingDocumentAdapter document) : base(model, document)
        {

        }

        public override Rt_SystemDesign.ObjectType GetPrimitiveType()
        {
            return Rt_SystemDesign.ObjectType.ellipse;
        }

        public double GetCenterPointX()
        {
            return Model.Center.X;
        }

        public void SetCenterPointX(double value)
        {
            // Center is replaced as a whole point, so the Y coordinate is copied from the current
            // center.
            ExecutePropertyChangeCommand(Model, m => m.Center, new System.Windows.Point(value, Model.Center.Y));
        }

        public double GetCenterPointY()
        {
            return Model.Center.Y;
        }

        public void SetCenterPointY(double value)
        {
            ExecutePropertyChangeCommand(Model, m => m.Center, new System.Windows.Point(Model.Center.X, value));
        }

        public double GetRadius()
        {
            return Model.Radius;
        }

        public void SetRadius(double value)
        {
            ExecutePropertyChangeCommand(Model, m => m.Radius, value);
        }

        public Rt_SystemDesign.FillStyle GetFillStyle()
        {
            return FillStyleConverter.ConvertTo(Model.FillStyle);
        }

        public void SetFillStyle(Rt_SystemDesign.FillStyle fillStyle)
        {
            ExecutePropertyChangeCommand(Model, m => m.FillStyle, FillStyleConverter.ConvertFrom(fillStyle));
        }
    }

    /// <summary>
    /// Line end points are plain doubles. Each setter replaces the whole point and keeps its other
    /// coordinate from the current model.
    /// </summary>
    public class LineDrawingObjectAdapter : GeometryDrawingObjectAdapter<LineDocumentItem>, Rt_SystemDesign.IDrawingObjectLine
    {
        public LineDrawingObjectAdapter(LineDocumentItem model, DrawingDocumentAdapter document) : base(model, document)
        {

        }

        public override Rt_SystemDesign.ObjectType GetPrimitiveType()
        {
            return Rt_SystemDesign.ObjectType.eLineObject;
        }

        public double GetStartPointX()
        {
            return Model.StartPoint.X;
        }

        public void SetStartPointX(double value)
        {
            ExecutePropertyChangeCommand(Model, m => m.StartPoint, new System.Windows.Point(value, Model.StartPoint.Y));
        }

        public double GetStartPointY()
        {
            return Model.StartPoint.Y;
        }

        public void SetStartPointY(double value)
        {
            ExecutePropertyChangeCommand(Model, m => m.StartPoint, new System.Windows.Point(Model.StartPoint.X, value));
        }

        public double GetEndPointX()
        {
            return Model.EndPoint.X;
        }

        public void SetEndPointX(double value)
        {
            ExecutePropertyChangeCommand(Model, m => m.EndPoint, new System.Windows.Point(value, Model.EndPoint.Y));
        }

        public double GetEndPointY()
        {
            return Model.EndPoint.Y;
        }

        public void SetEndPointY(double value)
        {
            ExecutePropertyChangeCommand(Model, m => m.EndPoint, new System.Windows.Point(Model.EndPoint.X, value));
        }
    }
}
