/*
 * Declares, across several namespaces, string and numeric constants, read-only lookup tables and a
 * group of structs that each hold a set of enum values as a byte array. Every set struct keeps
 * RawData as its only state and hands building, adding, listing and membership tests to
 * Basic.SetConverter<T> for its enum type. A set can be built from a params list of enum values or
 * converted implicitly from a Basic.SetWrapper<T>. Equality and hashing work byte by byte over
 * RawData, and a set whose RawData is null is unequal to every set, including another null one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Importer
{
	/// <summary>
	/// Set of TLogTextType values stored as bytes; the same pattern is repeated below for the other
	/// enum types, with only the enum and the marshalled size changing.
	/// </summary>
	public struct TLogTextTypeSet
	{
		/// <summary>
		/// As ByValArray with SizeConst 1, interop marshalling writes this array inline as exactly
		/// one byte, so RawData must hold exactly one element whenever the struct is marshalled; a
		/// null or different-length array fails marshalling.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		/// <summary>
		/// Builds RawData through SetToByteArray; because of params, new TLogTextTypeSet() with no
		/// arguments also reaches the converter, with an empty array, rather than leaving RawData
		/// null.
		/// </summary>
		public TLogTextTypeSet(params TLogTextType[] values)
		{
			RawData = Basic.SetConverter<TLogTextType>.SetToByteArray(values);
		}

		/// <summary>
		/// Takes the wrapper's RawData as is, so the result is Allocated only if the wrapper's
		/// array is non-null.
		/// </summary>
		public static implicit operator TLogTextTypeSet(Basic.SetWrapper<TLogTextType> source)
		{
			return new TLogTextTypeSet { RawData = source.RawData };
		}

		/// <summary>
		/// Both operators go through Equals(TLogTextTypeSet), so two default instances give false
		/// for == and true for !=.
		/// </summary>
		public static bool operator ==(TLogTextTypeSet left, TLogTextTypeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TLogTextTypeSet left, TLogTextTypeSet right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// RawData is passed by ref so the converter can replace the field itself, for example when
		/// it is null or needs a new array.
		/// </summary>
		public void Set(TLogTextType value)
		{
			Basic.SetConverter<TLogTextType>.SetValue(value, ref RawData);
		}

		public TLogTextType[] GetValues()
		{
			return Basic.SetConverter<TLogTextType>.ByteArrayToSet(RawData);
		}

		/// <summary>
		/// The enum value is passed to the converter as a byte, not as a TLogTextType.
		/// </summary>
		public bool ContainsValue(TLogTextType value)
		{
			return Basic.SetConverter<TLogTextType>.ContainsValue((byte)value, RawData);
		}

		/// <summary>
		/// Returns false for null and for boxed values of other types; a boxed TLogTextTypeSet is
		/// unboxed and compared byte by byte.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TLogTextTypeSet && Equals((TLogTextTypeSet)obj);
		}

		/// <summary>
		/// Equal only when both arrays exist and match exactly, so {1} equals {1} but two
		/// unallocated sets are unequal, and Equals is not reflexive for an unallocated set.
		/// </summary>
		public bool Equals(TLogTextTypeSet value)
		{
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		/// <summary>
		/// Folds each byte into a seed of 495 by multiplying by 397 and XOR-ing. For RawData {5}:
		/// 495*397 = 196515, and 196515 ^ 5 = 196518. The multiplication wraps silently in the
		/// default unchecked context. Unallocated sets hash to 0.
		/// </summary>
		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		/// <summary>
		/// False for default(TLogTextTypeSet), because struct default leaves RawData null.
		/// </summary>
		public bool Allocated { get { return RawData != null; } }

		/// <summary>
		/// Requires both arrays to be non-null, which Equals ensures before calling. Lengths are
		/// compared first so the indexed access cannot go out of range. Example: {1,2} against
		/// {1,3} differs at index 1, so the result is false.
		/// </summary>
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}

namespace Rt_IDMObjectList
{
    public class Consts
    {
    }
}

namespace Rt_FlashWriterScripting
{
    public class Consts
    {
    }
}

namespace Rt_ConstraintsManager.Interfaces
{
    public class Consts
    {
        /// <summary>
        /// A const is copied into every assembly that uses it at compile time, so changing this
        /// string also means rebuilding those callers.
        /// </summary>
        public const string cCmServerName = "ConstraintsManager";
    }

}

namespace Rt_ComponentLibrary
{
    public class Consts
    {
        public const string cSingleComponentEditorServer = "SingleComponentEditor";
        public const string cSwitchToBatchEditor = "SwitchToBatchEditor";
        public const string cSwitchFromBatchEditor = "SwitchFromBatchEditor";
        public const string cCreatedWithTemplate = "CreatedWithTemplate";

        public const string cSingleComponentEditorTemplate = "SingleComponentEditorTemplate";
        /// <summary>
        /// Kept as a string constant in braces-and-hyphens GUID form; code that compares it should
        /// use the same formatting.
        /// </summary>
        public const string cFolderWillBeCreatedGUID = "{692D27C4-47E9-4558-8F83-AA573822D446}";

        /// <summary>
        /// The mutable Dictionary is reachable only through the ReadOnlyDictionary wrapper, so
        /// callers can read the names but cannot add or change entries. Indexing a
        /// TSystemParameterKind that has no entry throws KeyNotFoundException, so callers should
        /// use TryGetValue for kinds outside the two listed.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSystemParameterKind, string> cSystemParameterNames = new ReadOnlyDictionary<TSystemParameterKind, string>(new Dictionary<TSystemParameterKind, string>
        {
          { TSystemParameterKind.eComment, "Comment" },
          { TSystemParameterKind.eDescription, "Description" }
        });

        /// <summary>
        /// Read-only like cSystemParameterNames; only the two listed model kinds resolve, and any
        /// other TSystemModelKind key throws on indexing.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSystemModelKind, string> cSystemModelNames = new ReadOnlyDictionary<TSystemModelKind, string>(new Dictionary<TSystemModelKind, string>
        {
          { TSystemModelKind.eModel_SCHLIB, "SCHLIB" },
          { TSystemModelKind.eModel_PCBLIB, "PCBLIB" }
        });

    }

    /// <summary>
    /// Set of TSystemParameterKind values with the same storage, equality and hashing rules as the
    /// set structs in the other namespaces.
    /// </summary>
    public struct TSystemParameterKindSet
	{
		/// <summary>
		/// Marshals inline as one byte, so RawData must have exactly one element when the struct
		/// crosses to unmanaged code.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TSystemParameterKindSet(params TSystemParameterKind[] values)
		{
			RawData = Basic.SetConverter<TSystemParameterKind>.SetToByteArray(values);
		}

		/// <summary>
		/// The resulting set is unallocated whenever the wrapper's RawData is null.
		/// </summary>
		public static implicit operator TSystemParameterKindSet(Basic.SetWrapper<TSystemParameterKind> source)
		{
			return new TSystemParameterKindSet { RawData = source.RawData };
		}

		public static bool operator ==(TSystemParameterKindSet left, TSystemParameterKindSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TSystemParameterKindSet left, TSystemParameterKindSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TSystemParameterKind value)
		{
			// Passing RawData by ref lets the converter assign a new array to this copy of the
			// struct.
			Basic.SetConverter<TSystemParameterKind>.SetValue(value, ref RawData);
		}

		public TSystemParameterKind[] GetValues()
		{
			return Basic.SetConverter<TSystemParameterKind>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TSystemParameterKind value)
		{
			return Basic.SetConverter<TSystemParameterKind>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TSystemParameterKindSet && Equals((TSystemParameterKindSet)obj);
		}

		/// <summary>
		/// Returns false whenever either side has a null RawData, even if both do.
		/// </summary>
		public bool Equals(TSystemParameterKindSet value)
		{
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			// Same fold as the other sets: a seed of 495, then (hash*397)^byte for each byte;
			// unallocated sets return 0.
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			// Lengths are checked before the indexed comparison, so arrays of different sizes are
			// unequal without reading past the shorter one.
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}

	/// <summary>
	/// Set of TSystemModelKind values, using one marshalled byte of storage.
	/// </summary>
	public struct TSystemModelKindSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TSystemModelKindSet(params TSystemModelKind[] values)
		{
			RawData = Basic.SetConverter<TSystemModelKind>.SetToByteArray(values);
		}

		public static implicit operator TSystemModelKindSet(Basic.SetWrapper<TSystemModelKind> source)
		{
			return new TSystemModelKindSet { RawData = source.RawData };
		}

		public static bool operator ==(TSystemModelKindSet left, TSystemModelKindSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TSystemModelKindSet left, TSystemModelKindSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TSystemModelKind value)
		{
			// Adds one value through the converter, which may replace RawData through the ref
			// parameter.
			Basic.SetConverter<TSystemModelKind>.SetValue(value, ref RawData);
		}

		public TSystemModelKind[] GetValues()
		{
			return Basic.SetConverter<TSystemModelKind>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TSystemModelKind value)
		{
			return Basic.SetConverter<TSystemModelKind>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TSystemModelKindSet && Equals((TSystemModelKindSet)obj);
		}

		public bool Equals(TSystemModelKindSet value)
		{
			// Two default TSystemModelKindSet instances compare unequal, because neither has
			// RawData.
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}

namespace RT_Catalog2
{
    public class Consts
    {
    }

	/// <summary>
	/// Despite the List name, this is the same byte-array set as the other structs, holding
	/// TDynamicDataParameter values.
	/// </summary>
	public struct TDynamicDataParameterList
	{
		/// <summary>
		/// Marshalled inline as one byte, so RawData must have a length of exactly one when the
		/// struct is marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TDynamicDataParameterList(params TDynamicDataParameter[] values)
		{
			RawData = Basic.SetConverter<TDynamicDataParameter>.SetToByteArray(values);
		}

		public static implicit operator TDynamicDataParameterList(Basic.SetWrapper<TDynamicDataParameter> source)
		{
			return new TDynamicDataParameterList { RawData = source.RawData };
		}

		public static bool operator ==(TDynamicDataParameterList left, TDynamicDataParameterList right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TDynamicDataParameterList left, TDynamicDataParameterList right)
		{
			return !left.Equals(right);
		}

		public void Set(TDynamicDataParameter value)
		{
			Basic.SetConverter<TDynamicDataParameter>.SetValue(value, ref RawData);
		}

		public TDynamicDataParameter[] GetValues()
		{
			return Basic.SetConverter<TDynamicDataParameter>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TDynamicDataParameter value)
		{
			// The membership test passes the parameter as a byte to the converter.
			return Basic.SetConverter<TDynamicDataParameter>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TDynamicDataParameterList && Equals((TDynamicDataParameterList)obj);
		}

		public bool Equals(TDynamicDataParameterList value)
		{
			// Unallocated lists never compare equal, so they cannot be found by equality in
			// collections.
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			// For RawData {0}: 495*397 = 196515, and XOR with 0 leaves 196515.
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}

namespace RT_Catalog
{
    public class Consts
    {
    }
}

namespace RT_BOMItemTypes
{
    public class Consts
    {
    }

	/// <summary>
	/// Set of TBOMItemParameterKind values backed by RawData.
	/// </summary>
	public struct TBOMItemParameterKindSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TBOMItemParameterKindSet(params TBOMItemParameterKind[] values)
		{
			RawData = Basic.SetConverter<TBOMItemParameterKind>.SetToByteArray(values);
		}

		/// <summary>
		/// The resulting set is only as Allocated as the wrapper's RawData.
		/// </summary>
		public static implicit operator TBOMItemParameterKindSet(Basic.SetWrapper<TBOMItemParameterKind> source)
		{
			return new TBOMItemParameterKindSet { RawData = source.RawData };
		}

		public static bool operator ==(TBOMItemParameterKindSet left, TBOMItemParameterKindSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TBOMItemParameterKindSet left, TBOMItemParameterKindSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TBOMItemParameterKind value)
		{
			Basic.SetConverter<TBOMItemParameterKind>.SetValue(value, ref RawData);
		}

		public TBOMItemParameterKind[] GetValues()
		{
			return Basic.SetConverter<TBOMItemParameterKind>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TBOMItemParameterKind value)
		{
			return Basic.SetConverter<TBOMItemParameterKind>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TBOMItemParameterKindSet && Equals((TBOMItemParameterKindSet)obj);
		}

		public bool Equals(TBOMItemParameterKindSet value)
		{
			// Requires both RawData arrays before any bytes are compared.
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}

	/// <summary>
	/// Set of TBOMItemKind values with one marshalled byte.
	/// </summary>
	public struct TBOMItemKindSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TBOMItemKindSet(params TBOMItemKind[] values)
		{
			RawData = Basic.SetConverter<TBOMItemKind>.SetToByteArray(values);
		}

		public static implicit operator TBOMItemKindSet(Basic.SetWrapper<TBOMItemKind> source)
		{
			return new TBOMItemKindSet { RawData = source.RawData };
		}

		public static bool operator ==(TBOMItemKindSet left, TBOMItemKindSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TBOMItemKindSet left, TBOMItemKindSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TBOMItemKind value)
		{
			// The converter receives RawData by ref and may allocate or replace the array.
			Basic.SetConverter<TBOMItemKind>.SetValue(value, ref RawData);
		}

		public TBOMItemKind[] GetValues()
		{
			return Basic.SetConverter<TBOMItemKind>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TBOMItemKind value)
		{
			return Basic.SetConverter<TBOMItemKind>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TBOMItemKindSet && Equals((TBOMItemKindSet)obj);
		}

		public bool Equals(TBOMItemKindSet value)
		{
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			// Equal sets produce equal hashes because both the hash and equality depend only on
			// the bytes of RawData.
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}

	/// <summary>
	/// Set of TBOMType values with the same rules as the other set structs.
	/// </summary>
	public struct TBOMTypeSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TBOMTypeSet(params TBOMType[] values)
		{
			RawData = Basic.SetConverter<TBOMType>.SetToByteArray(values);
		}

		public static implicit operator TBOMTypeSet(Basic.SetWrapper<TBOMType> source)
		{
			return new TBOMTypeSet { RawData = source.RawData };
		}

		public static bool operator ==(TBOMTypeSet left, TBOMTypeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TBOMTypeSet left, TBOMTypeSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TBOMType value)
		{
			Basic.SetConverter<TBOMType>.SetValue(value, ref RawData);
		}

		public TBOMType[] GetValues()
		{
			return Basic.SetConverter<TBOMType>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TBOMType value)
		{
			return Basic.SetConverter<TBOMType>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TBOMTypeSet && Equals((TBOMTypeSet)obj);
		}

		public bool Equals(TBOMTypeSet value)
		{
			// Both sides must be allocated, so comparing against default(TBOMTypeSet) is always
			// false.
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}

namespace RT_BOM2
{
    public class Consts
    {
        public const string cBomManagerFactoryServerName = "BomManagerFactory";
    }

	/// <summary>
	/// Set of TBomParameterSource values; RawData is its only state.
	/// </summary>
	public struct TBomParameterSources
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TBomParameterSources(params TBomParameterSource[] values)
		{
			RawData = Basic.SetConverter<TBomParameterSource>.SetToByteArray(values);
		}

		public static implicit operator TBomParameterSources(Basic.SetWrapper<TBomParameterSource> source)
		{
			return new TBomParameterSources { RawData = source.RawData };
		}

		public static bool operator ==(TBomParameterSources left, TBomParameterSources right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TBomParameterSources left, TBomParameterSources right)
		{
			return !left.Equals(right);
		}

		public void Set(TBomParameterSource value)
		{
			// Adds a source through the converter, which can reassign RawData through the ref
			// parameter.
			Basic.SetConverter<TBomParameterSource>.SetValue(value, ref RawData);
		}

		public TBomParameterSource[] GetValues()
		{
			return Basic.SetConverter<TBomParameterSource>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TBomParameterSource value)
		{
			return Basic.SetConverter<TBomParameterSource>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return obj is TBomParameterSources && Equals((TBomParameterSources)obj);
		}

		public bool Equals(TBomParameterSources value)
		{
			// Returns false when either RawData is null; otherwise compares length and then each
			// byte.
			if (!Allocated || !value.Allocated) return false;
			return RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!Allocated) return 0;
			return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated { get { return RawData != null; } }

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length) return false;
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}

namespace Rt_MelnotroLibrary
{
    public class Consts
    {
    }

}

namespace Rt_AdvSim
{
    public class Consts
    {
        public const string cAdvSimServerName = "ADVSIM";
        public const string cSimSupportServerName = "SIM";
        public const string cNsxFileExt = "nsx";
        public const string cNetFileExt = "net";

        public const string cImplementationType_Sim = "SIM";

        public const string cParameterName_DeviceFunction = "DeviceFunction";
        public const string cParameterName_SpicePrefix = "Spice Prefix";
        public const string cParameterName_NetlistTemplate = "Netlist";
        public const string cParameterName_PortMap = "Port Map";
        public const string cParameterName_Tp = "Propagation";
        public const string cParameterName_Ld = "Loading";
        public const string cParameterName_Drv = "Drive";
        public const string cParameterName_I = "Current";
        public const string cParameterName_Pwr = "PWR value";
        public const string cParameterName_Gnd = "GND value";
        public const string cParameterName_Vil = "VIL value";
        public const string cParameterName_Vih = "VIH value";
        public const string cParameterName_Vol = "VOL value";
        public const string cParameterName_Voh = "VOH value";
        public const string cParameterName_Warn = "WARN";

        /// <summary>
        /// Public integer constant of 25; as a const, its value is compiled into every caller that
        /// uses it.
        /// </summary>
        public const int cSpicePrefixCount = 25;

        /// <summary>
        /// Maps each of the three listed message classes to an integer index. The wrapper prevents
        /// changes, and indexing any other TMessageClass throws KeyNotFoundException.
        /// </summary>
        public static readonly IReadOnlyDictionary<TMessageClass, int> cMessageClassImageIndex = new ReadOnlyDictionary<TMessageClass, int>(new Dictionary<TMessageClass, int>
        {
          { TMessageClass.eMessage_Error, 74 },
          { TMessageClass.eMessage_Warning, 73 },
          { TMessageClass.eMessage_Hint, 72 }
        });

    }

    /// <summary>
    /// The only set here marshalled as two bytes rather than one, so RawData must hold exactly two
    /// elements whenever this struct is marshalled.
    /// </summary>
    public struct TSimAnalysisTypeSet
    {
        /// <summary>
        /// SizeConst 2 fixes the unmanaged layout at two inline bytes, and a RawData of any other
        /// length fails marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] RawData;

        public TSimAnalysisTypeSet(params TSimAnalysisType[] values)
        {
            RawData = Basic.SetConverter<TSimAnalysisType>.SetToByteArray(values);
        }

        public static implicit operator TSimAnalysisTypeSet(Basic.SetWrapper<TSimAnalysisType> source)
        {
            return new TSimAnalysisTypeSet { RawData = source.RawData };
        }

        public static bool operator ==(TSimAnalysisTypeSet left, TSimAnalysisTypeSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TSimAnalysisTypeSet left, TSimAnalysisTypeSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TSimAnalysisType value)
        {
            // The converter gets RawData by ref so it can grow or replace the array when adding a
            // value.
            Basic.SetConverter<TSimAnalysisType>.SetValue(value, ref RawData);
        }

        public TSimAnalysisType[] GetValues()
        {
            return Basic.SetConverter<TSimAnalysisType>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TSimAnalysisType value)
        {
            // The analysis type is passed to the converter as a byte.
            return Basic.SetConverter<TSimAnalysisType>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            return obj is TSimAnalysisTypeSet && Equals((TSimAnalysisTypeSet)obj);
        }

        public bool Equals(TSimAnalysisTypeSet value)
        {
            // Like the other sets, two unallocated instances are unequal.
            if (!Allocated || !value.Allocated) return false;
            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated) return 0;
            // Every byte takes part in the hash, so a two-byte array goes through the
            // multiply-and-XOR step twice: ((495*397)^b0)*397^b1.
            return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated { get { return RawData != null; } }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length) return false;
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

namespace RT_PolyShapeUtils_Interfaces
{
    public class Consts
    {
        /// <summary>
        /// Tolerance of 0.00001, for comparisons in which values closer than this are treated as
        /// equal.
        /// </summary>
        public const double cEpsilon = 0.00001;
    }
}

namespace PCBViewNotificationsInterface
{
    /// <summary>
    /// Integer notification codes. Each value in this list is distinct, and some integers in the
    /// range, such as 11, 13, 18 to 20, 36 to 37 and 68 to 70, are not used. Because these are
    /// consts, changing a number also requires rebuilding every caller that compares against it.
    /// </summary>
    public class Consts
	{
		public const int cViewNotification_AddPrimitive = 0;
		public const int cViewNotification_DeletePrimitive = 1;
		public const int cViewNotification_ModifyPrimitive = 2;
		public const int cViewNotification_SelectionChanged = 3;
		public const int cViewNotification_FullUpdate = 4;
		public const int cViewNotification_FilterChanging = 5;
		public const int cViewNotification_ApplicationStartupComplete = 6;
		public const int cViewNotification_ApplicationShutdownStarted = 7;
		public const int cViewNotification_Export_ToScreen_Invert = 8;
		public const int cViewNotification_Export_ToScreen_Show = 9;
		public const int cViewNotification_Export_ToScreen_Hide = 10;
		/// <summary>
		/// Numbering skips 11 here, so codes are not contiguous and cannot be used as dense array
		/// indices.
		/// </summary>
		public const int cViewNotification_GraphicallyInvalidatePrimitive = 12;
		public const int cViewNotification_ZoomOnRect = 14;
		public const int cViewNotification_ZoomOnBoundingRect = 15;
		public const int cViewNotification_ZoomOnNewDocument = 16;
		public const int cViewNotification_SetCurrentColor = 17;
		/// <summary>
		/// 18 to 20 are skipped before this code.
		/// </summary>
		public const int cViewNotification_ScreenDisplay = 21;
		public const int cViewNotification_UpdateWindows = 22;
		public const int cViewNotification_InvalidateWindows = 23;
		public const int cViewNotification_UpdateLayerTabs = 24;
		public const int cViewNotification_SetCurrentMode = 25;
		public const int cViewNotification_PlotSolidLine = 26;
		public const int cViewNotification_PlotSolidOctagon = 27;
		public const int cViewNotification_PlotSolidCircle = 28;
		public const int cViewNotification_PlotHollowRect = 29;
		public const int cViewNotification_PlotHollowLine = 30;
		public const int cViewNotification_PlotHollowArc = 31;
		public const int cViewNotification_PlotHollowRotatedRect = 32;
		public const int cViewNotification_PlotFocusRect = 33;
		public const int cViewNotification_HighlightBrokenNets = 34;
		public const int cViewNotification_ZoomAll = 35;
		/// <summary>
		/// 36 and 37 are skipped before this code.
		/// </summary>
		public const int cViewNotification_MakeLayerVisible = 38;
		public const int cViewNotification_StartTransparent = 39;
		public const int cViewNotification_StopTransparent = 40;
		public const int cViewNotification_UpdateTransparent = 41;
		public const int cViewNotification_UpdateViews = 42;
		public const int cViewNotification_ZoomSheet = 43;
		public const int cViewNotification_AdjustFilterContrast = 44;
		public const int cViewNotification_SelectionBegin = 45;
		public const int cViewNotification_SelectionEnd = 46;
		public const int cViewNotification_SelectionBatchClear = 47;
		public const int cViewNotification_UpdateLogicalCursorPosition = 48;
		public const int cViewNotification_BoardFlipped = 49;
		public const int cViewNotification_WindowExtentsChanged = 50;
		public const int cViewNotification_WindowCenter = 51;
		public const int cViewNotification_DisplayUnitsChanged = 52;
		public const int cViewNotification_LayerStackChanged = 53;
		public const int cViewNotification_BoardOutlineChanged = 54;
		public const int cViewNotification_LayerVisibilityChanged = 55;
		public const int cViewNotification_ViewConfigurationChanged = 56;
		public const int cViewNotification_SheetChanged = 57;
		public const int cViewNotification_InvalidateSceneData = 58;
		public const int cViewNotification_ProjectVariantChanged = 59;
		public const int cViewNotification_NetLengthChanged = 60;
		public const int cViewNotification_DocumentClosed = 61;
		public const int cViewNotification_SelectionFilterChanged = 62;
		public const int cViewNotification_LayerSetsChanged = 63;
		public const int cViewNotification_PinPairsUpdate = 64;
		public const int cViewNotification_PinPairsCreate = 65;
		public const int cViewNotification_PadViaLibraryChanged = 66;
		public const int cViewNotification_DrillSymbolsChanged = 67;
        /// <summary>
        /// 68 to 70 are skipped, and numbering resumes at 71 through 80 with no further gaps.
        /// </summary>
        public const int cViewNotification_UnionAdd = 71;
        public const int cViewNotification_UnionDelete = 72;
        public const int cViewNotification_UnionAddPrimitive = 73;
        public const int cViewNotification_UnionRemovePrimitive = 74;
        public const int cViewNotification_NetColorOverrideChanged = 75;
        public const int cViewNotification_BoardOriginChanged = 76;
        public const int cViewNotification_BoardGridsAndGuidesChanged = 77;
        public const int cViewNotification_OnIdle = 78;
        public const int cViewNotification_BodyVisibilityChanged = 79;
        public const int cViewNotification_CurrentLayerChanged = 80;

	}
}
