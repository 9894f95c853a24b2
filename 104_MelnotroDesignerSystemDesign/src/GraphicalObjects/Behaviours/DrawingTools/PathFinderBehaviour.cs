/*
 * Drives an OrthogonalLinePath while a connection line is drawn. Clicks add stop points, the first
 * and last targets can be moved, and the corner points it produces are copied onto connection
 * items. The path creator is built once from the page grid size, the sheet's top-left margin as
 * grid origin, and the sheet size. Obstacles come from an MEF-imported collision service through
 * GraphicConnectionHelper, which excludes the segments and point set by
 * SetEditingItemToIgnoreObstacles. AddStopPoint reruns UpdateObstacles whenever it changes the
 * targets.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.DrawingTools
{
    public class PathFinderBehaviour : DrawingToolBehaviour
    {
        #region private fields

        private readonly DrawingToolContext context;
        private readonly DrawingDocumentPage page;
        private ConnectionDocumentItem[] segments;

        [Import]
        private ICollisionService collisionService;
        private ConnectionPointDocumentItem point;
        /// <summary>
        /// Distance within which two points count as the same position, or as lying on one
        /// horizontal or vertical line. The path creator also receives it.
        /// </summary>
        private const double VisualPointTolerance = 1.0;

        #endregion private fields

        #region constructors and destructors

        public PathFinderBehaviour(DrawingToolContext context, DrawingDocumentPage page)
        {
            this.context = context;
            this.page = page;

            double gridSteap = page.Document.DocumentOptions.GridSize;
            // Grid origin is the sheet's top-left margin, so grid steps start inside the margin
            // and not at the page corner.
            Point origin = new Point(page.SheetProperties.Margin.Left, page.SheetProperties.Margin.Top);

            this.PathCreator = new OrthogonalLinePath(
                VisualPointTolerance, gridSteap, origin, this.page.SheetProperties.Size.Width, page.SheetProperties.Size.Height, null);
        }

        #endregion constructors and destructors

        #region public properties

        /// <summary>
        /// Gets the value indicating that line has own pass through start and end targets.
        /// </summary>
        public bool HasPath => this.PathCreator.HasPath || this.PathCreator.Targets.Count <= 1;

        /// <summary>
        /// Gets the value indicating that current path has pass through obstacles.
        /// </summary>
        public bool HasPathThroughObstacles => this.PathCreator.HasPathThroughObstacles;

        /// <summary>
        /// Gets or sets the value indicating that end point obstacle will be ignored in generating path.
        /// </summary>
        public bool IgnoreEndPointObstacle
        {
            get { return this.PathCreator.IgnoreEndPointObstacle; }
            set { this.PathCreator.IgnoreEndPointObstacle = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating that start point obstacle will be ignored in generating path.
        /// </summary>
        public bool IgnoreStartPointObstacle
        {
            get { return this.PathCreator.IgnoreStartPointObstacle; }
            set { this.PathCreator.IgnoreStartPointObstacle = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating that all obstacles in constructing path will be ignored.
        /// </summary>
        public bool IgnoreObstacles
        {
            get { return this.PathCreator.IgnoreObstacles; }
            set { this.PathCreator.IgnoreObstacles = value; }
        }

        /// <summary>
        /// Gets the view position from which view constructs path.
        /// </summary>
        public Point LookFrom => this.PathCreator.PreSecondPoint?.Position ?? this.PathCreator.StartTarget.Position;

        /// <summary>
        /// Gets the <see cref="OrthogonalLinePath"/> which creates path.
        /// </summary>
        public OrthogonalLinePath PathCreator { get; }

        #endregion public properties

        #region public methods

        public void AddStopPoint(Point position, Vector direction)
        {
            // The duplicate and collinear checks need at least two targets; a first click is
            // always appended.
            if (this.PathCreator.Targets.Count > 1)
            {
                int targetIndex = this.PathCreator.Targets.Count - 1;
                Point prevPrevTarget = this.PathCreator.Targets[targetIndex - 1].Position;
                Point prevTarget = this.PathCreator.Targets[targetIndex].Position;
                // The click is ignored if it lands within 1.0 of the second-to-last target, or if
                // the last two targets already coincide. For example, targets ending
                // (10,10),(10,10.5) reject every further click here.
                if (position.IsNearby(prevPrevTarget, VisualPointTolerance) || prevTarget.IsNearby(prevPrevTarget, VisualPointTolerance))
                {
                    //current or previous position are nearby to last pre last position target.
                    return;
                }

                if (this.PathCreator.Targets.Count > 2)
                {
                    Point prevPrePrevTarget = this.PathCreator.Targets[targetIndex - 2].Position;

                    // When the last three targets lie on one horizontal or vertical line, the
                    // middle one is moved to the click instead of a new target being added. The
                    // target count stays the same.
                    if ((prevTarget.IsOnHorizonalLine(prevPrePrevTarget, VisualPointTolerance) && prevPrevTarget.IsOnHorizonalLine(prevTarget, VisualPointTolerance)) ||
                        (prevTarget.IsOnVerticalLine(prevPrePrevTarget, VisualPointTolerance) && prevPrevTarget.IsOnVerticalLine(prevTarget, VisualPointTolerance)))
                    {
                        this.PathCreator.Targets[targetIndex - 1].Position = position;
                        // The position is written straight onto a target rather than through
                        // AddTarget, so the path creator is told to recompute.
                        this.PathCreator.Invalidate();
                        UpdateObstacles();
                        return;
                    }
                }
            }

            this.PathCreator.AddTarget(position, direction);
            UpdateObstacles();
        }

        public void ApplyPathPoints(ConnectionDocumentItem item)
        {
            // The item is given the path creator's corner array directly.
            item.PathPoints = PathCreator.CornerPointItems;
        }

        public void ApplyPathPoints(ConnectionDocumentItem item, CornerPointItem[] initialPath)
        {
            // initialPath comes first, followed by the newly built corners.
            var concat = CollectionHelper.Concat(initialPath, this.PathCreator.CornerPointItems);
            item.PathPoints = concat;
        }

        /// <summary>
        /// Joins initPath with the built corners and drops the first and last entries. With 5
        /// entries, items 1 to 3 are returned. With fewer than 2 the result is empty. Reversal
        /// happens in place on that sub-array.
        /// </summary>
        public CornerPointItem[] GetPath(bool isReversed, CornerPointItem[] initPath)
        {
            var concat = CollectionHelper.Concat(initPath, PathCreator.CornerPointItems);
            var cornerItems = CollectionHelper.Empty<CornerPointItem>();
            if (concat.Length >= 2)
            {
                cornerItems = CollectionHelper.SubArray(concat, 1, concat.Length - 2);
            }

            if (isReversed)
            {
                System.Array.Reverse(cornerItems);
            }

            return cornerItems;
        }

        public void MoveFirstStopPoint(Point position, Vector direction)
        {
            // Replaces the start target; the other targets stay.
            this.PathCreator.SetStartTarget(position, direction);
        }


        public void MoveLastStopPoint(Point position, Vector direction)
        {
            this.PathCreator.SetLastTarget(position, direction);
        }

        public void SetEditingItemToIgnoreObstacles(System.Collections.Generic.IEnumerable<ConnectionDocumentItem> segments, ConnectionPointDocumentItem point)
        {
            // The segments are copied with ToArray, so later changes to the caller's sequence do
            // not affect the obstacles.
            this.segments = segments.ToArray();
            this.point = point;
            UpdateObstacles();
        }

        public void StartNewPath(Point position, Vector direction)
        {
            // All earlier targets are dropped, so the new path has only its start target.
            this.PathCreator.ClearTargets();
            this.PathCreator.AddTarget(position, direction);
        }

        public void UpdateObstacles()
        {
            // Until SetEditingItemToIgnoreObstacles runs, segments and point are still null and
            // are passed on as null.
            GraphicConnectionHelper.UpdatePathObstacles(collisionService, this.segments, this.PathCreator, this.point);
        }

        #endregion public methods
    }
}
