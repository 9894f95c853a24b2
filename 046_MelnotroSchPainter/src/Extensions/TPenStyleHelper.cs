using Melnotro.GeometryMaker;
using rt_basic;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class TPenStyleHelper
    {
        /// <summary>
        /// Convert TPenStyle enumerations to the DashStyleInfo.
        /// </summary>
        /// <param name="penStyle">TPenStyle</param>
        /// <returns>DashStyleInfo</returns>
        public static DashStyleInfo ToDashStyle( this TPenStyle penStyle )
        {
            // There is no case for clear or other pen styles; they all draw as solid lines.
            switch ( penStyle )
            {
                case TPenStyle.psSolid:

                    return DashStyleInfo.DashStyleSolid;
                case TPenStyle.psDash:

                    return DashStyleInfo.DashStyleDashed;
                case TPenStyle.psDashDot:

                    return DashStyleInfo.DashStyleDashDot;
                case TPenStyle.psDashDotDot:

                    return DashStyleInfo.DashStyleDashDotDot;
                case TPenStyle.psDot:

                    return DashStyleInfo.DashStyleDotted;
                default:

                    return DashStyleInfo.DashStyleSolid;
            }
        }
    }
}
