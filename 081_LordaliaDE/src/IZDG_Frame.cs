/*
 * Declares the managed view of a dual COM interface for a frame figure, so .NET code can read its
 * identity, owner, drawing style, geometry and named properties from a COM object that the runtime
 * wraps. Each member is read-only: it is either a getter or a query method, and the runtime
 * supplies its body through COM, by vtable slot for early-bound calls or by DispId through
 * IDispatch. Results often come back as other interfaces of the same library, such as object ids,
 * enumerations and property viewers, which the caller then navigates. Nothing is stored on the
 * managed side, and every call goes to the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Lordalia.DE;

namespace Lordalia.DE
{
    /// <summary>
    /// ComImport and the Guid bind this declaration to an existing COM interface. The Guid and the
    /// member order must match the COM definition, because early-bound calls go by vtable slot in
    /// declaration order. Reordering, inserting or removing a member would make calls land in the
    /// wrong slot.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("8129EAE2-1571-40BD-B41C-E8318E509665")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IZDG_Frame : IZDG_Figure
    {
        /// <summary>
        /// The first three getters are declared here even though the interface derives from
        /// IZDG_Figure. For a COM-imported interface, the runtime builds the vtable from this
        /// declaration alone. Slots that are reached through the inheritance chain therefore have
        /// to appear first, in their original order.
        /// </summary>
        [DispId(1610743808)]
        IZDG_ObjectId ObjectId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        [DispId(1610743809)]
        ZDG_OBJECT_TYPE objectType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
            [DispId(1610743809)]
            get;
        }

        [DispId(1610743810)]
        IZDG_Object Owner
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The DispIds fall into three blocks, starting at 1610743808, 1610809344 and 1610874880,
        /// and each block counts up by one in declaration order. Late-bound callers resolve members
        /// by these numbers, so they must stay exactly as the type library gives them.
        /// </summary>
        [DispId(1610809344)]
        bool DrawFlag
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809344)]
            get;
        }

        /// <summary>
        /// The four edges come back through out parameters, so callers pass uninitialised variables
        /// and read the values after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        void Boundary(out int left, out int top, out int right, out int bottom);

        /// <summary>
        /// C# code sees this as an indexer, frame[figure]. IndexerName sets its metadata name to
        /// Contains, so COM and late-bound callers see a Contains property that takes a figure and
        /// yields a bool.
        /// </summary>
        [IndexerName("Contains")]
        [DispId(1610809346)]
        bool this[[MarshalAs(UnmanagedType.Interface), In] IZDG_Figure pFigure]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809346)]
            get;
        }

        [DispId(1610874880)]
        int id
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874880)]
            get;
        }

        [DispId(1610874881)]
        int Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874881)]
            get;
        }

        /// <summary>
        /// Color, LineStyle and LineWidth are each followed by a matching IsDefault getter, which
        /// is read separately from the int value.
        /// </summary>
        [DispId(1610874882)]
        int Color
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874882)]
            get;
        }

        [DispId(1610874883)]
        bool IsDefaultColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874883)]
            get;
        }

        [DispId(1610874884)]
        int LineStyle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874884)]
            get;
        }

        [DispId(1610874885)]
        bool IsDefaultLineStyle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874885)]
            get;
        }

        [DispId(1610874886)]
        int LineWidth
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874886)]
            get;
        }

        [DispId(1610874887)]
        bool IsDefaultLineWidth
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874887)]
            get;
        }

        /// <summary>
        /// Position returns x and y together through out parameters, while the PositionX and
        /// PositionY getters further down each return a single value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874888)]
        void Position(out int x, out int y);

        [DispId(1610874889)]
        double Angle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874889)]
            get;
        }

        [DispId(1610874890)]
        double Scale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874890)]
            get;
        }

        [DispId(1610874891)]
        bool IsMirrored
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874891)]
            get;
        }

        [DispId(1610874892)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874892)]
            get;
        }

        [DispId(1610874893)]
        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874893)]
            get;
        }

        /// <summary>
        /// Properties and PropertyViewers return enumeration interfaces. The runtime wraps each
        /// returned pointer in a runtime-callable wrapper, which the caller can release with
        /// Marshal.ReleaseComObject when finished.
        /// </summary>
        [DispId(1610874894)]
        IZDG_EnumObjects Properties
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874894)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// SpecialName and the get_ prefix make this a COM property getter that takes an argument.
        /// C# cannot declare such a property, so it is called as a method, and the marshaler passes
        /// Name as a BSTR built from the managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874895)]
        IZDG_Property get_Property([MarshalAs(UnmanagedType.BStr), In] string Name);

        /// <summary>
        /// This returns the value as a string rather than as an IZDG_Property object. The marshaler
        /// copies the returned BSTR into a managed string and then frees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610874896)]
        string get_PropertyValue([MarshalAs(UnmanagedType.BStr), In] string Name);

        [DispId(1610874897)]
        IZDG_EnumObjects PropertyViewers
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874897)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Viewers can be looked up in two ways: by integer id here, or by name through the next
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874898)]
        IZDG_PropertyViewer get_PropertyViewer([In] int id);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874899)]
        IZDG_PropertyViewer get_PropertyViewerByName([MarshalAs(UnmanagedType.BStr), In] string Name);

        [DispId(1610874900)]
        string IdString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874900)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610874901)]
        string HierarchyIdString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874901)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874902)]
        bool get_IsLockedProperty([MarshalAs(UnmanagedType.BStr), In] string Name);

        /// <summary>
        /// Besides the bool result, illegal comes back as an out BSTR and is valid only after the
        /// call returns. A null BSTR from the COM side arrives as a null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874903)]
        bool get_CheckBanCode([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);

        /// <summary>
        /// Like the Contains indexer above, this takes a figure, which MarshalAs Interface passes
        /// across as that figure's COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874904)]
        bool get_Overlaps([MarshalAs(UnmanagedType.Interface), In] IZDG_Figure pFigure);

        [DispId(1610874905)]
        int PositionX
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874905)]
            get;
        }

        [DispId(1610874906)]
        int PositionY
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874906)]
            get;
        }

        [DispId(1610874907)]
        int CompoundType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874907)]
            get;
        }

        /// <summary>
        /// Here DispId is written before MethodImpl, unlike most getters in this interface.
        /// Attribute order has no effect; only the DispId value and the member's position matter.
        /// </summary>
        [DispId(1610874908)]
        bool IsDefaultCompoundType
        {
            [DispId(1610874908)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
