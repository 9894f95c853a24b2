/*
 * Reads a differential-pair pin-pair reference from a COM object: objectType, Owner, isValid,
 * ObjectId and named string properties, plus its pin pairs and their count. Members follow the COM
 * vtable order, so inserting or reordering them would send later calls to the wrong slots.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("1373430F-1574-4C29-8F4F-F3F112B6405F")]
    public interface IZDG_DiffPairPinPairRef : IZDG_ENetDBObject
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
        /// Struct marshaling converts the returned VARIANT into an object whose actual type is set
        /// by the COM side, so callers check it before casting.
        /// </summary>
        [DispId(1610874880)]
        object PinPairs
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The count is read separately from PinPairs, through its own call.
        /// </summary>
        [DispId(1610874881)]
        int PinPairCount { get; }
    }
}
