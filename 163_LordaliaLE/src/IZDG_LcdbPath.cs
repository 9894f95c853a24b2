/*
 * Declares a read-only COM view of one path entry: an int pathNo and three strings, lcdbPath,
 * pureLcdbPath and aliasName, each marshaled as a BSTR.
 */
namespace Lordalia.LE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x10c0), ComImport, Guid("8433FFB1-3F9C-4F0C-8BF4-E7F608B490C0")]
    public interface IZDG_LcdbPath
    {
        /// <summary>
        /// Every member here is a getter with no setter, so an entry cannot be changed through this
        /// interface.
        /// </summary>
        [DispId(0x60020000)]
        int pathNo { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x60020001)]
        string lcdbPath { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020002)]
        string pureLcdbPath { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020003)]
        string aliasName { [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
