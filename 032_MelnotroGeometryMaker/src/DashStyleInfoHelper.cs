/*
 * Extension methods that map the library's own DashStyleInfo values to the matching GDI+ and
 * Direct2D dash style enums. Each maps Solid, Dash, Dot, DashDot and DashDotDot one to one, and
 * any other value becomes Solid.
 */
using gdi = System.Drawing.Drawing2D;
using dx = SharpDX.Direct2D1;

namespace Melnotro.GeometryMaker
{
    public static class DashStyleInfoHelper
    {
        public static gdi.DashStyle ToGdiDashStyle(this DashStyleInfo info)
        {
            switch (info)
            {
                case DashStyleInfo.Solid:
                    return gdi.DashStyle.Solid;

                case DashStyleInfo.Dash:
                    return gdi.DashStyle.Dash;

                case DashStyleInfo.Dot:
                    return gdi.DashStyle.Dot;

                case DashStyleInfo.DashDot:
                    return gdi.DashStyle.DashDot;

                case DashStyleInfo.DashDotDot:
                    return gdi.DashStyle.DashDotDot;

                // Any unlisted value draws as a solid line rather than throwing.
                default:
                    return gdi.DashStyle.Solid;
            }
        }

        public static dx.DashStyle ToDirectXDashStyle(this DashStyleInfo info)
        {
            switch (info)
            {
                case DashStyleInfo.Solid:
                    return dx.DashStyle.Solid;

                case DashStyleInfo.Dash:
                    return dx.DashStyle.Dash;

                case DashStyleInfo.Dot:
                    return dx.DashStyle.Dot;

                case DashStyleInfo.DashDot:
                    return dx.DashStyle.DashDot;

                case DashStyleInfo.DashDotDot:
                    return dx.DashStyle.DashDotDot;

                default:
                    return dx.DashStyle.Solid;
            }
        }
    }
}
