/*
 * Declares supplier constants and three set structs: TSkipOptionSet, TSupplierSearchFilters and
 * TSupplierIncludeOptionSet. The constants are supplier names, a request timeout, message
 * identifiers and default locale values. Each struct keeps its enum values in a byte buffer and
 * hands packing, lookup and unpacking to Basic.SetConverter for its own enum type. A struct can be
 * built from a params list of values or converted implicitly from a Basic.SetWrapper of the same
 * enum. Equality and hashing look only at the buffer bytes, and a buffer that was never assigned
 * gets special treatment.
 */
using System.Runtime.InteropServices;

using RT_Workspace;

namespace RT_Supplier
{
    public class Consts
    {
        /// <summary>
        /// Other code receives the string values, not the field names. For example,
        /// cSupplierName_DigiKey yields "Digi-Key" and cSupplierName_RS yields "RS-Components",
        /// hyphens included.
        /// </summary>
        public const string cSupplierName_Allied = "Allied";
        public const string cSupplierName_Arrow = "Arrow";
        public const string cSupplierName_Avnet = "Avnet";
        public const string cSupplierName_DigiKey = "Digi-Key";
        public const string cSupplierName_Farnell = "Farnell";
        public const string cSupplierName_Mouser = "Mouser";
        public const string cSupplierName_Newark = "Newark";
        public const string cSupplierName_Melnotro = "Melnotro";
        public const string cSupplierName_ODBC = "ODBC";
        public const string cSupplierName_TME = "TME";
        public const string cSupplierName_RS = "RS-Components";
        public const string cSupplierName_Alnevio = "Alnevio";

        /// <summary>
        /// The value is in milliseconds: 60000 ms is 60 seconds.
        /// </summary>
        public const int cSupplierTimeoutMS = 60000;

        //Messages
        public const int CM_SUPPLIER_SEARCHRESULT = 33168;
        /// <summary>
        /// The message identifiers all lie between 33168 and 33183 and are not declared in numeric
        /// order. Each value is distinct, so a new identifier must avoid every one already taken,
        /// including 33168 just above.
        /// </summary>
        public const int CM_SUPPLIER_SEARCHSTATISTICS = 33169;
        public const int CM_SUPPLIER_SEARCHERROR = 33170;
        public const int CM_SUPPLIER_ENDSEARCHBYKEYWORD = 33179;
        public const int CM_SUPPLIER_CATEGORYPARAMETERS = 33171;
        public const int CM_SUPPLIER_SEARCHCOMPLETED = 33181;
        public const int CM_SUPPLIER_SEARCHBYKEYWORD = 33176;
        public const int CM_SUPPLIER_SEARCHBYSUPPLIERPARTNUMBER = 33177;
        public const int CM_SUPPLIER_SEARCHBYMANUFACTURERPARTNUMBER = 33178;
        public const int CM_SUPPLIER_GETCATEGORYPARAMETERS = 33180;
        public const int CM_SUPPLIER_OPTIONS_PAGE_MAKE_READ_ONLY = 33182;
        public const int CM_SUPPLIER_QUERY_SEARCH_STATUS = 33183;

        // Default constants
        //
        public const string cSupplierDefaultCurrency = "USD";
        /// <summary>
        /// The language uses the culture tag form "en-US" and the currency is the three-letter code
        /// "USD". The country falls back to the literal text "Unknown", not a code.
        /// </summary>
        public const string cSupplierDefaultLanguage = "en-US";
        public const string cSupplierDefaultCountry = "Unknown";

        /// <summary>
        /// Error code for a part lookup that finds no match.
        /// </summary>
        public const int ERROR_PART_NOT_FOUND = 1;
    }

    //------------------------------------------------------------------------------
    //
    // TSkipOptionSet
    //
    [StructLayout(LayoutKind.Sequential)]
    public struct TSkipOptionSet
    {
        /// <summary>
        /// When marshaled, this is an inline array of exactly one byte (SizeConst = 1). In managed
        /// code it stays null, as in default(TSkipOptionSet), until a constructor, a conversion or
        /// Set assigns it. The struct holds only a reference, so copies of the struct share one
        /// array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;


        /// <summary>
        /// Packs the given values through SetConverter. Writing new TSkipOptionSet() with no
        /// arguments uses the struct's default constructor instead of this one and leaves RawData
        /// null.
        /// </summary>
        public TSkipOptionSet(params TSkipOption[] values)
        {
            RawData = Basic.SetConverter<TSkipOption>.SetToByteArray(values);
        }

        //------------------------------------------------------------------------------
        // Methods

        public static implicit operator TSkipOptionSet(Basic.SetWrapper<TSkipOption> source)
        {
            // Takes the wrapper's RawData as it is, with no conversion.
            return new TSkipOptionSet() { RawData = source.RawData };
        }

