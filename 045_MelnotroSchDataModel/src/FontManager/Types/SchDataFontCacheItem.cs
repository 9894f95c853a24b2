/*
 * One cache entry: the font id and screen size that key it, plus its native handle. The values -1
 * and IntPtr.Zero mark an unset entry.
 */
using System;

namespace Melnotro.Sch.DataModel.FontManager.Types
{
    public class SchDataFontCacheItem
    {
        public SchDataFontCacheItem()
        {
            FontId = -1;
            ScreenSize = -1;
            Handle = IntPtr.Zero;
        }
        public int FontId { get; set; }
        public int ScreenSize { get; set; }
        public IntPtr Handle { get; set; }
    }
}
