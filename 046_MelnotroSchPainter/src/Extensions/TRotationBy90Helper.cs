using System;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class TRotationBy90Helper
    {
        /// <summary>
        /// Convert TRotationBy90 enumerations to the degree value.
        /// </summary>
        /// <param name="rotationBy90">TRotationBy90</param>
        /// <returns>Degree value</returns>
        public static int ToDegrees( this TRotationBy90 rotationBy90 )
        {
            // Values step by 90 degrees; an unlisted value is treated as no rotation.
            switch ( rotationBy90 )
            {
                case TRotationBy90.R0:

                    return 0;
                case TRotationBy90.R90:

                    return 90;
                case TRotationBy90.R180:

                    return 180;
                case TRotationBy90.R270:

                    return 270;
                default:

                    return 0;
            }
        }
    }
}