        /// <summary>
        /// Both operators forward to Equals(TSkipOptionSet). Two sets are therefore equal only when
        /// both buffers are allocated and match byte for byte.
        /// </summary>
        public static bool operator ==(TSkipOptionSet left, TSkipOptionSet right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(TSkipOptionSet left, TSkipOptionSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// RawData is passed by ref so SetConverter can allocate or replace the buffer while it
        /// records the value.
        /// </summary>
        public void Set(TSkipOption value)
        {
            Basic.SetConverter<TSkipOption>.SetValue(value, ref RawData);
        }
        /// <summary>
        /// Unpacks the buffer into an array of enum values through SetConverter.
        /// </summary>
        public TSkipOption[] GetValues()
        {
            return Basic.SetConverter<TSkipOption>.ByteArrayToSet(RawData);
        }
        /// <summary>
        /// The enum value is cast to byte before the lookup, so the check works on its byte code.
        /// </summary>
        public bool ContainsValue(TSkipOption value)
        {
            return Basic.SetConverter<TSkipOption>.ContainsValue((byte)value, RawData);
        }
        /// <summary>
        /// Returns false for null and for any object that is not a TSkipOptionSet. Otherwise it
        /// unboxes the object and uses the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is TSkipOptionSet && Equals((TSkipOptionSet)obj);
        }
        /// <summary>
        /// A set whose RawData is null is unequal to every set, including another unallocated set
        /// and itself. Only when both sets are allocated does the byte comparison run.
        /// </summary>
        public bool Equals(TSkipOptionSet value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }
            return RawDataEquals(value.RawData);
        }
        /// <summary>
        /// An unallocated set hashes to 0. Otherwise the hash starts at 495 and folds in each byte
        /// as (hash * 397) ^ byte, so equal buffers give equal hashes. For the single byte 5: 495 *
        /// 397 = 196515, then 196515 ^ 5 = 196518.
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
        /// True once RawData holds an array. Equals and GetHashCode check it before touching any
        /// byte.
        /// </summary>
        public bool Allocated => RawData != null;

        /// <summary>
        /// Both arrays must be non-null, which Equals ensures first. Arrays of different length are
        /// unequal. Otherwise any index where the bytes differ makes the result false.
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
    // TSupplierSearchFilters
    //
    [StructLayout(LayoutKind.Sequential)]
    public struct TSupplierSearchFilters
    {
        /// <summary>
        /// Follows the same pattern as TSkipOptionSet, over TSupplierSearchFilter values. It has a
        /// one-byte inline buffer that is null by default and shared between copies of the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;


        /// <summary>
        /// Packs the values through SetConverter. Calling new TSupplierSearchFilters() with no
        /// arguments bypasses this constructor and leaves RawData null.
        /// </summary>
        public TSupplierSearchFilters(params TSupplierSearchFilter[] values)
        {
            RawData = Basic.SetConverter<TSupplierSearchFilter>.SetToByteArray(values);
        }

        //------------------------------------------------------------------------------
        // Methods

        public static implicit operator TSupplierSearchFilters(Basic.SetWrapper<TSupplierSearchFilter> source)
        {
            return new TSupplierSearchFilters() { RawData = source.RawData };
        }

        public static bool operator ==(TSupplierSearchFilters left, TSupplierSearchFilters right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(TSupplierSearchFilters left, TSupplierSearchFilters right)
        {
            return !left.Equals(right);
        }

        public void Set(TSupplierSearchFilter value)
        {
            Basic.SetConverter<TSupplierSearchFilter>.SetValue(value, ref RawData);
        }
        public TSupplierSearchFilter[] GetValues()
        {
            return Basic.SetConverter<TSupplierSearchFilter>.ByteArrayToSet(RawData);
        }
        public bool ContainsValue(TSupplierSearchFilter value)
        {
            // The filter is cast to byte before the lookup.
            return Basic.SetConverter<TSupplierSearchFilter>.ContainsValue((byte)value, RawData);
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is TSupplierSearchFilters && Equals((TSupplierSearchFilters)obj);
        }
        /// <summary>
        /// Null RawData on either side gives false, even when a set is compared with itself.
        /// </summary>
        public bool Equals(TSupplierSearchFilters value)
        {
            if (!Allocated || !value.Allocated)
            {
                return false;
            }
            return RawDataEquals(value.RawData);
        }
        /// <summary>
        /// Uses the same fold as TSkipOptionSet: seed 495 and multiplier 397, with 0 when
        /// unallocated.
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
    // TSupplierIncludeOptionSet
    //
    [StructLayout(LayoutKind.Sequential)]
    public struct TSupplierIncludeOptionSet
    {
        /// <summary>
        /// Follows the same pattern again, over TSupplierIncludeOption values, with a one-byte
        /// inline buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;


        public TSupplierIncludeOptionSet(params TSupplierIncludeOption[] values)
        {
            RawData = Basic.SetConverter<TSupplierIncludeOption>.SetToByteArray(values);
        }

        //------------------------------------------------------------------------------
        // Methods

        public static implicit operator TSupplierIncludeOptionSet(Basic.SetWrapper<TSupplierIncludeOption> source)
        {
            return new TSupplierIncludeOptionSet() { RawData = source.RawData };
        }

        public static bool operator ==(TSupplierIncludeOptionSet left, TSupplierIncludeOptionSet right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(TSupplierIncludeOptionSet left, TSupplierIncludeOptionSet right)
        {
            return !left.Equals(right);
        }

        public void Set(TSupplierIncludeOption value)
        {
            // RawData is passed by ref so the converter can allocate the buffer on first use or
            // replace it.
            Basic.SetConverter<TSupplierIncludeOption>.SetValue(value, ref RawData);
        }
        public TSupplierIncludeOption[] GetValues()
        {
            return Basic.SetConverter<TSupplierIncludeOption>.ByteArrayToSet(RawData);
        }
        public bool ContainsValue(TSupplierIncludeOption value)
        {
            return Basic.SetConverter<TSupplierIncludeOption>.ContainsValue((byte)value, RawData);
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is TSupplierIncludeOptionSet && Equals((TSupplierIncludeOptionSet)obj);
        }
        /// <summary>
        /// Null RawData on either side gives false, including against itself. Otherwise the bytes
        /// are compared one by one.
        /// </summary>
        public bool Equals(TSupplierIncludeOptionSet value)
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

}
