/*
 * Declares the managed view of a dual COM grid interface. It reports whether the grid is drawn and
 * whether it is used for alignment, its pitch along x and y, its colour, and two interval
 * settings. All members are read-only getters implemented by the COM object the runtime wraps, and
 * nothing is stored on the managed side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Lordalia.DE;

namespace Lordalia.DE
{
    /// <summary>
    /// The Guid and member order must match the COM definition, because early-bound calls go by
    /// vtable slot in declaration order. The three getters that come through IZDG_Object are
    /// declared first for that reason, and reordering any member would send calls to the wrong
    /// slot.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("40EB2657-F81B-40DF-8961-16E8315E0DCF")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IZDG_Grid : IZDG_Object
    {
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
            [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall)]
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

        [DispId(1610809344)]
        bool DrawFlag
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809344)]
            get;
        }

        /// <summary>
        /// The grid-specific getters use the block of DispIds that starts at 1610809344 and counts
        /// up by one. Late-bound callers find members by these numbers, so they must not change.
        /// </summary>
        [DispId(1610809345)]
        bool AlignFlag
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809345)]
            get;
        }

        [DispId(1610809346)]
        int PitchX
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809346)]
            get;
        }

        [DispId(1610809347)]
        int PitchY
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809347)]
            get;
        }

        [DispId(1610809348)]
        int Color
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809348)]
            get;
        }

        [DispId(1610809349)]
        int Interval
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809349)]
            get;
        }

        [DispId(1610809350)]
        int HighlightInterval
        {
            // This getter lists DispId before MethodImpl, unlike the others; attribute order has
            // no effect on binding.
            [DispId(1610809350)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
