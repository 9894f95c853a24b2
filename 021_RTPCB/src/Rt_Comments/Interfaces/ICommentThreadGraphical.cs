/*
 * Declares a COM-visible, IUnknown-based interface for a comment thread that carries rectangles
 * and drawn shapes alongside its thread data. Native callers reach members by vtable slot, which
 * follows declaration order, so adding, removing or reordering members breaks existing clients.
 * Values go through Get/Set pairs, and drawing items through a count, indexed access, and add,
 * remove and create calls.
 */
using System.Runtime.InteropServices;

namespace Rt_Comments.Interfaces
{

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("C66893DF-549A-4344-AEB3-49BBA7D3087B")]
    public interface ICommentThreadGraphical : ICommentThread
    {
        string GetThreadId();

        string GetEntityId();

        string GetDocumentUniqueId();

        int GetStatus();

        string GetText();

        string GetNumber();

        string GetAuthorUniqueId();

        /// <summary>
        /// The bool crosses as a single byte instead of the default COM boolean. SetIsClosed uses
        /// the same marshaling, so both directions agree.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsClosed();

        TCommentThreadKind GetKind();

        string GetCreatedBy();

        double GetCreatedAt();

        string GetModifiedBy();

        double GetModifiedAt();

        void SetThreadId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetEntityId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDocumentUniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetStatus(int argValue);

        void SetText([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetNumber([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetAuthorUniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetIsClosed([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetKind(TCommentThreadKind argValue);

        void SetCreatedBy([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCreatedAt([In] double argValue);

        void SetModifiedBy([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetModifiedAt([In] double argValue);

        /// <summary>
        /// Unlike the other getters, the comment list comes back through an out parameter, not a
        /// return value.
        /// </summary>
        void GetComments(out ICommentList argComments);

        ICommentThread Clone();

        void AddOrSetExtraProperty([In] [MarshalAs(UnmanagedType.BStr)] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        string GetObjectUniqueId();

        int GetAreaLeft();

        int GetAreaTop();

        int GetAreaRight();

        int GetAreaBottom();

        int GetTextLeft();

        int GetTextTop();

        int GetTextRight();

        int GetTextBottom();

        void SetObjectUniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetAreaLeft(int argValue);

        void SetAreaTop(int argValue);

        void SetAreaRight(int argValue);

        void SetAreaBottom(int argValue);

        void SetTextLeft(int argValue);

        void SetTextTop(int argValue);

        void SetTextRight(int argValue);

        void SetTextBottom(int argValue);

        int GetDrawingItemCount();

        IDrawingItem GetDrawingItem(int argIndex);

        void AddDrawingItem([In] [MarshalAs(UnmanagedType.Interface)] IDrawingItem argItem);

        void RemoveDrawingItems();

        void RemoveDrawingItem(int argIndex);

        /// <summary>
        /// The shown TDrawingItemType has one value, 1, under two names, so every created item gets
        /// that type.
        /// </summary>
        IDrawingItem CreateDrawingItem(TDrawingItemType argItemType);
    }
}
