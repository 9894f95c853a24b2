/*
 * Declares the COM collection interface over add-in objects. Its shape matches the command
 * collection: owning application and parent, a Count, a default integer-keyed item getter and an
 * enumerator for foreach. Items come back as IDispatch and need a cast, for example to
 * IZDG_AddinObject, before typed members can be used. Because early binding goes through vtable
 * slots, member order must stay fixed.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CF6D2B74-B975-4163-B29B-F1BF0800129D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
    public interface IZDG_AddinObjects : IZDG_EnumObj {
        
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
        /// DispId 0 marks the default member, so late-bound scripting can write collection(n). The
        /// COM object alone decides whether ulID is a position or an ID, and how it handles a bad
        /// value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] int ulID] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId -4 identifies the enumerator to COM clients. The custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator, so foreach over this collection works in C#.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
