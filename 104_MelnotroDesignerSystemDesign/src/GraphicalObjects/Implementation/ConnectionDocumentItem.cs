/*
 * Represents a connection line segment in a drawing document that joins two connection points. Its
 * kind, either a visual line or a branch, comes from the drawing type given to the constructor.
 * The endpoint setters keep each point's connection list in step with this item and mark the
 * cached direction stale, so LineDirection is recomputed from the two positions only on the next
 * read. A branch item holds selection and path-editing state, and its non-branch children read
 * their selection and parent-editing flags from it through BranchItem. Collision bounds come from
 * path obstacles while a branch edits points; otherwise they come from the child segments or from
 * the segment itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using RT_SystemDesign;
using ECO = RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    [System.Diagnostics.DebuggerDisplay("Connection Id:{Id} Parent:{Parent} Type:{ConnectionItemType}")]
    public class ConnectionDocumentItem : Connection.ConnectionDocumentItemBase
    {
        /// <summary>
        /// A value type, so the assignment in CloneToDocument copies its fields, but the PathPoints
        /// and PathBounds arrays stay shared between the original and the clone.
        /// </summary>
        private ConnectionBranchState branchState;
        private Connection.ConnectionPointDocumentItem point1;
        private Connection.ConnectionPointDocumentItem point2;
        /// <summary>
        /// Cached result of LineDirection, meaningful only while isDirectionInvalid is false.
        /// </summary>
        private Vector lastDirection;
        private bool isDirectionInvalid;

        public ConnectionDocumentItem(int id)
            : this(id, Connection.ConnectionDrawingItemTypes.Visual) { }

        public ConnectionDocumentItem(
            int id, Connection.ConnectionDrawingItemTypes connectionDrawingType)
            : base(id, connectionDrawingType)
        {
            VisualPointTolerance = RenderingDefaults.Connection.DefaultVisualPointTolerance;
            RegisterBehaviour(new Behaviours.SelectableBehaviour());
            // The lambdas defer the group id lookup and the delete confirmation prompt until the
            // behaviour invokes them.
            RegisterBehaviour(new GroupConfirmBehaviour(() => Connection.GraphicConnectionHelper.GetConnectionGroupId(this),
                                                        ui => ui.AskConfirmationToDeleteConnection()));
            // Every drawing type gets one collider behaviour.
            RegisterBehaviour(ColliderBehaviourFactory.CreateColliderBehaviour(this));
            RegisterBehaviour(new Behaviours.ConnectionSelectionBehavior());
            RegisterBehaviour(new Behaviours.Connection.ConnectionDragDropHostBehaviour());
            // Starting stale forces the first LineDirection read to compute from the endpoints
            // instead of returning a zero vector.
            isDirectionInvalid = true;
            point1 = null;
            point2 = null;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so every behaviour is registered before
        /// IsCreating is set.
        /// </summary>
        public ConnectionDocumentItem(int id, Connection.ConnectionDrawingItemTypes connectionDrawingType,
            bool isCreatingNew) : this(id, connectionDrawingType) => IsCreating = isCreatingNew;

        public Rect Bounds
        {
            get
            {
                // When the line counts as horizontal within VisualPointTolerance, both ends use
                // FirstPosition.Y and the box is flattened. For example, first (0,10) and second
                // (100,11) give a box from (0,10) to (100,10) with zero height.
                if (IsLineHorizontal)
                {
                    return new Behaviours.Collision.Bounds(FirstPosition.X, FirstPosition.Y,
                        SecondPosition.X, FirstPosition.Y).BoundBox;
                }
                if (IsLineVertical)
                {
                    return new Behaviours.Collision.Bounds(FirstPosition.X, FirstPosition.Y, FirstPosition.X,
                        SecondPosition.Y).BoundBox;
                }
                return new Behaviours.Collision.Bounds(FirstPosition.X, FirstPosition.Y, SecondPosition.X,
                    SecondPosition.Y).BoundBox;
            }
        }

        /// <summary>
        /// A branch is its own branch item; a segment uses its parent, and gets null when the
        /// parent is not a ConnectionDocumentItem.
        /// </summary>
        public override ConnectionDocumentItem BranchItem => IsBranch
            ? this
            : Parent as ConnectionDocumentItem;

        public IEnumerable<LogicalObjects.Implementation.Connections.ConnectionEntry> ConnectionEntries
        {
            get
            {
                var logicalConnection = Connection.GraphicConnectionHelper.GetLogicalConnection(this);
                // Returns null rather than an empty sequence when no logical connection is found,
                // so callers must check for null.
                return logicalConnection == null
                    ? null
                    : LogicalObjects.Helpers.ConnectionHelper.GetConnectionEntries(logicalConnection);
            }
        }

        public IEnumerable<Connection.ConnectionPointDocumentItem> ConnectionPoints => GetConnectionPoints();

        public Connection.ConnectionPointDocumentItem FirstPoint
        {
            get { return point1; }
            set
            {
                // Skipping an unchanged value avoids removing and re-adding the same registration
                // on the point.
                if (point1 == value) return;
                // The old point is detached before the field is replaced, so it no longer lists
                // this connection.
                point1?.RemoveConnection(this);
                point1 = value;
                point1?.AddConnection(this);
                InvalidateDirection();
            }
        }

        /// <summary>
        /// The first point's type wins; the second point's type is used only when the first point
        /// is missing, and ECO_UNDEFINED when both are missing.
        /// </summary>
        public ECO.TSdConnectionType ConnectionType => FirstPoint?.ConnectionType ??
                                                       SecondPoint?.ConnectionType ??
                                                       ECO.TSdConnectionType.ECO_UNDEFINED;

        public Connection.ConnectionPointDocumentItem SecondPoint
        {
            get { return point2; }
            set
            {
                if (point2 == value) return;
                point2?.RemoveConnection(this);
                point2 = value;
                point2?.AddConnection(this);
                InvalidateDirection();
            }
        }

        /// <summary>
        /// A missing endpoint reads as EmptyPoint, so geometry that depends on positions still
        /// yields a value with one end unset.
        /// </summary>
        public Point SecondPosition => SecondPoint?.ConnectToPosition ?? EmptyPoint;

        public Point FirstPosition => FirstPoint?.ConnectToPosition ?? EmptyPoint;

        public bool IsBranch => ConnectionItemType == Connection.ConnectionDrawingItemTypes.Branch;

        public bool IsVisualLine => ConnectionItemType == Connection.ConnectionDrawingItemTypes.Visual;

        /// <summary>
        /// True while the item is being created or while this item's own branch state is editing
        /// points; a parent's editing state is not included.
        /// </summary>
        public bool IsEditing => IsCreating || branchState.IsEditingPoints;

        [ObservableProperty]
        public bool IsError
        {
            get { return isError; }
            set
            {
                // Notifies only on a real change, unlike IsInvalidGeometry, which notifies on
                // every assignment.
                if (IsError == value) return;
                isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        bool isError;

        bool isInvalidGeometry = false;

        [ObservableProperty]
        public bool IsInvalidGeometry
        {
            get { return isInvalidGeometry; }
            set
            {
                isInvalidGeometry = value;
                this.OnPropertyChanged(() => IsInvalidGeometry);
            }
        }

        public bool IsEditingPoints
        {
            get { return branchState.IsEditingPoints; }
            set { branchState.IsEditingPoints = value; }
        }

        [ObservableProperty]
        public CornerPointItem[] PathPoints
        {
            get { return branchState.PathPoints; }
            set
            {
                branchState.PathPoints = value;
                // Clearing the path also clears the obstacles to an empty array, so
                // GetCollisionBounds then yields nothing for an editing branch.
                if (branchState.PathPoints == null)
                {
                    branchState.PathBounds = CollectionHelper.Empty<Rect>();
                }
                else
                {
                    var points = value.Select(c => c.Position).ToArray();
                    // Obstacles are rebuilt from the corner positions on every assignment, so
                    // PathBounds always matches the last PathPoints value set.
                    branchState.PathBounds = Connection.GraphicConnectionHelper.GetPathObstacles(points)
                        .ToArray();
                }
                OnPropertyChanged("PathPoints");
            }
        }

        public bool IsParentEditing => BranchItem?.IsEditingPoints ?? false;

        public bool IsLineHorizontal => LineDirection.IsHorizontal(VisualPointTolerance);

        public bool IsLineVertical => LineDirection.IsVertical(VisualPointTolerance);

        public bool IsLineZero => LineDirection.IsZero(VisualPointTolerance);

        bool isSelected;

        public override bool IsSelected
        {
            get
            {
                // Only a branch stores the flag; a segment reports its branch's selection, and
                // false when it has no branch.
                if (IsBranch) return isSelected;
                var parent = BranchItem;
                return parent != null && parent.IsSelected;
            }
            set
            {
                // Setting selection on a non-branch segment is ignored.
                if (!IsBranch)
                {
                    return;
                }
                isSelected = value;
                // Each child is told to re-read IsSelected, because a child derives its value from
                // this branch.
                foreach (DrawingDocumentItem child in Children)
                 child.NotifyPropertyChanged(() => IsSelected);
                // Both endpoints must be set before a branch is selected, since they are
                // dereferenced without a check.
                FirstPoint.IsSelected = value;
                SecondPoint.IsSelected = value;
                this.OnPropertyChanged(() => IsSelected);
            }
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Connection;

        public Vector LineDirection
        {
            get
            {
                if (isDirectionInvalid)
                {
                    var start = FirstPosition;
                    var end = SecondPosition;
                    // The vector runs from SecondPosition toward FirstPosition; first (10,0) and
                    // second (0,0) give (10,0) before normalisation.
                    lastDirection = (start - end).ToOrthoNormalized(VisualPointTolerance);
                    isDirectionInvalid = false;
                }
                return lastDirection;
            }
        }

        public double VisualPointTolerance { get; }

        public override DrawingDocumentItem CloneToDocument(
            DrawingDocument document)
        {
            // The clone gets a fresh id but the same parent and endpoints; the endpoint setters
            // register the clone with those points as well.
            return new ConnectionDocumentItem(document.GenItemId(), ConnectionItemType)
            {
                Document = document,
                Parent = Parent,
                LineStyle = LineStyle.Clone(),
                branchState = branchState,
                FirstPoint = FirstPoint,
                SecondPoint = SecondPoint
            };
        }

        /// <summary>
        /// FirstPoint must be set. With no second point, the result is a zero-size rectangle at the
        /// first point.
        /// </summary>
        public override Rect GetBounds() => new Rect(FirstPoint.ConnectToPosition,
            SecondPoint == null ? FirstPoint.ConnectToPosition : SecondPoint.ConnectToPosition);

        public Connection.ConnectionPointDocumentItem GetIntersectionPoint(ConnectionDocumentItem item)
        {
            // The first point is checked first, so if both endpoints are shared, FirstPoint is
            // returned; null means no shared point.
            if (item.FirstPoint == FirstPoint || item.SecondPoint == FirstPoint)
                return FirstPoint;
            if (item.FirstPoint == SecondPoint || item.SecondPoint == SecondPoint)
                return SecondPoint;
            return null;
        }

        public IEnumerable<Rect> GetCollisionBounds()
        {
            // An editing branch reports only its path obstacles. PathBounds is still null until
            // PathPoints has been assigned once.
            if (IsEditingPoints && IsBranch)
            {
                if (branchState.PathBounds == null)
                    yield break;
                foreach (var b in branchState.PathBounds)
                    yield return b;
                yield break;
            }
            if (IsBranch)
            {
                foreach (var item in Children.OfType<ConnectionDocumentItem>())
                    yield return item.GetBounds();
            }
            // A segment reports its own bounds only while its branch is not editing, so during
            // editing only the branch's path obstacles count.
            if (!IsBranch && !IsParentEditing)
                yield return GetBounds();
        }

        public override IEnumerable<Connection.ConnectionDocumentItemBase> GetNodes()
        {
            // Null endpoints are yielded as well, so callers must skip them.
            yield return point1;
            yield return point2;
        }

        protected override void OnPageChanged(
            DrawingDocumentPage oldPage, DrawingDocumentPage newPage)
        {
            // Leaving the page only unregisters from both points; the fields are kept, so
            // FirstPoint and SecondPoint still return them.
            if (newPage == null)
            {
                point1?.RemoveConnection(this);
                point2?.RemoveConnection(this);
            }
        }

        /// <summary>
        /// Must be called when an endpoint moves without being reassigned, because the setters only
        /// detect reassignment.
        /// </summary>
        public void InvalidateDirection() => isDirectionInvalid = true;

        public override void InvalidateVisual()
        {
            base.InvalidateVisual();
            // Runs after the base invalidation and raises a change notification on every call.
            IsInvalidGeometry = true;
        }

        private IEnumerable<Connection.ConnectionPointDocumentItem> GetConnectionPoints()
        {
            yield return point1;
            yield return point2;
        }

        public override string ToString()
        {
            return string.Format("{0}Line connect {1}:{2}----{3}:{4} EditingPoints:{5} Editing:{6} ParentEditing :{7}",
                ConnectionItemType,
                FirstPoint?.ConnectionItemType, FirstPoint?.Id,
                SecondPoint?.ConnectionItemType, SecondPoint?.Id,
                IsEditingPoints, IsEditing, IsParentEditing);
        }

        /// <summary>
        /// Editing state that only branch items use for path editing and collision.
        /// </summary>
        private struct ConnectionBranchState
        {
            internal CornerPointItem[] PathPoints;
            internal Rect[] PathBounds;
            internal bool IsEditingPoints;
        }
    }
}
