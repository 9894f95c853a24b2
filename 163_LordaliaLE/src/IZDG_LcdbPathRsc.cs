/*
 * Declares the COM resource that holds path entries: a current directory, a paths collection and
 * several ways to reach a single IZDG_LcdbPath. Name, Application and Parent are declared again
 * with new at the base DispIds so that the vtable slots match the COM interface.
 */
namespace Lordalia.LE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("BC3E82C9-5F95-4376-84E6-09C36D09E513"), ComImport, TypeLibType((short) 0x10c0)]
    public interface IZDG_LcdbPathRsc : IZDG_BaseRsc
    {
        [DispId(0x60020000)]
        new string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        new object Application { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020002)]
        new object Parent { [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60030000)]
        string currentDir { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60030001)]
        IZDG_LcdbPaths lcdbPaths { [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// This indexer, exposed as lcdbPath, takes a pathNo, whereas get_lcdbPathByIndex below
        /// takes an Index. They are separate COM calls with separate DispIds.
        /// </summary>
        [DispId(0x60030002), IndexerName("lcdbPath")]
        IZDG_LcdbPath this[[In] int pathNo] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// SpecialName marks this as the accessor of a parameterized COM property, which C# can
        /// only express as a method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x60030003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbPath get_lcdbPathByIndex([In] int Index);
        [DispId(0x60030004)]
        int lcdbPathCount { [DispId(0x60030004), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x60030005)]
        int get_lcdbPathNo([In] int Index);
        [DispId(0x60030006)]
        int vGatePathNo { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)] get; }
    }
}
