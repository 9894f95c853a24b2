/*
 * Routes an orthogonal polyline through an ordered list of targets by running an A*
 * corner-minimizing search on each consecutive pair of targets and joining the results. Results
 * are lazy: changes to the obstacles or to a target through the setters only mark the path
 * invalid, and the next read of CornerPointItems, Points, HasPath or PreSecondPoint recomputes it.
 * AddTarget and ClearTargets do not mark it invalid, so Invalidate must follow them before reads
 * reflect the change. During a recomputation, each routed segment is appended to the obstacle list
 * as a blocking rectangle, and collinear corners are merged at the end.
 */
using Melnotro.Designer.SdDrawing.Implementation;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public class OrthogonalLinePath
    {
        private CornerPointItem[] cornerPointItemCache = new CornerPointItem[0];
        private bool hasPath;
        private bool ignoreObstacles;
        /// <summary>
        /// Starts false, so a new instance returns the empty caches until Invalidate or a setter
        /// that calls it has run.
        /// </summary>
        private bool isInvalid;
        private ObstacleData[] obstacles;
        private AStarMinimumCornersFinder pathFinder;
        private Point[] pointsCache = new Point[0];
        /// <summary>
        /// Read only when the path finder is first created.
        /// </summary>
        private double pageWidth = 1;
        private double pageHeight = 1;

        public OrthogonalLinePath(double visualPointTolerance, double gridSize, Point gridMargins, double pageWidth,
            double pageHeight, ObstacleData[] obstacles = null)
        {
            this.obstacles = obstacles;
            VisualPointTolerance = visualPointTolerance;
            GridSize = gridSize;
            GridMargin = gridMargins;
            this.pageWidth = pageWidth;
            this.pageHeight = pageHeight;
            Targets = new List<CornerPointItem>();
        }

        public CornerPointItem[] CornerPointItems
        {
            get
            {
                if ( isInvalid ) CalculateLineSegments();
                return cornerPointItemCache;
            }
        }

        /// <summary>
        /// Points from the second corner back to the first, reduced to a unit horizontal or
        /// vertical vector within the tolerance; Empty when there are fewer than two corners.
        /// </summary>
        public Vector FirstDirection => CornerPointItems.Length >= 2
            ? (CornerPointItems[ 0 ].Position - CornerPointItems[ 1 ].Position).ToOrthoNormalized(VisualPointTolerance)
            : Vectors.Empty;

        public Point GridMargin { get; set; }

        public double GridSize { get; set; }

        public bool HasPath
        {
            get
            {
                if ( isInvalid ) CalculateLineSegments();
                return hasPath;
            }
            private set => hasPath = value;
        }

        public bool HasPathThroughObstacles { get; private set; }

        public bool IgnoreObstacles
        {
            get => ignoreObstacles;
            set => ignoreObstacles = value;
        }

        /// <summary>
        /// Points from the second-to-last corner to the last, which is the direction in which the
        /// line arrives at its end.
        /// </summary>
        public Vector LastDirection => CornerPointItems.Length >= 2
            ? (CornerPointItems[ CornerPointItems.Length - 1 ].Position -
                CornerPointItems[ CornerPointItems.Length - 2 ].Position).ToOrthoNormalized(VisualPointTolerance)
            : Vectors.Empty;

        public CornerPointItem LastTarget => Targets.LastOrDefault();
        public ObstacleData[] Obstacles
        {
            get => obstacles;
            set
            {
                obstacles = value;
                Invalidate();
            }
        }

        public Point[] Points
        {
            get
            {
                if ( isInvalid ) CalculateLineSegments();
                return pointsCache;
            }
        }

        /// <summary>
        /// Needs more than two corners, so a plain two-point line returns null.
        /// </summary>
        public CornerPointItem PreSecondPoint
        {
            get
            {
                if ( isInvalid ) CalculateLineSegments();
                return cornerPointItemCache.Length > 2 ? cornerPointItemCache[ cornerPointItemCache.Length - 2 ] : null;
            }
        }

        public CornerPointItem PrevLastTarget => Targets.Count >= 2 ? Targets[ Targets.Count - 2 ] : null;
        public CornerPointItem StartTarget => Targets.FirstOrDefault();

        public List<CornerPointItem> Targets { get; }

        public double VisualPointTolerance { get; }

        public bool IgnoreEndPointObstacle { get; set; }

        public bool IgnoreStartPointObstacle { get; set; }

        /// <summary>
        /// Built once on first use, so later changes to GridSize or GridMargin do not reach an
        /// existing finder. Its search area runs from the grid margin up to the page size minus
        /// that margin.
        /// </summary>
        private AStarMinimumCornersFinder PathFinder
        {
            get
            {
                if ( pathFinder == null )
                    pathFinder = new AStarMinimumCornersFinder(
                        new CornerPointItem[ 0 ],
                        obstacles,
                        GridSize,
                        GridMargin,
                        pageWidth - GridMargin.X,
                        pageHeight - GridMargin.Y );

                return pathFinder;
            }
        }

        public void AddTarget( Point position )
        {
            Targets.Add( new CornerPointItem
            {
                Direction = Vectors.Empty,
                Position = position
            } );
        }

        public void AddTarget( Point position, Vector forwardDirection )
        {
            Targets.Add( new CornerPointItem
            {
                Direction = forwardDirection,
                Position = position
            } );
        }

        public void ClearTargets()
        {
            Targets.Clear();
        }

        public void Invalidate()
        {
            isInvalid = true;
        }

        public void SetLastTarget( Point position, Vector direction )
        {
            // Does nothing when there are no targets.
            if ( LastTarget == null )
                return;

            LastTarget.Position = position;
            LastTarget.Direction = direction;
            Invalidate();
        }

        public void SetLastTarget( Point position )
        {
            if ( LastTarget == null )
                return;

            LastTarget.Position = position;
            Invalidate();
        }

        public void SetStartTarget( Point position, Vector direction )
        {
            if ( StartTarget == null )
                return;

            StartTarget.Position = position;
            StartTarget.Direction = direction;
            Invalidate();
        }

        /// <summary>
        /// Each consecutive pair must share an x or y coordinate within the tolerance; lists of
        /// zero or one item count as orthogonal.
        /// </summary>
        private bool IsOrthogonalPath( IList<CornerPointItem> cornerPoints )
        {
            for ( var i = 0 ; i < cornerPoints.Count - 1 ; i++ )
            {
                var p1 = cornerPoints[ i ];
                var p2 = cornerPoints[ i + 1 ];
                if ( !PointHelper.IsOnOrthogonalLine( p1.Position, p2.Position, VisualPointTolerance ) )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Yields one rectangle per segment, not walkable in either direction.
        /// </summary>
        private IEnumerable<ObstacleData> GetPathAsObstacle( IReadOnlyList<CornerPointItem> path )
        {
            for ( var i = 0 ; i < path.Count - 1 ; i++ )
            {
                var rect = GraphicConnectionHelper.GetPathObstactleRect( path[ i ].Position, path[ i + 1 ].Position );
                yield return new ObstacleData {Bounds = rect, IsWalkableHorizontal = false, IsWalkableVertical = false};
            }
        }

        private void CalculateLineSegments()
        {
            var points = new List<CornerPointItem>();

            HasPathThroughObstacles = false;
            var hasPath = true;
            // Works on a copy, so the path obstacles added below never change the stored obstacles
            // array.
            var obstacles = new List<ObstacleData>( this.obstacles ?? Enumerable.Empty<ObstacleData>() );

            // With IgnoreObstacles set, the finder gets an empty sequence and the local list is
            // only collected.
            PathFinder.Obstacles = IgnoreObstacles ? Enumerable.Empty<ObstacleData>() : obstacles;
            PathFinder.IgnoreEndPointObstacle = IgnoreEndPointObstacle;
            PathFinder.IgnoreStartPointObstacle = IgnoreStartPointObstacle;

            for ( var i = 0 ; i < Targets.Count - 1 ; i++ )
            {
                var isLastTargetSegment = i == Targets.Count - 2;
                var start = Targets[ i ];
                var end = Targets[ i + 1 ];

                // When the final two targets lie within 1 unit of each other, the end target is
                // appended as it is, with no search. It closes the previous segment, whose last
                // point was left out.
                if ( isLastTargetSegment && PointHelper.IsNearby( start.Position, end.Position, 1 ) )
                {
                    points.Add( end );
                }
                else
                {
                    PathFinder.StopPoints = new[] {start, end};
                    // From the second segment on, the start is the previous segment's end, so its
                    // obstacle is ignored whatever IgnoreStartPointObstacle says.
                    PathFinder.IgnoreStartPointObstacle = IgnoreStartPointObstacle || i > 0;

                    var searchResult = PathFinder.FindPath();
                    var path = searchResult.Path.ToList();

                    if ( path.Count >= 2 )
                    {
                        obstacles.AddRange( GetPathAsObstacle( path ) );

                        // Every segment leaves out its last point because the next segment starts
                        // there. Only the final segment adds it. For targets A, B and C, the paths
                        // A..B and B..C give B once.
                        for ( var j = 0 ; j < path.Count - 1 ; j++ ) points.Add( path[ j ] );
                        if ( isLastTargetSegment )
                            points.Add( path[ path.Count - 1 ] );
                    }

                    // Once any segment returns fewer than two points or a non-orthogonal path, the
                    // result stays false, but later segments are still routed and their points
                    // kept.
                    hasPath = hasPath && path.Count >= 2 && IsOrthogonalPath( path );
                    // Set only while every segment so far is valid and the finder reports that it
                    // ignored obstacles for this segment.
                    HasPathThroughObstacles |= hasPath && searchResult.IgnoredObstacles;
                }
            }

            HasPath = hasPath;
            cornerPointItemCache = RemoveCollinearPoints( points.ToArray(), VisualPointTolerance );
            pointsCache = cornerPointItemCache.Select( c => c.Position ).ToArray();
            isInvalid = false;
        }

        /// <summary>
        /// Compares each point with the two source points before it and overwrites the last kept
        /// point when all three lie on one vertical or horizontal line. For (0,0), (0,5), (0,10)
        /// and (4,10), (0,10) replaces (0,5). Then (4,10) is horizontal with (0,10) but not with
        /// (0,5), so it is kept, giving (0,0), (0,10) and (4,10).
        /// </summary>
        private CornerPointItem[] RemoveCollinearPoints( CornerPointItem[] source, double tolerance )
        {
            // Arrays of two or fewer points are returned as the same instance.
            if ( source.Length <= 2 )
                return source;

            var result = new CornerPointItem[ source.Length ];
            result[ 0 ] = source[ 0 ];
            result[ 1 ] = source[ 1 ];
            var currentIndex = 1;

            for ( var i = 2 ; i < source.Length ; i++ )
            {
                var c = source[ i ];
                var p1 = source[ i - 1 ];
                var p2 = source[ i - 2 ];

                if ( ( PointHelper.IsOnVerticalLine( c.Position, p1.Position, tolerance ) &&
                    PointHelper.IsOnVerticalLine( p2.Position, c.Position, tolerance ) )
                    || ( PointHelper.IsOnHorizonalLine( c.Position, p1.Position, tolerance ) &&
                        PointHelper.IsOnHorizonalLine( p2.Position, c.Position, tolerance ) ) )
                {
                    result[ currentIndex ] = c;
                }
                else
                {
                    currentIndex++;
                    result[ currentIndex ] = c;
                }
            }

            // The trailing slots past currentIndex are unused and dropped.
            return result.SubArray( 0, currentIndex + 1 );
        }
    }
}
