/*
 * Declares a COM interface for the pin object that IZDG_Component.get_Pin returns. It follows the
 * same pattern: getters and out-parameter queries with no managed body, and no setters. Beyond
 * geometry and properties, it reports connectivity: whether the pin is connected at all, whether
 * it connects to a given object, its Connections enumeration and the net it belongs to. As with
 * IZDG_Component, member order fixes the vtable slots, so the list must keep its order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// This Guid differs from IZDG_Component's, so the same wrapper is cast to whichever interface
    /// the native object answers for.
    /// </summary>
    [ComImport, Guid("5D7BBF88-D45F-4028-B64A-7F123610BBA3"), TypeLibType((short)4160)]
    public interface IZDG_ComponentPin : IZDG_Figure
    {
        /// <summary>
        /// DispIds here match IZDG_Component from ObjectId through BitWidth. After that the numbers
        /// diverge, so a DispId from one interface must not be reused on the other past BitWidth.
        /// </summary>
        [DispId(1610743808)]
        IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1610743809), ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)] [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")] get; }

        [DispId(1610743810)]
        IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1610809344)]
        bool DrawFlag { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809344)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809345)]
        void Boundary(out int left, out int top, out int right, out int bottom);

        [IndexerName("Contains"), DispId(1610809346)]
        bool this[[In][MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)] get; }

        [DispId(1610874880)]
        int id { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874880)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874881)]
        bool get_IncludesId([In] int id);

        [DispId(1610874882)]
        int BitWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874882)] get; }

        /// <summary>
        /// This member's DispId equals IsMirrored's on IZDG_Component, which is one example of the
        /// numbering diverging after BitWidth.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874883)]
        void Position(out int x, out int y);

        [DispId(1610874884)]
        bool IsConnected { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874884)] get; }

        /// <summary>
        /// The target is marshaled as its native interface pointer, and the result is a bool
        /// answering for that one object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874885)]
        bool get_IsConnectedThis([In][MarshalAs(UnmanagedType.Interface)] IZDG_Object pTarget);

        [DispId(1610874886)]
        bool IsMovable { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874886)] get; }

        /// <summary>
        /// Connections lists the pin's links as an enumeration, and ConnectNet returns a single
        /// IZDG_Net object.
        /// </summary>
        [DispId(1610874887)]
        IZDG_EnumObjects Connections { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874887)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1610874888)]
        IZDG_Net ConnectNet { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874888)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1610874889)]
        IZDG_EnumObjects Properties { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874889)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874890)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_Property get_Property([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The value comes back as a string converted from a BSTR, while get_Property returns the
        /// property object itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874891)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PropertyValue([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610874892)]
        IZDG_EnumObjects PropertyViewers { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874892)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874893)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_PropertyViewer get_PropertyViewer([In] int id);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874894)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_PropertyViewer get_PropertyViewerByName([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610874895)]
        string IdString { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874895)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1610874896)]
        string HierarchyIdString { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874896)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874897)]
        bool get_IsLockedProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// This getter and CheckBanCodeEx share the same parameters and a bool result. The native
        /// side fills the out string illegal. Only the call form and the DispId differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874898)]
        bool get_CheckBanCode([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value,
            [MarshalAs(UnmanagedType.BStr)] out string illegal);

        [DispId(1610874899)]
        int PositionX { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874899)] get; }

        [DispId(1610874900)]
        int PositionY { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874900)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874901)]
        bool CheckBanCodeEx([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
    }
}
