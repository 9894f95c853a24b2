/*
 * Defines the shape kinds, the line widths and a COM interface for a drawing item. The item has a
 * type, a uint color, a line size and a bounding area given as four integer edges.
 */
using System.Runtime.InteropServices;

namespace Rt_Comments.Interfaces
{
    public enum TDrawingItemType
    {
        ditPolyline = 1,
        // Names the callers use for these members.
        eDrawingItemType_Polyline = ditPolyline,
    };

    public enum TDrawingLineSize
    {
        dlsZeroSize = 0,
        dlsSmall = 1,
        dlsMedium = 2,
        dlsLarge = 3,
        // Names the callers use for these members.
        dlsNormal = 4,
    };

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("95795BA8-9E13-4A0E-9241-9E89E157FF8A")]
    public interface IDrawingItem
    {
        TDrawingItemType GetItemType();

        uint GetColor();

        TDrawingLineSize GetLineSize();

        int GetAreaTop();

        int GetAreaLeft();

        int GetAreaBottom();

        int GetAreaRight();

        void SetItemType(TDrawingItemType argValue);

        void SetColor(uint argValue);

        void SetLineSize(TDrawingLineSize argValue);

        void SetAreaTop(int argValue);

        void SetAreaLeft(int argValue);

        void SetAreaBottom(int argValue);

        void SetAreaRight(int argValue);
    }
}
