/*
 * Declares a native COM object that exposes identity members (objectType, Owner, isValid, ObjectId
 * and a string-keyed Property indexer) along with access to IZDG_NCPinRef objects. NCPins returns
 * the whole set as one VARIANT, get_NCPinsByIndex and get_NCPin fetch one reference by integer or
 * by two strings, and NCPinCount gives a count. As with the other interfaces, declaration order
 * fixes vtable slots and the runtime supplies every body.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.LE
{
    [GuidAttribute("0CB63A77-38D2-4137-B543-8FE19EED4D02")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IZDG_NCPinCtgRef : Lordalia.LE.IZDG_ENetDBObject
    {
        [DispId(1610743808)]
        [ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType
        {
            [DispId(1610743808)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }

        /// <summary>
        /// Owner comes back as an IZDG_ESchObject interface pointer that the runtime wraps for
        /// managed use.
        /// </summary>
        [DispId(1610743809)]
        IZDG_ESchObject Owner
        {
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610809344)]
        bool isValid
        {
            [DispId(1610809344)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(1610809345)]
        string ObjectId
        {
            [DispId(1610809345)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// IndexerName gives the C# indexer the metadata name Property; the string key goes in as a
        /// BSTR and the value comes back as one, and the indexer has no setter.
        /// </summary>
        [IndexerName("Property")]
        [DispId(1610809346)]
        string this[[In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002]
        {
            [DispId(1610809346)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Marshalling as Struct means a VARIANT, whose contents the native side decides, so
        /// callers must check the runtime type of the returned object before using it.
        /// </summary>
        [DispId(1610874880)]
        object NCPins
        {
            [DispId(1610874880)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// These are methods rather than properties because parameterized COM property getters are
        /// imported as get_ methods; each returns an IZDG_NCPinRef interface pointer.
        /// </summary>
        [DispId(1610874881)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_NCPinRef get_NCPinsByIndex([In] int Index);

        [DispId(1610874882)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_NCPinRef get_NCPin([In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_NCPinCtgRef0002, [In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_NCPinCtgRef0003);

        /// <summary>
        /// NCPinCount is a plain int read from the native object on every access.
        /// </summary>
        [DispId(1610874883)]
        int NCPinCount
        {
            [DispId(1610874883)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}
