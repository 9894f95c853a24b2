/*
 * Declares the COM collection interface for add-in command objects. It exposes the owning
 * application and parent objects, a Count, a default integer-keyed item getter and an enumerator.
 * Every object-typed result crosses as a raw IDispatch pointer, so a caller casts it to a concrete
 * interface before using typed members. Members must keep their order because early-bound calls go
 * through vtable slots.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0C58FD0F-DABB-4008-898E-48A91B59E4C6")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
    public interface IZDG_AddinCommandObjects : IZDG_EnumObj {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        object Application {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        object Parent {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound clients can index the collection
        /// without naming a property. The item arrives as IDispatch, and the COM object decides how
        /// ulID is interpreted and what happens when it is out of range.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] int ulID] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId -4 is the standard new-enum slot. The custom marshaler turns the COM IEnumVARIANT
        /// into a .NET IEnumerator, which lets foreach walk the commands.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
