/*
 * Reads a differential-pair reference from a COM object. Besides objectType, Owner, isValid,
 * ObjectId and named string properties, it returns three groups: ENets, DiffPinPairs and
 * DParPinPairs. Each group comes back as a VARIANT and has its own count property. Every value is
 * fetched from the COM object on each read, and the declaration order must match the vtable.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("3E04946E-2AF1-4A0C-99BD-F8F39E0C6C0B")]
    public interface IZDG_DiffPairRef : IZDG_ENetDBObject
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

        [System.Runtime.CompilerServices.IndexerName("Property")]
        [DispId(1610809346)]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string propertyName]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Struct marshaling converts the returned VARIANT into an object; its concrete type comes
        /// from the COM side, so check it before casting.
        /// </summary>
        [DispId(1610874880)]
        object ENets
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(1610874881)]
        object DiffPinPairs
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(1610874882)]
        object DParPinPairs
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The counts are separate calls from the VARIANT getters above, so a count and its group
        /// are two distinct reads of the COM object.
        /// </summary>
        [DispId(1610874883)]
        int ENetCount { get; }

        [DispId(1610874884)]
        int DiffPinPairCount { get; }

        [DispId(1610874885)]
        int DParPinPairCount { get; }
    }
}
