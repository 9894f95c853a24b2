/*
 * Builds collider behaviours from a fixed table of collision rules keyed by the exact runtime type
 * of a drawing item. The table has entries for modules, module entries, connection points and
 * connections. Their rules either pick bounds for a pair of items or ignore certain pairs by
 * predicate. The static helpers below feed those rules: they filter connection bounds by
 * orientation and decide when a connection ignores a point or another item. CreateBehaviourByType
 * does the lookup and hands the table's rule array to a new ColliderBehaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public static class ColliderBehaviourFactory
    {
        #region Fields

        /// <summary>
        /// Negated default collision bound margin, passed to Extend for every module entry bounds
        /// built in the table.
        /// </summary>
        static double boundCollisionOffset = -RenderingDefaults.Connection.DefaultCollisionBoundMargin;
        /// <summary>
        /// Default line thickness, reused as the orientation tolerance for connections and as the
        /// argument to ToOrthoNormalized.
        /// </summary>
        static double lineThickness = RenderingDefaults.Connection.DefaultLineThickness;

        /// <summary>
        /// Keys must equal item.GetType() exactly, so a derived type needs its own entry. Each rule
        /// array is created once and shared by every behaviour built for that type.
        /// </summary>
        static Dictionary<Type, CollisionRule[]> typeRules = new Dictionary<Type, CollisionRule[]>
        {
            {
                typeof (ModuleDocumentItem),
                new CollisionRule[]
                {
                    new CollisionRuleContainerBounds {UseVertexIntersections = true},
                    new CollisionRuleIgnoreChildren()
                }
            },
            {
                typeof (ModuleEntryDocumentItem),
                new CollisionRule[]
                {
                    new CollisionRulePredicateBounds<ModuleEntryDocumentItem, ConnectionPointDocumentItem>(
                        (entry, point) => { return new[] { new Bounds(entry.GetBounds()).Extend(boundCollisionOffset) }; },
                        (entry, point) => point.IsEditing || point.PinItem == entry || entry.IsSystem,
                        (entry, point) =>
                        {
                            // Used when the predicate fails: the point is not being edited, is not
                            // pinned to this entry, and the entry is not a system entry; the
                            // open-end bounds are used instead of the plain bounds.
                            return
                              new[]
                              {
                                    new Bounds(entry.GetBoundsWithOpenEnd()).Extend(boundCollisionOffset)
                              };
                        }),
                    new CollisionRulePredicateBounds<ModuleEntryDocumentItem, ConnectionDocumentItem>(
                        (entry, connection) => { return new[] { new Bounds(entry.GetBounds()).Extend(boundCollisionOffset) }; },
                        (entry, connection) => entry.IsSystem || connection.ConnectionPoints.Any(point => point.PinItem == entry),
                        (entry, point) => { return new[] { new Bounds(entry.GetBoundsWithOpenEnd()).Extend(boundCollisionOffset) }; }),
                        new CollisionRuleCustomTypeBounds<ModuleEntryDocumentItem>(
                        c =>
                        {
                            // Open-end bounds given to CollisionRuleCustomTypeBounds together with
                            // the Module and ModuleEntry item types listed after the delegate.
                            return new []
                              {
                                    new Bounds(c.GetBoundsWithOpenEnd()).Extend(boundCollisionOffset)
                              };
                        },
                  DrawingDocumentItemType.Module,
                  DrawingDocumentItemType.ModuleEntry),
                  new CollisionRuleIgnoreTypePredicate<ModuleEntryDocumentItem, ModuleDocumentItem>(
                        (c, m) => c.Parent == null || c.Parent == m)
                }
            },
            {
                typeof (ConnectionPointDocumentItem),
                new CollisionRule[]
                {
                    new CollisionRuleContainerBounds(),
                    new CollisionRuleIgnoreTypePredicate<ConnectionPointDocumentItem, DrawingDocumentItem>(
                        "ConnectionPointPinItem",
                        (p, o) => p.PinItem == o || (p.IsEditing && p.PinItem?.Parent == o)),
                    new CollisionRuleIgnoreTypePredicate<ConnectionPointDocumentItem, ConnectionPointDocumentItem>(
                        "TwoConnectedPointsOfSameBranchConnectedByZeroLine",
                        (p1, p2) =>
                        p1.IsJunction && p1.ConnectedBranches.Contains(p2.BranchItem) && p2.BranchItem.Children.Count == 1)
                }
            },
            {
                typeof (ConnectionDocumentItem),
                new CollisionRule[]
                {
                    new CollisionRuleIgnoreTypePredicate<ConnectionDocumentItem, DrawingDocumentItem>(
                        "IgnoreIntersectionBranchEditing",
                        ConnectionBranchOrEditing),
                    new CollisionRuleIgnoreTypePredicate<ConnectionDocumentItem, ConnectionPointDocumentItem>(
                        "IgnoreIntersectionVisualLineWithOwnPoint",
                        IsConnectionBelongLinePoint),
                    new CollisionRulePredicateBounds<ConnectionDocumentItem, ConnectionDocumentItem>(
                        (c1, c2) =>
                        {
                            // Bounds of c1 that pass FilterBounds against c2, each wrapped as
                            // Bounds; chosen when c1 and c2 share a junction point.
                            return
                              c1
                                  .GetCollisionBounds()
                                  .Where(b => FilterBounds(c1, c2, b))
                                  .Select(r => GetLineBound(r));
                        },
                        (c, p) => c.ConnectionPoints.Intersect(p.ConnectionPoints).Any(j => j.IsJunction),
                        (c1, c2) =>
                        {
                            // Chosen when they share no junction point; it yields the same
                            // filtered bounds as the branch above.
                            return
                              c1
                                  .GetCollisionBounds()
                                  .Where(b => FilterBounds(c1, c2, b))
                                  .Select(r => GetLineBound(r));
                        })
                    {
                        // A horizontal and a vertical segment within the line thickness are
                        // skipped, and empty intersections are not reported.
                        UseLineIntersection = true,
                        LineIntersectionTolerance = lineThickness,
                        UseVertexIntersections = false
                    },
                    new CollisionRulePredicateBounds<ConnectionDocumentItem, DrawingDocumentItem>(ConnectionWithDrawingItemBounds)
                }
            }
        };

        #endregion Fields

        #region Methods

        /// <summary>
        /// Looks up the rule table by the item's runtime type; throws ArgumentException when that
        /// type has no entry.
        /// </summary>
        public static ColliderBehaviour CreateColliderBehaviour(DrawingDocumentItem item)
        {
            return CreateBehaviourByType(item.GetType());
        }

        public static ColliderBehaviour CreateColliderBehaviour(DrawingDocumentItem item, params string[] excludeRules)
        {
            return CreateBehaviourByType(item.GetType());
        }

        /// <summary>
        /// Bounds a connection uses against other drawing items. Another connection gets none, and
        /// an empty set leads Check to find no intersection, so connection pairs are decided by the
        /// filtered rule instead.
        /// </summary>
        static IEnumerable<Bounds> ConnectionWithDrawingItemBounds(ConnectionDocumentItem connection, DrawingDocumentItem drawingItem)
        {
            if (drawingItem is ConnectionDocumentItem)
            {
                return Enumerable.Empty<Bounds>();
            }

            return connection.GetCollisionBounds().Select(c => new Bounds(c));
        }

        /// <summary>
        /// Ignore predicate that holds for a branch not being edited. It also holds while the
        /// parent is being edited and GraphicConnectionHelper.IsBranchSame is true for c and o.
        /// </summary>
        static bool ConnectionBranchOrEditing(ConnectionDocumentItem c, DrawingDocumentItem o)
        {
            return (c.IsBranch && !c.IsEditing) || (c.IsParentEditing && GraphicConnectionHelper.IsBranchSame(c, o));
        }

        /// <summary>
        /// Returns true, meaning the point is ignored, except when all three hold: the point is an
        /// end of this connection, it is a branch point, and the vector from the other end to it
        /// equals its Direction after ToOrthoNormalized with the line thickness.
        /// </summary>
        static bool IsConnectionBelongLinePoint(ConnectionDocumentItem connection, ConnectionPointDocumentItem point)
        {
            if (connection.FirstPoint == point || connection.SecondPoint == point)
            {
                if (point.ConnectionItemType == ConnectionDrawingItemTypes.Branch)
                {
                    var secondP = GraphicConnectionHelper.OtherPoint(connection, point);

                    if ((point.ConnectToPosition - secondP.ConnectToPosition).ToOrthoNormalized(lineThickness) == point.Direction)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when the two connections share any endpoint, in any of the four first/second
        /// pairings.
        /// </summary>
        static bool ConnectionWithSameConnectionPoint(ConnectionDocumentItem c1, ConnectionDocumentItem c2)
        {
            return c1.SecondPoint == c2.FirstPoint || c1.FirstPoint == c2.FirstPoint || c1.SecondPoint == c2.SecondPoint ||
                   c1.FirstPoint == c2.SecondPoint;
        }

        /// <summary>
        /// True when either endpoint of c has a connected zero-length line whose points include o.
        /// </summary>
        static bool IgnoreIfZeroLineConnectingWithPoint(ConnectionDocumentItem c, ConnectionPointDocumentItem o)
        {
            var isZeroConnectionForFirstPoint =
                c.FirstPoint.ConnectedLines.Any(l => l.IsLineZero && l.ConnectionPoints.Contains(o));
            var isZeroConnectionForSecondPoint =
                c.SecondPoint.ConnectedLines.Any(l => l.IsLineZero && l.ConnectionPoints.Contains(o));
            return isZeroConnectionForFirstPoint || isZeroConnectionForSecondPoint;
        }

        /// <summary>
        /// True for any point of visual type, whatever o is.
        /// </summary>
        static bool ConnectionPointCornerPoint(ConnectionPointDocumentItem p, DrawingDocumentItem o)
        {
            return p.ConnectionItemType == ConnectionDrawingItemTypes.Visual;
        }

        static Bounds GetLineBound(System.Windows.Rect b)
        {
            return new Bounds(b);
        }

        /// <summary>
        /// Keeps a bounds of item1 only if its orientation suits item2. Against a horizontal visual
        /// line only horizontal rects pass, and against a vertical one only vertical rects. For any
        /// other item2, every rect passes.
        /// </summary>
        static bool FilterBounds(ConnectionDocumentItem item1, ConnectionDocumentItem item2, System.Windows.Rect b)
        {
            if (!item2.IsVisualLine)
            {
                return true;
            }

            if (item2.IsLineHorizontal)
            {
                return IsRectHorizontal(b, lineThickness);
            }

            if (item2.IsLineVertical)
            {
                return IsRectVertical(b, lineThickness);
            }

            return true;
        }

        /// <summary>
        /// Thin and wide. With tolerance 2, a 100 by 1 rect has Height 1 &lt; 2 and Width 100 &gt;
        /// 2, so it is horizontal. A 1 by 1 rect is neither horizontal nor vertical.
        /// </summary>
        static bool IsRectHorizontal(System.Windows.Rect bound, double tolerance)
        {
            return bound.Height < tolerance && bound.Width > tolerance;
        }

        static bool IsRectVertical(System.Windows.Rect bound, double tolerance)
        {
            return bound.Height > tolerance && bound.Width < tolerance;
        }

        /// <summary>
        /// The array from the table is passed as is, so every behaviour of one type sees the same
        /// rules in the same order.
        /// </summary>
        static ColliderBehaviour CreateBehaviourByType(Type type)
        {
            if (!typeRules.ContainsKey(type))
            {
                throw new ArgumentException($"Type {type} collision rules not described in factory dictionary");
            }

            return new ColliderBehaviour(typeRules[type]);
        }

        #endregion Methods
    }
}
