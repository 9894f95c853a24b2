/*
 * Gives read-only access to a class reference held by a COM object. It exposes the type as
 * ZDG_ESCH_OBJECT_TYPE, its Owner as IZDG_ESchObject, an isValid flag, an ObjectId and string
 * properties by name. The interface is dual, so clients can call members through the vtable or
 * through IDispatch using the DispIds given.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0572FD97-8506-41A3-BE68-E5716F5D58B4")]
    public interface IZDG_ENetClassRef : IZDG_ENetDBObject
    {
        [DispId(1610743808)]
        [ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType
        {
            [return: ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }

        [DispId(1610743809)]
        IZDG_ESchObject Owner
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610809344)]
        bool isValid { get; }

        [DispId(1610809345)]
        string ObjectId
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// IndexerName exposes this indexer as Property to other languages; the property name goes
        /// in as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Property")]
        [DispId(1610809346)]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string propertyName]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
