/*
 * Extends the drawing item with an ordered vertex list. The list is read by count and index and
 * grows one point at a time. This interface offers no way to remove a vertex.
 */
using System.Runtime.InteropServices;

namespace Rt_Comments.Interfaces
{

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("F4CC9CB7-714E-42C3-A6A5-A4E46AF3650C")]
    public interface IPolylineDrawingItem : IDrawingItem
    {
        /// <summary>
        /// All fourteen IDrawingItem members are redeclared with new, in the base order, so they
        /// fill this interface's own COM vtable before the vertex methods.
        /// </summary>
        new TDrawingItemType GetItemType();

        new uint GetColor();

        new TDrawingLineSize GetLineSize();

        new int GetAreaTop();

        new int GetAreaLeft();

        new int GetAreaBottom();

        new int GetAreaRight();

        new void SetItemType(TDrawingItemType argValue);

        new void SetColor(uint argValue);

        new void SetLineSize(TDrawingLineSize argValue);

        new void SetAreaTop(int argValue);

        new void SetAreaLeft(int argValue);

        new void SetAreaBottom(int argValue);

        new void SetAreaRight(int argValue);

        int GetVerticesCount();

        Basic.TPoint GetVertex(int argIndex);

        void AddVertex([In] Basic.TPoint argPoint);
    }
}
