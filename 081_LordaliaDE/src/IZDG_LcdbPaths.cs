/*
 * Declares a read-only COM collection of lcdb path objects that .NET code can count, index and
 * walk with foreach. Items come back as late-bound IDispatch objects, so callers cast each one to
 * the interface they expect.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Lordalia.DE;

namespace Lordalia.DE
{
    /// <summary>
    /// Member order fixes the vtable slots, so Application, Parent and Count must stay ahead of the
    /// indexer and the enumerator.
    /// </summary>
    [ComImport]
    [Guid("CE5A44EE-CDB3-481D-8236-3FB1A42F671C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_LcdbPaths : IZDG_EnumObj
    {
        [DispId(1610743808)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743809)]
        object Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743810)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            get;
        }

        /// <summary>
        /// DispId 0 is the Automation default-member id, which lets late-bound callers index the
        /// collection without naming a property. C# sees it as an indexer that takes an int.
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// DispId -4 is the Automation id for _NewEnum. The custom marshaler wraps the returned
        /// IEnumVARIANT in a managed IEnumerator, which is what lets foreach walk the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        IEnumerator GetEnumerator();
    }
}
