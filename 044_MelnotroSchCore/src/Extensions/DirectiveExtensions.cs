using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Extensions
    {
    public static class DirectiveExtensions
        {
        /// <summary>
        /// A directive is floating when it has no blankets and either:
        /// 1. it has no connection, or
        /// 2. its single connection is an empty point with no net labels, no connected pins
        ///    and exactly one directive object on it.
        /// </summary>
        public static bool IsFloating(this DirectiveObject directive, Func<Layer2Id, SchematicObject> dataProvider)
            {
            // A directive with any blanket never counts as floating.
            if (directive.GetBlanketsIds().Count > 0)
                return false;

            IReadOnlyList<Layer2Id> pointsIds = directive.GetConnectionsIds();

            if (pointsIds.Count == 1)
                {
                Connection point = dataProvider(pointsIds[0]) as Connection;
                if (point is IConnectionEmpty &&
                    point.GetNetLabelsIds().Count == 0 &&
                    point.GetDirectiveObjectsIds().Count == 1 &&
                    !point.GetConnectedPinsIds().Any())
                    return true;
                }

            // Several connections, or one connection that fails the checks above, mean the
            // directive is not floating.
            return pointsIds.Count == 0;
            }
        }
    }
