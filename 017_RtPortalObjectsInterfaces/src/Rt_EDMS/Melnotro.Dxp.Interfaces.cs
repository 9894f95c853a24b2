/*
 * Defines interop value types for the Rt_EDMS namespace and a class of string constants for
 * RT_EditScript. Six set structs store a set of enum values as a raw byte array that is marshaled
 * inline. Encoding, decoding and membership checks go through Basic.SetConverter, while equality
 * and hashing work directly on the stored bytes. Six method structs pair a code pointer with a
 * data pointer. Building one from a managed delegate wraps the handler in a private delegate that
 * ignores the data pointer, roots it with a GCHandle and stores its function pointer. Invoke
 * reverses that path, turning Code back into a delegate and passing Data as its first argument.
 */
using System.Linq;
using Basic;

namespace Rt_EDMS
{
    /// <summary>
    /// Holds a set of TTaskStateType values as raw bytes. The struct only stores the array; its
    /// byte layout is whatever Basic.SetConverter writes and reads.
    /// </summary>
    public struct TTaskStateTypes
    {
        /// <summary>
        /// ByValArray with SizeConst 1 makes the interop marshaler lay this field out inline as
        /// exactly one byte when the struct crosses to native code.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1)]
        public System.Byte[] RawData;

        /// <summary>
        /// A struct built with new TTaskStateTypes() and no arguments never runs this constructor.
        /// Its RawData stays null and counts as unallocated, while a call with arguments gets
        /// whatever array SetToByteArray returns.
        /// </summary>
        public TTaskStateTypes(params TTaskStateType[] values)
        {
            this.RawData = Basic.SetConverter<TTaskStateType>.SetToByteArray(values);
        }

        /// <summary>
        /// Stores whatever array the wrapper's RawData yields, so a wrapper holding null gives a
        /// set that Allocated reports as false.
        /// </summary>
        public static implicit operator TTaskStateTypes(Basic.SetWrapper<TTaskStateType> source)
        {
            var target = new TTaskStateTypes();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Both operators defer to Equals(TTaskStateTypes). If either side has RawData null, ==
        /// gives false and != gives true, even with the same variable on both sides.
        /// </summary>
        public static bool operator ==(TTaskStateTypes left, TTaskStateTypes right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TTaskStateTypes left, TTaskStateTypes right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Passes RawData by ref so SetValue can assign a new array to this field, not only change
        /// the existing one. Called on a struct copy, a replaced array lands in that copy only.
        /// </summary>
        public void Set(TTaskStateType value)
        {
            Basic.SetConverter<TTaskStateType>.SetValue(value, ref this.RawData);
        }

        /// <summary>
        /// Decodes the stored bytes back into enum values through SetConverter. What an unallocated
        /// set yields is decided there.
        /// </summary>
        public TTaskStateType[] GetValues()
        {
            return Basic.SetConverter<TTaskStateType>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// The enum is cast to a byte before the lookup, so the check works on its numeric value,
        /// and a value above 255 is narrowed first.
        /// </summary>
        public bool ContainsValue(TTaskStateType value)
        {
            return Basic.SetConverter<TTaskStateType>.ContainsValue((System.Byte)value, this.RawData);
        }

        /// <summary>
        /// Null and boxed values of any other type are unequal. A boxed TTaskStateTypes is unboxed
        /// and compared byte by byte through the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is TTaskStateTypes && Equals((TTaskStateTypes)obj);
        }

        /// <summary>
        /// An unallocated side makes the result false, which also keeps RawDataEquals from ever
        /// receiving a null array.
        /// </summary>
        public bool Equals(TTaskStateTypes value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return this.RawDataEquals(value.RawData);
        }

        /// <summary>
        /// Unallocated values hash to 0. Otherwise the fold starts at 495 and, for each byte,
        /// multiplies by 397 and XORs the byte in. For RawData {5}: 495 * 397 = 196515, and 196515
        /// XOR 5 = 196518.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return this.RawData.Aggregate(
                495, (current, item) => (current * 397) ^ item);
        }

