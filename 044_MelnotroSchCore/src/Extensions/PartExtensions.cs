/*
 * Lazily yields the connection id of each pin from GetPinsBase(false), skipping ids equal to
 * Layer2Id.Empty. Pins that share a connection yield repeated ids.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Extensions
{
	public static class PartExtensions
	{
		public static IEnumerable<Layer2Id> GetConnectedConnectionsIds(this PartBase part)
		{
            foreach (var pin in part.GetPinsBase(false))
            {
                var connectionId = pin.GetConnectionId();
                if (connectionId != Layer2Id.Empty)
                    yield return connectionId;
            }
		}
	}
}
