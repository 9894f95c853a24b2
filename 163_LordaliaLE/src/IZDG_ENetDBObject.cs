/*
 * Declares a COM-imported dual interface through which managed code reads an unmanaged object's
 * type, owner, validity, identifier and string values looked up by key, with strings marshalled as
 * BSTRs.
 */
namespace Lordalia.LE
{
     using System;
     using System.Runtime.InteropServices;

}
namespace Lordalia.LE
{
     using System.Runtime.CompilerServices;
     using System.Runtime.InteropServices;
    /// <summary>
    /// Casting a COM object to this interface queries for this GUID, so it must match the
    /// component's interface ID.
    /// </summary>
    [Guid("47EEBC83-F6F8-423E-8E5F-61AF3593617B")]
    [ComImport()]
    [TypeLibType((short) (TypeLibTypeFlags.FDual | TypeLibTypeFlags.FOleAutomation))]
    public interface IZDG_ENetDBObject: IZDG_ESchObject
    {
        /// <summary>
        /// objectType and Owner repeat the base interface's members first, so the vtable slots keep
        /// the base's order.
        /// </summary>
        [DispId(1610743808), ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] [return: ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")] get; }
        [DispId(1610743809)]
        IZDG_ESchObject Owner { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610809344)]
        bool isValid { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809344)] get; }
        [DispId(1610809345)]
        string ObjectId { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809345)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The read-only indexer is exposed to COM as a property named Property, taking and
        /// returning a string.
        /// </summary>
        [IndexerName("Property"), DispId(1610809346)]
        string this[[In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
