/*
 * Declares the managed form of a COM dual interface for one net segment, through which a COM
 * object is asked for its geometry, drawing style, neighbouring segments, end points and named
 * properties. Each member is a getter or method implemented by the COM object, and nothing is
 * stored on the managed side. Calls go either through the vtable in declaration order or through
 * IDispatch by DispId, so member order and DispIds must match what the COM side exposes. Warning
 * 1591, missing XML comments, is switched off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace Lordalia.DE
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The Guid is the interface ID the runtime sends to QueryInterface when a COM object is cast
    /// to this type; if the object does not support it, the cast throws InvalidCastException.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("F2579F3D-E863-44F4-AC2B-8F651D0E0225")]
    public interface IZDG_NetSegment : IZDG_Figure
    {
        
        /// <summary>
        /// A ComImport interface does not take its base interface's vtable slots, so inherited
        /// members are declared again here; these first three repeat IZDG_Object's members with the
        /// same DispIds, and removing or reordering any of them shifts every later slot.
        /// </summary>
        [DispId(1610743808)]
        IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispId(1610743809)]
        [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743809)] [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")] get; }
        
        [DispId(1610743810)]
        IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispId(1610809344)]
        bool DrawFlag { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809344)] get; }
        
        /// <summary>
        /// The bounding rectangle comes back through four out parameters in a single call instead
        /// of as a returned structure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        void Boundary(out int left, out int top, out int right, out int bottom);
        
        /// <summary>
        /// IndexerName exposes the C# indexer as a property named Contains instead of Item, so C#
        /// writes segment[figure] while other callers see Contains taking the figure as its
        /// argument.
        /// </summary>
        [IndexerName("Contains")]
        [DispId(1610809346)]
        bool this[[In()] [MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809346)] get; }
        
        /// <summary>
        /// From here the DispIds move to a third range, after the two ranges above; vtable order
        /// requires any new member to be added at the end of the list.
        /// </summary>
        [DispId(1610874880)]
        int id { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874880)] get; }
        
        [DispId(1610874881)]
        bool IsBus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874881)] get; }
        
        [DispId(1610874882)]
        bool IsFirst { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874882)] get; }
        
        [DispId(1610874883)]
        bool IsLast { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874883)] get; }
        
        [DispId(1610874884)]
        bool IsTerminal { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874884)] get; }
        
        /// <summary>
        /// The marshaler copies the returned BSTR into a managed string and frees the BSTR, so the
        /// caller holds no unmanaged memory.
        /// </summary>
        [DispId(1610874885)]
        string NetLabel { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874885)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [ComAliasName("Lordalia.DE.ZDG_NETLABEL_STATUS")]
        [DispId(1610874886)]
        ZDG_NETLABEL_STATUS NetLabelStatus { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("Lordalia.DE.ZDG_NETLABEL_STATUS")] [DispId(1610874886)] get; }
        
        [DispId(1610874887)]
        bool IsAutoNetLabel { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874887)] get; }
        
        [DispId(1610874888)]
        int Color { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874888)] get; }
        
        [DispId(1610874889)]
        bool IsDefaultColor { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874889)] get; }
        
        [DispId(1610874890)]
        int LineStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874890)] get; }
        
        [DispId(1610874891)]
        bool IsDefaultLineStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874891)] get; }
        
        [DispId(1610874892)]
        int LineWidth { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874892)] get; }
        
        [DispId(1610874893)]
        bool IsDefaultLineWidth { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874893)] get; }
        
        /// <summary>
        /// Previous and Next return the neighbouring segments as the same interface, so a caller
        /// can step along the chain one segment per call, with IsFirst and IsLast as separate tests
        /// for the ends.
        /// </summary>
        [DispId(1610874894)]
        IZDG_NetSegment Previous { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874894)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispId(1610874895)]
        IZDG_NetSegment Next { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874895)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispId(1610874896)]
        IZDG_NetPoint FirstPoint { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874896)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispId(1610874897)]
        IZDG_NetPoint SecondPoint { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874897)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [DispId(1610874898)]
        IZDG_EnumObjects Properties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874898)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// C# cannot declare a named property that takes arguments, so the parameterized getters
        /// Property, PropertyValue, PropertyViewer, PropertyViewerByName, CheckBanCode and
        /// ContainsPoint appear as get_ methods, each flagged SpecialName as an accessor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874899)]
        IZDG_Property get_Property([MarshalAs(UnmanagedType.BStr)] [In()] string Name);
        
        /// <summary>
        /// Returns the named property's value directly as a string, where get_Property returns the
        /// property object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610874900)]
        string get_PropertyValue([MarshalAs(UnmanagedType.BStr)] [In()] string Name);
        
        [DispId(1610874901)]
        IZDG_EnumObjects PropertyViewers { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874901)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874902)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_PropertyViewer get_PropertyViewer([In()] int id);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874903)]
        IZDG_PropertyViewer get_PropertyViewerByName([MarshalAs(UnmanagedType.BStr)] [In()] string Name);
        
        [DispId(1610874904)]
        string IdString { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874904)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(1610874905)]
        string HierarchyIdString { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874905)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// Takes the same arguments as CheckBanCodeEx and likewise returns a bool plus an illegal
        /// string through an out BSTR; the declarations differ only in DispId and in this one being
        /// an accessor-style getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874906)]
        bool get_CheckBanCode([MarshalAs(UnmanagedType.BStr)] [In()] string Name, [MarshalAs(UnmanagedType.BStr)] [In()] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
        
        /// <summary>
        /// Tests a single x, y coordinate, the point counterpart of the Contains indexer, which
        /// takes a whole figure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874907)]
        bool get_ContainsPoint([In()] int x, [In()] int y);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874908)]
        bool CheckBanCodeEx([MarshalAs(UnmanagedType.BStr)] [In()] string Name, [MarshalAs(UnmanagedType.BStr)] [In()] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
    }
}

#pragma warning restore 1591
