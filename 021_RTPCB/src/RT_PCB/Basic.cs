/*
 * Defines byte-backed set structs for several enumeration types and, in separate namespaces,
 * classes of shared constants such as server names, procedure names, display strings and numeric
 * codes. Each set struct stores membership in a RawData byte array that is marshaled inline as a
 * fixed-size block, and passes building, adding, listing and membership tests to
 * Basic.SetConverter<T>. Equality and hashing compare those bytes, and a set whose RawData is null
 * equals nothing. TV6_LayerSetReference keeps its set behind a native pointer through
 * Basic.SetReference<T> instead of holding bytes. Many of the Consts classes are declared with no
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Set of TKeepoutObj values held as raw bytes. Pack = 1 with a ByValArray of SizeConst 1 makes
    /// the marshaled struct exactly one inline byte with no padding. The sibling set structs below
    /// follow the same pattern and differ only in the enum type and the byte count.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TKeepoutRestrictionsSet
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public Byte[] RawData;

        /// <summary>
        /// Fills RawData with a single SetConverter call. Called with no arguments, values is an
        /// empty array rather than null, and the converter decides what RawData becomes in that
        /// case.
        /// </summary>
        public TKeepoutRestrictionsSet(params TKeepoutObj[] values)
        {
            // Copies of this struct share the array stored here, so any in-place byte change made
            // through one copy is seen by every copy.
            this.RawData = Basic.SetConverter<TKeepoutObj>.SetToByteArray(values);
        }

        /// <summary>
        /// Adopts whatever array source.RawData yields and does no conversion here, so the wrapper
        /// and this set describe the same bytes.
        /// </summary>
        public static implicit operator TKeepoutRestrictionsSet(Basic.SetWrapper<TKeepoutObj> source)
        {
            return new TKeepoutRestrictionsSet { RawData = source.RawData };
        }

        /// <summary>
        /// Because == goes through Equals, two default instances (RawData null) compare unequal,
        /// and != reports true for them.
        /// </summary>
        public static bool operator ==(TKeepoutRestrictionsSet left, TKeepoutRestrictionsSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TKeepoutRestrictionsSet left, TKeepoutRestrictionsSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TKeepoutObj value)
        {
            // RawData is passed by ref so the converter can assign a new array to this field. A
            // new array assigned that way lands only in this copy of the struct, while in-place
            // writes reach every copy that shares the old array.
            Basic.SetConverter<TKeepoutObj>.SetValue(value, ref this.RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TKeepoutObj[] GetValues()
        {
            // Decodes RawData on every call, so a caller that loops over the members should keep
            // the returned array rather than call again.
            return Basic.SetConverter<TKeepoutObj>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TKeepoutObj value)
        {
            // The enum is narrowed to its byte value before the call, so the converter works with
            // that byte and the raw array, not with the enum type.
            return Basic.SetConverter<TKeepoutObj>.ContainsValue((byte)value, this.RawData);
        }

        public override bool Equals(Object obj)
        {
            // A null obj can't be this struct. The type test below also rejects boxed values of
            // other set structs, even when their bytes are identical.
            if (obj == null)
            {
                return false;
            }

            // Unboxing is safe here because the is check on the left runs first and
            // short-circuits.
            return obj is TKeepoutRestrictionsSet && this.Equals((TKeepoutRestrictionsSet)obj);
        }

        public bool Equals(TKeepoutRestrictionsSet value)
        {
            // Returns false if either side is unallocated, and also when both are. So a default
            // instance compared with itself gives false, and callers that need a null-safe test
            // must check Allocated themselves.
            if (!Allocated || !value.Allocated)
            {
                return false;
            }

            // Both arrays are non-null here, which RawDataEquals needs because it reads their
            // lengths without checking.
            return this.RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Unallocated sets hash to 0. This stays consistent with Equals because such sets
            // never equal anything.
            if (!Allocated)
            {
                return 0;
            }
            // Starts at 495 and, for each byte in order, multiplies by 397 and XORs in the byte.
            // For the single byte {1}, 495*397 = 196515, and 196515 ^ 1 = 196514. In the default
            // unchecked context, long arrays wrap around on overflow rather than throw. Equal byte
            // arrays always give equal hashes, matching Equals.
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        /// <summary>
        /// True once RawData refers to an array. A default-constructed struct has RawData null, and
        /// every set operation that reads the bytes depends on this flag.
        /// </summary>
        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            // The length test comes first so that value[index] below can never run past the end of
            // value.
            if (RawData.Length != value.Length)
            {
                return false;
            }

            // Compares the bytes in pairs by position, and Any stops at the first mismatch. Two
            // empty arrays of equal length compare equal.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    /// Same byte-set scheme for TDirection, with a one-byte marshaled block. Equality, hashing and
    /// the Allocated rule work exactly as in TKeepoutRestrictionsSet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TDirectionSet
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public Byte[] RawData;

        /// <summary>
        /// Builds the bytes from any number of TDirection values, and leaves empty or duplicate
        /// input to the converter's handling.
        /// </summary>
        public TDirectionSet(params TDirection[] values)
        {
            this.RawData = Basic.SetConverter<TDirection>.SetToByteArray(values);
        }

        public static implicit operator TDirectionSet(Basic.SetWrapper<TDirection> source)
        {
            return new TDirectionSet { RawData = source.RawData };
        }

        public static bool operator ==(TDirectionSet left, TDirectionSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TDirectionSet left, TDirectionSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TDirection value)
        {
            // Passed by ref for the same reason as in the keepout set: the converter may replace
            // the field's array, and only this copy then sees the new one.
            Basic.SetConverter<TDirection>.SetValue(value, ref this.RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TDirection[] GetValues()
        {
            return Basic.SetConverter<TDirection>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TDirection value)
        {
            // Works through the byte value of the direction. Members whose underlying value
            // doesn't fit in a byte would be narrowed by this cast.
            return Basic.SetConverter<TDirection>.ContainsValue((byte)value, this.RawData);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TDirectionSet && this.Equals((TDirectionSet)obj);
        }

        public bool Equals(TDirectionSet value)
        {
            // Null RawData on either side makes the result false, so a default TDirectionSet never
            // equals another default TDirectionSet.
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
            // For two bytes {1, 2}: 495*397 = 196515, then ^1 = 196514, then 196514*397 =
            // 78016058, then ^2 = 78016056. Byte order matters, so {2, 1} hashes differently.
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            // Indexed Where pairs each byte of RawData with the byte at the same position in
            // value. Lengths already match, so the indexing stays in range.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    ///     Вспомогательная структура, описывающая множество V6_Layer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TV6_LayerSet
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public Byte[] RawData;

        /// <summary>
        /// For TV6_LayerSet the ByValArray holds 11 bytes, so the marshaled struct is an 11-byte
        /// inline block. The array the converter builds here is the one that is marshaled.
        /// </summary>
        public TV6_LayerSet(params TV6_Layer[] values)
        {
            this.RawData = Basic.SetConverter<TV6_Layer>.SetToByteArray(values);
        }

        public static implicit operator TV6_LayerSet(Basic.SetWrapper<TV6_Layer> source)
        {
            // No length check happens on conversion. The array from the wrapper is taken as is.
            return new TV6_LayerSet { RawData = source.RawData };
        }

        public static bool operator ==(TV6_LayerSet left, TV6_LayerSet right)
        {
            // Equality is byte-for-byte, so two arrays of different length are never equal, even
            // if they decode to the same layers.
            return left.Equals(right);
        }

        public static bool operator !=(TV6_LayerSet left, TV6_LayerSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TV6_Layer value)
        {
            // Adds one layer through the converter. The ref parameter lets it grow or replace
            // RawData when the current array is missing or too short.
            Basic.SetConverter<TV6_Layer>.SetValue(value, ref this.RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TV6_Layer[] GetValues()
        {
            // Decoding cost grows with the 11-byte array and repeats on every call.
            return Basic.SetConverter<TV6_Layer>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TV6_Layer value)
        {
            // Passes the layer's value as a byte.
            return Basic.SetConverter<TV6_Layer>.ContainsValue((byte)value, this.RawData);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TV6_LayerSet && this.Equals((TV6_LayerSet)obj);
        }

        public bool Equals(TV6_LayerSet value)
        {
            // Same rule as the other sets: an unallocated side gives false, even against another
            // unallocated set.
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
            // Hashes all bytes of RawData with the 495/397 scheme, so changing any one byte
            // normally changes the hash.
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            // After the length check, Any returns true only if some position differs, and the
            // negation makes equality mean no differing byte.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    ///     Класс, описывающий множество TV6_Layer.
    /// </summary>
    public class TV6_LayerSetReference : Basic.SetReference<TV6_Layer>
    {
        /// <summary>
        /// Forwards the listed layers to the SetReference base. Unlike TV6_LayerSet, this set is
        /// reached through the base's Pointer rather than through a RawData array.
        /// </summary>
        public TV6_LayerSetReference(params TV6_Layer[] values)
            : base(values)
        { }

        /// <summary>
        /// The conversion copies only Pointer. The resulting Data keeps no reference to the source
        /// object, so it stays meaningful only while the memory behind that pointer does.
        /// </summary>
        public static implicit operator TV6_LayerSetReference.Data(TV6_LayerSetReference source)
        {
            return new Data { Pointer = source.Pointer };
        }

        /// <summary>
        /// Pointer-sized value with a single IntPtr field, so it can go where a plain pointer to
        /// the set is expected.
        /// </summary>
        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Reads the layers through the base class's static GetValues with the stored pointer.
            /// A Data whose Pointer is IntPtr.Zero has nothing of its own to read.
            /// </summary>
            public TV6_Layer[] GetValues()
            {
                return Basic.SetReference<TV6_Layer>.GetValues(Pointer);
            }
        }
    }

    /// <summary>
    /// Set of TLayerPartition values, marshaled as a 4-byte inline block with Pack = 1. All of its
    /// operations match TKeepoutRestrictionsSet apart from the size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TLayerPartitionSet
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Byte[] RawData;

        public TLayerPartitionSet(params TLayerPartition[] values)
        {
            // Delegates to the converter for TLayerPartition, which decides the array length the
            // values produce.
            this.RawData = Basic.SetConverter<TLayerPartition>.SetToByteArray(values);
        }

        public static implicit operator TLayerPartitionSet(Basic.SetWrapper<TLayerPartition> source)
        {
            return new TLayerPartitionSet { RawData = source.RawData };
        }

        public static bool operator ==(TLayerPartitionSet left, TLayerPartitionSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TLayerPartitionSet left, TLayerPartitionSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TLayerPartition value)
        {
            // The ref argument lets the converter install a new RawData array in this struct when
            // it needs one.
            Basic.SetConverter<TLayerPartition>.SetValue(value, ref this.RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TLayerPartition[] GetValues()
        {
            return Basic.SetConverter<TLayerPartition>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TLayerPartition value)
        {
            // Narrows the partition value to a byte before the lookup.
            return Basic.SetConverter<TLayerPartition>.ContainsValue((byte)value, this.RawData);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TLayerPartitionSet && this.Equals((TLayerPartitionSet)obj);
        }

        public bool Equals(TLayerPartitionSet value)
        {
            // Both sides must hold arrays, otherwise the result is false without comparing
            // anything.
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
            // The seed and multiplier are the same as in the other set structs, so two different
            // set types with identical bytes hash alike. Equals still tells them apart by type.
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}


namespace RT_ComponentSearch
{
    public class Consts
    {
    }
}


namespace RT_PartSearch
{
    public class Consts
    {
    }
}


namespace RT_ParameterList
{
    public class Consts
    {
        /// <summary>
        /// A negative length can't collide with a real one, which is zero or more, so code that
        /// finds -1 knows no length was supplied.
        /// </summary>
        public const Int32 cUnknownPCharLength = -1;
    }
}


namespace RT_Outputs
{
    public class Consts
    {
        /// <summary>
        ///     Имя черновика по умолчанию
        /// </summary>
        public const String cDefaultDraftsmanDocument = "All Draftsman Documents";

        /// <summary>
        ///     Имя выходной среды "Создать публикацию в PDF"
        /// </summary>
        public const String cPDFOutputMediumName = "Publish To PDF";


        //AOuputer
        // Using as extra information in function CreateOutputer
        public const Int32 cOutputerExtraInfo_ExporterWrapper = 1;
        /// <summary>
        /// The extra-info codes are small distinct integers (1, 2, 3). A new kind needs a value not
        /// yet used among them.
        /// </summary>
        public const Int32 cOutputerExtraInfo_StringResolver = 2;
        public const Int32 cOutputerExtraInfo_Outputer = 3;

        /// <summary>
        /// Only ePrintFitPageWidth has a non-empty name. ePrintStandard and ePrintExtents map to
        /// empty strings, and any mode missing from the table makes the indexer throw
        /// KeyNotFoundException, so use TryGetValue for unknown modes. The ReadOnlyDictionary wraps
        /// a dictionary that nothing else references, so its contents are fixed after static
        /// initialization.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPrintScaleMode, String> cScaleModeNames =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TPrintScaleMode, String>(
                new Dictionary<TPrintScaleMode, String>
                {
                    {TPrintScaleMode.ePrintStandard, ""}, //#RTUNSUP
                    {TPrintScaleMode.ePrintExtents, ""}, //#RTUNSUP
                    {TPrintScaleMode.ePrintFitPageWidth, "PrintFitPageWidth"}
                });
        // Является именем для Melnotro.ServerRoute.InvokeMedium.
        public const String cOutputMedium_GenerateFiles = "Generate Files";
        /// <summary>
        /// Medium names are plain strings, so the compiler can't catch a misspelled medium where
        /// they are used.
        /// </summary>
        public const String cOutputMedium_MultiMedia = "Multimedia";
        public const String cOutputMedium_Web = "Web";
        public const String cOutputMedium_PDF = "PDF";

        //-------------------------------------------
        // Является именем для Melnotro.ServerRoute.InvokeMedium.
        public const String cOutputMedium_Print = "Print";

        // Максимальное количество страниц, которые мы можем выбрать
        public const Int32 cMaxPrintDocuments = 1000;

        /// <summary>
        /// This table, cReportModeFilters and cReportModeExts are keyed by the same seven report
        /// modes. A new mode must be added to all three, or lookups for it in the missing table
        /// will throw. The two spreadsheet modes share one display string.
        /// </summary>
        public static readonly IReadOnlyDictionary<TReportMode, String> cReportModeStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TReportMode, string>(
                new Dictionary<TReportMode, string>
                {
                    {TReportMode.eReportMode_CSV, "CSV (Comma Delimited) (*.csv)"},
                    {TReportMode.eReportMode_TabText, "Tab Delimited Text (*.txt)"},
                    {TReportMode.eReportMode_Excel, "Microsoft Excel Worksheet (*.xls)"},
                    {TReportMode.eReportMode_HTML, "Web Page (*.htm; *.html)"},
                    {TReportMode.eReportMode_XML, "XML Spreadsheet (*.xml)"},
                    {TReportMode.eReportMode_ExcelAutomation, "Microsoft Excel Worksheet (*.xls)"},
                    {TReportMode.eReportMode_PDF, "Portable Document Format (*.pdf)"}
                });

        /// <summary>
        /// Each filter matches its entry in cReportModeStrings. The HTML mode lists two patterns
        /// separated by "; ".
        /// </summary>
        public static readonly IReadOnlyDictionary<TReportMode, String> cReportModeFilters =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TReportMode, string>(
                new Dictionary<TReportMode, string>
                {
                    {TReportMode.eReportMode_CSV, "*.csv"},
                    {TReportMode.eReportMode_TabText, "*.txt"},
                    {TReportMode.eReportMode_Excel, "*.xls"},
                    {TReportMode.eReportMode_HTML, "*.htm; *.html"},
                    {TReportMode.eReportMode_XML, "*.xml"},
                    {TReportMode.eReportMode_ExcelAutomation, "*.xls"},
                    {TReportMode.eReportMode_PDF, "*.pdf"}
                });

        /// <summary>
        /// Gives one extension per mode. HTML uses ".htm" although its filter also accepts ".html",
        /// and the two spreadsheet modes both get ".xls".
        /// </summary>
        public static readonly IReadOnlyDictionary<TReportMode, String> cReportModeExts =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TReportMode, string>(
                new Dictionary<TReportMode, string>
                {
                    {TReportMode.eReportMode_CSV, ".csv"},
                    {TReportMode.eReportMode_TabText, ".txt"},
                    {TReportMode.eReportMode_Excel, ".xls"},
                    {TReportMode.eReportMode_HTML, ".htm"},
                    {TReportMode.eReportMode_XML, ".xml"},
                    {TReportMode.eReportMode_ExcelAutomation, ".xls"},
                    {TReportMode.eReportMode_PDF, ".pdf"}
                });

        /// <summary>
        /// The 2007-format string, filter and extension are separate constants with no TReportMode
        /// key, so the three report-mode dictionaries don't return them.
        /// </summary>
        public const String cReportModeStringExcel2007 = "Microsoft Excel Worksheet (*.xls;*.xlsx;*.xlt;*.xltx)";
        public const String cReportModeFilterExcel2007 = "*.xls;*.xlsx;*.xlt;*.xltx";
        public const String cReportModeExtExcel2007 = ".xlsx";
    }
}


namespace RT_OccWrapper
{
    /// <summary>
    /// Holds several code groups that each start at 0, so one integer means different things per
    /// group. For example, 0 is Shape_COMPOUND, Surface_Plane, Curve_Line and ShapeCheck_NoError.
    /// The group a value belongs to must come from context.
    /// </summary>
    public class Consts
    {
        /// <summary>
        ///     Sub-Shapes of the supportted shapes.
        /// </summary>
        public const int Shape_COMPOUND = 0;

        /// <summary>
        /// Shape codes run without gaps from 0 to 8, so an array indexed by them needs 9 slots.
        /// </summary>
        public const int Shape_COMPSOLID = 1;
        public const int Shape_SOLID = 2;
        public const int Shape_SHELL = 3;
        public const int Shape_FACE = 4;
        public const int Shape_WIRE = 5;
        public const int Shape_EDGE = 6;
        public const int Shape_VERTEX = 7;
        public const int Shape_SHAPE = 8;

        /// <summary>
        ///     Types of the curve on surface's geometric types.
        /// </summary>
        public const int Surface_Plane = 0;

        /// <summary>
        /// Surface codes run without gaps from 0 to 10, with Surface_OtherSurface last, so a lookup
        /// table needs 11 entries.
        /// </summary>
        public const int Surface_Cylinder = 1;
        public const int Surface_Cone = 2;
        public const int Surface_Sphere = 3;
        public const int Surface_Torus = 4;
        public const int Surface_BezierSurface = 5;
        public const int Surface_BSplineSurface = 6;
        public const int Surface_SurfaceOfRevolution = 7;
        public const int Surface_SurfaceOfExtrusion = 8;
        public const int Surface_OffsetSurface = 9;
        public const int Surface_OtherSurface = 10;

        /// <summary>
        ///     Types of the curve geometric types.
        /// </summary>
        public const int Curve_Line = 0;

        /// <summary>
        /// Curve codes run from 0 to 7 with Curve_OtherCurve as the highest value, so a table needs
        /// 8 entries.
        /// </summary>
        public const int Curve_Circle = 1;
        public const int Curve_Ellipse = 2;
        public const int Curve_Hyperbola = 3;
        public const int Curve_Parabola = 4;
        public const int Curve_BezierCurve = 5;
        public const int Curve_BSplineCurve = 6;
        public const int Curve_OtherCurve = 7;

        /// <summary>
        ///     Types of the shape checking errors.
        /// </summary>
        public const int ShapeCheck_NoError = 0;

        /// <summary>
        /// Check codes continue without gaps from 1 to 36 after ShapeCheck_NoError at 0. A table or
        /// array indexed by them therefore needs 37 slots, 0 through 36, and a new code would take
        /// 37.
        /// </summary>
        public const int ShapeCheck_InvalidPointOnCurve = 1;

        public const int ShapeCheck_InvalidPointOnCurveOnSurface = 2;

        public const int ShapeCheck_InvalidPointOnSurface = 3;

        public const int ShapeCheck_No3DCurve = 4;

        public const int ShapeCheck_Multiple3DCurve = 5;

        public const int ShapeCheck_Invalid3DCurve = 6;

        public const int ShapeCheck_NoCurveOnSurface = 7;

        public const int ShapeCheck_InvalidCurveOnSurface = 8;

        public const int ShapeCheck_InvalidCurveOnClosedSurface = 9;

        public const int ShapeCheck_InvalidSameRangeFlag = 10;

        public const int ShapeCheck_InvalidSameParameterFlag = 11;

        public const int ShapeCheck_InvalidDegeneratedFlag = 12;

        public const int ShapeCheck_FreeEdge = 13;

        public const int ShapeCheck_InvalidMultiConnexity = 14;

        public const int ShapeCheck_InvalidRange = 15;

        public const int ShapeCheck_EmptyWire = 16;

        public const int ShapeCheck_RedundantEdge = 17;

        public const int ShapeCheck_SelfIntersectingWire = 18;

        public const int ShapeCheck_NoSurface = 19;

        public const int ShapeCheck_InvalidWire = 20;

        public const int ShapeCheck_RedundantWire = 21;

        public const int ShapeCheck_IntersectingWires = 22;

        public const int ShapeCheck_InvalidImbricationOfWires = 23;

        public const int ShapeCheck_EmptyShell = 24;

        public const int ShapeCheck_RedundantFace = 25;

        public const int ShapeCheck_InvalidImbricationOfShells = 26;

        public const int ShapeCheck_UnorientableShape = 27;

        public const int ShapeCheck_NotClosed = 28;

        public const int ShapeCheck_NotConnected = 29;

        public const int ShapeCheck_SubshapeNotInShape = 30;

        public const int ShapeCheck_BadOrientation = 31;

        public const int ShapeCheck_BadOrientationOfSubshape = 32;

        public const int ShapeCheck_InvalidPolygonOnTriangulation = 33;

        public const int ShapeCheck_InvalidToleranceValue = 34;

        public const int ShapeCheck_EnclosedRegion = 35;

        public const int ShapeCheck_CheckFail = 36;

        /// <summary>
        /// A compile-time constant, so the message text is the same whatever the interface
        /// language.
        /// </summary>
        public const string cInvalidSWLicenseMessage = "The license of SolidWorks Collaboration with Melnotro Designer is invalid.";
    }
}


namespace RT_Mesh3D
{
    public class Consts
    {
    }
    
    public struct TMeshHitItemKindSet
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public Byte[] RawData;

        public TMeshHitItemKindSet(params TMeshHitItemKind[] values)
        {
            RawData = Basic.SetConverter<TMeshHitItemKind>.SetToByteArray(values);
        }

        public static implicit operator TMeshHitItemKindSet(Basic.SetWrapper<TMeshHitItemKind> source)
        {
            return new TMeshHitItemKindSet {RawData = source.RawData};
        }

        public static bool operator ==(TMeshHitItemKindSet left, TMeshHitItemKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TMeshHitItemKindSet left, TMeshHitItemKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TMeshHitItemKind value)
        {
            Basic.SetConverter<TMeshHitItemKind>.SetValue(value, ref RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TMeshHitItemKind[] GetValues()
        {
            return Basic.SetConverter<TMeshHitItemKind>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TMeshHitItemKind value)
        {
            return Basic.SetConverter<TMeshHitItemKind>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TMeshHitItemKindSet && Equals((TMeshHitItemKindSet) obj);
        }

        public bool Equals(TMeshHitItemKindSet value)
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
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }

    /// <summary>
    ///     Вспомогательная структура, описывающая множество TMesh3DBuildOption.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TMesh3DBuildOptions
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public Byte[] RawData;

        public TMesh3DBuildOptions(params TMesh3DBuildOption[] values)
        {
            RawData = Basic.SetConverter<TMesh3DBuildOption>.SetToByteArray(values);
        }

        public static implicit operator TMesh3DBuildOptions(Basic.SetWrapper<TMesh3DBuildOption> source)
        {
            return new TMesh3DBuildOptions {RawData = source.RawData};
        }

        public static bool operator ==(TMesh3DBuildOptions left, TMesh3DBuildOptions right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TMesh3DBuildOptions left, TMesh3DBuildOptions right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TMesh3DBuildOption value)
        {
            Basic.SetConverter<TMesh3DBuildOption>.SetValue(value, ref RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TMesh3DBuildOption[] GetValues()
        {
            return Basic.SetConverter<TMesh3DBuildOption>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TMesh3DBuildOption value)
        {
            return Basic.SetConverter<TMesh3DBuildOption>.ContainsValue((byte) value, RawData);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TMesh3DBuildOptions && Equals((TMesh3DBuildOptions) obj);
        }

        public bool Equals(TMesh3DBuildOptions value)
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
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}


namespace RT_MBA2.SDK
{
    public class Consts
    {
    }
}


namespace RT_MBA
{
    public class Consts
    {
        /// <summary>
        /// Server names are matched as plain strings, so this value must be spelled exactly as the
        /// server is registered.
        /// </summary>
        public const String cServerName_MBA = "MultiBoardAssembly";
    }
}


namespace RT_MBA.ViewConfiguration
{
    public class Consts
    {
    }
}

namespace RT_MBA.Types
{
    public class Consts
    {
    }
}


namespace RT_MBA.Notifications
{
    public class Consts
    {
    }

    /// <summary>
    ///     Множество TMBA_NotificationKind.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TMBA_NotificationKindSet
    {
        /// <summary>
        ///     Массив RawData.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Byte[] RawData;

        public TMBA_NotificationKindSet(params TMBA_NotificationKind[] values)
        {
            this.RawData = Basic.SetConverter<TMBA_NotificationKind>.SetToByteArray(values);
        }

        public static implicit operator TMBA_NotificationKindSet(Basic.SetWrapper<TMBA_NotificationKind> source)
        {
            return new TMBA_NotificationKindSet { RawData = source.RawData };
        }

        public static bool operator ==(TMBA_NotificationKindSet left, TMBA_NotificationKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TMBA_NotificationKindSet left, TMBA_NotificationKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        ///     Инициализирует множество при помощи значения.
        /// </summary>
        /// <param name="value"> Значение для добавления в множество. </param>
        public void Set(TMBA_NotificationKind value)
        {
            Basic.SetConverter<TMBA_NotificationKind>.SetValue(value, ref this.RawData);
        }

        /// <summary>
        ///     Возвращает экземпляры множества.
        /// </summary>
        /// <returns> Экземпляры множества. </returns>
        public TMBA_NotificationKind[] GetValues()
        {
            return Basic.SetConverter<TMBA_NotificationKind>.ByteArrayToSet(this.RawData);
        }

        public bool ContainsValue(TMBA_NotificationKind value)
        {
            return Basic.SetConverter<TMBA_NotificationKind>.ContainsValue((byte)value, this.RawData);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is TMBA_NotificationKindSet && this.Equals((TMBA_NotificationKindSet)obj);
        }

        public bool Equals(TMBA_NotificationKindSet value)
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
            return System.Linq.Enumerable.Aggregate((IEnumerable<Byte>) RawData, 495, (current, item) => (current*397) ^ item);
        }

        public bool Allocated
        {
            get
            {
                return RawData != null;
            }
        }

        private bool RawDataEquals(Byte[] value)
        {
            if (RawData.Length != value.Length)
            {
                return false;
            }

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}


namespace RT_MBA.GeneralConfiguration
{
    public class Consts
    {
    }
}


namespace RT_MBA.DataModel
{
    public class Consts
    {
    }
}

namespace RT_MBA.Controller
{
    public class Consts
    {
    }
}


namespace RT_LogicalDocument
{
    public class Consts
    {
        /// <summary>
        /// The two activation codes are adjacent but distinct (99 and 100), so a receiver can tell
        /// which kind of document was activated from the value alone.
        /// </summary>
        public const Int32 cLogicalDocumentActivated = 99;

        public const Int32 cPhysicalDocumentActivated = 100;
    }
}


namespace RT_LibraryInterface
{
    public class Consts
    {
    }
}


namespace RT_Library
{
    public class Consts
    {
        /// <summary>
        ///     Имя для параметра ID детали в ЭРИ.
        /// </summary>
        public const String cParamName_PartID = "PartID";

        /// <summary>
        ///     Требуемый для работы параметр компонента (CurFootPrint).
        /// </summary>
        public const String cParamName_CurrentFootprint = "CurFootPrint";

        /// <summary>
        ///     Требуемый для работы параметр компонента (LibrarySource).
        /// </summary>
        public const String cParamName_LibrarySource = "LibrarySource";

        /// <summary>
        ///     Требуемый для работы параметр компонента (Table).
        /// </summary>
        /// <remarks>
        ///     Умолчальное имя; д.б. в свойствах сразу и компонента,
        ///     и его резидентной версии в проекте.
        /// </remarks>
        public const String cParamName_Table = "Table";

        /// <summary>
        /// Has five entries, one per identifier kind. A kind missing from the table makes the
        /// indexer throw, so new TLibIdentifierKind members need an entry here.
        /// </summary>
        public static readonly IReadOnlyDictionary<TLibIdentifierKind, String> cLibIdentifierKindStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TLibIdentifierKind, String>(
                new Dictionary<TLibIdentifierKind, string>
                {
                    {TLibIdentifierKind.eLibIdentifierKind_Any, "Any"},
                    {TLibIdentifierKind.eLibIdentifierKind_NameOnly, "Library Name Only"},
                    {TLibIdentifierKind.eLibIdentifierKind_NameAndType, "Library Name And Type"},
                    {TLibIdentifierKind.eLibIdentifierKind_FullPath, "Library Full Path"},
                    {TLibIdentifierKind.eLibIdentifierKind_VaultName, "Vault Name"}
                });
    }
}


namespace Rt_LayerStackManager.Interfaces
{
    public class Consts
    {
        /// <summary>
        /// Server name kept as a constant so every lookup of the layer stack server uses the same
        /// text.
        /// </summary>
        public const String cLsmServerName = "LayerStackManager";
    }
}


namespace RT_IPP
{
    public class Consts
    {
        /// <summary>
        /// Factory name as a single string constant, shared by every place that asks for this
        /// factory.
        /// </summary>
        public const String cInteractivePropertiesFactoryName = "InteractivePropertiesFactory";
    }
}


namespace RT_InteractiveProcess
{
    public class Consts
    {
    }
}


namespace RT_IntegratedLibrary
{
    public class Consts
    {
        /// <summary>
        /// Model types come in pairs of a type string and a caption for SCH, PCB, Sim, PCB3D and
        /// SI. The PCAD, datasheet and VHDL types have no caption constant.
        /// </summary>
        public const String cModelType_SCH = "SCHLIB";
        public const String cModelCaption_Sch = "Symbol";

        public const String cModelType_PCB = "PCBLIB";
        public const String cModelCaption_PCB = "Footprint";

        public const String cModelType_Sim = "SIM";
        public const String cModelCaption_Sim = "Simulation Model";

        public const String cModelType_PCB3D = "PCB3DLib";
        public const String cModelCaption_PCB3D = "3D PCB Model";

        /// <summary>
        /// These type strings differ in case style from the others (for example "PCADLib" next to
        /// "SCHLIB"), so any code comparing them must decide whether case counts.
        /// </summary>
        public const String cModelType_PCAD = "PCADLib";

        public const String cModelType_DSH = "Datasheet";

        public const String cModelType_SI = "SI";
        public const String cModelCaption_SI = "Signal Integrity";

        public const String cModelType_VHDL = "VHD";

        /// <summary>
        /// Default part identifier is 1 rather than 0.
        /// </summary>
        public const Int32 DefaultPartId = 1;

        /// <summary>
        /// Maps twelve library types to names. eLibSource maps to "SCHLib" and eLibDatafile to
        /// "PCBLib", and four entries just spell out their own enum member name. A type not in the
        /// table makes the indexer throw.
        /// </summary>
        public static readonly IReadOnlyDictionary<TLibraryType, String> cLibraryTypeName =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TLibraryType, String>(
                new Dictionary<TLibraryType, string>
                {
                    {TLibraryType.eLibIntegrated, "IntLib"},
                    {TLibraryType.eLibSource, "SCHLib"},
                    {TLibraryType.eLibDatafile, "PCBLib"},
                    {TLibraryType.eLibDatabase, "DBLib"},
                    {TLibraryType.eLibNone, "eLibNone"},
                    {TLibraryType.eLibQuery, "eLibQuery"},
                    {TLibraryType.eLibMelnotro, "eLibMelnotro"},
                    {TLibraryType.eLibDesignItems, "eLibDesignItems"},
                    {TLibraryType.eLibVault, "Vault"},
                    {TLibraryType.eLibSimLib, "lib"},
                    {TLibraryType.eLibSimMdl, "mdl"},
                    {TLibraryType.eLibSimCkt, "ckt"}
                });
    }
}


namespace RT_Importer
{
    // Consts for ImporterManager server.
    public class Consts
    {
        /// <summary>
        /// Name under which the importer manager server is addressed. The controller and procedure
        /// names below are separate string keys.
        /// </summary>
        public const String cServerName_ImporterManager = "ImporterManager";
        // Набор Имен контроллеров
        public const String cControllerName_99SE = "99SE";
        /// <summary>
        /// Controller names are exact strings. cControllerName_Allegro's value is "AllegroPCB", not
        /// the constant's own suffix, so code should use the constant rather than retype the text.
        /// </summary>
        public const String cControllerName_Orcad = "Orcad";
        public const String cControllerName_OrcadCIS = "OrcadCIS";
        public const String cControllerName_PCAD = "PCAD";
        public const String cControllerName_CM2000 = "CM2000";
        public const String cControllerName_PADS = "PADS";
        public const String cControllerName_PADSOrcad = "PADSOrcad";
        public const String cControllerName_DxDesigner = "DxDesigner";
        public const String cControllerName_Allegro = "AllegroPCB";
        public const String cControllerName_CADSTAR = "CADSTAR";
        public const String cControllerName_Expedition = "Expedition";
        public const String cControllerName_LibToVault = "LibToVault";
        public const String cControllerName_EAGLE = "EAGLE";
        /// <summary>
        /// This value contains a space, unlike every other controller name here, which matters
        /// wherever the names are split or stored as single tokens.
        /// </summary>
        public const String cControllerName_Mentor_DX = "Mentor DxDesigner";
        // Имена процедур
        public const String cSchImporterProcName = "GetSchImporterDescription";
        /// <summary>
        /// Procedure names come in schematic and PCB pairs: a description getter for importers and
        /// one for exporters, plus an import and an export procedure for each side.
        /// </summary>
        public const String cSchExporterProcName = "GetSchExporterDescription";
        public const String cDoExportFromSchProcName = "ExportFileFromSch";
        public const String cDoImportFromSchProcName = "ImportFileIntoSch";
        public const String cPcbImporterProcName = "GetPcbImporterDescription";
        public const String cPcbExporterProcName = "GetPcbExporterDescription";
        public const String cDoExportFromPcbProcName = "ExportFileFromPcb";
        public const String cDoImportFromPcbProcName = "ImportFileIntoPcb";
        public const String cDoRunSettingsProcName = "RunSettingsForm";
        /// <summary>
        /// The Ex export procedures are separate names from the plain export procedures, so calling
        /// one never reaches the other.
        /// </summary>
        public const String cDoExportExFromPcbProcName = "ExportFileFromPcbEx";
        public const String cDoExportExFromSchProcName = "ExportFileFromSchEx";
        /// <summary>
        /// Unlike the other procedures, this name is not split into schematic and PCB versions.
        /// </summary>
        public const String cFillExportFileListProcName = "FillExportFileList";
    }
}
