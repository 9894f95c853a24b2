/*
 * Supplies drill-related constants and two structs that hold sets of enum values as raw bytes for
 * passing to unmanaged code. Consts pairs five hole-size filter kinds with display names and
 * comma-separated option lists, names thirteen classification fields and fixes a default field
 * list. TExtendedHoleTypeSet (one byte) and TClassificationFieldSet (two bytes) send construction,
 * setting, reading and membership through SetConverter, and compare RawData byte by byte. A set
 * with null RawData equals nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Basic;
using OriginalDelphiTypes;
using RT_PCB;

namespace DrillManager
{
    public class Consts
    {
        /// <summary>
        /// Because this is a const, its value is copied into each assembly that uses it at compile
        /// time, so changing it requires rebuilding those assemblies.
        /// </summary>
        public const string cMixedValuesStr = "(Mixed)";
        /// <summary>
        /// With cDrawingMax, this marks the ends of a THoleSymbol range; which members fall between
        /// them depends on the enum's declared order.
        /// </summary>
        public const THoleSymbol cDrawingMin = THoleSymbol.eDrawingSquare;
        public const THoleSymbol cDrawingMax = THoleSymbol.eDrawingXA;

        /// <summary>
        /// Each value is an option list that is split on commas, with Any first. For example,
        /// filterPlated yields Any, Show PTH and Show NPTH at indexes 0 to 2, so option text cannot
        /// itself contain a comma.
        /// </summary>
        public static readonly IReadOnlyDictionary<THoleSizeMainFilterKind, string> cHoleSizeMainFilterValues = new ReadOnlyDictionary<THoleSizeMainFilterKind, string>
        (
            new Dictionary<THoleSizeMainFilterKind, string>
            {
                { THoleSizeMainFilterKind.filterPrimitiveType,   "Any,Show Pads,Show Vias" },
                { THoleSizeMainFilterKind.filterPlated,          "Any,Show PTH,Show NPTH" },
                { THoleSizeMainFilterKind.filterOwnership,       "Any,Show Component Primitives,Show Free Primitives" },
                { THoleSizeMainFilterKind.filterHoleType,        "Any,Show Round holes,Show Square holes,Show Slots,Show Rectangular holes" },
                { THoleSizeMainFilterKind.filterSelection,       "Any,Show selected objects,Show non-selected objects" },
            }
        );

        /// <summary>
        /// Keyed by the same five filter kinds as cHoleSizeMainFilterValues; indexing either
        /// dictionary with any other kind throws KeyNotFoundException.
        /// </summary>
        public static readonly IReadOnlyDictionary<THoleSizeMainFilterKind, string> cHoleSizeMainFilterNames = new ReadOnlyDictionary<THoleSizeMainFilterKind, string>
        (
            new Dictionary<THoleSizeMainFilterKind, string>
            {
                {THoleSizeMainFilterKind.filterPrimitiveType,   "Primitive Type"},
                {THoleSizeMainFilterKind.filterPlated,          "Plating"},
                {THoleSizeMainFilterKind.filterOwnership,       "Ownership"},
                {THoleSizeMainFilterKind.filterHoleType,        "Hole Type"},
                {THoleSizeMainFilterKind.filterSelection,       "Selection"}
            }
        );

        /// <summary>
        /// The inner Dictionary has no other reference, so the read-only wrapper is the only way to
        /// reach these thirteen entries.
        /// </summary>
        public static readonly IReadOnlyDictionary<TClassificationField, string> cClassificationFieldNames = new ReadOnlyDictionary<TClassificationField, string>
        ( new Dictionary<TClassificationField, string>
          {
              { TClassificationField.cfToolSize,               "Hole Size" },
              { TClassificationField.cfLength,                 "Hole Length" },
              { TClassificationField.cfHoleType,               "Hole Type" },
              { TClassificationField.cfPlated,                 "Plated" },
              { TClassificationField.cfPair,                   "Drill Layer Pair" },
              { TClassificationField.cfViaPad,                 "Via/Pad" },
              { TClassificationField.cfPadShape,               "Pad Shape" },
              { TClassificationField.cfTemplate,               "Template" },
              { TClassificationField.cfDescription,            "Description" },
              { TClassificationField.cfHoleTolerance,          "Hole Tolerance" },
              { TClassificationField.cfHolePlusTolerance,      "Hole Tolerance (+)" },
              { TClassificationField.cfHoleMinusTolerance,     "Hole Tolerance (-)" },
              { TClassificationField.cfDrillType,              "Drill Type" }
          }
        );

        /// <summary>
        /// Lists six fields in this order; tolerance appears as cfHoleCombinedTolerance rather than
        /// as cfHoleTolerance or the separate plus and minus fields.
        /// </summary>
        public static readonly TClassificationField[] cDefaultUseFields =
        {
            TClassificationField.cfToolSize,
            TClassificationField.cfLength,
            TClassificationField.cfHoleType,
            TClassificationField.cfPlated,
            TClassificationField.cfHoleCombinedTolerance,
            TClassificationField.cfDrillType
        };
    }

    /// <summary>
    /// Represents an untyped 8-bit set designed to be passed by reference to an OriginalDelphi function and to be used from C#
    /// </summary>
	[StructLayout(LayoutKind.Sequential)]
    public struct TExtendedHoleTypeSet
    {
        /// <summary>
        /// SizeConst = 1 embeds exactly one byte in the marshalled struct, so the array's length
        /// should be one when it is passed to unmanaged code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// default(TExtendedHoleTypeSet) bypasses this constructor and leaves RawData null, which
        /// makes Allocated false.
        /// </summary>
        public TExtendedHoleTypeSet(params TExtendedHoleType[] values)
        {
            RawData = SetConverter<TExtendedHoleType>.SetToByteArray(values);
        }

        public static implicit operator TExtendedHoleTypeSet(SetWrapper<TExtendedHoleType> source)
        {
            return new TExtendedHoleTypeSet { RawData = source.RawData };
        }

        /// <summary>
        /// Both operators defer to Equals, so comparing two unallocated sets yields false for ==
        /// and true for !=.
        /// </summary>
        public static bool operator ==(TExtendedHoleTypeSet left, TExtendedHoleTypeSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TExtendedHoleTypeSet left, TExtendedHoleTypeSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Copies of the struct share one array. An in-place change by SetConverter shows in every
        /// copy, while a replacement assigned through ref reaches only this one.
        /// </summary>
        public void Set(TExtendedHoleType value)
        {
            SetConverter<TExtendedHoleType>.SetValue(value, ref RawData);
        }

        public TExtendedHoleType[] GetValues()
        {
            return SetConverter<TExtendedHoleType>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TExtendedHoleType value)
        {
            return SetConverter<TExtendedHoleType>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            return obj is TExtendedHoleTypeSet && Equals((TExtendedHoleTypeSet)obj);
        }

        /// <summary>
        /// Both sides must be allocated before their bytes are compared, so two default structs are
        /// not equal to each other.
        /// </summary>
        public bool Equals(TExtendedHoleTypeSet value)
        {
            if (!Allocated || !value.Allocated)
                return false;

            return RawDataEquals(value.RawData);
        }

        /// <summary>
        /// Starts from seed 495, then for each byte computes (current * 397) XOR byte, since
        /// multiplication binds first. For a single byte 5 this gives 196515 XOR 5 = 196518;
        /// unallocated sets hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (!Allocated)
                return 0;

            return RawData.Aggregate(495, (current, item) => current * 397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        /// <summary>
        /// Called only after Equals has checked both arrays for null; differing lengths return
        /// false before any index is read.
        /// </summary>
        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
                return false;

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    };

    /// <summary>
    /// Represents an untyped 16-bit set designed to be passed by reference to an OriginalDelphi function and to be used from C#
    /// </summary>
	[StructLayout(LayoutKind.Sequential)]
    public struct TClassificationFieldSet
    {
        /// <summary>
        /// Same layout and members as TExtendedHoleTypeSet, except that two bytes are embedded when
        /// the struct is marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] RawData;

        public TClassificationFieldSet(params TClassificationField[] values)
        {
            RawData = SetConverter<TClassificationField>.SetToByteArray(values);
        }

        public static implicit operator TClassificationFieldSet(SetWrapper<TClassificationField> source)
        {
            return new TClassificationFieldSet { RawData = source.RawData };
        }

        public static bool operator ==(TClassificationFieldSet left, TClassificationFieldSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TClassificationFieldSet left, TClassificationFieldSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TClassificationField value)
        {
            SetConverter<TClassificationField>.SetValue(value, ref RawData);
        }

        public TClassificationField[] GetValues()
        {
            return SetConverter<TClassificationField>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TClassificationField value)
        {
            return SetConverter<TClassificationField>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            return obj is TClassificationFieldSet && Equals((TClassificationFieldSet)obj);
        }

        public bool Equals(TClassificationFieldSet value)
        {
            if (!Allocated || !value.Allocated)
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
                return 0;

            return RawData.Aggregate(495, (current, item) => current * 397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
                return false;

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    };

}
