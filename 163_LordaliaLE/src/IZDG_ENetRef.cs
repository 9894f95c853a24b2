/*
 * Follows the same read-only COM pattern, with the inherited members restated first to keep native
 * slot order. Beyond those, it returns three VARIANT-wrapped collections, each paired with its own
 * count getter, plus an interface pointer to a diff-pair reference.
 */
namespace Lordalia.LE {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;


    [TypeLibType(((short)(4160)))]
    [Guid("0F2FE626-3DCB-4E46-96D3-CB1A91DE7697")]
    [ComImport()]
    public interface IZDG_ENetRef : IZDG_ENetDBObject
    {
        [DispId(0x60020000)]
        [ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        new ZDG_ESCH_OBJECT_TYPE objectType { [DispId(0x60020000)] [return: ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60020001)]
        IZDG_ESchObject Owner { [DispId(0x60020001)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60030000)]
        bool isValid { [DispId(0x60030000)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60030001)]
        string ObjectId { [DispId(0x60030001)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        // Original MIDL signature: [propget, id(0x60030002)] HRESULT Property([in] BSTR, [out, retval] BSTR*);
        [IndexerName("Property")]
        [DispId(0x60030002)]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002] { [DispId(0x60030002)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Pins, Nets and PinPairs each return a VARIANT converted to object whose element type is
        /// set by the native side; the counts at 0x60040003 to 0x60040005 are separate calls rather
        /// than lengths read from these objects.
        /// </summary>
        [DispId(0x60040000)]
        object Pins { [DispId(0x60040000)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60040001)]
        object Nets { [DispId(0x60040001)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60040002)]
        object PinPairs { [DispId(0x60040002)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60040003)]
        int PinCount { [DispId(0x60040003)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60040004)]
        int NetCount { [DispId(0x60040004)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x60040005)]
        int PinPairCount { [DispId(0x60040005)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The native interface pointer is wrapped as IZDG_DiffPairRef, and a null pointer comes
        /// back as null.
        /// </summary>
        [DispId(0x60040006)]
        IZDG_DiffPairRef DiffPair { [DispId(0x60040006)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
