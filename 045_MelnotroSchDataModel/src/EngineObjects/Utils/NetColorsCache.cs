/*
 * Caches underline drawing colours per wire or bus entry until Reset is called.
 */
using SCHInterfaces;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public class NetColorsCache
    {
        /// <summary>
        /// Keyed by container reference, so entries stay until Reset clears the whole cache.
        /// </summary>
        private readonly Dictionary<IBasicContainer, uint> colorCache = new Dictionary<IBasicContainer, uint>();

        public void Reset()
        {
            colorCache.Clear();
        }

        public uint GetUnderlineColorForDrawing(IBasicContainer basicContainer)
        {
            if (colorCache.TryGetValue(basicContainer, out uint color))
                return color;

            // Containers that are neither wires nor bus entries are cached with colour 0.
            color = 0;
            switch (basicContainer)
            {
                case IWire wire:
                    color = wire.GetState_UnderlineColorForDrawing();
                    break;

                case IBusEntry busEntry:
                    color = busEntry.GetState_UnderlineColorForDrawing();
                    break;
            }
            // Add cannot collide, because this line is reached only after TryGetValue found no
            // entry.
            colorCache.Add(basicContainer, color);

            return color;
        }
    }
}
