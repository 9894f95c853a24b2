/*
 * Declares a COM interface for a component object, so calls on the managed wrapper run in native
 * code and none of the members has a managed body. No member has a setter. Callers read the
 * component's geometry (Boundary, Position, Angle, Scale, IsMirrored), its identity strings, its
 * pins and its named properties and viewers. Collections come back as IZDG_EnumObjects, and single
 * items come from getters keyed by id or name. Declaration order fixes the vtable slot each call
 * goes through, so members must not be reordered, inserted in the middle or removed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// Casting a COM wrapper to this interface makes the runtime query the native object for this
    /// Guid, so the Guid must match the native interface exactly.
    /// </summary>
    [ComImport, TypeLibType((short)4160), Guid("ABA2D898-C17C-400F-A570-5EB2D21FD417")]
    public interface IZDG_Component : IZDG_Figure
    {
        /// <summary>
        /// These first members carry the same DispIds as the matching members of IZDG_ComponentPin.
        /// Late-bound callers pick a member by its DispId, so each number must stay as declared.
        /// </summary>
        [DispId(1610743808)]
        IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE"), DispId(1610743809)]
        ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)] [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")] get; }

        [DispId(1610743810)]
        IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1610809344)]
        bool DrawFlag { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809344)] get; }

        /// <summary>
        /// The four edges come back through out parameters from a single native call, so the caller
        /// needs four local variables to receive them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809345)]
        void Boundary(out int left, out int top, out int right, out int bottom);

        /// <summary>
        /// IndexerName makes the indexer appear in metadata as Contains. C# still calls it as
        /// component[figure], and it yields a bool for the given figure.
        /// </summary>
        [IndexerName("Contains"), DispId(1610809346)]
        bool this[[In][MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)] get; }

        [DispId(1610874880)]
        int id { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874880)] get; }

        /// <summary>
        /// SpecialName get_ methods stand for COM properties that take an argument, which C# cannot
        /// declare, so they are called as ordinary methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874881)]
        bool get_IncludesId([In] int id);

        [DispId(1610874882)]
        int BitWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874882)] get; }

        [DispId(1610874883)]
        bool IsMirrored { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874883)] get; }

        /// <summary>
        /// The native BSTR is converted to a .NET string by the marshaler, which also frees the
        /// native copy.
        /// </summary>
        [DispId(1610874884)]
        string FileName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874884)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1610874885)]
        int PathNumber { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874885)] get; }

        [DispId(1610874886)]
        int Color { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874886)] get; }

        [DispId(1610874887)]
        bool IsDefaultColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874887)] get; }

        /// <summary>
        /// Position returns both coordinates in one call, while PositionX and PositionY each cost a
        /// separate native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874888)]
        void Position(out int x, out int y);

        [DispId(1610874889)]
        double Angle { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874889)] get; }

        [DispId(1610874890)]
        double Scale { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874890)] get; }

        [DispId(1610874891)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874891)] get; }

        [DispId(1610874892)]
        int Kind { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874892)] get; }

        [DispId(1610874893)]
        bool DrawContentsFlag { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874893)] get; }

        [DispId(1610874894)]
        int MinPinId { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874894)] get; }

        [DispId(1610874895)]
        int MaxPinId { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874895)] get; }

        [DispId(1610874896)]
        int PinCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874896)] get; }

        /// <summary>
        /// The id is passed to the native side unchanged. Pins gives the whole set as an
        /// enumeration instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874897)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_ComponentPin get_Pin([In] int id);

        [DispId(1610874898)]
        IZDG_EnumObjects Pins { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874898)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1610874899)]
        IZDG_EnumObjects Properties { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874899)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874900)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_Property get_Property([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// This getter returns the value as a string directly, whereas get_Property returns the
        /// property object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874901)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PropertyValue([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610874902)]
        IZDG_EnumObjects PropertyViewers { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874902)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874903)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_PropertyViewer get_PropertyViewer([In] int id);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874904)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_PropertyViewer get_PropertyViewerByName([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610874905)]
        string IdString { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874905)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1610874906)]
        string HierarchyIdString { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874906)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874907)]
        bool get_IsLockedProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// This getter and CheckBanCodeEx take the same parameters and each returns a bool. The
        /// native side fills the out string illegal. They differ only in being a property-style
        /// getter versus a plain method with its own DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1610874908)]
        bool get_CheckBanCode([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value,
            [MarshalAs(UnmanagedType.BStr)] out string illegal);

        /// <summary>
        /// ComAliasName only records the type library's name for the enum. At run time the value is
        /// marshaled as ZDG_BLOCK_TYPE.
        /// </summary>
        [ComAliasName("Lordalia.DE.ZDG_BLOCK_TYPE"), DispId(1610874909)]
        ZDG_BLOCK_TYPE BlockType { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874909)] [return: ComAliasName("Lordalia.DE.ZDG_BLOCK_TYPE")] get; }

        [DispId(1610874910)]
        int PositionX { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874910)] get; }

        [DispId(1610874911)]
        int PositionY { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874911)] get; }

        [DispId(1610874912)]
        bool IsNoMount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874912)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610874913)]
        bool CheckBanCodeEx([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
    }
}
