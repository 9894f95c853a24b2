/*
 * Represents a module entry docked to one side of its parent item and placed by an offset from a
 * corner of the parent's bounds. Its geometry is derived each time it is needed: Location from the
 * parent bounds and Offset, Size from the docked side, and the pin and dock points from these on
 * each read or on InvalidateVisual. EntryType and IsSystem forward to the attached ModuleEntry
 * logical object when one is set, and otherwise fall back to local fields. The drag-drop behaviour
 * held in a field decides the open or closed look during a drop. Validation rules check Offset and
 * require Parent to be set.
 */
using System.Collections.Generic;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.ModuleEntries;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using LineStyle = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle;
using Rt_SystemDesign;
using Melnotro.Infrastructure.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using FillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public sealed class ModuleEntryDocumentItem : ItemsHostDrawingDocumentItem, ILogicalDataHolder
    {
        /// <summary>
        /// Recomputed on every EntryPinPoint read, so the field is only a scratch value.
        /// </summary>
        private Point entryPinPoint;
        private Dock dockedToModuleSide;
        /// <summary>
        /// LinkedPropertySnapPoints reads this field without recalculating, so it holds whatever
        /// the last DockParentPoint read or InvalidateVisual produced.
        /// </summary>
        private Point dockParentPoint;
        private FillStyle fillStyle;
        private LineStyle lineStyle;
        private ModuleEntry logicalObject;
        private Vector offset;
        private ModuleEntryDragDropBehavior dragDropBehavior;
        /// <summary>
        /// Used only while LogicalObject is null; the value is not copied into a logical object
        /// attached later.
        /// </summary>
        private EntryType entryType;
        private bool isSystem;

        public ModuleEntryDocumentItem(int id)
            : base(id)
        {
            // Validation rules are added before the behaviours and property sources.
            RegisterValidations();

            RegisterBehaviour(new DelayBehaviour());
            RegisterBehaviour(new ModuleEntryPropertyPositionBehavior());
            RegisterBehaviour(ColliderBehaviourFactory.CreateColliderBehaviour(this));
            RegisterBehaviour(dragDropBehavior = new ModuleEntryDragDropBehavior());

            RegisterPropertySources();
        }

        public Point EntryPinPoint
        {
            get
            {
                CalculateEntryPinPoint();
                return entryPinPoint;
            }
        }

        public EntryType EntryType
        {
            get { return LogicalObject?.EntryType ?? entryType; }
            set
            {
                if (LogicalObject != null)
                    LogicalObject.EntryType = value;
                else entryType = value;
                OnPropertyChanged(nameof(EntryType));
            }
        }

        [ObservableProperty]
        public string Designator
        {
            // Requires LogicalObject to be set. The setter writes DefinedDesignator while the
            // getter reads Designator, so a read need not echo the last write.
            get { return LogicalObject.Designator; }
            set { LogicalObject.DefinedDesignator = value; }
        }

        public Dock DockedToModuleSide
        {
            get { return dockedToModuleSide; }
            set { this.SetAndNotify(ref dockedToModuleSide, value); }
        }

        public Point DockParentPoint
        {
            get
            {
                CalculateDockParentPoint();
                return dockParentPoint;
            }
        }

        [ObservableProperty]
        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { this.SetAndNotify(ref fillStyle, value); }
        }

        public bool IsEntryClose
        {
            get
            {
                // During a drop, the visual drop result decides; otherwise the entry is closed
                // only when a logical object exists and is connected.
                if (dragDropBehavior.IsBeginDropping)
                    return dragDropBehavior.IsVisualDropped;
                return LogicalObject != null && EntryHelper.IsConnected(LogicalObject);
            }
        }

        public bool IsSystem
        {
            get { return LogicalObject?.IsSystem ?? isSystem; }
            set
            {
                if (LogicalObject != null)
                    LogicalObject.IsSystem = value;
                else isSystem = value;
                OnPropertyChanged(nameof(IsSystem));
            }
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.ModuleEntry;

        [ObservableProperty]
        public LineStyle LineStyle
        {
            get
            {
                ActualizeLineStyle(lineStyle);
                return lineStyle;
            }
            set { this.SetAndNotify(ref lineStyle, value); }
        }

        /// <summary>
        /// Read directly from the field, without calling CalculateDockParentPoint.
        /// </summary>
        public override IEnumerable<Point> LinkedPropertySnapPoints => new[] { dockParentPoint };

        public Point Location
        {
            get
            {
                // Without a parent, default(Rect) puts the anchor at the origin. Bottom and Right
                // measure from the bottom-right corner; Top and Left measure from the top-left.
                // For example, a parent at (0,0,200,100) docked Right with offset (0,-40) gives
                // (200,60).
                var parentBounds = Parent?.GetBounds() ?? default(Rect);
                return DockedToModuleSide == Dock.Bottom || DockedToModuleSide == Dock.Right
                    ? parentBounds.BottomRight + offset
                    : parentBounds.TopLeft + offset;
            }
        }

        public ModuleEntry LogicalObject
        {
            get { return logicalObject; }
            set { logicalObject = value; }
        }

        public Vector Offset
        {
            get { return offset; }
            set { this.SetAndNotify(ref offset, value); }
        }

        public string PartDesignators => ComponentHelper.GetComponentsDesignators(Parts);

        public IEnumerable<Component> Parts => EntryHelper.GetParts(LogicalObject);

        /// <summary>
        /// Left and Right use the horizontal size; Top, Bottom and any other side use the vertical
        /// size.
        /// </summary>
        public Size Size => DockedToModuleSide == Dock.Left || DockedToModuleSide == Dock.Right
            ? RenderingDefaults.ModuleEntry.HorizontalSize
            : RenderingDefaults.ModuleEntry.VerticalSize;

        BaseLogicalObject ILogicalDataHolder.LogicalObject
        {
            get { return LogicalObject; }
            // Assigning any logical object that is not a ModuleEntry throws InvalidCastException
            // through the cast.
            set { LogicalObject = (ModuleEntry)value; }
        }

        public bool IsVisualAccepted => dragDropBehavior.IsVisualAccepted;

        public bool IsVisualEntered => dragDropBehavior.IsVisualEntered;

        /// <summary>
        /// The clone gets a new id but no logical object, so EntryType and IsSystem fall back to
        /// defaults. The LineStyle getter actualises the style before it is cloned.
        /// </summary>
        public override DrawingDocumentItem CloneToDocument(
            DrawingDocument document) =>
            new ModuleEntryDocumentItem(document.GenItemId())
            {
                Document = document,
                Offset = Offset,
                DockedToModuleSide = DockedToModuleSide,
                LineStyle = LineStyle.Clone(),
                FillStyle = FillStyle.Clone(),
                Parent = Parent
            };

        public override Rect GetBounds() => new Rect(Location, Size);

        /// <summary>
        /// Grows the bounds on the docked side by the open-end margin plus the marker size. For Top
        /// and Left, the top-left corner moves outward by that amount; for Bottom and Right, the
        /// rectangle extends from the same corner.
        /// </summary>
        public Rect GetBoundsWithOpenEnd()
        {
            double width;
            double height;
            var sizeOptions = RenderingDefaults.ModuleEntry.OpenEnd;
            var bounds = GetBounds();
            if (DockedToModuleSide == Dock.Bottom || DockedToModuleSide == Dock.Top)
            {
                width = Size.Width;
                height = Size.Height + sizeOptions.Marging + sizeOptions.Size.Height;
            }
            else
            {
                width = Size.Width + sizeOptions.Marging + sizeOptions.Size.Width;
                height = Size.Height;
            }

            var topleft = bounds.TopLeft;
            if (DockedToModuleSide == Dock.Top)
            {
                topleft.Offset(0, -sizeOptions.Marging - sizeOptions.Size.Height);
            }
            if (DockedToModuleSide == Dock.Left)
            {
                topleft.Offset(-sizeOptions.Marging - sizeOptions.Size.Width, 0);
            }
            return new Rect(topleft, new Size(width, height));
        }

        public Vector GetDirection(Point lookFrom)
        {
            // The result depends only on the docked side; any side other than the four edges gives
            // an empty vector.
            switch (dockedToModuleSide)
            {
                case Dock.Bottom:
                    return Vectors.Up;
                case Dock.Left:
                    return Vectors.Left;
                case Dock.Top:
                    return Vectors.Down;
                case Dock.Right:
                    return Vectors.Right;
                default:
                    return Vectors.Empty;
            }
        }

        public Point? GetObservablePoint(Point lookFrom) => EntryPinPoint;

        /// <summary>
        /// The dock and pin points are refreshed before the linked property children are
        /// invalidated, so the children see current positions; validation runs last.
        /// </summary>
        public override void InvalidateVisual()
        {
            CalculateDockParentPoint();
            CalculateEntryPinPoint();
            InvalidateChildren(DrawingDocumentItemType.LinkedProperty);
            this.NotifyPropertyChanged(() => Location);
            Validate();
        }

        /// <summary>
        /// Places the pin at the centre of the open-end marker beyond the entry on the docked side.
        /// For example, Right with Size (20,10), margin 4 and marker width 8 gives an offset of
        /// (28,5) from the top-left.
        /// </summary>
        private void CalculateEntryPinPoint()
        {
            var tempRect = GetBounds();
            entryPinPoint = tempRect.TopLeft;
            double x = 0;
            double y = 0;
            switch (DockedToModuleSide)
            {
                case Dock.Right:
                    x = Size.Width + RenderingDefaults.ModuleEntry.OpenEnd.Marging +
                        RenderingDefaults.ModuleEntry.OpenEnd.Size.Width / 2;
                    y = Size.Height / 2f;
                    break;
                case Dock.Left:
                    x = -RenderingDefaults.ModuleEntry.OpenEnd.Marging -
                        RenderingDefaults.ModuleEntry.OpenEnd.Size.Width / 2;
                    y = Size.Height / 2f;
                    break;
                case Dock.Top:
                    // Starts from the bottom-left, so the negative y first climbs the full height
                    // and then continues past the margin to the marker centre.
                    entryPinPoint = tempRect.BottomLeft;
                    x = Size.Width / 2f;
                    y = -Size.Height - RenderingDefaults.ModuleEntry.OpenEnd.Marging -
                        RenderingDefaults.ModuleEntry.OpenEnd.Size.Height / 2;
                    break;
                case Dock.Bottom:
                    x = Size.Width / 2f;
                    y = Size.Height + RenderingDefaults.ModuleEntry.OpenEnd.Marging +
                        RenderingDefaults.ModuleEntry.OpenEnd.Size.Height / 2;
                    break;
            }

            entryPinPoint.Offset(x, y);
        }

        /// <summary>
        /// Yields the midpoint of the edge opposite the docked side: the right edge for Left, the
        /// left edge for Right, the bottom for Top and the top for Bottom. Any other side leaves
        /// the top-left corner.
        /// </summary>
        private void CalculateDockParentPoint()
        {
            dockParentPoint = GetBounds().TopLeft;
            switch (DockedToModuleSide)
            {
                case Dock.Left:
                    dockParentPoint.Offset(Size.Width, Size.Height / 2d);
                    break;
                case Dock.Right:
                    dockParentPoint.Offset(0, Size.Height / 2d);
                    break;
                case Dock.Top:
                    dockParentPoint.Offset(Size.Width / 2d, Size.Height);
                    break;
                case Dock.Bottom:
                    dockParentPoint.Offset(Size.Width / 2d, 0);
                    break;
            }
        }

        protected override void RegisterPropertySources()
        {
            // Exposes Designator as a linked property drawn in the designator colour and group.
            PropertySources.Add(nameof(Designator), new PropertySettings(ExpressionHelper.GetFullPropertyName(() => Designator), true)
            {
                Color = RenderingDefaults.ModuleEntry.DesignatorColor,
                GroupType = LinkedPropertyGroupType.Designator
            });
        }

        private void RegisterValidations()
        {
            Rules.Add(new Validations.Rules.NeighborhoodIntersectionsRule(nameof(Offset),
                DrawingDocumentItemType.ModuleEntry));
            Rules.Add(new Validations.Rules.EntryVertexRestrictionRule(nameof(Offset)));
            // Fails validation when the entry has no parent, since Location and bounds depend on
            // the parent's rectangle.
            Rules.Add(new Validations.DelegateRule<DrawingDocumentItem>(nameof(Parent), "Parent is null or empty",
                item => item.Parent != null));
        }
    }
}
