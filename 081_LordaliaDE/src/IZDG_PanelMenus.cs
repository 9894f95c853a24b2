/*
 * Declares the COM collection interface over panel menus, with a count, an integer indexer and an
 * enumerator. It derives from IZDG_EnumObj but redeclares GetEnumerator with new, so C# binds to
 * this declaration and its custom marshaler.
 */
#pragma warning disable 1591

namespace Lordalia.DE
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;
    using System.Runtime.CompilerServices;
    
    
    [ComImport]
    [Guid("16D9BE80-DD9B-4146-8F94-7AA54D4FC9E5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_PanelMenus : IZDG_EnumObj
    {
        
        [DispId(1610743808)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(1610743809)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743809)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(1610743810)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] get; }
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound callers can index the
        /// collection directly; each item comes back as IDispatch boxed in object.
        /// </summary>
        [DispId(0)]
        object this[[In()] int ulID] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM; EnumeratorToEnumVariantMarshaler wraps the returned
        /// IEnumVARIANT as a managed IEnumerator, which lets foreach walk the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
}

#pragma warning restore 1591
