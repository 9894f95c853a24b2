/*
 * Exposes a native COM object to managed code as read-only properties. The runtime gets this
 * interface by QueryInterface with the Guid below. Each getter is a vtable call whose result is
 * marshalled back: BSTR to string, VARIANT to object, interface pointer to interface. The
 * inherited members are restated at the top because COM interop builds the vtable only from
 * members declared in this interface, so their order must match the native slot order.
 */
namespace Lordalia.LE {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// Flags 4160 combine FDual and FDispatchable, so the object can be called through its vtable and
  /// also through IDispatch using the DispIds.
  /// </summary>
  [TypeLibType(((short)(4160)))]
  [Guid("046C1C30-AA85-4CEB-8B9B-73981501EC2A")]
  [ComImport()]
  public interface IZDG_ENetPinPairRef : IZDG_ENetDBObject {
    
    // Original MIDL signature: [propget] HRESULT objectType([out, retval] ZDG_ESCH_OBJECT_TYPE* );
    [DispId(0x60020000)]
    [ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
    new ZDG_ESCH_OBJECT_TYPE objectType {
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        get;
    }
    
    [DispId(0x60020001)]
    IZDG_ESchObject Owner {
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60030000)]
    bool isValid {
        [DispId(0x60030000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60030001)]
    string ObjectId {
        [DispId(0x60030001)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    // Original MIDL signature: [propget, id(0x60030002)] HRESULT Property([in] BSTR, [out, retval] BSTR*);
    [IndexerName("Property")]
    [DispId(0x60030002)]
    string this[[In()] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002] {
        [DispId(0x60030002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    /// <summary>
    /// DispIds from 0x60040000 up belong to members first declared here, while the 0x6002 and
    /// 0x6003 ranges restate inherited ones; inserting a member anywhere above shifts every later
    /// vtable slot.
    /// </summary>
    [DispId(0x60040000)]
    object Pins {
        // Struct marshals the returned VARIANT into an object, so callers must check its runtime
        // type before using it.
        [DispId(0x60040000)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60040001)]
    int PinCount {
        [DispId(0x60040001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60040002)]
    string DisplayName {
        [DispId(0x60040002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60040003)]
    bool IsError {
        [DispId(0x60040003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60040004)]
    bool IsActive {
        [DispId(0x60040004)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
  }
}
