/*
 * Wraps a set of TFileLessViolationKind values in a byte array that marshals as a fixed three-byte
 * block. The constructor, Set, GetValues and ContainsValue all pass RawData to Basic.SetConverter,
 * which converts between values and bytes. The struct itself adds only equality and hashing over
 * those bytes. An empty Consts class sits beside it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Rt_ComponentValidation
{
	public class Consts
	{
	}

	public struct TFileLessViolationKinds
	{
		/// <summary>
		/// When marshaled, RawData is laid out inline as exactly three bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public byte[] RawData;

		public TFileLessViolationKinds(params TFileLessViolationKind[] values)
		{
			this.RawData = Basic.SetConverter<TFileLessViolationKind>.SetToByteArray(values);
		}

		public static implicit operator TFileLessViolationKinds(Basic.SetWrapper<TFileLessViolationKind> source)
		{
			return new TFileLessViolationKinds
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TFileLessViolationKinds left, TFileLessViolationKinds right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TFileLessViolationKinds left, TFileLessViolationKinds right)
		{
			return !left.Equals(right);
		}

		public void Set(TFileLessViolationKind value)
		{
			Basic.SetConverter<TFileLessViolationKind>.SetValue(value, ref this.RawData);
		}

		public TFileLessViolationKind[] GetValues()
		{
			return Basic.SetConverter<TFileLessViolationKind>.ByteArrayToSet(this.RawData);
		}

		public bool ContainsValue(TFileLessViolationKind value)
		{
			return Basic.SetConverter<TFileLessViolationKind>.ContainsValue((byte)value, this.RawData);
		}

		public override bool Equals(object obj)
		{
			return !object.ReferenceEquals(obj, null) && obj is TFileLessViolationKinds && this.Equals((TFileLessViolationKinds)obj);
		}

		public bool Equals(TFileLessViolationKinds value)
		{
			// A default struct has null RawData and so equals nothing, not even another default
			// value or itself; == and != follow the same rule.
			return this.Allocated && value.Allocated && this.RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!this.Allocated)
			{
				return 0;
			}
			// Multiplication binds before XOR, so each step is (current * 397) ^ byte. Example for
			// first bytes 1 and 0: 495 * 397 = 196515, ^ 1 gives 196514, * 397 gives 78016058, and
			// ^ 0 leaves it unchanged.
			return System.Linq.Enumerable.Aggregate<byte, int>(this.RawData, 495, (int current, byte item) => current * 397 ^ (int)item);
		}

		public bool Allocated
		{
			get
			{
				return this.RawData != null;
			}
		}

		private bool RawDataEquals(byte[] value)
		{
			return this.RawData.Length == value.Length && !System.Linq.Enumerable.Any<byte>(System.Linq.Enumerable.Where<byte>(this.RawData, (byte item, int index) => item != value[index]));
		}
	}
}
