/*
 * Stores sets of enum values as raw byte arrays in fixed-size, marshalable structs, one struct per
 * enum type. Each struct passes building, adding, listing and membership tests to
 * Basic.SetConverter for its enum, and keeps only the RawData bytes itself. Equality and hashing
 * are computed locally from those bytes. A null RawData (the default struct) counts as unallocated
 * and is never equal to anything. TRuleSetReference is the exception: it wraps the rule set behind
 * a pointer held by Basic.SetReference and can be reduced to a Data struct that carries only that
 * pointer.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	/// <summary>
	/// Set of TViaType values kept as bytes in RawData. A default instance has RawData null, so
	/// Allocated is false until the constructor, a SetWrapper conversion or Set supplies an array.
	/// </summary>
	public struct TViaTypeSet
	{
		/// <summary>
		/// When the struct is marshaled, RawData becomes a one-byte inline array, so the struct's
		/// unmanaged size does not depend on how many values the set holds.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		/// <summary>
		/// With params, callers can write new TViaTypeSet(a, b); SetConverter encodes the whole
		/// list into a new RawData in one call.
		/// </summary>
		public TViaTypeSet(params TViaType[] values)
		{
			RawData = Basic.SetConverter<TViaType>.SetToByteArray(values);
		}
		/// <summary>
		/// Lets a Basic.SetWrapper&lt;TViaType&gt; be assigned where a TViaTypeSet is expected; the
		/// result takes whatever the wrapper exposes as RawData and nothing else.
		/// </summary>
		public static implicit operator TViaTypeSet(Basic.SetWrapper<TViaType> source)
		{
			return new TViaTypeSet{RawData = source.RawData};
		}
		/// <summary>
		/// Both operators go through Equals(TViaTypeSet), so they share its rule that an
		/// unallocated side makes == false and != true, even when both sides are default values.
		/// </summary>
		public static bool operator ==(TViaTypeSet left, TViaTypeSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TViaTypeSet left, TViaTypeSet right)
		{
			return !left.Equals(right);
		}
		/// <summary>
		/// RawData is passed by ref so SetConverter may assign a new array, for example when it is
		/// still null. Because this writes a field of a struct, calling Set on a copy (such as a
		/// value read from a property) leaves the original untouched.
		/// </summary>
		public void Set(TViaType value)
		{
			Basic.SetConverter<TViaType>.SetValue(value, ref RawData);
		}
		public TViaType[] GetValues()
		{
			return Basic.SetConverter<TViaType>.ByteArrayToSet(RawData);
		}
		/// <summary>
		/// The enum is cast to byte before the lookup, so only a member whose numeric value lies in
		/// 0..255 is passed through unchanged; the unchecked cast keeps just the low eight bits.
		/// </summary>
		public bool ContainsValue(TViaType value)
		{
			return Basic.SetConverter<TViaType>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// The is-test rejects any other boxed type before the unboxing cast, so the cast
			// cannot throw; the null check above only returns early for the same false result.
			return obj is TViaTypeSet && Equals((TViaTypeSet)obj);
		}
		public bool Equals(TViaTypeSet value)
		{
			// This guard ensures RawDataEquals only runs with two non-null arrays. A side effect
			// is that x.Equals(x) is false when x is unallocated.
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
			// The seed is 495, and each byte is folded in as (current * 397) ^ byte, because *
			// binds tighter than ^. For RawData {1}: 495 * 397 = 196515, and 196515 ^ 1 = 196514.
			// Equal byte arrays always give equal hashes, which keeps this consistent with Equals.
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		/// <summary>
		/// The lengths are compared first, so value[index] inside the lambda can never go out of
		/// range. Any stops at the first differing byte. Example: {3} vs {3} gives true, and {3} vs
		/// {3, 0} gives false on length alone.
		/// </summary>
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Same byte-backed set pattern as TViaTypeSet, for TSnappingEntity, but reserving two bytes
	/// when marshaled.
	/// </summary>
	public struct TSnappingEntitySet
	{
		/// <summary>
		/// The inline marshaled layout is two bytes wide, which is twice the width of the
		/// single-byte sets in this namespace.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] RawData;
		public TSnappingEntitySet(params TSnappingEntity[] values)
		{
			RawData = Basic.SetConverter<TSnappingEntity>.SetToByteArray(values);
		}
		public static implicit operator TSnappingEntitySet(Basic.SetWrapper<TSnappingEntity> source)
		{
			return new TSnappingEntitySet{RawData = source.RawData};
		}
		public static bool operator ==(TSnappingEntitySet left, TSnappingEntitySet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TSnappingEntitySet left, TSnappingEntitySet right)
		{
			return !left.Equals(right);
		}
		/// <summary>
		/// SetConverter receives RawData by ref and may replace the array; the new reference lands
		/// in this struct instance only.
		/// </summary>
		public void Set(TSnappingEntity value)
		{
			Basic.SetConverter<TSnappingEntity>.SetValue(value, ref RawData);
		}
		public TSnappingEntity[] GetValues()
		{
			return Basic.SetConverter<TSnappingEntity>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TSnappingEntity value)
		{
			return Basic.SetConverter<TSnappingEntity>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TSnappingEntitySet && Equals((TSnappingEntitySet)obj);
		}
		public bool Equals(TSnappingEntitySet value)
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
			// Two-byte trace: for RawData {1, 2}, the first step gives 196514 (see above), then
			// 196514 * 397 = 78016058, and 78016058 ^ 2 = 78016056.
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			// Because this is a positional comparison, two arrays with the same bytes in a
			// different order are unequal: {1, 2} vs {2, 1} fails at index 0.
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TNetClassification values, marshaled as a one-byte inline array.
	/// </summary>
	public struct TNetClassificationSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TNetClassificationSet(params TNetClassification[] values)
		{
			RawData = Basic.SetConverter<TNetClassification>.SetToByteArray(values);
		}
		public static implicit operator TNetClassificationSet(Basic.SetWrapper<TNetClassification> source)
		{
			return new TNetClassificationSet{RawData = source.RawData};
		}
		public static bool operator ==(TNetClassificationSet left, TNetClassificationSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TNetClassificationSet left, TNetClassificationSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TNetClassification value)
		{
			Basic.SetConverter<TNetClassification>.SetValue(value, ref RawData);
		}
		/// <summary>
		/// The decoded array comes entirely from SetConverter; this struct adds no ordering or
		/// filtering of its own.
		/// </summary>
		public TNetClassification[] GetValues()
		{
			return Basic.SetConverter<TNetClassification>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TNetClassification value)
		{
			return Basic.SetConverter<TNetClassification>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Reached for boxed comparisons, such as in non-generic collections; a boxed
			// TNetClassificationSet is unboxed and then checked with the typed Equals.
			return obj is TNetClassificationSet && Equals((TNetClassificationSet)obj);
		}
		public bool Equals(TNetClassificationSet value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			return RawDataEquals(value.RawData);
		}
		public override int GetHashCode()
		{
			// Unallocated sets hash to 0. Since they never compare equal, hash containers treat
			// each default instance as a distinct key.
			if (!Allocated)
			{
				return 0;
			}
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TObjectId values. It is marshaled as a four-byte inline array, the widest
	/// of the sets here apart from TRuleSet.
	/// </summary>
	public struct TObjectSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public byte[] RawData;
		public TObjectSet(params TObjectId[] values)
		{
			RawData = Basic.SetConverter<TObjectId>.SetToByteArray(values);
		}
		public static implicit operator TObjectSet(Basic.SetWrapper<TObjectId> source)
		{
			return new TObjectSet{RawData = source.RawData};
		}
		public static bool operator ==(TObjectSet left, TObjectSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TObjectSet left, TObjectSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TObjectId value)
		{
			Basic.SetConverter<TObjectId>.SetValue(value, ref RawData);
		}
		public TObjectId[] GetValues()
		{
			return Basic.SetConverter<TObjectId>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TObjectId value)
		{
			// The cast to byte means the value handed to SetConverter is the member's numeric
			// value modulo 256. The four-byte storage does not widen that argument.
			return Basic.SetConverter<TObjectId>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TObjectSet && Equals((TObjectSet)obj);
		}
		public bool Equals(TObjectSet value)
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
			// With four bytes the running product exceeds the int range by the third byte (495 *
			// 397^3 is about 3.1e10). In the default unchecked context it wraps instead of
			// throwing.
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TMirrorOperation values in a one-byte marshaled layout.
	/// </summary>
	public struct TMirrorOperationSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TMirrorOperationSet(params TMirrorOperation[] values)
		{
			RawData = Basic.SetConverter<TMirrorOperation>.SetToByteArray(values);
		}
		public static implicit operator TMirrorOperationSet(Basic.SetWrapper<TMirrorOperation> source)
		{
			return new TMirrorOperationSet{RawData = source.RawData};
		}
		public static bool operator ==(TMirrorOperationSet left, TMirrorOperationSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TMirrorOperationSet left, TMirrorOperationSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TMirrorOperation value)
		{
			// Mutates in place; use it on a variable or array element, not on a temporary copy, or
			// the added value is lost.
			Basic.SetConverter<TMirrorOperation>.SetValue(value, ref RawData);
		}
		public TMirrorOperation[] GetValues()
		{
			return Basic.SetConverter<TMirrorOperation>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TMirrorOperation value)
		{
			return Basic.SetConverter<TMirrorOperation>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TMirrorOperationSet && Equals((TMirrorOperationSet)obj);
		}
		public bool Equals(TMirrorOperationSet value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			// The comparison is purely on bytes, so two sets built in different ways are equal
			// whenever SetConverter produced identical arrays.
			return RawDataEquals(value.RawData);
		}
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TAdvPCBFileFormatVersion values, reserving three bytes in its marshaled
	/// form.
	/// </summary>
	public struct TAdvPCBFileFormatVersionSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public byte[] RawData;
		public TAdvPCBFileFormatVersionSet(params TAdvPCBFileFormatVersion[] values)
		{
			// An empty argument list still calls SetToByteArray, so what RawData holds for an
			// empty set is decided there, not here.
			RawData = Basic.SetConverter<TAdvPCBFileFormatVersion>.SetToByteArray(values);
		}
		public static implicit operator TAdvPCBFileFormatVersionSet(Basic.SetWrapper<TAdvPCBFileFormatVersion> source)
		{
			return new TAdvPCBFileFormatVersionSet{RawData = source.RawData};
		}
		public static bool operator ==(TAdvPCBFileFormatVersionSet left, TAdvPCBFileFormatVersionSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TAdvPCBFileFormatVersionSet left, TAdvPCBFileFormatVersionSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TAdvPCBFileFormatVersion value)
		{
			Basic.SetConverter<TAdvPCBFileFormatVersion>.SetValue(value, ref RawData);
		}
		public TAdvPCBFileFormatVersion[] GetValues()
		{
			return Basic.SetConverter<TAdvPCBFileFormatVersion>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TAdvPCBFileFormatVersion value)
		{
			return Basic.SetConverter<TAdvPCBFileFormatVersion>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TAdvPCBFileFormatVersionSet && Equals((TAdvPCBFileFormatVersionSet)obj);
		}
		public bool Equals(TAdvPCBFileFormatVersionSet value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			// Checks only length and content, never identity, so a set compared with a copy of
			// itself that shares the same array reference is equal.
			return RawDataEquals(value.RawData);
		}
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Same pattern for TClassMemberKind despite the plural name; it is a set stored in two
	/// marshaled bytes.
	/// </summary>
	public struct TClassMemberKinds
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] RawData;
		public TClassMemberKinds(params TClassMemberKind[] values)
		{
			RawData = Basic.SetConverter<TClassMemberKind>.SetToByteArray(values);
		}
		public static implicit operator TClassMemberKinds(Basic.SetWrapper<TClassMemberKind> source)
		{
			return new TClassMemberKinds{RawData = source.RawData};
		}
		public static bool operator ==(TClassMemberKinds left, TClassMemberKinds right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TClassMemberKinds left, TClassMemberKinds right)
		{
			return !left.Equals(right);
		}
		public void Set(TClassMemberKind value)
		{
			Basic.SetConverter<TClassMemberKind>.SetValue(value, ref RawData);
		}
		public TClassMemberKind[] GetValues()
		{
			return Basic.SetConverter<TClassMemberKind>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TClassMemberKind value)
		{
			// Membership is decided by SetConverter from the byte value and the raw array alone.
			// No allocation check is done here first, so a default instance passes null to the
			// converter.
			return Basic.SetConverter<TClassMemberKind>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TClassMemberKinds && Equals((TClassMemberKinds)obj);
		}
		public bool Equals(TClassMemberKinds value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			// Returns false when either side's RawData is null, before any byte is examined.
			return RawDataEquals(value.RawData);
		}
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TLogicalDrawingMode values in a one-byte marshaled layout.
	/// </summary>
	public struct TLogicalDrawingModeSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TLogicalDrawingModeSet(params TLogicalDrawingMode[] values)
		{
			RawData = Basic.SetConverter<TLogicalDrawingMode>.SetToByteArray(values);
		}
		public static implicit operator TLogicalDrawingModeSet(Basic.SetWrapper<TLogicalDrawingMode> source)
		{
			// An object initializer is used rather than the params constructor, so the wrapper's
			// bytes are taken as they are, with no re-encoding.
			return new TLogicalDrawingModeSet{RawData = source.RawData};
		}
		public static bool operator ==(TLogicalDrawingModeSet left, TLogicalDrawingModeSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TLogicalDrawingModeSet left, TLogicalDrawingModeSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TLogicalDrawingMode value)
		{
			Basic.SetConverter<TLogicalDrawingMode>.SetValue(value, ref RawData);
		}
		public TLogicalDrawingMode[] GetValues()
		{
			return Basic.SetConverter<TLogicalDrawingMode>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TLogicalDrawingMode value)
		{
			return Basic.SetConverter<TLogicalDrawingMode>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TLogicalDrawingModeSet && Equals((TLogicalDrawingModeSet)obj);
		}
		public bool Equals(TLogicalDrawingModeSet value)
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
			// For a one-byte set the hash is 196515 ^ b, so every distinct single byte value
			// yields a distinct hash.
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Set of TRuleKind values, the widest struct here at nine marshaled bytes; TRuleSetReference
	/// below offers a pointer-based form of the same enum.
	/// </summary>
	public struct TRuleSet
	{
		/// <summary>
		/// RawData must line up with a nine-byte inline array when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public byte[] RawData;
		public TRuleSet(params TRuleKind[] values)
		{
			RawData = Basic.SetConverter<TRuleKind>.SetToByteArray(values);
		}
		public static implicit operator TRuleSet(Basic.SetWrapper<TRuleKind> source)
		{
			return new TRuleSet{RawData = source.RawData};
		}
		public static bool operator ==(TRuleSet left, TRuleSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TRuleSet left, TRuleSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TRuleKind value)
		{
			Basic.SetConverter<TRuleKind>.SetValue(value, ref RawData);
		}
		public TRuleKind[] GetValues()
		{
			return Basic.SetConverter<TRuleKind>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TRuleKind value)
		{
			return Basic.SetConverter<TRuleKind>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TRuleSet && Equals((TRuleSet)obj);
		}
		public bool Equals(TRuleSet value)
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
			// Over nine bytes the hash multiplies by 397 nine times and wraps repeatedly in
			// unchecked arithmetic; the result depends on byte order as well as content.
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Reference-type counterpart of TRuleSet: the set is reached through the Pointer member
	/// inherited from Basic.SetReference&lt;TRuleKind&gt;, and the constructor hands the values to
	/// that base class.
	/// </summary>
	public class TRuleSetReference : Basic.SetReference<TRuleKind>
	{
		public TRuleSetReference(params TRuleKind[] values) : base(values)
		{
		}
		/// <summary>
		/// Produces a Data struct holding only the pointer. Converting a null TRuleSetReference
		/// throws NullReferenceException when Pointer is read.
		/// </summary>
		public static implicit operator TRuleSetReference.Data(TRuleSetReference source)
		{
			return new TRuleSetReference.Data{Pointer = source.Pointer};
		}
		/// <summary>
		/// Pointer-only view with no reference back to the TRuleSetReference it came from; copying
		/// it copies just the IntPtr.
		/// </summary>
		public struct Data
		{
			public IntPtr Pointer;
			/// <summary>
			/// Reads the values through the static SetReference.GetValues at call time, so it
			/// reflects whatever the pointer addresses when called, not when Data was created.
			/// </summary>
			public TRuleKind[] GetValues()
			{
				return Basic.SetReference<TRuleKind>.GetValues(this.Pointer);
			}
		}
	}
	/// <summary>
	/// Byte-backed set of TTestpointAllowedSide values in a one-byte marshaled layout.
	/// </summary>
	public struct TTestpointAllowedSideSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TTestpointAllowedSideSet(params TTestpointAllowedSide[] values)
		{
			RawData = Basic.SetConverter<TTestpointAllowedSide>.SetToByteArray(values);
		}
		public static implicit operator TTestpointAllowedSideSet(Basic.SetWrapper<TTestpointAllowedSide> source)
		{
			return new TTestpointAllowedSideSet{RawData = source.RawData};
		}
		public static bool operator ==(TTestpointAllowedSideSet left, TTestpointAllowedSideSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TTestpointAllowedSideSet left, TTestpointAllowedSideSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TTestpointAllowedSide value)
		{
			Basic.SetConverter<TTestpointAllowedSide>.SetValue(value, ref RawData);
		}
		public TTestpointAllowedSide[] GetValues()
		{
			return Basic.SetConverter<TTestpointAllowedSide>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TTestpointAllowedSide value)
		{
			return Basic.SetConverter<TTestpointAllowedSide>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Any boxed value that is not a TTestpointAllowedSideSet, including another set struct
			// with identical bytes, compares unequal.
			return obj is TTestpointAllowedSideSet && Equals((TTestpointAllowedSideSet)obj);
		}
		public bool Equals(TTestpointAllowedSideSet value)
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
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			// Called only from Equals after both arrays are known to be non-null; calling it with
			// an unallocated RawData would dereference null.
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TScopeObjectId values in a one-byte marshaled layout.
	/// </summary>
	public struct TScopeObjectSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TScopeObjectSet(params TScopeObjectId[] values)
		{
			RawData = Basic.SetConverter<TScopeObjectId>.SetToByteArray(values);
		}
		public static implicit operator TScopeObjectSet(Basic.SetWrapper<TScopeObjectId> source)
		{
			return new TScopeObjectSet{RawData = source.RawData};
		}
		public static bool operator ==(TScopeObjectSet left, TScopeObjectSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TScopeObjectSet left, TScopeObjectSet right)
		{
			// Defined as the exact negation of Equals, so for two unallocated sets it returns
			// true.
			return !left.Equals(right);
		}
		public void Set(TScopeObjectId value)
		{
			Basic.SetConverter<TScopeObjectId>.SetValue(value, ref RawData);
		}
		public TScopeObjectId[] GetValues()
		{
			return Basic.SetConverter<TScopeObjectId>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TScopeObjectId value)
		{
			return Basic.SetConverter<TScopeObjectId>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TScopeObjectSet && Equals((TScopeObjectSet)obj);
		}
		public bool Equals(TScopeObjectSet value)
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
			// Only the bytes feed the hash; the element type plays no part, so this and other
			// one-byte sets with the same bytes share a hash code.
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of TRegionKind values in a one-byte marshaled layout.
	/// </summary>
	public struct TRegionKindSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TRegionKindSet(params TRegionKind[] values)
		{
			RawData = Basic.SetConverter<TRegionKind>.SetToByteArray(values);
		}
		public static implicit operator TRegionKindSet(Basic.SetWrapper<TRegionKind> source)
		{
			return new TRegionKindSet{RawData = source.RawData};
		}
		public static bool operator ==(TRegionKindSet left, TRegionKindSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TRegionKindSet left, TRegionKindSet right)
		{
			return !left.Equals(right);
		}
		public void Set(TRegionKind value)
		{
			// After this call Allocated reflects whatever array SetConverter left in RawData
			// through the ref parameter.
			Basic.SetConverter<TRegionKind>.SetValue(value, ref RawData);
		}
		public TRegionKind[] GetValues()
		{
			return Basic.SetConverter<TRegionKind>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TRegionKind value)
		{
			// Works on the raw array as it stands, so membership changes only through Set or by
			// replacing RawData directly.
			return Basic.SetConverter<TRegionKind>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TRegionKindSet && Equals((TRegionKindSet)obj);
		}
		public bool Equals(TRegionKindSet value)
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
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
	/// <summary>
	/// Byte-backed set of T3DModelType values in a one-byte marshaled layout, following the same
	/// Allocated and equality rules as the sets above.
	/// </summary>
	public struct TSetOf3DModelType
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;
		public TSetOf3DModelType(params T3DModelType[] values)
		{
			RawData = Basic.SetConverter<T3DModelType>.SetToByteArray(values);
		}
		public static implicit operator TSetOf3DModelType(Basic.SetWrapper<T3DModelType> source)
		{
			return new TSetOf3DModelType{RawData = source.RawData};
		}
		public static bool operator ==(TSetOf3DModelType left, TSetOf3DModelType right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TSetOf3DModelType left, TSetOf3DModelType right)
		{
			return !left.Equals(right);
		}
		public void Set(T3DModelType value)
		{
			// Adds one value through SetConverter; repeated calls accumulate into the same RawData
			// of this instance.
			Basic.SetConverter<T3DModelType>.SetValue(value, ref RawData);
		}
		public T3DModelType[] GetValues()
		{
			return Basic.SetConverter<T3DModelType>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(T3DModelType value)
		{
			return Basic.SetConverter<T3DModelType>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TSetOf3DModelType && Equals((TSetOf3DModelType)obj);
		}
		public bool Equals(TSetOf3DModelType value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			// Two sets are equal only when both are allocated and their arrays match in length and
			// in every byte position.
			return RawDataEquals(value.RawData);
		}
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return RawData.Aggregate(495, (int current, byte item) => current * 397 ^ (int)item);
		}
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}
			return !RawData.Where((byte item, int index) => item != value[index]).Any();
		}
	}
}
