/*
 * Defines five set structs over workspace enums: TNavigationActionSet, TOutputCategorySet,
 * TPublisherPageFlags, TU3DFlags and TUdmClientsSet. Each stores its chosen enum values in a byte
 * buffer that Basic.SetConverter packs and reads. A set is built from a params list or converted
 * implicitly from a Basic.SetWrapper of the same enum. After that, Set records more values,
 * GetValues unpacks them and ContainsValue tests one. The marshaling attributes fix the buffer as
 * an inline byte array for unmanaged callers: two bytes for TOutputCategorySet and one byte for
 * the rest.
 */
using System.Runtime.InteropServices;

namespace RT_Workspace
{
	//------------------------------------------------------------------------------
	//
	// TNavigationActionSet
	//
	[StructLayout(LayoutKind.Sequential)]
	public struct TNavigationActionSet
	{
		/// <summary>
		/// When marshaled, this is an inline one-byte array. In managed code it is null in
		/// default(TNavigationActionSet) until it is assigned. Because the struct holds only a
		/// reference, copies share one array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;


		/// <summary>
		/// Packs the values through SetConverter. Writing new TNavigationActionSet() with no
		/// arguments uses the default struct constructor and leaves RawData null.
		/// </summary>
		public TNavigationActionSet(params TNavigationAction[] values)
		{
			RawData = Basic.SetConverter<TNavigationAction>.SetToByteArray(values);
		}

		//------------------------------------------------------------------------------
		// Methods

		public static implicit operator TNavigationActionSet(Basic.SetWrapper<TNavigationAction> source)
		{
			// Copies the wrapper's RawData reference into a new set without converting it.
			return new TNavigationActionSet() { RawData = source.RawData };
		}

