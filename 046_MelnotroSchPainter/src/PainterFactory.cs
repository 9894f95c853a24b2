/*
 * Creates BasePainter instances: a screen painter that can take a font manager, and a metafile
 * painter built with the flag set to true and no font manager.
 */
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter
{
    public class PainterFactory : ISCHPainterFactory
    {        
        public ISCHPainter CreatePainter(IHotSpotArrayFactory hotSpotArrayFactory, ISch_FontManager fontManager = null)
        {
            return new BasePainter(hotSpotArrayFactory, false, fontManager);
        }

        public ISCHPainter CreateMetafilePainter(IHotSpotArrayFactory hotSpotArrayFactory)
        {
            return new BasePainter(hotSpotArrayFactory, true, null);
        }
    }
}
