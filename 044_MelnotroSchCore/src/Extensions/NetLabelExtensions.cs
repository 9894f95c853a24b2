/*
 * A net label counts as floating only when it has exactly one connection id and the lookup
 * resolves that id to an empty connection. That connection must hold exactly one net label, no
 * directive objects and no connected pins. Any other case, including a lookup that does not return
 * a Connection, gives false.
 */
using System;
using System.Linq;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Extensions
{
    public static class NetLabelExtensions
    {
        public static bool IsFloating(this NetLabel netLabel, Func<Layer2Id, SchematicObject> dataProvider)
        {
            var connectionsIds = netLabel.GetConnectionsIds();
            if (connectionsIds.Count == 1
                && dataProvider(connectionsIds[0]) is Connection connection
                && connection is IConnectionEmpty
                && connection.GetNetLabelsIds().Count == 1
                && connection.GetDirectiveObjectsIds().Count == 0
                && !connection.GetConnectedPinsIds().Any())
            {
                return true;
            }

            return false;
        }
    }
}
