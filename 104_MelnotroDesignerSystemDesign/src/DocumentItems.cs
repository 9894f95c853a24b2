using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    /// <summary>A straight line between two page points.</summary>
    public partial class LineDocumentItem : DrawingDocumentItem, ILineStyleHolder
    {
        private Point startPoint;
        private Point endPoint;
        private LineStyle lineStyle;

        public Point StartPoint
        {
            get { return startPoint; }
            set { SetAndNotify(ref startPoint, value); }
        }

        public Point EndPoint
        {
            get { return endPoint; }
            set { SetAndNotify(ref endPoint, value); }
        }

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public LineDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Line;

        public override Rect GetBounds() => new Rect(StartPoint, EndPoint);

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new LineDocumentItem(document.GenItemId())
            {
                Document = document,
                StartPoint = StartPoint,
                EndPoint = EndPoint,
                LineStyle = (LineStyle)LineStyle?.Clone()
            };
        }
    }

    /// <summary>A circle given by centre and radius.</summary>
    public partial class CircleDocumentItem : DrawingDocumentItem, ILineStyleHolder
    {
        private Point center;
        private double radius;
        private LineStyle lineStyle;
        private FillStyle fillStyle;

        public Point Center
        {
            get { return center; }
            set { SetAndNotify(ref center, value); }
        }

        public double Radius
        {
            get { return radius; }
            set { SetAndNotify(ref radius, value); }
        }

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { SetAndNotify(ref fillStyle, value); }
        }

        public CircleDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Circle;

        public override Rect GetBounds() => new Rect(Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new CircleDocumentItem(document.GenItemId())
            {
                Document = document,
                Center = Center,
                Radius = Radius,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                FillStyle = FillStyle?.Clone()
            };
        }
    }

    /// <summary>A circular arc: centre, radius, the angles (degrees) and its two end points and middle point.</summary>
    public partial class ArcDocumentItem : DrawingDocumentItem, ILineStyleHolder
    {
        private Point centerPoint;
        private double radius;
        private LineStyle lineStyle;
        private double startAngle;
        private double endAngle;
        private Point extremePoint1;
        private Point extremePoint2;
        private Point middlePoint;
        private bool isClockwiseAngle;

        public Point CenterPoint
        {
            get { return centerPoint; }
            set { SetAndNotify(ref centerPoint, value); }
        }

        public double Radius
        {
            get { return radius; }
            set { SetAndNotify(ref radius, value); }
        }

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public double StartAngle
        {
            get { return startAngle; }
            set { SetAndNotify(ref startAngle, value); }
        }

        public double EndAngle
        {
            get { return endAngle; }
            set { SetAndNotify(ref endAngle, value); }
        }

        public Point ExtremePoint1
        {
            get { return extremePoint1; }
            set { SetAndNotify(ref extremePoint1, value); }
        }

        public Point ExtremePoint2
        {
            get { return extremePoint2; }
            set { SetAndNotify(ref extremePoint2, value); }
        }

        public Point MiddlePoint
        {
            get { return middlePoint; }
            set { SetAndNotify(ref middlePoint, value); }
        }

        public bool IsClockwiseAngle
        {
            get { return isClockwiseAngle; }
            set { SetAndNotify(ref isClockwiseAngle, value); }
        }

        public ArcDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Arc;

        public override Rect GetBounds()
        {
            var rect = new Rect(ExtremePoint1, ExtremePoint2);
            rect.Union(MiddlePoint);
            return rect;
        }

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new ArcDocumentItem(document.GenItemId())
            {
                Document = document,
                CenterPoint = CenterPoint,
                Radius = Radius,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                StartAngle = StartAngle,
                EndAngle = EndAngle,
                ExtremePoint1 = ExtremePoint1,
                ExtremePoint2 = ExtremePoint2,
                MiddlePoint = MiddlePoint,
                IsClockwiseAngle = IsClockwiseAngle
            };
        }
    }

    /// <summary>A rectangle with border and fill.</summary>
    public partial class RectangleDocumentItem : RectangularDrawingDocumentItem, ILineStyleHolder
    {
        private LineStyle lineStyle;
        private FillStyle fillStyle;

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { SetAndNotify(ref fillStyle, value); }
        }

        public RectangleDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Rectangle;

        public override Rect GetBounds() => Rect;

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new RectangleDocumentItem(document.GenItemId())
            {
                Document = document,
                Rect = Rect,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                FillStyle = FillStyle?.Clone()
            };
        }
    }

    /// <summary>A picture (encoded image bytes) placed in a rectangle.</summary>
    public partial class PictureDocumentItem : RectangularDrawingDocumentItem
    {
        private OrthogonalRotation rotation;
        private bool maintainAspectRatio;
        private System.Drawing.Bitmap bitmap;

        public OrthogonalRotation Rotation
        {
            get { return rotation; }
            set { SetAndNotify(ref rotation, value); }
        }

        public bool MaintainAspectRatio
        {
            get { return maintainAspectRatio; }
            set { SetAndNotify(ref maintainAspectRatio, value); }
        }

        public System.Drawing.Bitmap Bitmap
        {
            get { return bitmap; }
            set { SetAndNotify(ref bitmap, value); }
        }

        public PictureDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Picture;

        public override Rect GetBounds() => Rect;

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new PictureDocumentItem(document.GenItemId())
            {
                Document = document,
                Rect = Rect,
                Rotation = Rotation,
                MaintainAspectRatio = MaintainAspectRatio,
                Bitmap = (System.Drawing.Bitmap)Bitmap?.Clone()
            };
        }
    }

    /// <summary>A closed outline of line and arc segments with border and fill.</summary>
    public partial class RegionDocumentItem : DrawingDocumentItem, ILineStyleHolder
    {
        private LineStyle lineStyle;
        private FillStyle fillStyle;
        private List<DrawingPolySegment> segments = new List<DrawingPolySegment>();

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { SetAndNotify(ref fillStyle, value); }
        }

        public List<DrawingPolySegment> Segments
        {
            get { return segments; }
            set { SetAndNotify(ref segments, value); }
        }

        public RegionDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Region;

        public override Rect GetBounds()
        {
            var rect = Rect.Empty;
            foreach (var segment in Segments)
                rect.Union(segment.GetBounds());
            return rect;
        }

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new RegionDocumentItem(document.GenItemId())
            {
                Document = document,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                FillStyle = FillStyle?.Clone(),
                Segments = Segments.Select(x => x.Clone()).ToList()
            };
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note
{
    /// <summary>A numbered note: a title and a list of elements, placed from StartPoint with a fixed width.</summary>
    public partial class NoteDocumentItem : DrawingDocumentItem
    {
        private Point startPoint;
        private FontStyle titleFont;
        private FontStyle elementFont;
        private double width;
        private double verticalSpacing;
        private double horizontalSpacing;
        private string title;
        private bool titleVisible;
        private List<NoteElementItem> elements = new List<NoteElementItem>();
        private bool useDocumentFontForTitle;
        private bool useDocumentFontForElements;
        private Color titleTextColor = Colors.Black;
        private Color elementTextColor = Colors.Black;

        public Point StartPoint
        {
            get { return startPoint; }
            set { SetAndNotify(ref startPoint, value); }
        }

        public FontStyle TitleFont
        {
            get { return titleFont; }
            set { SetAndNotify(ref titleFont, value); }
        }

        public FontStyle ElementFont
        {
            get { return elementFont; }
            set { SetAndNotify(ref elementFont, value); }
        }

        public double Width
        {
            get { return width; }
            set { SetAndNotify(ref width, value); }
        }

        public double VerticalSpacing
        {
            get { return verticalSpacing; }
            set { SetAndNotify(ref verticalSpacing, value); }
        }

        public double HorizontalSpacing
        {
            get { return horizontalSpacing; }
            set { SetAndNotify(ref horizontalSpacing, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetAndNotify(ref title, value); }
        }

        public bool TitleVisible
        {
            get { return titleVisible; }
            set { SetAndNotify(ref titleVisible, value); }
        }

        public List<NoteElementItem> Elements
        {
            get { return elements; }
            set { SetAndNotify(ref elements, value); }
        }

        public bool UseDocumentFontForTitle
        {
            get { return useDocumentFontForTitle; }
            set { SetAndNotify(ref useDocumentFontForTitle, value); }
        }

        public bool UseDocumentFontForElements
        {
            get { return useDocumentFontForElements; }
            set { SetAndNotify(ref useDocumentFontForElements, value); }
        }

        public Color TitleTextColor
        {
            get { return titleTextColor; }
            set { SetAndNotify(ref titleTextColor, value); }
        }

        public Color ElementTextColor
        {
            get { return elementTextColor; }
            set { SetAndNotify(ref elementTextColor, value); }
        }

        public NoteDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Note;


        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new NoteDocumentItem(document.GenItemId())
            {
                Document = document,
                StartPoint = StartPoint,
                TitleFont = (FontStyle)TitleFont?.Clone(),
                ElementFont = (FontStyle)ElementFont?.Clone(),
                Width = Width,
                VerticalSpacing = VerticalSpacing,
                HorizontalSpacing = HorizontalSpacing,
                Title = Title,
                TitleVisible = TitleVisible,
                Elements = Elements.Select(x => x.Clone()).ToList(),
                UseDocumentFontForTitle = UseDocumentFontForTitle,
                UseDocumentFontForElements = UseDocumentFontForElements,
                TitleTextColor = TitleTextColor,
                ElementTextColor = ElementTextColor
            };
        }
    }

    /// <summary>One numbered element of a note.</summary>
    public class NoteElementItem
    {
        private string id;
        private string text;
        private ReferenceBorderStyle borderStyle;

        public string Id { get { return id; } set { id = value; } }

        public string Text { get { return text; } set { text = value; } }

        public ReferenceBorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; } }

        public NoteElementItem Clone()
        {
            return new NoteElementItem
            {
                Id = Id,
                Text = Text,
                BorderStyle = BorderStyle
            };
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    /// <summary>A callout: text sources joined by a leader (with elbow and arrow) to a target anchor.</summary>
    public partial class CalloutDocumentItem : DrawingDocumentItem, ILineStyleHolder
    {
        private List<CalloutSource> sources = new List<CalloutSource>();
        private CalloutAnchor targetAnchor;
        private CalloutElbowStyle elbowStyle;
        private double elbowLength;
        private CalloutElbowPosition elbowPosition;
        private Vector leader;
        private LineStyle lineStyle;
        private FontStyle fontStyle;
        private ArrowStyle arrowStyle;

        public List<CalloutSource> Sources
        {
            get { return sources; }
            set { SetAndNotify(ref sources, value); }
        }

        public CalloutAnchor TargetAnchor
        {
            get { return targetAnchor; }
            set { SetAndNotify(ref targetAnchor, value); }
        }

        public CalloutElbowStyle ElbowStyle
        {
            get { return elbowStyle; }
            set { SetAndNotify(ref elbowStyle, value); }
        }

        public double ElbowLength
        {
            get { return elbowLength; }
            set { SetAndNotify(ref elbowLength, value); }
        }

        public CalloutElbowPosition ElbowPosition
        {
            get { return elbowPosition; }
            set { SetAndNotify(ref elbowPosition, value); }
        }

        public Vector Leader
        {
            get { return leader; }
            set { SetAndNotify(ref leader, value); }
        }

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public FontStyle FontStyle
        {
            get { return fontStyle; }
            set { SetAndNotify(ref fontStyle, value); }
        }

        public ArrowStyle ArrowStyle
        {
            get { return arrowStyle; }
            set { SetAndNotify(ref arrowStyle, value); }
        }

        public CalloutDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Callout;


        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new CalloutDocumentItem(document.GenItemId())
            {
                Document = document,
                Sources = Sources.Select(x => x.Clone()).ToList(),
                TargetAnchor = TargetAnchor?.Clone(),
                ElbowStyle = ElbowStyle,
                ElbowLength = ElbowLength,
                ElbowPosition = ElbowPosition,
                Leader = Leader,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                FontStyle = (FontStyle)FontStyle?.Clone(),
                ArrowStyle = ArrowStyle?.Clone()
            };
        }
    }

    /// <summary>A text a callout shows: custom text or a note element.</summary>
    public class CalloutSource
    {
        private CalloutSourceType sourceType;
        private ReferenceBorderStyle borderStyle;
        private string customText;
        private string noteElementId;

        public CalloutSourceType SourceType { get { return sourceType; } set { sourceType = value; } }

        public ReferenceBorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; } }

        public string CustomText { get { return customText; } set { customText = value; } }

        public string NoteElementId { get { return noteElementId; } set { noteElementId = value; } }

        public CalloutSource Clone()
        {
            return new CalloutSource
            {
                SourceType = SourceType,
                BorderStyle = BorderStyle,
                CustomText = CustomText,
                NoteElementId = NoteElementId
            };
        }
    }

    /// <summary>Where a callout points: a free page point or a snap of another item.</summary>
    public class CalloutAnchor
    {
        private CalloutAnchorType anchorType;
        private Point pointOnPage;
        private Point contentPoint;
        private Vector snapPointOffset;
        private int snapTargetItemId;
        private string snapId;

        public CalloutAnchorType AnchorType { get { return anchorType; } set { anchorType = value; } }

        public Point PointOnPage { get { return pointOnPage; } set { pointOnPage = value; } }

        public Point ContentPoint { get { return contentPoint; } set { contentPoint = value; } }

        public Vector SnapPointOffset { get { return snapPointOffset; } set { snapPointOffset = value; } }

        public int SnapTargetItemId { get { return snapTargetItemId; } set { snapTargetItemId = value; } }

        public string SnapId { get { return snapId; } set { snapId = value; } }

        public CalloutAnchor Clone()
        {
            return new CalloutAnchor
            {
                AnchorType = AnchorType,
                PointOnPage = PointOnPage,
                ContentPoint = ContentPoint,
                SnapPointOffset = SnapPointOffset,
                SnapTargetItemId = SnapTargetItemId,
                SnapId = SnapId
            };
        }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    /// <summary>A power port symbol in a rectangle, hosting its linked properties.</summary>
    public partial class PowerPortDocumentItem : ItemsHostDrawingDocumentItem, ILineStyleHolder
    {
        private Rect rect;
        private OrthogonalRotation rotation;
        private bool clipToBounds;
        private LineStyle lineStyle;
        private double pinSize;

        public Rect Rect
        {
            get { return rect; }
            set { SetAndNotify(ref rect, value); }
        }

        public OrthogonalRotation Rotation
        {
            get { return rotation; }
            set { SetAndNotify(ref rotation, value); }
        }

        public bool ClipToBounds
        {
            get { return clipToBounds; }
            set { SetAndNotify(ref clipToBounds, value); }
        }

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public double PinSize
        {
            get { return pinSize; }
            set { SetAndNotify(ref pinSize, value); }
        }

        public PowerPortDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.PowerPort;

        public override Rect GetBounds() => Rect;

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new PowerPortDocumentItem(document.GenItemId())
            {
                Document = document,
                Rect = Rect,
                Rotation = Rotation,
                ClipToBounds = ClipToBounds,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                PinSize = PinSize
            };
        }
    }

    /// <summary>A module (board) rectangle hosting its entries and linked properties.</summary>
    public partial class ModuleDocumentItem : ItemsHostDrawingDocumentItem, ILineStyleHolder
    {
        private Rect rect;
        private LineStyle lineStyle;
        private FillStyle fillStyle;
        private int? rotationPointIndex;

        public Rect Rect
        {
            get { return rect; }
            set { SetAndNotify(ref rect, value); }
        }

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { SetAndNotify(ref lineStyle, value); }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { SetAndNotify(ref fillStyle, value); }
        }

        public int? RotationPointIndex
        {
            get { return rotationPointIndex; }
            set { SetAndNotify(ref rotationPointIndex, value); }
        }

        public ModuleDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Module;

        public override Rect GetBounds() => Rect;

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new ModuleDocumentItem(document.GenItemId())
            {
                Document = document,
                Rect = Rect,
                LineStyle = (LineStyle)LineStyle?.Clone(),
                FillStyle = FillStyle?.Clone(),
                RotationPointIndex = RotationPointIndex
            };
        }
    }

    /// <summary>A text showing a property (name and/or value) of its parent item, placed at Offset from the parent.</summary>
    public partial class LinkedPropertyDocumentItem : DrawingDocumentItem
    {
        private Vector offset;
        private Color color = Colors.Black;
        private string directName;
        private string directValue;
        private string propertyValuePath;
        private string propertyNamePath;
        private FontStyle propertyFont;
        private bool autoposition;
        private AnchorType anchorType;
        private LinkedPropertyGroupType group;
        private int order;
        private bool showPropertyName;
        private bool lockPropertyValue;

        public Vector Offset
        {
            get { return offset; }
            set { SetAndNotify(ref offset, value); }
        }

        public Color Color
        {
            get { return color; }
            set { SetAndNotify(ref color, value); }
        }

        public string DirectName
        {
            get { return directName; }
            set { SetAndNotify(ref directName, value); }
        }

        public string DirectValue
        {
            get { return directValue; }
            set { SetAndNotify(ref directValue, value); }
        }

        public string PropertyValuePath
        {
            get { return propertyValuePath; }
            set { SetAndNotify(ref propertyValuePath, value); }
        }

        public string PropertyNamePath
        {
            get { return propertyNamePath; }
            set { SetAndNotify(ref propertyNamePath, value); }
        }

        public FontStyle PropertyFont
        {
            get { return propertyFont; }
            set { SetAndNotify(ref propertyFont, value); }
        }

        public bool Autoposition
        {
            get { return autoposition; }
            set { SetAndNotify(ref autoposition, value); }
        }

        public AnchorType AnchorType
        {
            get { return anchorType; }
            set { SetAndNotify(ref anchorType, value); }
        }

        public LinkedPropertyGroupType Group
        {
            get { return group; }
            set { SetAndNotify(ref group, value); }
        }

        public int Order
        {
            get { return order; }
            set { SetAndNotify(ref order, value); }
        }

        public bool ShowPropertyName
        {
            get { return showPropertyName; }
            set { SetAndNotify(ref showPropertyName, value); }
        }

        public bool LockPropertyValue
        {
            get { return lockPropertyValue; }
            set { SetAndNotify(ref lockPropertyValue, value); }
        }

        public LinkedPropertyDocumentItem(int id)
            : base(id)
        {
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.LinkedProperty;


        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new LinkedPropertyDocumentItem(document.GenItemId())
            {
                Document = document,
                Offset = Offset,
                Color = Color,
                DirectName = DirectName,
                DirectValue = DirectValue,
                PropertyValuePath = PropertyValuePath,
                PropertyNamePath = PropertyNamePath,
                PropertyFont = PropertyFont?.Clone(),
                UseDocumentFont = UseDocumentFont,
                Rotation = Rotation,
                Source = Source,
                Autoposition = Autoposition,
                AnchorType = AnchorType,
                Group = Group,
                Order = Order,
                ShowPropertyName = ShowPropertyName,
                LockPropertyValue = LockPropertyValue
            };
        }
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items
{
    /// <summary>How an area is filled: solid colour or a hatch pattern.</summary>
    public class FillStyle
    {
        private FillPattern pattern;
        private double hatchSpacingScale;
        private double hatchLineThickness;
        private double rotation;
        private Color color = Colors.White;
        private Color hatchBackColor = Colors.Transparent;

        public FillPattern Pattern { get { return pattern; } set { pattern = value; } }

        public double HatchSpacingScale { get { return hatchSpacingScale; } set { hatchSpacingScale = value; } }

        public double HatchLineThickness { get { return hatchLineThickness; } set { hatchLineThickness = value; } }

        public double Rotation { get { return rotation; } set { rotation = value; } }

        public Color Color { get { return color; } set { color = value; } }

        public Color HatchBackColor { get { return hatchBackColor; } set { hatchBackColor = value; } }

        public FillStyle Clone()
        {
            return new FillStyle
            {
                Pattern = Pattern,
                HatchSpacingScale = HatchSpacingScale,
                HatchLineThickness = HatchLineThickness,
                Rotation = Rotation,
                Color = Color,
                HatchBackColor = HatchBackColor
            };
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items
{
    /// <summary>The head of a leader or line end.</summary>
    public class ArrowStyle
    {
        private double length;
        private double fullLength;
        private double width;
        private ArrowHeadStyle headStyle;

        public double Length { get { return length; } set { length = value; } }

        public double FullLength { get { return fullLength; } set { fullLength = value; } }

        public double Width { get { return width; } set { width = value; } }

        public ArrowHeadStyle HeadStyle { get { return headStyle; } set { headStyle = value; } }

        public ArrowStyle Clone()
        {
            return new ArrowStyle
            {
                Length = Length,
                FullLength = FullLength,
                Width = Width,
                HeadStyle = HeadStyle
            };
        }
    }
}
