using System;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class TSizeHelper
    {
        /// <summary>
        /// Convert TSize enumerations to Integer value.
        /// </summary>
        /// <param name="size">TSize</param>
        /// <returns>Size value in Peta coordinates</returns>
        public static int GetValue( this TSize size )
        {
            // Smallest maps to zero, so callers must tolerate a zero size.
            switch ( size )
            {
                case TSize.Smallest:

                    return 0;
                case TSize.Small:

                    return 100000;
                case TSize.Normal:

                    return 300000;
                case TSize.Large:

                    return 500000;
                default:

                    // An unlisted size falls back to the Small value.
                    return 100000;
            }
        }
    }
}
