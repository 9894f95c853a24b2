using Melnotro.GeometryMaker;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class TLineStyleHelper
    {
        /// <summary>
        /// Convert TLineStyle enumerations to the DashStyleInfo
        /// </summary>
        /// <param name="style">TLineStyle.</param>
        /// <returns>DashStyleInfo</returns>
        public static DashStyleInfo ToDashStyle( this TLineStyle style )
        {
            // Only the four listed styles are mapped; any other value draws solid.
            switch ( style )
            {
                case TLineStyle.Line_Solid:

                    return DashStyleInfo.DashStyleSolid;
                case TLineStyle.Line_Dashed:

                    return DashStyleInfo.DashStyleDashed;
                case TLineStyle.Line_Datted:

                    return DashStyleInfo.DashStyleDotted;
                case TLineStyle.Line_DashDotted:

                    return DashStyleInfo.DashStyleDashDot;
                default:

                    // Unknown or future styles fall back to solid rather than throwing.
                    return DashStyleInfo.DashStyleSolid;
            }
        }
    }
}
