/*
 * Gives read-only access to a differential-pair class reference held by a COM object: its
 * objectType, its Owner as IZDG_ESchObject, an isValid flag, an ObjectId and string properties
 * looked up by name. Each value is fetched from the COM object on every read.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [Guid("367718A3-031B-49AA-BE76-1A7335E19E54")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DiffPairClassRef : IZDG_ENetDBObject
    {
        [ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        [DispId(1610743808)]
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
        /// IndexerName publishes this indexer as Property for languages without C# indexers; the
        /// name and the result cross as BSTRs.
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
