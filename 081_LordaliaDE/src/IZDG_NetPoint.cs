/*
 * Declares the managed view of a COM object for a point on a net. Callers use it to read the
 * point's identity, geometry, neighbouring points and segments, connections and named properties.
 * Every member only reads: properties have getters alone, and methods return data through return
 * values or out parameters. Calls cross into the native object through the runtime's COM interop.
 * A ComImport interface's slots follow the order its members are declared in, so members here must
 * keep their order, signatures and DispIds to match the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// The Guid is the interface identity the runtime requests from the native object with
    /// QueryInterface when a COM object is cast to this type. If the object does not support it,
    /// the cast throws InvalidCastException.
    /// </summary>
    [ComImport]
    [Guid("813D06F2-97EA-470C-900F-1F9CE2C8C722")]
    [TypeLibType(4160)]
    public interface IZDG_NetPoint : IZDG_Figure
    {
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper typed as
        /// IZDG_ObjectId. This differs from the string-typed ObjectId on IZDG_NetRef.
        /// </summary>
        [DispId(1610743808)]
        IZDG_ObjectId ObjectId
        {
            // Each accessor repeats its property's DispId, so late-bound callers and the accessor
            // resolve to the same dispatch member.
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ComAliasName records the type-library alias of the enum, while the value itself crosses
        /// as the enum's underlying integer.
        /// </summary>
        [DispId(1610743809)]
        [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        ZDG_OBJECT_TYPE objectType
        {
            [DispId(1610743809)]
            [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610743810)]
        IZDG_Object Owner
        {
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610809344)]
        bool DrawFlag
        {
            [DispId(1610809344)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Results come back through four out ints (left, top, right and bottom) rather than a
        /// return value, so one native call delivers the whole bounding box.
        /// </summary>
        [DispId(1610809345)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Boundary(out int left, out int top, out int right, out int bottom);
        
        /// <summary>
        /// IndexerName turns the accessor into get_Contains, so C# callers write point[figure] to
        /// get the native answer for that figure. In marks the argument as passed to the native
        /// side only.
        /// </summary>
        [IndexerName("Contains")]
        [DispId(1610809346)]
        bool this[[In] [MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure]
        {
            [DispId(1610809346)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874880)]
        int id
        {
            [DispId(1610874880)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874881)]
        bool IsBus
        {
            [DispId(1610874881)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874882)]
        bool IsFirst
        {
            [DispId(1610874882)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874883)]
        bool IsLast
        {
            [DispId(1610874883)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874884)]
        bool IsTerminal
        {
            [DispId(1610874884)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The marshaller copies the native BSTR into a managed string and frees the BSTR.
        /// </summary>
        [DispId(1610874885)]
        string NetLabel
        {
            [DispId(1610874885)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874886)]
        [ComAliasName("Lordalia.DE.ZDG_NETLABEL_STATUS")]
        ZDG_NETLABEL_STATUS NetLabelStatus
        {
            [DispId(1610874886)]
            [return: ComAliasName("Lordalia.DE.ZDG_NETLABEL_STATUS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874887)]
        bool IsAutoNetLabel
        {
            [DispId(1610874887)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Fills both coordinates through out parameters in one native call.
        /// </summary>
        [DispId(1610874888)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Position(out int x, out int y);
        
        [DispId(1610874889)]
        [ComAliasName("Lordalia.DE.ZDG_NET_POINT_STYLE")]
        ZDG_NET_POINT_STYLE Style
        {
            [DispId(1610874889)]
            [return: ComAliasName("Lordalia.DE.ZDG_NET_POINT_STYLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874890)]
        [ComAliasName("Lordalia.DE.ZDG_RIPPER_DIRECTION")]
        ZDG_RIPPER_DIRECTION RipperDirection
        {
            [DispId(1610874890)]
            [return: ComAliasName("Lordalia.DE.ZDG_RIPPER_DIRECTION")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874891)]
        IZDG_Net Net
        {
            [DispId(1610874891)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// PreviousSegment, NextSegment, Previous and Next each return a wrapped interface, so
        /// moving from point to point or segment costs one native call per step.
        /// </summary>
        [DispId(1610874892)]
        IZDG_NetSegment PreviousSegment
        {
            [DispId(1610874892)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874893)]
        IZDG_NetSegment NextSegment
        {
            [DispId(1610874893)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874894)]
        IZDG_NetPoint Previous
        {
            [DispId(1610874894)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874895)]
        IZDG_NetPoint Next
        {
            [DispId(1610874895)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874896)]
        bool IsConnected
        {
            [DispId(1610874896)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a property that takes an argument, which C# cannot declare, so it is exposed as
        /// a SpecialName get_ method. Callers invoke point.get_IsConnectedThis(target) directly,
        /// and the other get_ methods below work the same way.
        /// </summary>
        [DispId(1610874897)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_IsConnectedThis([In] [MarshalAs(UnmanagedType.Interface)] IZDG_Object pTarget);
        
        [DispId(1610874898)]
        bool IsConnectedPin
        {
            [DispId(1610874898)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874899)]
        bool IsConnectedNet
        {
            [DispId(1610874899)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874900)]
        bool IsConnectedBus
        {
            [DispId(1610874900)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874901)]
        bool IsConnectedSNet
        {
            [DispId(1610874901)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874902)]
        bool IsMovable
        {
            [DispId(1610874902)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Connections returns an IZDG_EnumObjects interface rather than an array, so callers
        /// iterate through that enumerator. Properties and PropertyViewers below do the same.
        /// </summary>
        [DispId(1610874903)]
        IZDG_EnumObjects Connections
        {
            [DispId(1610874903)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874904)]
        IZDG_ComponentPin ConnectPin
        {
            [DispId(1610874904)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874905)]
        IZDG_EnumObjects Properties
        {
            [DispId(1610874905)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Looks up one property object by its BSTR name. get_PropertyValue takes the same name but
        /// returns a string instead of an IZDG_Property.
        /// </summary>
        [DispId(1610874906)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        IZDG_Property get_Property([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(1610874907)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        string get_PropertyValue([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(1610874908)]
        IZDG_EnumObjects PropertyViewers
        {
            [DispId(1610874908)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A viewer can be looked up two ways: by integer id here, or by BSTR name in
        /// get_PropertyViewerByName.
        /// </summary>
        [DispId(1610874909)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        IZDG_PropertyViewer get_PropertyViewer([In] int id);
        
        [DispId(1610874910)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        IZDG_PropertyViewer get_PropertyViewerByName([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(1610874911)]
        string IdString
        {
            [DispId(1610874911)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874912)]
        string HierarchyIdString
        {
            [DispId(1610874912)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returns a bool and also fills illegal through an out BSTR, which the marshaller converts
        /// to a managed string and frees.
        /// </summary>
        [DispId(1610874913)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_CheckBanCode([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
        
        /// <summary>
        /// PositionX and PositionY are separate native calls, so reading both takes two round trips
        /// where Position needs one.
        /// </summary>
        [DispId(1610874914)]
        int PositionX
        {
            [DispId(1610874914)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874915)]
        int PositionY
        {
            [DispId(1610874915)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Takes the same three BSTR-marshalled arguments and out parameter as get_CheckBanCode. It
        /// is declared as an ordinary method, so callers use this name directly.
        /// </summary>
        [DispId(1610874916)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CheckBanCodeEx([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
    }
}
