/*
 * Collision queries for document items: whether an item collides, its collision points, and the
 * bounds between two items. Each query has an overload that takes the names of rules to exclude.
 * InvalidateCollisions is provided alongside the queries.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Implementation.Math;

namespace Melnotro.Designer.SystemDesign.Interfaces.Graphics
{
    public interface ICollisionService
    {
        /// <summary>
        /// IgnoreChildren defaults to false, so a call with only the item passes false.
        /// </summary>
        bool HasCollisions(DrawingDocumentItem item, bool ignoreChildren = false);

        bool HasCollisions(DrawingDocumentItem item, bool ignoreChildren, string[] excludeRules);

        CollisionPoint[] GetCollisions(DrawingDocumentItem item);

        CollisionPoint[] GetCollisions(DrawingDocumentItem item, string[] excludeRules);

        IEnumerable<Bounds> GetBounds(DrawingDocumentItem item, DrawingDocumentItem other);

        IEnumerable<Bounds> GetBounds(DrawingDocumentItem item, DrawingDocumentItem other, string[] excludeRules);

        void InvalidateCollisions();
    }
}
