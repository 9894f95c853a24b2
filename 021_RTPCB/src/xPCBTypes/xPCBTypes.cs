/*
 * Wraps fixed-size byte arrays as value types, each standing for a set of members of one enum, and
 * adds two classes that pass such a set as a pointer. Every struct uses sequential layout with its
 * bytes marshalled inline; its contents come from SetConverter, from a params list or a
 * SetWrapper, and later reads, additions and membership tests go back through SetConverter on the
 * same array. Equality and hashing look only at the raw bytes. The nine structs share one member
 * pattern, differing in element enum and byte count; the reference classes expose a Data struct
 * carrying just the pointer.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Basic;

namespace xPCBTypes
{
	/// <summary>
	/// Set of TCheckOptions stored in one byte. The struct holds only an array reference, so
	/// copying it does not copy the bytes: copies share one array until one of them has its field
	/// assigned a new array.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TCheckOptionsSet
	{
		/// <summary>
		/// ByValArray with SizeConst 1 makes the marshaller place exactly one byte inline in the
		/// native layout instead of a pointer to an array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		/// <summary>
		/// The bytes are whatever SetConverter builds from the given values; because of params,
		/// calling this with no arguments passes an empty array.
		/// </summary>
		public TCheckOptionsSet(params TCheckOptions[] values)
		{
			this.RawData = SetConverter<TCheckOptions>.SetToByteArray(values);
		}

		/// <summary>
		/// Takes the bytes of a SetWrapper over the same enum, so a wrapper can be assigned
		/// wherever this struct is expected.
		/// </summary>
		public static implicit operator TCheckOptionsSet(SetWrapper<TCheckOptions> source)
		{
			return new TCheckOptionsSet
			{
				RawData = source.RawData
			};
		}

		/// <summary>
		/// Both operators go through Equals(TCheckOptionsSet), so they follow its byte comparison
		/// and its rule for unallocated sets.
		/// </summary>
		public static bool operator ==(TCheckOptionsSet left, TCheckOptionsSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TCheckOptionsSet left, TCheckOptionsSet right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// RawData is passed by ref, so SetConverter may write into the existing array or assign a
		/// new one to this field; if this struct is a copy, only this copy's field sees a
		/// reassignment.
		/// </summary>
		public void Set(TCheckOptions value)
		{
			SetConverter<TCheckOptions>.SetValue(value, ref RawData);
		}

		/// <summary>
		/// Decodes the current bytes back into an array of values via SetConverter.
		/// </summary>
		public TCheckOptions[] GetValues()
		{
			return SetConverter<TCheckOptions>.ByteArrayToSet(RawData);
		}

		/// <summary>
		/// The value is narrowed to a byte before the lookup in RawData.
		/// </summary>
		public bool ContainsValue(TCheckOptions value)
		{
			return SetConverter<TCheckOptions>.ContainsValue((byte)value, RawData);
		}

		/// <summary>
		/// Non-null objects of any other type compare unequal; a boxed TCheckOptionsSet is unboxed
		/// and compared by bytes.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TCheckOptionsSet && Equals((TCheckOptionsSet)obj);
		}

		public bool Equals(TCheckOptionsSet value)
		{
			// A set whose RawData is null equals nothing, not even another unallocated set or
			// itself, so the byte comparison below never receives a null array.
			if (!Allocated || !value.Allocated)
			{
				return false;
			}
			return RawDataEquals(value.RawData);
		}

		/// <summary>
		/// Derived from the bytes alone, so sets that Equals reports equal always hash alike; an
		/// unallocated set hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			if (!Allocated)
			{
				return 0;
			}
			// Seed 495, then each byte is folded in as current*397 ^ item, with the multiplication
			// binding first. For RawData {5}: 495*397 = 196515, and 196515 ^ 5 = 196518.
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
		}

		/// <summary>
		/// True once RawData holds an array; a default-constructed struct has null RawData and
		/// reports false.
		/// </summary>
		public bool Allocated
		{
			get
			{
				return RawData != null;
			}
		}

		/// <summary>
		/// Precondition: both arrays are non-null, which Equals ensures by checking Allocated
		/// first.
		/// </summary>
		private bool RawDataEquals(byte[] value)
		{
			// Arrays of different length are unequal; this check also keeps value[index] below in
			// range, since the comparison walks RawData's indices.
			if (RawData.Length != value.Length)
			{
				return false;
			}
			// True when no index holds differing bytes, so two empty arrays compare equal.
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Same members and rules as TCheckOptionsSet, over TWindowExtentsToChangeType values, again
	/// marshalled as a single inline byte.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TWindowExtentsToChangeSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TWindowExtentsToChangeSet(params TWindowExtentsToChangeType[] values)
		{
			this.RawData = SetConverter<TWindowExtentsToChangeType>.SetToByteArray(values);
		}

		public static implicit operator TWindowExtentsToChangeSet(SetWrapper<TWindowExtentsToChangeType> source)
		{
			return new TWindowExtentsToChangeSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TWindowExtentsToChangeSet left, TWindowExtentsToChangeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TWindowExtentsToChangeSet left, TWindowExtentsToChangeSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TWindowExtentsToChangeType value)
		{
			SetConverter<TWindowExtentsToChangeType>.SetValue(value, ref RawData);
		}

		public TWindowExtentsToChangeType[] GetValues()
		{
			return SetConverter<TWindowExtentsToChangeType>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TWindowExtentsToChangeType value)
		{
			return SetConverter<TWindowExtentsToChangeType>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TWindowExtentsToChangeSet && Equals((TWindowExtentsToChangeSet)obj);
		}

		public bool Equals(TWindowExtentsToChangeSet value)
		{
			// As in the other sets, a null RawData on either side makes the result false before
			// any byte is read.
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of TWindowCenterToChangeType values with the same one-byte layout and byte-wise equality
	/// as the sets above.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TWindowCenterToChangeSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TWindowCenterToChangeSet(params TWindowCenterToChangeType[] values)
		{
			this.RawData = SetConverter<TWindowCenterToChangeType>.SetToByteArray(values);
		}

		public static implicit operator TWindowCenterToChangeSet(SetWrapper<TWindowCenterToChangeType> source)
		{
			return new TWindowCenterToChangeSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TWindowCenterToChangeSet left, TWindowCenterToChangeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TWindowCenterToChangeSet left, TWindowCenterToChangeSet right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// Calling this on a struct held in a readonly field or returned from a property acts on a
		/// temporary copy; the original only changes if SetConverter writes into the shared array.
		/// </summary>
		public void Set(TWindowCenterToChangeType value)
		{
			SetConverter<TWindowCenterToChangeType>.SetValue(value, ref RawData);
		}

		public TWindowCenterToChangeType[] GetValues()
		{
			return SetConverter<TWindowCenterToChangeType>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TWindowCenterToChangeType value)
		{
			return SetConverter<TWindowCenterToChangeType>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TWindowCenterToChangeSet && Equals((TWindowCenterToChangeSet)obj);
		}

		public bool Equals(TWindowCenterToChangeSet value)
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of TViewState values; one inline byte, with equality, hashing and updates identical to
	/// TCheckOptionsSet.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TViewStateSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TViewStateSet(params TViewState[] values)
		{
			this.RawData = SetConverter<TViewState>.SetToByteArray(values);
		}

		public static implicit operator TViewStateSet(SetWrapper<TViewState> source)
		{
			return new TViewStateSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TViewStateSet left, TViewStateSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TViewStateSet left, TViewStateSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TViewState value)
		{
			SetConverter<TViewState>.SetValue(value, ref RawData);
		}

		public TViewState[] GetValues()
		{
			return SetConverter<TViewState>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TViewState value)
		{
			return SetConverter<TViewState>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TViewStateSet && Equals((TViewStateSet)obj);
		}

		public bool Equals(TViewStateSet value)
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of TBoardReportOption values, the widest struct here after TViewableObjectSet.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TBoardReportOptionSet
	{
		/// <summary>
		/// SizeConst 5 makes the native layout reserve exactly five inline bytes for this field.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] RawData;

		public TBoardReportOptionSet(params TBoardReportOption[] values)
		{
			this.RawData = SetConverter<TBoardReportOption>.SetToByteArray(values);
		}

		public static implicit operator TBoardReportOptionSet(SetWrapper<TBoardReportOption> source)
		{
			return new TBoardReportOptionSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TBoardReportOptionSet left, TBoardReportOptionSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TBoardReportOptionSet left, TBoardReportOptionSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TBoardReportOption value)
		{
			SetConverter<TBoardReportOption>.SetValue(value, ref RawData);
		}

		public TBoardReportOption[] GetValues()
		{
			return SetConverter<TBoardReportOption>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TBoardReportOption value)
		{
			return SetConverter<TBoardReportOption>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TBoardReportOptionSet && Equals((TBoardReportOptionSet)obj);
		}

		public bool Equals(TBoardReportOptionSet value)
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Class form of a TBoardReportOption set that goes by pointer rather than by value: the
	/// constructor hands the values to SetReference, and the implicit conversion to Data copies out
	/// its Pointer.
	/// </summary>
	public class TBoardReportOptionSetReference : SetReference<TBoardReportOption>
	{
		public TBoardReportOptionSetReference(params TBoardReportOption[] values) : base(values)
		{
		}

		/// <summary>
		/// Copies only the IntPtr; a Data value does not keep source reachable for the garbage
		/// collector.
		/// </summary>
		public static implicit operator TBoardReportOptionSetReference.Data(TBoardReportOptionSetReference source)
		{
			return new TBoardReportOptionSetReference.Data
			{
				Pointer = source.Pointer
			};
		}

		/// <summary>
		/// Pointer-only payload; GetValues reads the set back through the static
		/// SetReference.GetValues at that address.
		/// </summary>
		public struct Data
		{
			public IntPtr Pointer;

			public TBoardReportOption[] GetValues()
			{
				return SetReference<TBoardReportOption>.GetValues(Pointer);
			}
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of TSelectionFilterChange values in one inline byte, built and compared like the other
	/// single-byte sets.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TSelectionFilterChangeSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TSelectionFilterChangeSet(params TSelectionFilterChange[] values)
		{
			this.RawData = SetConverter<TSelectionFilterChange>.SetToByteArray(values);
		}

		public static implicit operator TSelectionFilterChangeSet(SetWrapper<TSelectionFilterChange> source)
		{
			return new TSelectionFilterChangeSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TSelectionFilterChangeSet left, TSelectionFilterChangeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TSelectionFilterChangeSet left, TSelectionFilterChangeSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TSelectionFilterChange value)
		{
			SetConverter<TSelectionFilterChange>.SetValue(value, ref RawData);
		}

		public TSelectionFilterChange[] GetValues()
		{
			return SetConverter<TSelectionFilterChange>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(TSelectionFilterChange value)
		{
			return SetConverter<TSelectionFilterChange>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TSelectionFilterChangeSet && Equals((TSelectionFilterChangeSet)obj);
		}

		public bool Equals(TSelectionFilterChangeSet value)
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of RT_PCB.TPlaceTrackMode values in one inline byte; the element enum is taken from
	/// RT_PCB rather than this namespace.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPlaceTrackModeSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TPlaceTrackModeSet(params RT_PCB.TPlaceTrackMode[] values)
		{
			this.RawData = SetConverter<RT_PCB.TPlaceTrackMode>.SetToByteArray(values);
		}

		public static implicit operator TPlaceTrackModeSet(SetWrapper<RT_PCB.TPlaceTrackMode> source)
		{
			return new TPlaceTrackModeSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TPlaceTrackModeSet left, TPlaceTrackModeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TPlaceTrackModeSet left, TPlaceTrackModeSet right)
		{
			return !left.Equals(right);
		}

		public void Set(RT_PCB.TPlaceTrackMode value)
		{
			SetConverter<RT_PCB.TPlaceTrackMode>.SetValue(value, ref RawData);
		}

		public RT_PCB.TPlaceTrackMode[] GetValues()
		{
			return SetConverter<RT_PCB.TPlaceTrackMode>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(RT_PCB.TPlaceTrackMode value)
		{
			return SetConverter<RT_PCB.TPlaceTrackMode>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TPlaceTrackModeSet && Equals((TPlaceTrackModeSet)obj);
		}

		public bool Equals(TPlaceTrackModeSet value)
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of RT_PCB.TPlaceEdgeMode values, the only struct here sized at two bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPlaceEdgeModeSet
	{
		/// <summary>
		/// The native layout reserves two inline bytes for this field.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] RawData;

		public TPlaceEdgeModeSet(params RT_PCB.TPlaceEdgeMode[] values)
		{
			this.RawData = SetConverter<RT_PCB.TPlaceEdgeMode>.SetToByteArray(values);
		}

		public static implicit operator TPlaceEdgeModeSet(SetWrapper<RT_PCB.TPlaceEdgeMode> source)
		{
			return new TPlaceEdgeModeSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TPlaceEdgeModeSet left, TPlaceEdgeModeSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TPlaceEdgeModeSet left, TPlaceEdgeModeSet right)
		{
			return !left.Equals(right);
		}

		public void Set(RT_PCB.TPlaceEdgeMode value)
		{
			SetConverter<RT_PCB.TPlaceEdgeMode>.SetValue(value, ref RawData);
		}

		public RT_PCB.TPlaceEdgeMode[] GetValues()
		{
			return SetConverter<RT_PCB.TPlaceEdgeMode>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(RT_PCB.TPlaceEdgeMode value)
		{
			return SetConverter<RT_PCB.TPlaceEdgeMode>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TPlaceEdgeModeSet && Equals((TPlaceEdgeModeSet)obj);
		}

		public bool Equals(TPlaceEdgeModeSet value)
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
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Set of RT_PCB.TViewableObjectID values and the largest struct here, with fifteen inline
	/// bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TViewableObjectSet
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public byte[] RawData;

		public TViewableObjectSet(params RT_PCB.TViewableObjectID[] values)
		{
			this.RawData = SetConverter<RT_PCB.TViewableObjectID>.SetToByteArray(values);
		}

		public static implicit operator TViewableObjectSet(SetWrapper<RT_PCB.TViewableObjectID> source)
		{
			return new TViewableObjectSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TViewableObjectSet left, TViewableObjectSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TViewableObjectSet left, TViewableObjectSet right)
		{
			return !left.Equals(right);
		}

		public void Set(RT_PCB.TViewableObjectID value)
		{
			SetConverter<RT_PCB.TViewableObjectID>.SetValue(value, ref RawData);
		}

		public RT_PCB.TViewableObjectID[] GetValues()
		{
			return SetConverter<RT_PCB.TViewableObjectID>.ByteArrayToSet(RawData);
		}

		public bool ContainsValue(RT_PCB.TViewableObjectID value)
		{
			return SetConverter<RT_PCB.TViewableObjectID>.ContainsValue((byte)value, RawData);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TViewableObjectSet && Equals((TViewableObjectSet)obj);
		}

		public bool Equals(TViewableObjectSet value)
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
			// Every byte, trailing zeros included, shifts the hash: {5} gives 196518 while {5, 0}
			// gives 196518*397 ^ 0 = 78017646, matching Equals, which also treats those two arrays
			// as different.
			return RawData.Aggregate(495, (current, item) => current*397 ^ item);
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
			return !RawData.Where((item, index) => item != value[index]).Any();
		}
	}
}
namespace xPCBTypes
{
	/// <summary>
	/// Pointer-passing form of a TViewableObjectID set, built like TBoardReportOptionSetReference:
	/// values go to the SetReference base constructor and Data carries the resulting Pointer.
	/// </summary>
	public class TViewableObjectSetReference : SetReference<RT_PCB.TViewableObjectID>
	{
		public TViewableObjectSetReference(params RT_PCB.TViewableObjectID[] values) : base(values)
		{
		}

		public static implicit operator TViewableObjectSetReference.Data(TViewableObjectSetReference source)
		{
			return new TViewableObjectSetReference.Data
			{
				Pointer = source.Pointer
			};
		}

		/// <summary>
		/// Data copies hold only the IntPtr, so they stay usable only as long as the memory it
		/// addresses does; GetValues decodes from that address on every call.
		/// </summary>
		public struct Data
		{
			public IntPtr Pointer;

			public RT_PCB.TViewableObjectID[] GetValues()
			{
				return SetReference<RT_PCB.TViewableObjectID>.GetValues(Pointer);
			}
		}
	}
}
