/*
 * Declares a read-only COM collection of library path objects that .NET code can count, index and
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
    [Guid("FFE0C5F3-DDDE-11D3-A795-00A0C96E4F98")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_LibPaths : IZDG_EnumObj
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
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743810)]
        int Count
        {
            [DispId(1610743810)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId 0 is the Automation default-member id, which lets late-bound callers index the
        /// collection without naming a property. C# sees it as an indexer that takes an int.
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// DispId -4 is the Automation id for _NewEnum. The custom marshaler turns the returned
        /// IEnumVARIANT into a managed IEnumerator, which is what lets foreach walk the collection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
    }
}
