/*
 * Exposes 2D drawing data to COM as four kinds of primitives, each listed by a count method paired
 * with an indexed accessor that returns its fields through out parameters. Uni, Arc, Poly and
 * ImageRGBA each report an int transform value and an int clip value beside their geometry, and
 * Transform and ClipRect are separate indexed getters. Poly does not return vertices inline; it
 * hands back an IGeomertyPolygon2D to read them from.
 */
namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true), Guid("F4B597B1-8F5C-4240-93FD-563C76B8BCD8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGeometryData2D
    {
        int UniCount();
        void Uni(int argIndex, out float argPosX, out float argPosY, out float argDirX, out float argDirY, out float argSizeX, out float argSizeY, out float argRadius, out int argZ, out uint argColorRGBA, out int argTransform, out int argClip);
        int ArcCount();
        void Arc(int argIndex, out float argCenterX, out float argCenterY, out float argngleStart, out float argngleEnd, out float argRadius, out float argWidth, out int argZ, out uint argColorRGBA, out int argTransform, out int argClip);
        int PolyCount();
        /// <summary>
        /// Poly lists transform and clip before Z and color, unlike Uni and Arc, so out arguments
        /// must follow this order.
        /// </summary>
        void Poly(int argIndex, [MarshalAs(UnmanagedType.Interface)]out IGeomertyPolygon2D argPoly, out int argTransform, out int argClip, out int argZ, out uint argColorRGBA);
        int ImageCount();
        void ImageRGBA(int argIndex, out int argX, out int argY, out int argZ, out int argWidth, out int argHeight, out byte[] argBits, out int argTransform, out int argClip);
        void Transform(int argIndex, out float argm11, out float argm12, out float argm21, out float argm22, out float argm31, out float argm32);
        void ClipRect(int argIndex, out float argX, out float argY, out float argWidth, out float argHeight);
    }
}
