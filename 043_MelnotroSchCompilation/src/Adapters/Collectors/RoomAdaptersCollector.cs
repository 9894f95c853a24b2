/*
 * Gathers the room adapters attached to the given component class adapters, one per class that has
 * a room, keeping input order and skipping classes whose Room is null.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Compilation.Adapters;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class RoomAdaptersCollector
    {
        public RoomAdaptersCollector(IReadOnlyList<ComponentClassAdapter> componentClassAdapters)
        {
            this.componentClassAdapters = componentClassAdapters;
        }

        public IReadOnlyList<RoomAdapter> CollectRoomAdapters()
        {
            return componentClassAdapters
                .Where(cca => cca.Room != null)
                .Select(cca => cca.Room)
                .ToList();
        }

        private readonly IReadOnlyList<ComponentClassAdapter> componentClassAdapters;
    }
}