		/// <summary>
		/// Both operators use Equals(TNavigationActionSet), so a set with null RawData is never
		/// equal under ==.
		/// </summary>
		public static bool operator ==(TNavigationActionSet left, TNavigationActionSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TNavigationActionSet left, TNavigationActionSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TNavigationAction value)
		{
			// RawData is passed by ref so SetConverter can allocate or swap the buffer while it
			// records the value.
			Basic.SetConverter<TNavigationAction>.SetValue(value, ref RawData);
		}
		public TNavigationAction[] GetValues()
		{
			return Basic.SetConverter<TNavigationAction>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TNavigationAction value)
		{
			// The action is cast to byte before SetConverter checks it.
			return Basic.SetConverter<TNavigationAction>.ContainsValue((byte)value, RawData);
		}
		/// <summary>
		/// Returns false for null and for any object of another type. Otherwise it unboxes and uses
		/// the typed overload.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TNavigationActionSet && Equals((TNavigationActionSet)obj);
		}
		/// <summary>
		/// If either side is unallocated, the result is false, even when a set is compared with
		/// itself. Otherwise the buffers are compared byte by byte.
		/// </summary>
		public bool Equals(TNavigationActionSet value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			return RawDataEquals(value.RawData);
		}
		/// <summary>
		/// An unallocated set hashes to 0. Otherwise the hash starts at 495 and folds each byte as
		/// (hash * 397) ^ byte. For the byte 5: 495 * 397 = 196515, then ^ 5 gives 196518.
		/// </summary>
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return System.Linq.Enumerable.Aggregate(RawData, 495, (current, item) => (current * 397) ^ item);
		}

		/// <summary>
		/// True once RawData holds an array. Equals and GetHashCode both check it before reading
		/// bytes.
		/// </summary>
		public bool Allocated => RawData != null;

		/// <summary>
		/// Both arrays must be non-null, which Equals ensures first. A length mismatch means
		/// unequal whatever the contents. Otherwise any differing index gives false.
		/// </summary>
		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}

			return !System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(RawData, (item, index) => item != value[index]));
		}
	}

	//------------------------------------------------------------------------------
	//
	// TOutputCategorySet
	//
	[StructLayout(LayoutKind.Sequential)]
	public struct TOutputCategorySet
	{
		/// <summary>
		/// Unlike the other sets, this buffer marshals as an inline array of two bytes (SizeConst =
		/// 2).
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] RawData;


		public TOutputCategorySet(params TOutputCategory[] values)
		{
			// Packs the categories through SetConverter. With no arguments, new
			// TOutputCategorySet() skips this constructor and leaves RawData null.
			RawData = Basic.SetConverter<TOutputCategory>.SetToByteArray(values);
		}

		//------------------------------------------------------------------------------
		// Methods

		public static implicit operator TOutputCategorySet(Basic.SetWrapper<TOutputCategory> source)
		{
			return new TOutputCategorySet() { RawData = source.RawData };
		}

		public static bool operator ==(TOutputCategorySet left, TOutputCategorySet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TOutputCategorySet left, TOutputCategorySet right)
		{
			return !left.Equals(right);
		}

		public void Set(TOutputCategory value)
		{
			Basic.SetConverter<TOutputCategory>.SetValue(value, ref RawData);
		}
		public TOutputCategory[] GetValues()
		{
			return Basic.SetConverter<TOutputCategory>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TOutputCategory value)
		{
			// The category is cast to byte before the lookup.
			return Basic.SetConverter<TOutputCategory>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TOutputCategorySet && Equals((TOutputCategorySet)obj);
		}
		/// <summary>
		/// Needs both buffers allocated and of equal length. A one-byte buffer and a two-byte
		/// buffer are therefore never equal.
		/// </summary>
		public bool Equals(TOutputCategorySet value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			return RawDataEquals(value.RawData);
		}
		/// <summary>
		/// Uses the same fold over both bytes. For the bytes 1 and 2: 495 * 397 = 196515 and ^ 1
		/// gives 196514; then 196514 * 397 = 78016058 and ^ 2 gives 78016056.
		/// </summary>
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return System.Linq.Enumerable.Aggregate(RawData, 495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated => RawData != null;

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}

			return !System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(RawData, (item, index) => item != value[index]));
		}
	}

	//------------------------------------------------------------------------------
	//
	// TPublisherPageFlags
	//
	[StructLayout(LayoutKind.Sequential)]
	public struct TPublisherPageFlags
	{
		/// <summary>
		/// Same pattern, over TPublisherPageFlag values, with a one-byte inline buffer.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;


		public TPublisherPageFlags(params TPublisherPageFlag[] values)
		{
			RawData = Basic.SetConverter<TPublisherPageFlag>.SetToByteArray(values);
		}

		//------------------------------------------------------------------------------
		// Methods

		public static implicit operator TPublisherPageFlags(Basic.SetWrapper<TPublisherPageFlag> source)
		{
			return new TPublisherPageFlags() { RawData = source.RawData };
		}

		public static bool operator ==(TPublisherPageFlags left, TPublisherPageFlags right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TPublisherPageFlags left, TPublisherPageFlags right)
		{
			return !left.Equals(right);
		}

		public void Set(TPublisherPageFlag value)
		{
			// RawData is passed by ref so the converter can allocate it on first use.
			Basic.SetConverter<TPublisherPageFlag>.SetValue(value, ref RawData);
		}
		public TPublisherPageFlag[] GetValues()
		{
			return Basic.SetConverter<TPublisherPageFlag>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TPublisherPageFlag value)
		{
			return Basic.SetConverter<TPublisherPageFlag>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TPublisherPageFlags && Equals((TPublisherPageFlags)obj);
		}
		/// <summary>
		/// Null RawData on either side gives false. Otherwise the bytes are compared.
		/// </summary>
		public bool Equals(TPublisherPageFlags value)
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
			return System.Linq.Enumerable.Aggregate(RawData, 495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated => RawData != null;

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}

			return !System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(RawData, (item, index) => item != value[index]));
		}
	}

	//------------------------------------------------------------------------------
	//
	// TU3DFlags
	//
	[StructLayout(LayoutKind.Sequential)]
	public struct TU3DFlags
	{
		/// <summary>
		/// Same pattern, over TU3DFlag values, with a one-byte inline buffer that is shared between
		/// copies.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;


		public TU3DFlags(params TU3DFlag[] values)
		{
			RawData = Basic.SetConverter<TU3DFlag>.SetToByteArray(values);
		}

		//------------------------------------------------------------------------------
		// Methods

		public static implicit operator TU3DFlags(Basic.SetWrapper<TU3DFlag> source)
		{
			return new TU3DFlags() { RawData = source.RawData };
		}

		public static bool operator ==(TU3DFlags left, TU3DFlags right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TU3DFlags left, TU3DFlags right)
		{
			return !left.Equals(right);
		}

		public void Set(TU3DFlag value)
		{
			Basic.SetConverter<TU3DFlag>.SetValue(value, ref RawData);
		}
		public TU3DFlag[] GetValues()
		{
			return Basic.SetConverter<TU3DFlag>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TU3DFlag value)
		{
			return Basic.SetConverter<TU3DFlag>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TU3DFlags && Equals((TU3DFlags)obj);
		}
		/// <summary>
		/// An unallocated set is never equal to any set, itself included.
		/// </summary>
		public bool Equals(TU3DFlags value)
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
			return System.Linq.Enumerable.Aggregate(RawData, 495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated => RawData != null;

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}

			return !System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(RawData, (item, index) => item != value[index]));
		}
	}

	//------------------------------------------------------------------------------
	//
	// TUdmClientsSet
	//
	[StructLayout(LayoutKind.Sequential)]
	public struct TUdmClientsSet
	{
		/// <summary>
		/// Same pattern, over TUdmClient values, with a one-byte inline buffer.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;


		public TUdmClientsSet(params TUdmClient[] values)
		{
			RawData = Basic.SetConverter<TUdmClient>.SetToByteArray(values);
		}

		//------------------------------------------------------------------------------
		// Methods

		public static implicit operator TUdmClientsSet(Basic.SetWrapper<TUdmClient> source)
		{
			return new TUdmClientsSet() { RawData = source.RawData };
		}

		public static bool operator ==(TUdmClientsSet left, TUdmClientsSet right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(TUdmClientsSet left, TUdmClientsSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TUdmClient value)
		{
			Basic.SetConverter<TUdmClient>.SetValue(value, ref RawData);
		}
		public TUdmClient[] GetValues()
		{
			return Basic.SetConverter<TUdmClient>.ByteArrayToSet(RawData);
		}
		public bool ContainsValue(TUdmClient value)
		{
			// The client value is cast to byte before the lookup.
			return Basic.SetConverter<TUdmClient>.ContainsValue((byte)value, RawData);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TUdmClientsSet && Equals((TUdmClientsSet)obj);
		}
		public bool Equals(TUdmClientsSet value)
		{
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			return RawDataEquals(value.RawData);
		}
		/// <summary>
		/// Hash is 0 when unallocated. Otherwise it is the seed 495 folded with 397 over each byte,
		/// as in the other sets.
		/// </summary>
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			return System.Linq.Enumerable.Aggregate(RawData, 495, (current, item) => (current * 397) ^ item);
		}

		public bool Allocated => RawData != null;

		private bool RawDataEquals(byte[] value)
		{
			if (RawData.Length != value.Length)
			{
				return false;
			}

			return !System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(RawData, (item, index) => item != value[index]));
		}
	}
}
