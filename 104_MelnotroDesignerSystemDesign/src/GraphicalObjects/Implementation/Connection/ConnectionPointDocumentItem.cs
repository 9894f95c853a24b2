/*
 * Models a connection point node in a drawing document: its position, direction, the item it is
 * pinned to and the connections attached to it by id, all kept in a private State object. Its role
 * as closed end, open end or junction is derived from the pin item and the number of connected
 * branches, and that role sets its drawn size and bounds. Designator text comes from its own
 * logical entry or from the mated entry of a pinned module entry, falling back to a generated
 * name. Linked property placement is handed to the designator behaviour registered in the
 * constructor. Callers keep the connection map current through AddConnection and RemoveConnection,
 * and moving the point marks attached visual lines for recalculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Infrastructure.Helpers;
using RT_SystemDesign.ECO;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    [DebuggerDisplay("ConnectionPoint Id:{Id} Parent:{Parent} PinItem:{PinItem.GetType().Name} ")]
    public class ConnectionPointDocumentItem : ConnectionDocumentItemBase, IRelativePositionProvider<LinkedPropertyDocumentItem, LinkedItemRelativePosition>, ILinkedPropertyBoundsProvider, ILogicalDataHolder
    {
        /// <summary>
        /// Groups the point's mutable data. Clone builds a new dictionary, so adding or removing
        /// connections on the copy leaves the original map alone, but the connection items and the
        /// pin item are shared references.
        /// </summary>
        private class State
        {
            /// <summary>
            /// Keyed by connection Id, so adding a connection whose id is already present replaces
            /// the entry rather than duplicating it.
            /// </summary>
            internal Dictionary<int, ConnectionDocumentItem> ConnectedConnections { get; set; } = new Dictionary<int, ConnectionDocumentItem>();

            internal Vector Direction { get; set; }

            internal DrawingDocumentItem PinItem { get; set; }

            internal Point Position { get; set; }

            internal State Clone()
            {
                return new State()
                {
                    Position = Position,
                    PinItem = PinItem,
                    ConnectedConnections = new Dictionary<int, ConnectionDocumentItem>(ConnectedConnections),
                    Direction = Direction
                };
            }
        }

        private State current;

        /// <summary>
        /// Used only when there is no logical object and GraphicConnectionHelper derives no entry
        /// type from the connected items.
        /// </summary>
        private EntryType entryType = EntryType.Horizontal;

        private ConnectionEntry logicalObject;

        private bool isEditing;

        /// <summary>
        /// Returned only when LogicalConnection is null; while a logical connection exists, a value
        /// written through the setter is stored here but not seen by the getter.
        /// </summary>
        private TSdConnectionType connectionType = TSdConnectionType.Overall;

        /// <summary>
        /// Kept in a field because the linked property bounds, relative position and reset calls
        /// below all delegate to it.
        /// </summary>
        private ConnectionMattedPartDesignatorBehaviour branchDesignatorBehaviour;

        public ConnectionPointDocumentItem(int id) : this(id, ConnectionDrawingItemTypes.Visual)
        {
        }

        /// <summary>
        /// The collider is registered only for visual points. The designator is added as an
        /// auto-positioned property source anchored at middle center, which is what the designator
        /// behaviour places and measures.
        /// </summary>
        public ConnectionPointDocumentItem(int id, ConnectionDrawingItemTypes connectionItemType) : base(id, connectionItemType)
        {
            current = new State();

            RegisterBehaviour(new GroupConfirmBehaviour(() => GraphicConnectionHelper.GetConnectionGroupId(this), ui => ui.AskConfirmationToDeleteConnection()));

            if (connectionItemType == ConnectionDrawingItemTypes.Visual)
            {
                RegisterBehaviour(ColliderBehaviourFactory.CreateColliderBehaviour(this));
            }
            RegisterBehaviour(new ConnectionSelectionBehavior());
            RegisterBehaviour(branchDesignatorBehaviour = new ConnectionMattedPartDesignatorBehaviour());
            RegisterBehaviour(new ConnectionPointDragDropBehaviour());
            PropertySources.Add(nameof(Designator),
                new PropertySettings(ExpressionHelper.GetFullPropertyName(() => Designator), true)
                {
                    Color = RenderingDefaults.ModuleEntry.DesignatorColor,
                        GroupType = LinkedPropertyGroupType.Designator,
                        Autoposition = true,
                        AnchorType = AnchorType.MiddleCenter
                });
        }

        /// <summary>
        /// Position is set after the chained constructor has created State; at this point there are
        /// no connected lines, so the setter invalidates nothing.
        /// </summary>
        public ConnectionPointDocumentItem(int id, Point position, ConnectionDrawingItemTypes connectionItemType) : this(id, connectionItemType)
        {
            Position = position;
        }

        /// <summary>
        /// A visual point takes its parent as its branch. Any other point needs exactly one
        /// connected branch: a junction with three branches, or a point with none, gets null.
        /// </summary>
        public override ConnectionDocumentItem BranchItem
        {
            get
            {
                if (ConnectionItemType == ConnectionDrawingItemTypes.Visual)
                {
                    return Parent as ConnectionDocumentItem;
                }
                if (ConnectedBranches.Count() == 1)
                {
                    return ConnectedBranches.Single();
                }
                return null;
            }
        }

        [ObservableProperty]
        public IEnumerable<ConnectionDocumentItem> ConnectedBranches => current.ConnectedConnections.Values.Where(connection => connection.IsBranch);

        /// <summary>
        /// Lazy iterator: the page check runs when enumeration starts, and while the point is off a
        /// page it yields nothing even if connections are registered.
        /// </summary>
        [ObservableProperty]
        public IEnumerable<DrawingDocumentItem> ConnectedItems
        {
            get
            {
                if (Page == null)
                    yield break;
                foreach (var item in current.ConnectedConnections.Values)
                {
                    yield return item;
                }
            }
        }

        [ObservableProperty]
        public IEnumerable<ConnectionDocumentItem> ConnectedLines => current.ConnectedConnections.Values.Where(connection => connection.IsVisualLine);

        public Point ConnectToPosition => GraphicConnectionHelper.ConnectTo(this, Page);

        [ObservableProperty]
        public string Designator
        {
            get
            {
                string designator = string.Empty;
                // The point's own logical entry takes priority; otherwise the mated entry of a
                // pinned module entry is used, and any other pin gives no entry.
                BaseEntry entry = LogicalObject != null ? logicalObject : (PinItem as ModuleEntryDocumentItem)?.LogicalObject?.MatedEntry;

                if (entry != null)
                {
                    var ownerDesignator = (entry.Owner != null) ? EntryHelper.GetOwnerDesignator(entry) : string.Empty;
                    // Connection entries use their own designator as is; any other entry is
                    // prefixed with its owner's designator text, or with nothing when it has no
                    // owner.
                    designator = entry is ConnectionEntry ? entry.Designator : $"{ownerDesignator}{entry.Designator}";
                }
                // An empty result falls back to a generated name; for example, id 7 gives "Point
                // 7".
                return !string.IsNullOrEmpty(designator) ? designator : $"Point {Id}";
            }
        }

        [ObservableProperty]
        public Vector Direction
        {
            get { return current.Direction; }
            set
            {
                current.Direction = value;
                OnPropertyChanged(() => Direction);
            }
        }

        public bool IsClosedEnd => PinItem is ModuleEntryDocumentItem;

        public bool IsEntry => IsClosedEnd || IsOpenEnd;

        [ObservableProperty]
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                isEditing = value;
                OnPropertyChanged(() => IsEditing);
            }
        }

        /// <summary>
        /// Counts only branches, not visual lines. A point with exactly two branches and no pin is
        /// neither a junction nor an entry.
        /// </summary>
        public bool IsJunction => ConnectedBranches.Count() > 2 || PinItem is ConnectionDocumentItem;

        /// <summary>
        /// Exactly one branch, nothing pinned, and not in the middle of editing or creating. The
        /// point stops counting as an open end while it is being dragged or drawn.
        /// </summary>
        public bool IsOpenEnd => ConnectedBranches.Count() == 1 && PinItem == null && IsEditing == false && IsCreating == false;

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.ConnectionPoint;

        /// <summary>
        /// A single snap point at the centre of the designator bounds; bounds at (10,20) of size
        /// 40x10 give (30,25).
        /// </summary>
        public override IEnumerable<Point> LinkedPropertySnapPoints
        {
            get
            {
                var bounds = GetLinkedPropertyBounds();
                return new Point[] { new Point(bounds.TopLeft.X + bounds.Width / 2, bounds.TopLeft.Y + bounds.Height / 2) };
            }
        }

        public Rect GetLinkedPropertyBounds() => branchDesignatorBehaviour.GetLinkedPropertyBounds();

        public LinkedItemRelativePosition GetRelativePosition(LinkedPropertyDocumentItem linkedProperty)
        => branchDesignatorBehaviour.GetRelativePosition(linkedProperty);

        public void ResetPosition(LinkedPropertyDocumentItem linkedPropertyDocumentItem)
        => branchDesignatorBehaviour.ResetPosition(linkedPropertyDocumentItem);

        public EntryType EntryType
        {
            get
            {
                // Priority order: the logical entry's type, then a type derived from the connected
                // items, then the stored field.
                return LogicalObject?.EntryType ?? GraphicConnectionHelper.GetEntryTypeByConnected(this) ?? entryType;
            }

            set
            {
                // The write goes to the logical object when one exists; a stored field value can
                // still be hidden by a type derived from the connected items.
                if (LogicalObject != null)
                {
                    LogicalObject.EntryType = value;
                }
                else
                {
                    entryType = value;
                }
            }
        }

        public TSdConnectionType ConnectionType
        {
            get
            {
                return LogicalConnection?.ConnectionType ?? connectionType;
            }

            set
            {
                connectionType = value;
            }
        }

        [ObservableProperty]
        public DrawingDocumentItem PinItem
        {
            get { return current.PinItem; }
            set
            {
                // CanPin accepts null, so clearing the pin is allowed; any type outside the
                // accepted list throws before state changes.
                if (!CanPin(value))
                    throw new InvalidOperationException($"{value.GetType()} can't be {nameof(PinItem)} of {nameof(ConnectionPointDocumentItem)}");
                current.PinItem = value;
                OnPropertyChanged(() => PinItem);
            }
        }

        [ObservableProperty]
        public Point Position
        {
            get { return current.Position; }
            set
            {
                // An equal position returns early, so there is no change notification and no line
                // invalidation.
                if (current.Position.Equals(value))
                    return;
                current.Position = value;
                OnPropertyChanged(() => Position);

                // Only visual lines get a new direction and geometry; branch connections are not
                // touched here.
                foreach (var connection in ConnectedLines)
                {
                    connection.InvalidateDirection();
                    connection.IsInvalidGeometry = true;
                }
            }
        }

        public void AddConnection(ConnectionDocumentItem connection)
        {
            current.ConnectedConnections[connection.Id] = connection;
        }

        public bool CanPin(DrawingDocumentItem item)
        {
            return item == null || item is ModuleEntryDocumentItem || item is PowerPortDocumentItem || item is ConnectionDocumentItem || item is ConnectionPointDocumentItem;
        }

        /// <summary>
        /// The copy gets a fresh id from the target document and starts with an empty connection
        /// map. Position is set twice, and the second write is a no-op through the equality check;
        /// the parent and pin references are shared with the source.
        /// </summary>
        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new ConnectionPointDocumentItem(document.GenItemId(), Position, ConnectionItemType)
            {
                Document = document,
                    Parent = Parent,
                    Direction = Direction,
                    PinItem = PinItem,
                    Position = Position
            };
        }

        public override Rect GetBounds()
        {
            // While the point is being created, the rectangle starts at Position rather than being
            // centred on it.
            if (IsCreating)
            {
                return new Rect(Position, EmptySize);
            }
            var size = GetMatedSize();
            var topLeft = Position;
            // Centres the box on the point; position (100,50) with size 10x6 gives top-left
            // (95,47).
            topLeft.Offset(-size.Width / 2, -size.Height / 2);
            return new Rect(topLeft, size);
        }

        /// <summary>
        /// Returns Vectors.Empty whatever lookFrom is.
        /// </summary>
        public Vector GetDirection(Point lookFrom) => Vectors.Empty;

        public Size GetMatedSize()
        {
            if (Page == null)
            {
                return EmptySize;
            }
            // Entry sizes apply only when the direction is one of the four axis vectors; an entry
            // with any other direction, including empty, falls through to the square junction
            // size.
            if (IsClosedEnd || IsOpenEnd)
            {
                if (Direction == Vectors.Left || Direction == Vectors.Right)
                {
                    return RenderingDefaults.ModuleEntry.HorizontalSize;
                }
                if (Direction == Vectors.Down || Direction == Vectors.Up)
                {
                    return RenderingDefaults.ModuleEntry.VerticalSize;
                }
            }
            var width = RenderingDefaults.Connection.JunctionSize;
            var height = RenderingDefaults.Connection.JunctionSize;
            return new Size(width, height);
        }

        /// <summary>
        /// Empty while off a page, because ConnectedItems yields nothing then.
        /// </summary>
        public override IEnumerable<ConnectionDocumentItemBase> GetNodes() => ConnectedItems.OfType<ConnectionDocumentItemBase>();

        /// <summary>
        /// Removes by id; an id that is not present leaves the map unchanged.
        /// </summary>
        public void RemoveConnection(ConnectionDocumentItem connection)
        {
            current.ConnectedConnections.Remove(connection.Id);
        }

        /// <summary>
        /// Toggles only the first linked property child and does nothing when there is none.
        /// </summary>
        public void ToggleDesignator()
        {
            var property = Children.OfType<LinkedPropertyDocumentItem>().FirstOrDefault();
            if (property != null)
                property.IsVisible = !property.IsVisible;
        }

        public override string ToString()
        {
            return $"{Id} {ConnectionItemType} ({Position.X:N1},{Position.Y:N1}) Branches : {string.Join(",", ConnectedBranches.Select(c => c.Id))}  Visuals : {string.Join(",", ConnectedLines.Select(c => c.Id))}) PinItem:{PinItem}";
        }

        public void SetRelativePosition(LinkedPropertyDocumentItem item, LinkedItemRelativePosition position) => item.SetPosition(position);
        /// <summary>
        /// Every linked property accepts a relative position from this point.
        /// </summary>
        public bool CanApplyRelativePosition(LinkedPropertyDocumentItem item) => true;

        /// <summary>
        /// The setter casts, so a logical object that is not a ConnectionEntry throws, while null
        /// is accepted.
        /// </summary>
        BaseLogicalObject ILogicalDataHolder.LogicalObject
        {
            get { return LogicalObject; }
            set { LogicalObject = (ConnectionEntry) value; }
        }

        /// <summary>
        /// Setting this changes where EntryType reads and writes, and which entry Designator shows.
        /// </summary>
        public ConnectionEntry LogicalObject
        {
            get { return logicalObject; }
            set { logicalObject = value; }
        }
    }
}
