/*
 * Wraps Pascal-style enum sets as byte arrays so they can travel through sequential interop
 * layouts, with one struct per enum type: drawing modes, testpoint sides, object ids and rule
 * kinds. Each struct keeps its whole state in the public RawData array and hands every conversion
 * to SetConverter: building from values, adding one value, listing values and testing membership.
 * Equality and hashing are done here, byte by byte, on that array. A struct only works once
 * RawData is non-null, which the params constructor or an implicit conversion from SetWrapper
 * provides. TSetOfRuleKindsReference gives rule-kind sets a pointer form whose Data struct reads
 * values back from that pointer.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using Basic;
using RT_Core;
using RT_PCB;

namespace Pcbtypes
{
    /// <summary>
    /// Represents a set of TLogicalDrawingMode (or array containing the flags of the set - index equals its ordinal, value - boolean flag).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TLogicalDrawingModeSet
    {
        /// <summary>
        /// When this struct is marshaled, the array is laid out inline as exactly one byte. The
        /// managed field stays null in a default instance until a constructor or conversion assigns
        /// it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TLogicalDrawingModeSet(params TLogicalDrawingMode[] values)
        {
            // SetConverter turns the given values into the byte form; calling with no arguments
            // passes an empty array rather than null.
            RawData = SetConverter<TLogicalDrawingMode>.SetToByteArray(values);
        }

        /// <summary>
        /// Assigns the source's array reference, not a copy, so the wrapper and the new struct
        /// point at the same byte array afterwards.
        /// </summary>
        public static implicit operator TLogicalDrawingModeSet(SetWrapper<TLogicalDrawingMode> source)
        {
            return new TLogicalDrawingModeSet
            {
                RawData = source.RawData
            };
        }

        /// <summary>
        /// Both operators go through Equals, so two default instances with null RawData give false
        /// for == and true for !=.
        /// </summary>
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
            // RawData is passed by ref so the helper can allocate or replace the array when
            // setting the flag.
            SetConverter<TLogicalDrawingMode>.SetValue(value, ref RawData);
        }

        public TLogicalDrawingMode[] GetValues()
        {
            return SetConverter<TLogicalDrawingMode>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TLogicalDrawingMode value)
        {
            // The enum ordinal is narrowed to a byte before the lookup.
            return SetConverter<TLogicalDrawingMode>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The type test comes before the unboxing cast, so a boxed value of any other type
            // returns false instead of throwing.
            return obj is TLogicalDrawingModeSet && Equals((TLogicalDrawingModeSet)obj);
        }

        public bool Equals(TLogicalDrawingModeSet value)
        {
            // An unallocated set equals nothing, not even another unallocated set or itself. This
            // keeps RawDataEquals from dereferencing null.
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Returns 0 for an unallocated set, so every default instance hashes the same.
            if (!Allocated)
            {
                return 0;
            }

            // Folds each byte into a seed of 495 by multiplying by 397 and xoring the byte. For
            // the single byte 5 the result is 495 * 397 = 196515, then 196515 ^ 5 = 196518.
            return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated { get { return RawData != null; } }

        private bool RawDataEquals(byte[] value)
        {
            // The length check comes first so the indexed read of value in the next step stays
            // within bounds.
            if (RawData.Length != value.Length)
            {
                return false;
            }

            // Any position where the bytes differ makes the arrays unequal. Equal lengths with all
            // bytes matching return true.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    /// Represents a set of TTestpointAllowedSide (or array containing the flags of the set - index equals its ordinal, value - boolean flag).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TTestpointAllowedSideSet
    {
        /// <summary>
        /// Like the drawing-mode set, this takes one inline byte when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TTestpointAllowedSideSet(params TTestpointAllowedSide[] values)
        {
            RawData = SetConverter<TTestpointAllowedSide>.SetToByteArray(values);
        }

        public static implicit operator TTestpointAllowedSideSet(SetWrapper<TTestpointAllowedSide> source)
        {
            return new TTestpointAllowedSideSet
            {
                RawData = source.RawData
            };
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
            SetConverter<TTestpointAllowedSide>.SetValue(value, ref RawData);
        }

        public TTestpointAllowedSide[] GetValues()
        {
            return SetConverter<TTestpointAllowedSide>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TTestpointAllowedSide value)
        {
            return SetConverter<TTestpointAllowedSide>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TTestpointAllowedSideSet && Equals((TTestpointAllowedSideSet)obj);
        }

        /// <summary>
        /// Same rule as the other sets: a null array on either side means not equal.
        /// </summary>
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

            return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated { get { return RawData != null; } }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    /// Represents a set of TObjectId (or array containing the flags of the set - index equals its ordinal, value - boolean flag).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TSetOfObjects
    {
        /// <summary>
        /// Object-id sets use four inline bytes when marshaled, the larger size being the only
        /// layout difference from the one-byte sets.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] RawData;

        public TSetOfObjects(params TObjectId[] values)
        {
            RawData = SetConverter<TObjectId>.SetToByteArray(values);
        }

        public static implicit operator TSetOfObjects(SetWrapper<TObjectId> source)
        {
            return new TSetOfObjects
            {
                RawData = source.RawData
            };
        }

        public static bool operator ==(TSetOfObjects left, TSetOfObjects right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TSetOfObjects left, TSetOfObjects right)
        {
            return !left.Equals(right);
        }

        public void Set(TObjectId value)
        {
            SetConverter<TObjectId>.SetValue(value, ref RawData);
        }

        public TObjectId[] GetValues()
        {
            return SetConverter<TObjectId>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TObjectId value)
        {
            // As with the other sets, the id's ordinal is passed as a byte.
            return SetConverter<TObjectId>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TSetOfObjects && Equals((TSetOfObjects)obj);
        }

        public bool Equals(TSetOfObjects value)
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

            // Same 495 seed and 397 multiplier as the other sets, so two sets of different enum
            // types with identical bytes hash alike.
            return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated { get { return RawData != null; } }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    /// Represents a set of TRuleKind (or array containing the flags of the set - index equals its ordinal, value - boolean flag).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TSetOfRuleKinds
    {
        /// <summary>
        /// Rule-kind sets take nine inline bytes when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] RawData;

        public TSetOfRuleKinds(params TRuleKind[] values)
        {
            RawData = SetConverter<TRuleKind>.SetToByteArray(values);
        }

        public static implicit operator TSetOfRuleKinds(SetWrapper<TRuleKind> source)
        {
            return new TSetOfRuleKinds
            {
                RawData = source.RawData
            };
        }

        public static bool operator ==(TSetOfRuleKinds left, TSetOfRuleKinds right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TSetOfRuleKinds left, TSetOfRuleKinds right)
        {
            return !left.Equals(right);
        }

        public void Set(TRuleKind value)
        {
            // Passed by ref for the same reason as in the other sets: SetConverter may need to
            // assign the array.
            SetConverter<TRuleKind>.SetValue(value, ref RawData);
        }

        public TRuleKind[] GetValues()
        {
            return SetConverter<TRuleKind>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TRuleKind value)
        {
            return SetConverter<TRuleKind>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TSetOfRuleKinds && Equals((TSetOfRuleKinds)obj);
        }

        public bool Equals(TSetOfRuleKinds value)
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

            return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated { get { return RawData != null; } }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    /// Represents an unmanaged reference for a set of TRuleKind (or array containing the flags of the set - index equals its ordinal, value - boolean flag).
    /// </summary>
    public class TSetOfRuleKindsReference : SetReference<TRuleKind>
    {
        /// <summary>
        /// The values go straight to the SetReference base, which owns the Pointer that the Data
        /// conversion below reads.
        /// </summary>
        public TSetOfRuleKindsReference(params TRuleKind[] values) : base(values)
        {
        }

        /// <summary>
        /// Only the pointer value is copied into Data. The result holds no reference to this
        /// object.
        /// </summary>
        public static implicit operator Data(TSetOfRuleKindsReference source)
        {
            return new Data
            {
                Pointer = source.Pointer
            };
        }

        /// <summary>
        /// Declared with new because it hides a member named Data inherited from SetReference. As a
        /// struct carrying one IntPtr it can be passed by value where a pointer-sized field is
        /// expected.
        /// </summary>
        public new struct Data
        {
            public IntPtr Pointer;

            public TRuleKind[] GetValues()
            {
                // Reads the values through the static base helper using only the stored pointer,
                // so it works without the originating reference object.
                return SetReference<TRuleKind>.GetValues(Pointer);
            }
        }
    }
}