        /// <summary>
        /// True for any array, an empty one included. Only the null array of a default struct
        /// counts as unallocated.
        /// </summary>
        public bool Allocated
        {
            get { return (this.RawData != null); }
        }

        /// <summary>
        /// Relies on both arrays being non-null, which Equals checks first. Arrays of different
        /// lengths, such as {3} against {3, 0}, differ at once. Otherwise Where keeps each position
        /// whose bytes differ, and Any reports whether one was found.
        /// </summary>
        private bool RawDataEquals(System.Byte[] value)
        {
            if (this.RawData.Length != value.Length)
            {
                return false;
            }

            return !this.RawData.Where((item, index) => !(item == value[index])).Any();
        }
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Same layout and behaviour as TTaskStateTypes, here for TBrowseItemsOption values, again one
    /// byte wide when marshaled.
    /// </summary>
    public struct TBrowseItemsOptionSet
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1)]
        public System.Byte[] RawData;

        public TBrowseItemsOptionSet(params TBrowseItemsOption[] values)
        {
            this.RawData = Basic.SetConverter<TBrowseItemsOption>.SetToByteArray(values);
        }

        /// <summary>
        /// RawData is taken straight from the wrapper, with no conversion of the bytes it holds.
        /// </summary>
        public static implicit operator TBrowseItemsOptionSet(Basic.SetWrapper<TBrowseItemsOption> source)
        {
            var target = new TBrowseItemsOptionSet();
            target.RawData = source.RawData;
            return target;
        }

        public static bool operator ==(TBrowseItemsOptionSet left, TBrowseItemsOptionSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TBrowseItemsOptionSet left, TBrowseItemsOptionSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// The change goes through ref to this struct's field, so call it on a variable rather than
        /// on a temporary copy for it to remain visible.
        /// </summary>
        public void Set(TBrowseItemsOption value)
        {
            Basic.SetConverter<TBrowseItemsOption>.SetValue(value, ref this.RawData);
        }

        public TBrowseItemsOption[] GetValues()
        {
            return Basic.SetConverter<TBrowseItemsOption>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Membership is checked on the option's numeric value narrowed to a byte.
        /// </summary>
        public bool ContainsValue(TBrowseItemsOption value)
        {
            return Basic.SetConverter<TBrowseItemsOption>.ContainsValue((System.Byte)value, this.RawData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is TBrowseItemsOptionSet && Equals((TBrowseItemsOptionSet)obj);
        }

        /// <summary>
        /// Two sets holding the same options are equal only if SetConverter produced byte-identical
        /// arrays, since the comparison looks at bytes and not at decoded values.
        /// </summary>
        public bool Equals(TBrowseItemsOptionSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return this.RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            // Equal byte arrays give equal hashes. Every unallocated value shares hash 0, matching
            // the other set structs.
            return this.RawData.Aggregate(
                495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated
        {
            get { return (this.RawData != null); }
        }

        private bool RawDataEquals(System.Byte[] value)
        {
            if (this.RawData.Length != value.Length)
            {
                return false;
            }

            return !this.RawData.Where((item, index) => !(item == value[index])).Any();
        }
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Set of TEDM_ObjectClass values kept in a single marshaled byte, built and read through
    /// SetConverter&lt;TEDM_ObjectClass&gt;.
    /// </summary>
    public struct TEDM_ObjectClassSet
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1)]
        public System.Byte[] RawData;

        public TEDM_ObjectClassSet(params TEDM_ObjectClass[] values)
        {
            this.RawData = Basic.SetConverter<TEDM_ObjectClass>.SetToByteArray(values);
        }

        /// <summary>
        /// Copies the wrapper's RawData field value into a fresh struct; a null there stays null.
        /// </summary>
        public static implicit operator TEDM_ObjectClassSet(Basic.SetWrapper<TEDM_ObjectClass> source)
        {
            var target = new TEDM_ObjectClassSet();
            target.RawData = source.RawData;
            return target;
        }

        public static bool operator ==(TEDM_ObjectClassSet left, TEDM_ObjectClassSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TEDM_ObjectClassSet left, TEDM_ObjectClassSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// SetValue may assign a new array through the ref, so callers must keep using this same
        /// variable afterwards.
        /// </summary>
        public void Set(TEDM_ObjectClass value)
        {
            Basic.SetConverter<TEDM_ObjectClass>.SetValue(value, ref this.RawData);
        }

        public TEDM_ObjectClass[] GetValues()
        {
            return Basic.SetConverter<TEDM_ObjectClass>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// The class value is narrowed to a byte before SetConverter searches the raw data.
        /// </summary>
        public bool ContainsValue(TEDM_ObjectClass value)
        {
            return Basic.SetConverter<TEDM_ObjectClass>.ContainsValue((System.Byte)value, this.RawData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is TEDM_ObjectClassSet && Equals((TEDM_ObjectClassSet)obj);
        }

        /// <summary>
        /// Both sides must be allocated before any byte is compared. A default struct is never
        /// equal to anything.
        /// </summary>
        public bool Equals(TEDM_ObjectClassSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return this.RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            // Same fold as the other sets, seed 495 and factor 397, so a one-byte set {0} hashes
            // to 196515.
            return this.RawData.Aggregate(
                495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated
        {
            get { return (this.RawData != null); }
        }

        private bool RawDataEquals(System.Byte[] value)
        {
            if (this.RawData.Length != value.Length)
            {
                return false;
            }

            return !this.RawData.Where((item, index) => !(item == value[index])).Any();
        }
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Set of TULB_ReleasedFileType values in the same one-byte marshaled form, with all conversion
    /// done by SetConverter&lt;TULB_ReleasedFileType&gt;.
    /// </summary>
    public struct TULB_ReleasedFileTypeSet
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1)]
        public System.Byte[] RawData;

        public TULB_ReleasedFileTypeSet(params TULB_ReleasedFileType[] values)
        {
            this.RawData = Basic.SetConverter<TULB_ReleasedFileType>.SetToByteArray(values);
        }

        public static implicit operator TULB_ReleasedFileTypeSet(Basic.SetWrapper<TULB_ReleasedFileType> source)
        {
            var target = new TULB_ReleasedFileTypeSet();
            target.RawData = source.RawData;
            return target;
        }

        public static bool operator ==(TULB_ReleasedFileTypeSet left, TULB_ReleasedFileTypeSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TULB_ReleasedFileTypeSet left, TULB_ReleasedFileTypeSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TULB_ReleasedFileType value)
        {
            // The ref argument lets SetConverter replace RawData, including allocating it when the
            // set was empty.
            Basic.SetConverter<TULB_ReleasedFileType>.SetValue(value, ref this.RawData);
        }

        public TULB_ReleasedFileType[] GetValues()
        {
            return Basic.SetConverter<TULB_ReleasedFileType>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TULB_ReleasedFileType value)
        {
            // Checks membership by the file type's byte value.
            return Basic.SetConverter<TULB_ReleasedFileType>.ContainsValue((System.Byte)value, this.RawData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is TULB_ReleasedFileTypeSet && Equals((TULB_ReleasedFileTypeSet)obj);
        }

        /// <summary>
        /// Byte-for-byte equality; an unallocated set on either side makes the result false.
        /// </summary>
        public bool Equals(TULB_ReleasedFileTypeSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return this.RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return this.RawData.Aggregate(
                495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated
        {
            get { return (this.RawData != null); }
        }

        private bool RawDataEquals(System.Byte[] value)
        {
            if (this.RawData.Length != value.Length)
            {
                return false;
            }

            return !this.RawData.Where((item, index) => !(item == value[index])).Any();
        }
    }
}

namespace Rt_EDMS
{
    public partial struct TEDMS_VaultFlags
    {
        /// <summary>
        /// One inline byte when marshaled, as for the other single-byte sets; the values are
        /// TEDMS_VaultFlag.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1)]
        public System.Byte[] RawData;

        public TEDMS_VaultFlags(params TEDMS_VaultFlag[] values)
        {
            this.RawData = Basic.SetConverter<TEDMS_VaultFlag>.SetToByteArray(values);
        }

        public static implicit operator TEDMS_VaultFlags(Basic.SetWrapper<TEDMS_VaultFlag> source)
        {
            var target = new TEDMS_VaultFlags();
            target.RawData = source.RawData;
            return target;
        }

        public static bool operator ==(TEDMS_VaultFlags left, TEDMS_VaultFlags right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TEDMS_VaultFlags left, TEDMS_VaultFlags right)
        {
            return !left.Equals(right);
        }

        public void Set(TEDMS_VaultFlag value)
        {
            // Updates RawData through SetConverter by ref, so the change lands in this struct's
            // field.
            Basic.SetConverter<TEDMS_VaultFlag>.SetValue(value, ref this.RawData);
        }

        public TEDMS_VaultFlag[] GetValues()
        {
            return Basic.SetConverter<TEDMS_VaultFlag>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TEDMS_VaultFlag value)
        {
            return Basic.SetConverter<TEDMS_VaultFlag>.ContainsValue((System.Byte)value, this.RawData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is TEDMS_VaultFlags && Equals((TEDMS_VaultFlags)obj);
        }

        /// <summary>
        /// Compares only allocated values, byte by byte, via RawDataEquals.
        /// </summary>
        public bool Equals(TEDMS_VaultFlags value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return this.RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return this.RawData.Aggregate(
                495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated
        {
            get { return (this.RawData != null); }
        }

        private bool RawDataEquals(System.Byte[] value)
        {
            if (this.RawData.Length != value.Length)
            {
                return false;
            }

            return !this.RawData.Where((item, index) => !(item == value[index])).Any();
        }
    }
}

namespace Rt_EDMS
{
    public partial struct TEDMS_GetOptions
    {
        /// <summary>
        /// SizeConst 2 gives this set two inline bytes when marshaled, unlike the one-byte sets
        /// above.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.Byte[] RawData;

        public TEDMS_GetOptions(params TEDMS_GetOption[] values)
        {
            this.RawData = Basic.SetConverter<TEDMS_GetOption>.SetToByteArray(values);
        }

        public static implicit operator TEDMS_GetOptions(Basic.SetWrapper<TEDMS_GetOption> source)
        {
            var target = new TEDMS_GetOptions();
            target.RawData = source.RawData;
            return target;
        }

        public static bool operator ==(TEDMS_GetOptions left, TEDMS_GetOptions right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TEDMS_GetOptions left, TEDMS_GetOptions right)
        {
            return !left.Equals(right);
        }

        public void Set(TEDMS_GetOption value)
        {
            // SetValue receives the field by ref and may grow or replace the two-byte array.
            Basic.SetConverter<TEDMS_GetOption>.SetValue(value, ref this.RawData);
        }

        public TEDMS_GetOption[] GetValues()
        {
            return Basic.SetConverter<TEDMS_GetOption>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TEDMS_GetOption value)
        {
            // The option is narrowed to a byte before the lookup, even though the set spans two
            // bytes.
            return Basic.SetConverter<TEDMS_GetOption>.ContainsValue((System.Byte)value, this.RawData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is TEDMS_GetOptions && Equals((TEDMS_GetOptions)obj);
        }

        public bool Equals(TEDMS_GetOptions value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return this.RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            // With two bytes the fold runs twice. For {1, 0}: 196515 XOR 1 = 196514, then 196514 *
            // 397 = 78016058, and XOR 0 leaves 78016058.
            return this.RawData.Aggregate(
                495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated
        {
            get { return (this.RawData != null); }
        }

        private bool RawDataEquals(System.Byte[] value)
        {
            if (this.RawData.Length != value.Length)
            {
                return false;
            }

            return !this.RawData.Where((item, index) => !(item == value[index])).Any();
        }
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Pairs a callable code address with a data pointer that is handed back as the first argument
    /// on every call. Here the handler reports a change in connection state.
    /// </summary>
    public struct TEDMSConnectivityMonitorConnectionChangedMethod
    {
        public System.IntPtr Code;
        public System.IntPtr Data;
        /// <summary>
        /// Both pointers are zero, so Allocated() is false; this value stands for no handler.
        /// </summary>
        public static readonly TEDMSConnectivityMonitorConnectionChangedMethod Zero = new TEDMSConnectivityMonitorConnectionChangedMethod(System.IntPtr.Zero, System.IntPtr.Zero);

        /// <summary>
        /// Wraps pointers obtained elsewhere as they are; nothing is checked or rooted here.
        /// </summary>
        public TEDMSConnectivityMonitorConnectionChangedMethod(System.IntPtr code, System.IntPtr data)
        {
            this.Code = code;
            this.Data = data;
        }

        /// <summary>
        /// Wraps the managed handler in a MethodDelegate and stores a native-callable pointer to
        /// it. Data stays zero because the wrapping lambda ignores it.
        /// </summary>
        public TEDMSConnectivityMonitorConnectionChangedMethod(TEDMSConnectivityMonitorConnectionChanged method)
        {
            var methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            System.Runtime.InteropServices.GCHandle.Alloc(methodDelegate);
            // The function pointer stays valid only while its delegate is reachable, which is why
            // the handle is allocated before this step.
            Code = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(methodDelegate);
            Data = System.IntPtr.Zero;
        }

        /// <summary>
        /// Rebuilds a MethodDelegate from Code on each call and passes Data ahead of AConnected, so
        /// Code must be non-zero; check Allocated() first. When Code came from the managed
        /// constructor, the call returns into the lambda, which drops Data and calls the handler.
        /// </summary>
        public void Invoke(bool AConnected)
        {
            ((MethodDelegate)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data,AConnected);
        }

        /// <summary>
        /// Only Code is tested. A zero Data is normal, since the managed constructor always sets it
        /// to zero.
        /// </summary>
        public bool Allocated()
        {
            return (this.Code != System.IntPtr.Zero);
        }

        /// <summary>
        /// The lambda captures method, so rooting the returned delegate also keeps the handler
        /// reachable.
        /// </summary>
        private static MethodDelegate CreateMethodDelegate(TEDMSConnectivityMonitorConnectionChanged method)
        {
            return (self,AConnected) => { method(AConnected); };
        }

        /// <summary>
        /// I1 marshals AConnected as a one-byte boolean instead of the default four-byte Win32
        /// BOOL.
        /// </summary>
        private delegate void MethodDelegate(System.IntPtr self,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool AConnected);
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Same code-and-data pair, for handlers that receive an IEDMS_InUseDocumentState object.
    /// </summary>
    public struct TEDMS_InUseDocumentStateChangedHandlerMethod
    {
        public System.IntPtr Code;
        public System.IntPtr Data;
        public static readonly TEDMS_InUseDocumentStateChangedHandlerMethod Zero = new TEDMS_InUseDocumentStateChangedHandlerMethod(System.IntPtr.Zero, System.IntPtr.Zero);

        public TEDMS_InUseDocumentStateChangedHandlerMethod(System.IntPtr code, System.IntPtr data)
        {
            this.Code = code;
            this.Data = data;
        }

        public TEDMS_InUseDocumentStateChangedHandlerMethod(TEDMS_InUseDocumentStateChangedHandler method)
        {
            var methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            System.Runtime.InteropServices.GCHandle.Alloc(methodDelegate);
            Code = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(methodDelegate);
            Data = System.IntPtr.Zero;
        }

        /// <summary>
        /// Passes the state object through the rebuilt delegate as a COM interface. As with the
        /// other pairs, Code must be set.
        /// </summary>
        public void Invoke(IEDMS_InUseDocumentState AInUseDocumentState)
        {
            ((MethodDelegate)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data,AInUseDocumentState);
        }

        public bool Allocated()
        {
            return (this.Code != System.IntPtr.Zero);
        }

        private static MethodDelegate CreateMethodDelegate(TEDMS_InUseDocumentStateChangedHandler method)
        {
            return (self,AInUseDocumentState) => { method(AInUseDocumentState); };
        }

        /// <summary>
        /// UnmanagedType.Interface sends AInUseDocumentState as an interface pointer, and on entry
        /// the marshaler gives the lambda a managed object for it.
        /// </summary>
        private delegate void MethodDelegate(System.IntPtr self,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_InUseDocumentState AInUseDocumentState);
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Code-and-data pair for a handler that takes no arguments.
    /// </summary>
    public struct TAFSManagerEventMethod
    {
        public System.IntPtr Code;
        public System.IntPtr Data;
        public static readonly TAFSManagerEventMethod Zero = new TAFSManagerEventMethod(System.IntPtr.Zero, System.IntPtr.Zero);

        public TAFSManagerEventMethod(System.IntPtr code, System.IntPtr data)
        {
            this.Code = code;
            this.Data = data;
        }

        public TAFSManagerEventMethod(TAFSManagerEvent method)
        {
            var methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            System.Runtime.InteropServices.GCHandle.Alloc(methodDelegate);
            Code = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(methodDelegate);
            Data = System.IntPtr.Zero;
        }

        /// <summary>
        /// Only Data travels with the call; there is no other payload.
        /// </summary>
        public void Invoke()
        {
            ((MethodDelegate)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data);
        }

        public bool Allocated()
        {
            return (this.Code != System.IntPtr.Zero);
        }

        private static MethodDelegate CreateMethodDelegate(TAFSManagerEvent method)
        {
            // self is dropped and the parameterless handler is called.
            return (self) => { method(); };
        }

        private delegate void MethodDelegate(System.IntPtr self);
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Progress callback pair. The handler gets a total and a current position and can write back
    /// through two ref parameters.
    /// </summary>
    public struct TUpdateProgressEventMethod
    {
        public System.IntPtr Code;
        public System.IntPtr Data;
        public static readonly TUpdateProgressEventMethod Zero = new TUpdateProgressEventMethod(System.IntPtr.Zero, System.IntPtr.Zero);

        public TUpdateProgressEventMethod(System.IntPtr code, System.IntPtr data)
        {
            this.Code = code;
            this.Data = data;
        }

        public TUpdateProgressEventMethod(TUpdateProgressEvent method)
        {
            var methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            System.Runtime.InteropServices.GCHandle.Alloc(methodDelegate);
            Code = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(methodDelegate);
            Data = System.IntPtr.Zero;
        }

        /// <summary>
        /// ACanceled and AMessage are passed by ref, so values the handler assigns reach the
        /// caller's variables once Invoke returns. For example, a handler setting ACanceled to true
        /// leaves the caller's flag true.
        /// </summary>
        public void Invoke(int ATotal,int ACurrent,ref bool ACanceled,ref string AMessage)
        {
            ((MethodDelegate)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data,ATotal,ACurrent,ref ACanceled,ref AMessage);
        }

        public bool Allocated()
        {
            return (this.Code != System.IntPtr.Zero);
        }

        private static MethodDelegate CreateMethodDelegate(TUpdateProgressEvent method)
        {
            // Forwards both ref arguments to method, so its writes flow back through the marshaled
            // references to whoever called the native pointer.
            return (System.IntPtr self,int ATotal,int ACurrent,ref bool ACanceled,ref string AMessage) => { method(ATotal,ACurrent,ref ACanceled,ref AMessage); };
        }

        /// <summary>
        /// ACanceled is a one-byte boolean and AMessage a BSTR; because both are ref, each is
        /// marshaled in and back out.
        /// </summary>
        private delegate void MethodDelegate(System.IntPtr self,int ATotal,int ACurrent,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] ref bool ACanceled,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string AMessage);
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Pair for a completion callback that receives a file name.
    /// </summary>
    public struct TComletedEventMethod
    {
        public System.IntPtr Code;
        public System.IntPtr Data;
        public static readonly TComletedEventMethod Zero = new TComletedEventMethod(System.IntPtr.Zero, System.IntPtr.Zero);

        public TComletedEventMethod(System.IntPtr code, System.IntPtr data)
        {
            this.Code = code;
            this.Data = data;
        }

        public TComletedEventMethod(TComletedEvent method)
        {
            var methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            System.Runtime.InteropServices.GCHandle.Alloc(methodDelegate);
            Code = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(methodDelegate);
            Data = System.IntPtr.Zero;
        }

        /// <summary>
        /// AFileName goes out as a BSTR, and a null string is sent as a null pointer.
        /// </summary>
        public void Invoke(string AFileName)
        {
            ((MethodDelegate)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data,AFileName);
        }

        public bool Allocated()
        {
            return (this.Code != System.IntPtr.Zero);
        }

        private static MethodDelegate CreateMethodDelegate(TComletedEvent method)
        {
            // self is ignored; only the file name reaches the handler.
            return (self,AFileName) => { method(AFileName); };
        }

        private delegate void MethodDelegate(System.IntPtr self,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AFileName);
    }
}

namespace Rt_EDMS
{
    /// <summary>
    /// Pair for a handler that reports an error text through an out parameter and is given a
    /// TExporterProcessGridDataSourceHandlerMethod to call back.
    /// </summary>
    public struct TExporterGetGridDataSourceHandlerMethod
    {
        public System.IntPtr Code;
        public System.IntPtr Data;
        public static readonly TExporterGetGridDataSourceHandlerMethod Zero = new TExporterGetGridDataSourceHandlerMethod(System.IntPtr.Zero, System.IntPtr.Zero);

        public TExporterGetGridDataSourceHandlerMethod(System.IntPtr code, System.IntPtr data)
        {
            this.Code = code;
            this.Data = data;
        }

        public TExporterGetGridDataSourceHandlerMethod(TExporterGetGridDataSourceHandler method)
        {
            var methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            System.Runtime.InteropServices.GCHandle.Alloc(methodDelegate);
            Code = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(methodDelegate);
            Data = System.IntPtr.Zero;
        }

        /// <summary>
        /// AErorMessage is out, so after the call it holds whatever the handler assigned. ACallback
        /// is passed by value.
        /// </summary>
        public void Invoke(out string AErorMessage,TExporterProcessGridDataSourceHandlerMethod ACallback)
        {
            ((MethodDelegate)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data,out AErorMessage,ACallback);
        }

        public bool Allocated()
        {
            return (this.Code != System.IntPtr.Zero);
        }

        private static MethodDelegate CreateMethodDelegate(TExporterGetGridDataSourceHandler method)
        {
            // C# requires every out parameter to be assigned before return. Passing AErorMessage
            // straight on to method meets that, because method must assign it too.
            return (System.IntPtr self,out string AErorMessage,TExporterProcessGridDataSourceHandlerMethod ACallback) => { method(out AErorMessage,ACallback); };
        }

        /// <summary>
        /// BStr makes the error text come back as a COM string that the marshaler turns into a
        /// managed string after the call.
        /// </summary>
        private delegate void MethodDelegate(System.IntPtr self,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string AErorMessage,TExporterProcessGridDataSourceHandlerMethod ACallback);
    }
}

namespace RT_EditScript
{
    /// <summary>
    /// Fixed names used by the script editing code: a server name, file extensions, a form property
    /// name and a prefix. Each extension includes its leading dot, so it can be appended to a base
    /// name or compared with an extension as it stands.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Holds the same text as cEditScriptPrefix, but the two are separate constants, so
        /// changing one leaves the other as it is.
        /// </summary>
        public const string cEditScriptServer  = "EditScript";
        /// <summary>
        /// Extension of a script project file.
        /// </summary>
        public const string cDefaultProjectExt = ".PrjScr";
        public const string cPASExt            = ".pas";
        public const string cINCExt            = ".inc";
        public const string cBASExt            = ".bas";
        public const string cTCLExt            = ".tcl";
        public const string cVBSExt            = ".vbs";
        public const string cJSExt             = ".js";
        /// <summary>
        /// Extension of a form file, separate from the script language extensions above.
        /// </summary>
        public const string cFormFileExt       = ".dfm";
        /// <summary>
        /// Name of a property, not a file extension.
        /// </summary>
        public const string cFormKindProperty  = "FormKind";
        public const string cEditScriptPrefix  = "EditScript";
    }
}
