/*
 * Wraps sets of enum values, and one set of bytes, as structs whose only field is a byte array,
 * RawData, marked for inline marshalling so each struct has a fixed size across an interop
 * boundary. Each struct repeats one pattern: the params constructor and Set encode through
 * SetConverter<T>, GetValues decodes, ContainsValue tests one value, and an implicit conversion
 * adopts a SetWrapper<T>'s RawData. Equality and hashing look only at RawData's bytes, and an
 * instance with null RawData equals nothing. The three Reference classes derive from
 * SetReference<T> and convert to a Data struct holding only Pointer, from which values are decoded
 * again.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Basic;

// ReSharper disable once CheckNamespace
namespace Rt_Schematic
{
    // ReSharper disable once CheckNamespace
    public struct TUnitSet
    {
        /// <summary>
        /// When the struct is marshalled, RawData is laid out inline as a block of SizeConst bytes,
        /// here 1, rather than as a pointer, so TUnitSet's marshalled size does not change with how
        /// many values it holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// params allows both new TUnitSet(a, b) and passing an existing array; whatever
        /// SetConverter returns becomes RawData, so Allocated after this constructor depends on
        /// that result.
        /// </summary>
        public TUnitSet(params TUnit[] values)
        {
            RawData = SetConverter<TUnit>.SetToByteArray(values);
        }

        /// <summary>
        /// Lets a SetWrapper&lt;TUnit&gt; stand wherever a TUnitSet is expected; the new struct
        /// takes the wrapper's RawData as it is, with no decoding and re-encoding through
        /// SetConverter.
        /// </summary>
        public static implicit operator TUnitSet(SetWrapper<TUnit> source)
        {
            return new TUnitSet() {RawData = source.RawData};
        }

        /// <summary>
        /// Both operators delegate to Equals(TUnitSet) and inherit its null rule: when either side
        /// has null RawData, == is false and != is true, even for two default instances.
        /// </summary>
        public static bool operator ==(TUnitSet left, TUnitSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TUnitSet left, TUnitSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// RawData is passed by ref so SetConverter may replace the array itself, not just change
        /// its bytes. Because TUnitSet is a struct, calling Set on a copy, such as a value returned
        /// by a property or held in a readonly field, changes only that copy.
        /// </summary>
        public void Set(TUnit value)
        {
            SetConverter<TUnit>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Decodes RawData afresh on each call rather than caching, so the result reflects the
        /// bytes as they are at call time.
        /// </summary>
        public TUnit[] GetValues()
        {
            return SetConverter<TUnit>.ByteArrayToSet(RawData);
        }

        /// <summary>
        /// The enum value is cast to byte before the lookup, so SetConverter works on its numeric
        /// value.
        /// </summary>
        public bool ContainsValue(TUnit value)
        {
            return SetConverter<TUnit>.ContainsValue((byte) value, RawData);
        }

        /// <summary>
        /// Null or a boxed value of any other type gives false; a boxed TUnitSet is unboxed and
        /// compared byte by byte through the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TUnitSet && Equals((TUnitSet) obj);
        }

        /// <summary>
        /// Two sets are equal only when both have RawData and the arrays agree in length and every
        /// byte. Returning false for an unallocated side also keeps RawDataEquals from ever reading
        /// a null array.
        /// </summary>
        public bool Equals(TUnitSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        /// <summary>
        /// Folds every byte into a seed of 495: multiply by 397, then xor the byte, with unchecked
        /// letting the multiply wrap on overflow. For RawData {1}: 495 × 397 = 196515, xor 1 gives
        /// 196514; for {2} the result is 196513. Equal arrays always hash alike, and unallocated
        /// sets return 0, which fits Equals because they equal nothing.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        /// <summary>
        /// False for default(TUnitSet), and whenever a constructor, conversion or Set has left
        /// RawData null.
        /// </summary>
        public bool Allocated => RawData != null;

        /// <summary>
        /// Only called after both arrays are known to be non-null. The length check runs first so
        /// value[index] cannot index past the end of a shorter array, and Any stops at the first
        /// differing byte.
        /// </summary>
        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TByteSet
    {
        /// <summary>
        /// Same one-byte inline layout as TUnitSet, but the elements are plain bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Encodes through SetConverter&lt;byte&gt;, so an empty argument list still produces
        /// whatever that converter returns for no values.
        /// </summary>
        public TByteSet(params byte[] values)
        {
            RawData = SetConverter<byte>.SetToByteArray(values);
        }

        /// <summary>
        /// Takes the wrapper's RawData unchanged, as TUnitSet's conversion does.
        /// </summary>
        public static implicit operator TByteSet(SetWrapper<byte> source)
        {
            return new TByteSet() {RawData = source.RawData};
        }

        /// <summary>
        /// Inherits the rule of Equals(TByteSet): an unallocated side makes == false and != true.
        /// </summary>
        public static bool operator ==(TByteSet left, TByteSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TByteSet left, TByteSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// By ref so the array can be replaced; on a struct copy the change stays in the copy.
        /// </summary>
        public void Set(byte value)
        {
            SetConverter<byte>.SetValue(value, ref RawData);
        }

        public byte[] GetValues()
        {
            return SetConverter<byte>.ByteArrayToSet(RawData);
        }

        /// <summary>
        /// The value is already a byte, so unlike the enum sets no cast is needed before the
        /// lookup.
        /// </summary>
        public bool ContainsValue(byte value)
        {
            return SetConverter<byte>.ContainsValue(value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TByteSet && Equals((TByteSet) obj);
        }

        /// <summary>
        /// Equal only when both sides are allocated and their bytes match; this guard is what lets
        /// RawDataEquals dereference both arrays.
        /// </summary>
        public bool Equals(TByteSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        /// <summary>
        /// Same 495 seed and 397 multiplier as the other sets; a TByteSet and a TUnitSet with
        /// identical RawData therefore hash alike, though Equals(object) still tells them apart by
        /// type.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        /// <summary>
        /// Length is compared before indexing so the per-byte comparison stays inside both arrays.
        /// </summary>
        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TObjectSet
    {
        /// <summary>
        /// Reserves an inline block of 10 bytes instead of one, so TObjectSet is ten bytes wide
        /// when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] RawData;

        /// <summary>
        /// Encodes the TObjectId values into RawData through SetConverter&lt;TObjectId&gt;.
        /// </summary>
        public TObjectSet(params TObjectId[] values)
        {
            RawData = SetConverter<TObjectId>.SetToByteArray(values);
        }

        public static implicit operator TObjectSet(SetWrapper<TObjectId> source)
        {
            return new TObjectSet() {RawData = source.RawData};
        }

        public static bool operator ==(TObjectSet left, TObjectSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TObjectSet left, TObjectSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Replaces or updates RawData through the ref argument; calling it on a copy of the struct
        /// leaves the original unchanged.
        /// </summary>
        public void Set(TObjectId value)
        {
            SetConverter<TObjectId>.SetValue(value, ref RawData);
        }

        public TObjectId[] GetValues()
        {
            return SetConverter<TObjectId>.ByteArrayToSet(RawData);
        }

        /// <summary>
        /// Casts the TObjectId to byte so the lookup uses its numeric value.
        /// </summary>
        public bool ContainsValue(TObjectId value)
        {
            return SetConverter<TObjectId>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TObjectSet && Equals((TObjectSet) obj);
        }

        /// <summary>
        /// Unallocated on either side gives false before any byte is read.
        /// </summary>
        public bool Equals(TObjectSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        /// <summary>
        /// Hashes all 10 bytes with the same fold as TUnitSet; 0 when RawData is null.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public class TObjectSetReference : SetReference<TObjectId>
    {
        /// <summary>
        /// Hands the values to the SetReference&lt;TObjectId&gt; base constructor; this class adds
        /// only the conversion to Data and the nested Data type.
        /// </summary>
        public TObjectSetReference(params TObjectId[] values) : base(values)
        {
        }

        /// <summary>
        /// Copies only Pointer into Data; Data keeps no reference to source, so holding a Data does
        /// not keep the TObjectSetReference reachable for the garbage collector.
        /// </summary>
        public static implicit operator Data(TObjectSetReference source)
        {
            return new Data
            {
                Pointer = source.Pointer
            };
        }

        /// <summary>
        /// Data's only field is an IntPtr, so it occupies one pointer-sized slot wherever it is
        /// passed by value.
        /// </summary>
        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Decodes through the static SetReference&lt;TObjectId&gt;.GetValues using Pointer
            /// alone, so a Data can be read without the reference object it came from.
            /// </summary>
            public TObjectId[] GetValues()
            {
                return SetReference<TObjectId>.GetValues(Pointer);
            }
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TObjectAttributes
    {
        /// <summary>
        /// Reserves 22 inline bytes, the widest block of these sets.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public byte[] RawData;

        public TObjectAttributes(params TObjectAttribute[] values)
        {
            // Encodes the TObjectAttribute values through SetConverter<TObjectAttribute>.
            RawData = SetConverter<TObjectAttribute>.SetToByteArray(values);
        }

        public static implicit operator TObjectAttributes(SetWrapper<TObjectAttribute> source)
        {
            return new TObjectAttributes() {RawData = source.RawData};
        }

        public static bool operator ==(TObjectAttributes left, TObjectAttributes right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TObjectAttributes left, TObjectAttributes right)
        {
            return !left.Equals(right);
        }

        public void Set(TObjectAttribute value)
        {
            SetConverter<TObjectAttribute>.SetValue(value, ref RawData);
        }

        public TObjectAttribute[] GetValues()
        {
            return SetConverter<TObjectAttribute>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TObjectAttribute value)
        {
            // The attribute is cast to byte so the lookup uses its numeric value.
            return SetConverter<TObjectAttribute>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TObjectAttributes && Equals((TObjectAttributes) obj);
        }

        /// <summary>
        /// Both sides must be allocated before their bytes are compared; otherwise the result is
        /// false.
        /// </summary>
        public bool Equals(TObjectAttributes value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            // Same hash fold as the other sets, over all 22 bytes.
            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public class TObjectAttributesReference : SetReference<TObjectAttribute>
    {
        /// <summary>
        /// Passes the values to the SetReference&lt;TObjectAttribute&gt; base constructor.
        /// </summary>
        public TObjectAttributesReference(params TObjectAttribute[] values) : base(values)
        {
        }

        /// <summary>
        /// Copies only Pointer; the resulting Data holds no reference to source.
        /// </summary>
        public static implicit operator Data(TObjectAttributesReference source)
        {
            return new Data
            {
                Pointer = source.Pointer
            };
        }

        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Reads the attributes back from Pointer through the static
            /// SetReference&lt;TObjectAttribute&gt;.GetValues.
            /// </summary>
            public TObjectAttribute[] GetValues()
            {
                return SetReference<TObjectAttribute>.GetValues(Pointer);
            }
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TIeeeSymbolSet
    {
        /// <summary>
        /// Reserves 5 inline bytes for TIeeeSymbol values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] RawData;

        public TIeeeSymbolSet(params TIeeeSymbol[] values)
        {
            RawData = SetConverter<TIeeeSymbol>.SetToByteArray(values);
        }

        public static implicit operator TIeeeSymbolSet(SetWrapper<TIeeeSymbol> source)
        {
            return new TIeeeSymbolSet() {RawData = source.RawData};
        }

        public static bool operator ==(TIeeeSymbolSet left, TIeeeSymbolSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TIeeeSymbolSet left, TIeeeSymbolSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// By ref so SetConverter can replace RawData; a struct copy keeps the change to itself.
        /// </summary>
        public void Set(TIeeeSymbol value)
        {
            SetConverter<TIeeeSymbol>.SetValue(value, ref RawData);
        }

        public TIeeeSymbol[] GetValues()
        {
            return SetConverter<TIeeeSymbol>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TIeeeSymbol value)
        {
            // The symbol is cast to byte before the lookup.
            return SetConverter<TIeeeSymbol>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TIeeeSymbolSet && Equals((TIeeeSymbolSet) obj);
        }

        /// <summary>
        /// An unallocated side gives false; otherwise lengths and then bytes are compared.
        /// </summary>
        public bool Equals(TIeeeSymbolSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public class TIeeeSymbolSetReference : SetReference<TIeeeSymbol>
    {
        /// <summary>
        /// Passes the values to the SetReference&lt;TIeeeSymbol&gt; base constructor.
        /// </summary>
        public TIeeeSymbolSetReference(params TIeeeSymbol[] values) : base(values)
        {
        }

        /// <summary>
        /// Only Pointer is carried over into Data.
        /// </summary>
        public static implicit operator Data(TIeeeSymbolSetReference source)
        {
            return new Data
            {
                Pointer = source.Pointer
            };
        }

        public struct Data
        {
            public IntPtr Pointer;

            public TIeeeSymbol[] GetValues()
            {
                // Decodes from Pointer alone through the static
                // SetReference<TIeeeSymbol>.GetValues.
                return SetReference<TIeeeSymbol>.GetValues(Pointer);
            }
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TLeftRightSideSet
    {
        /// <summary>
        /// One inline byte for TLeftRightSide values, as in TUnitSet.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TLeftRightSideSet(params TLeftRightSide[] values)
        {
            RawData = SetConverter<TLeftRightSide>.SetToByteArray(values);
        }

        public static implicit operator TLeftRightSideSet(SetWrapper<TLeftRightSide> source)
        {
            return new TLeftRightSideSet() {RawData = source.RawData};
        }

        public static bool operator ==(TLeftRightSideSet left, TLeftRightSideSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TLeftRightSideSet left, TLeftRightSideSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TLeftRightSide value)
        {
            SetConverter<TLeftRightSide>.SetValue(value, ref RawData);
        }

        public TLeftRightSide[] GetValues()
        {
            return SetConverter<TLeftRightSide>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TLeftRightSide value)
        {
            // The side is cast to byte so the lookup uses its numeric value.
            return SetConverter<TLeftRightSide>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TLeftRightSideSet && Equals((TLeftRightSideSet) obj);
        }

        /// <summary>
        /// Equal only when both are allocated and their bytes match.
        /// </summary>
        public bool Equals(TLeftRightSideSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TArrowKindSet
    {
        /// <summary>
        /// One inline byte for TArrowKind values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TArrowKindSet(params TArrowKind[] values)
        {
            RawData = SetConverter<TArrowKind>.SetToByteArray(values);
        }

        public static implicit operator TArrowKindSet(SetWrapper<TArrowKind> source)
        {
            return new TArrowKindSet() {RawData = source.RawData};
        }

        public static bool operator ==(TArrowKindSet left, TArrowKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TArrowKindSet left, TArrowKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// RawData may be replaced through the ref argument; on a copy of the struct the change
        /// does not reach the original.
        /// </summary>
        public void Set(TArrowKind value)
        {
            SetConverter<TArrowKind>.SetValue(value, ref RawData);
        }

        public TArrowKind[] GetValues()
        {
            return SetConverter<TArrowKind>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TArrowKind value)
        {
            return SetConverter<TArrowKind>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TArrowKindSet && Equals((TArrowKindSet) obj);
        }

        /// <summary>
        /// An unallocated side makes this false, and with it == false and != true.
        /// </summary>
        public bool Equals(TArrowKindSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TBusTextStyleSet
    {
        /// <summary>
        /// One inline byte for TBusTextStyle values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TBusTextStyleSet(params TBusTextStyle[] values)
        {
            RawData = SetConverter<TBusTextStyle>.SetToByteArray(values);
        }

        public static implicit operator TBusTextStyleSet(SetWrapper<TBusTextStyle> source)
        {
            return new TBusTextStyleSet() {RawData = source.RawData};
        }

        public static bool operator ==(TBusTextStyleSet left, TBusTextStyleSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TBusTextStyleSet left, TBusTextStyleSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TBusTextStyle value)
        {
            SetConverter<TBusTextStyle>.SetValue(value, ref RawData);
        }

        public TBusTextStyle[] GetValues()
        {
            return SetConverter<TBusTextStyle>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TBusTextStyle value)
        {
            // The style is cast to byte before the lookup.
            return SetConverter<TBusTextStyle>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TBusTextStyleSet && Equals((TBusTextStyleSet) obj);
        }

        public bool Equals(TBusTextStyleSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        /// <summary>
        /// Hash of the single byte through the shared fold; 0 when RawData is null.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TNoERCSymbolSet
    {
        /// <summary>
        /// One inline byte for TNoERCSymbol values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TNoERCSymbolSet(params TNoERCSymbol[] values)
        {
            RawData = SetConverter<TNoERCSymbol>.SetToByteArray(values);
        }

        public static implicit operator TNoERCSymbolSet(SetWrapper<TNoERCSymbol> source)
        {
            return new TNoERCSymbolSet() {RawData = source.RawData};
        }

        public static bool operator ==(TNoERCSymbolSet left, TNoERCSymbolSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TNoERCSymbolSet left, TNoERCSymbolSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TNoERCSymbol value)
        {
            SetConverter<TNoERCSymbol>.SetValue(value, ref RawData);
        }

        public TNoERCSymbol[] GetValues()
        {
            return SetConverter<TNoERCSymbol>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TNoERCSymbol value)
        {
            return SetConverter<TNoERCSymbol>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TNoERCSymbolSet && Equals((TNoERCSymbolSet) obj);
        }

        /// <summary>
        /// Equal only when both are allocated and every byte matches.
        /// </summary>
        public bool Equals(TNoERCSymbolSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    // ReSharper disable once CheckNamespace
    public struct TRotationBy90Set
    {
        /// <summary>
        /// One inline byte for TRotationBy90 values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TRotationBy90Set(params TRotationBy90[] values)
        {
            RawData = SetConverter<TRotationBy90>.SetToByteArray(values);
        }

        public static implicit operator TRotationBy90Set(SetWrapper<TRotationBy90> source)
        {
            return new TRotationBy90Set() {RawData = source.RawData};
        }

        public static bool operator ==(TRotationBy90Set left, TRotationBy90Set right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TRotationBy90Set left, TRotationBy90Set right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Set replaces or updates RawData through ref; calling it on a struct copy leaves the
        /// original set as it was.
        /// </summary>
        public void Set(TRotationBy90 value)
        {
            SetConverter<TRotationBy90>.SetValue(value, ref RawData);
        }

        public TRotationBy90[] GetValues()
        {
            return SetConverter<TRotationBy90>.ByteArrayToSet(RawData);
        }

        /// <summary>
        /// The rotation is cast to byte so the lookup uses its numeric value.
        /// </summary>
        public bool ContainsValue(TRotationBy90 value)
        {
            return SetConverter<TRotationBy90>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TRotationBy90Set && Equals((TRotationBy90Set) obj);
        }

        /// <summary>
        /// False whenever either side has null RawData, so two default TRotationBy90Set values are
        /// unequal.
        /// </summary>
        public bool Equals(TRotationBy90Set value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        /// <summary>
        /// For a one-byte RawData {b} the result is 196515 xor b, from 495 × 397 = 196515.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
            {
                return 0;
            }

            return RawData.Aggregate(495, (current, item) => unchecked((current * 397) ^ item));
        }

        public bool Allocated => RawData != null;

        /// <summary>
        /// Reached only with both arrays non-null; the length check guards the indexed comparison.
        /// </summary>
        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}
