using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using LogicalPowerPort = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PowerPort;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    /// <summary>The outline as a closed list of segments: each segment ends where the next begins.</summary>
    public partial class RegionDocumentItem
    {
        public int NodesCount => Segments.Count;

        public DrawingPolySegment LastSegment => Segments.LastOrDefault();

        /// <summary>The segment at the index, or null when the index is outside the outline.</summary>
        public DrawingPolySegment GetSegmentByIndex(int index) => index >= 0 && index < Segments.Count ? Segments[index] : null;

        public int GetIndexBySegment(DrawingPolySegment segment) => Segments.IndexOf(segment);

        /// <summary>The segment before the index; the outline is closed, so the first one's previous is the last.</summary>
        public DrawingPolySegment GetPreviousSegmentForIndex(int index)
            => Segments.Count == 0 ? null : Segments[(index - 1 + Segments.Count) % Segments.Count];

        public DrawingPolySegment GetNextSegmentForIndex(int index)
            => Segments.Count == 0 ? null : Segments[(index + 1) % Segments.Count];

        public void AddSegment(DrawingPolySegment segment)
        {
            Segments.Add(segment);
            NotifySegmentsChanged();
        }

        public void RemoveSegment(DrawingPolySegment segment)
        {
            if (Segments.Remove(segment))
                NotifySegmentsChanged();
        }

        /// <summary>Puts <paramref name="segment"/> right after <paramref name="previous"/> (at the start when it is not in the outline).</summary>
        public void InsertAfter(DrawingPolySegment segment, DrawingPolySegment previous)
        {
            Segments.Insert(Segments.IndexOf(previous) + 1, segment);
            NotifySegmentsChanged();
        }

        public void NotifySegmentsChanged() => OnPropertyChanged(nameof(Segments));

        /// <summary>The segments an editor is changing (none when both are null); their changes are announced as segment changes.</summary>
        public DrawingPolySegment[] EditedSegments { get; private set; } = new DrawingPolySegment[0];

        public void SubscribeOnSegments(DrawingPolySegment firstSegment, DrawingPolySegment secondSegment)
        {
            EditedSegments = new[] { firstSegment, secondSegment }.Where(s => s != null).ToArray();
            NotifySegmentsChanged();
        }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public partial class ModuleDocumentItem : ILogicalDataHolder
    {
        public Module LogicalObject { get; set; }

        BaseLogicalObject ILogicalDataHolder.LogicalObject
        {
            get => LogicalObject;
            set => LogicalObject = (Module)value;
        }

        /// <summary>The corner of <see cref="Rect"/> the module rotates about (0 top-left, clockwise), or null when none is set.</summary>
        public Point? GetRotationPoint()
        {
            if (!RotationPointIndex.HasValue)
                return null;
            switch (((RotationPointIndex.Value % 4) + 4) % 4)
            {
                case 0: return Rect.TopLeft;
                case 1: return Rect.TopRight;
                case 2: return Rect.BottomRight;
                default: return Rect.BottomLeft;
            }
        }
    }

    public partial class PowerPortDocumentItem : ILogicalDataHolder
    {
        public LogicalPowerPort LogicalObject { get; set; }

        BaseLogicalObject ILogicalDataHolder.LogicalObject
        {
            get => LogicalObject;
            set => LogicalObject = (LogicalPowerPort)value;
        }

        /// <summary>The point connections attach to: the middle of the bottom edge, turned with the symbol; null while it has no size.</summary>
        public Point? ObservablePoint
        {
            get
            {
                if (Rect.IsEmpty || Rect.Width <= 0 && Rect.Height <= 0)
                    return null;
                var center = new Point(Rect.X + Rect.Width / 2, Rect.Y + Rect.Height / 2);
                switch (Rotation)
                {
                    case OrthogonalRotation.Ccw90: return new Point(Rect.Right, center.Y);
                    case OrthogonalRotation.Ccw180: return new Point(center.X, Rect.Top);
                    case OrthogonalRotation.Ccw270: return new Point(Rect.Left, center.Y);
                    default: return new Point(center.X, Rect.Bottom);
                }
            }
        }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    public partial class ArcDocumentItem : IArcFigure
    {
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    public partial class PictureDocumentItem
    {
        /// <summary>True while the picture is being placed by its creation tool.</summary>
        public bool InCreation { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note
{
    public partial class NoteDocumentItem
    {
        private bool selected;
        private NoteElementItem selectedElement;

        /// <summary>True while the note is selected; its <see cref="SelectedElement"/> is then drawn highlighted.</summary>
        public bool Selected
        {
            get { return selected; }
            set { SetAndNotify(ref selected, value); }
        }

        public NoteElementItem SelectedElement
        {
            get { return selectedElement; }
            set { SetAndNotify(ref selectedElement, value); }
        }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public partial class ModuleDocumentItem
    {
        /// <summary>The path of the module's source project (from its logical module), or null when it has none.</summary>
        public string Source => LogicalObject?.Source?.SourceProject;
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    // Names under which callers read the linked property groups.

    public static class LinkedItemGroup
    {
        public const LinkedPropertyGroupType Designator = LinkedPropertyGroupType.Designator;
    }

    public static class ModulePropertyGroup
    {
        public const LinkedPropertyGroupType Refdes = LinkedPropertyGroupType.Designator;
    }

    public static class DocumentItemPropertyGroup
    {
        /// <summary>Labels outside the designator and parameter groups.</summary>
        public const LinkedPropertyGroupType Planning = LinkedPropertyGroupType.Other;
    }

    public static class GroupType
    {
        public const LinkedPropertyGroupType NotInGroup = LinkedPropertyGroupType.Other;
    }
}
