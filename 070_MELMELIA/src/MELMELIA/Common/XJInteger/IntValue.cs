/*
 * Holds an integer of variable bit width in a ValueCore, whose 32-bit words sit in a two-word
 * inline Builtin array when no heap Buffer exists. It provides bit and word reads, comparisons,
 * shift-and-subtract division, shifts, logical operators and text output. All comparison
 * operators, Equals and CompareTo go through one Compare. The Logical* and comparison methods
 * return their truth as an IntValue built from a Boolean. Format runs a printf-style state machine
 * that sends integer conversions to PrintInt and date conversions to PrintDateComponent or
 * PrintSystemDate, decoding the value as a date at most once per call. TRACE is defined so the
 * Trace.Fail calls in the formatting code are compiled in.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Common.ExtensionMethods;
using MELMELIA.Common.Interfaces;
using MELMELIA.Common.Utils;

namespace MELMELIA.Common.XJInteger
    {
    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public partial struct IntValue : IXJEaseValue, ISerializable, IComparable<IntValue>, IEquatable<IntValue>
        {
        /// <summary>
        /// These are the date/time conversion letters Format accepts after '%' and its flags. Each
        /// one has a case in PrintDateComponent, and any other letter that is not x, X, i, b or '{'
        /// makes Format throw FormatException.
        /// </summary>
        private const String m_dateFormatChars = "yYnNmaAwdHhMS";

        /// <summary>
        /// Holds the bit width and words of the value. When Buffer is null the words live in the
        /// two-element Builtin array, so GetBit and GetWord test Buffer before indexing.
        /// </summary>
        internal ValueCore Data;

        #region Constructor

        /// <summary>
        /// The deserialisation constructor rebuilds the ValueCore from the serialisation data,
        /// mirroring GetObjectData, which writes through the same ValueCore.
        /// </summary>
        public IntValue(SerializationInfo info, StreamingContext context)
            {
            ValueCore data = new ValueCore(info, context);
            Data = data;
            }


        /// <summary>
        /// Serialisation is handed wholly to ValueCore, and the attribute demands
        /// serialisation-formatter permission from callers.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            Data.GetObjectData(info, context);
            }


        #region Static functions

        /// <summary>
        /// Only bases 2, 10 and 16 are accepted. Any other base throws ArgumentException naming the
        /// parameter, and text that TryParseString rejects throws ArgumentException without one.
        /// </summary>
        public static IntValue ParseString(string value, int @base)
            {
            switch (@base)
            {
                case 2:
                case 10:
                case 16:
                    IntValue valueResult;
                    if (TryParseString(value, @base, out valueResult))
                    {
                        return valueResult;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid string to parse");
                    }

                default:
                    throw new ArgumentException("Invalid base: " + @base.ToString(), "base");

            }
            }

        /// <summary>
        /// The base choice is left to TryParseString. A failed parse throws ArgumentException
        /// instead of returning false.
        /// </summary>
        public static IntValue ParseString(string value)
            {
            if (TryParseString(value, out IntValue valueResult))
            {
                return valueResult;
            }
            else
            {
                throw new ArgumentException("Invalid string to parse");
            }
            }

        #endregion // Static functions


        #region Conversions

        /// <summary>
        /// Lets a Boolean be used wherever an IntValue is expected. The U1 attributes here and on
        /// the other Boolean members marshal the bool as one byte.
        /// </summary>
        public static implicit operator IntValue([MarshalAs(UnmanagedType.U1)] Boolean value)
            {
            return new IntValue(value);
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public static implicit operator Boolean(IntValue value)
            {
            // Any nonzero value converts to true, so an IntValue can stand directly in a
            // condition.
            return value.IsZero ? false : true;
            }

        #endregion // Conversions
        #endregion // Constructor


        #region Properties

        public uint Width
            {
            get
                {
                return Data.Width;
                }
            }

        /// <summary>
        /// A negative offset throws ArgumentOutOfRangeException, while an offset at or past Width
        /// returns false through GetBit.
        /// </summary>
        public Boolean this[int offset]
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
                if (offset < 0)
                    throw new ArgumentOutOfRangeException("offset");

                return GetBit((uint)offset);
                }
            }

        /// <summary>
        /// No range check is needed here because GetBit already returns false at or beyond Width.
        /// </summary>
        public Boolean this[uint offset]
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
                return GetBit(offset);
                }
            }
        #endregion // Properties


        #region Methods

        #region Bitwise Operations

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean GetBit(uint offset)
            {
            // Bits at or above Width read as false, whatever the storage holds.
            if (offset >= Data.Width)
                return false;

            uint[] buf = Data.Buffer;
            if (buf == null)
                {
                // OPTIMISATION: small numbers stored inline to avoid heap allocation.
                uint mask = (uint)1 << ((int)offset);
                // C# masks an int shift count to its low five bits, so one mask serves both inline
                // words. For offset 40 the mask is 1 << 8, and the test reads bit 8 of Builtin[1],
                // which is bit 40 overall.
                if (offset < 32)
                    return (Data.Builtin[0] & mask) != 0 ? true : false;

                return (Data.Builtin[1] & mask) != 0 ? true : false;
                }

            // In the heap case, offset >> 5 picks the 32-bit word and the shift count is again
            // masked to five bits. Offset 37 reads bit 5 of word 1.
            return ((buf[(int)offset >> 5] >> ((int)offset)) & 1) == 0 ? false : true;
            }

        public byte[] GetByteArrayValue()
            {
            return Data.GetByteArrayValue();
            }

        public IntValue Select(uint offset, uint count)
            {
            return Select(offset, count, false);
            }


        /// <summary>
        /// Returns word wordIndex, or 0 for any word beyond storage: past the two inline words, or
        /// past Data.Size words in the heap buffer.
        /// </summary>
        public uint GetWord(uint wordIndex)
            {
            if (Data.Buffer == null)
                {
                // OPTIMISATION: small numbers stored inline to avoid heap allocation.
                if (wordIndex >= 2)
                    return 0;

                return Data.Builtin[(int)wordIndex];
                }

            if (wordIndex >= Data.Size)
                return 0;

            return Data.Buffer[wordIndex];
            }


        /// <summary>
        /// Returns the value as is when the width already matches. Otherwise it sets newWidth on
        /// result through SetWidth and returns that.
        /// </summary>
        public IntValue OfWidth(uint newWidth)
            {
            if (newWidth == Data.Width)
                return this;

            IntValue result = this;
            result.Data.SetWidth(newWidth, false);
            return result;
            }

        /// <summary>
        /// Resizes to ValueWidth through the same SetWidth call as OfWidth, but without the early
        /// return when the width is already equal.
        /// </summary>
        public IntValue MinimiseWidth()
            {
            IntValue result = this;
            result.Data.SetWidth(ValueWidth, false);
            return result;
            }
        #endregion // Bitwise Operations

        public void WriteToStream(Stream stream)
            {
            Data.WriteToStream(stream);
            }

        #region Unsafe
        private unsafe void CopyValueOut(void* buf, ulong bufSize)
            {
            Data.CopyValueOut(buf, bufSize);
            }
        #endregion //Unafe

        #endregion // Methods

        #region Operator Overloads

        #region IntValue case

        /// <summary>
        /// These six operators test only the sign of Compare, so they agree with Equals and
        /// CompareTo.
        /// </summary>
        [return: MarshalAs( UnmanagedType.U1 )]
        public static Boolean operator ==( IntValue a, IntValue b )
            {
            return Compare(a, b) == 0;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public static Boolean operator !=( IntValue a, IntValue b )
            {
            return Compare(a, b) != 0;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public static Boolean operator <( IntValue a, IntValue b )
            {
            return Compare(a, b) < 0;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public static Boolean operator <=( IntValue a, IntValue b )
            {
            return Compare(a, b) <= 0;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public static Boolean operator >( IntValue a, IntValue b )
            {
            return Compare(a, b) > 0;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public static Boolean operator >=( IntValue a, IntValue b )
            {
            return Compare(a, b) >= 0;
            }


        /// <summary>
        /// Unlike the operators, these methods give their answer as an IntValue built from a
        /// Boolean, so it can be stored or combined like any other value.
        /// </summary>
        public IntValue LessThan(IntValue other)
            {
            IntValue result = new IntValue(Compare(this, other) < 0 ? true : false);
            return result;
            }

        public IntValue LessThanOrEqual(IntValue other)
            {
            IntValue result = new IntValue(Compare(this, other) <= 0 ? true : false);
            return result;
            }

        public IntValue GreaterThan(IntValue other)
            {
            IntValue result = new IntValue(Compare(this, other) > 0 ? true : false);
            return result;
            }

        public IntValue GreaterThanOrEqual(IntValue other)
            {
            IntValue result = new IntValue(Compare(this, other) >= 0 ? true : false);
            return result;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public Boolean Equals(IntValue other)
            {
            return Compare(this, other) == 0;
            }

        public int CompareTo(IntValue other)
            {
            return Compare(this, other);
            }

        public static IntValue operator /( IntValue a, IntValue b )
            {
            IntValue result, remainder;
            // Divide supplies both quotient and remainder; only the quotient is returned.
            Divide(a, b, out result, out remainder);
            return result;
            }

        public static IntValue operator %( IntValue a, IntValue b )
            {
            IntValue result, remainder;
            // The locals are named the other way round. Divide's third argument receives the
            // quotient and its fourth the remainder, which is what % returns, so 13 % 3 gives 1.
            Divide(a, b, out remainder, out result);
            return result;
            }

        public static IntValue operator !( IntValue a )
            {
            // The result is built from true when a is zero and from false otherwise, the same as
            // LogicalNot.
            IntValue result = new IntValue(a.IsZero);
            return result;
            }

        /// <summary>
        /// Places other in the low bits and this above it. The builder starts from other at width
        /// Width + other.Width, and SetBits puts this at bit other.Width. With this = 10b (width 2)
        /// and other = 011b (width 3), the result is 10011b of width 5.
        /// </summary>
        public IntValue Concatenate(IntValue other)
            {
            IntValueBuilder builder = new IntValueBuilder(other, Width + other.Width);
            builder.SetBits(this, other.Width, Width);
            return builder.Build();
            }

        public IntValue ShiftLeft(IntValue numShifts)
            {
            // A count whose ValueWidth reaches 32 throws XJIntegerException. A smaller count is
            // read with GetValue(0, 31) and cast to the int the shift operator takes.
            if (numShifts.ValueWidth >= 32)
                {
                throw new XJIntegerException("Shift value too large.");
                }

            uint shifts = (uint)numShifts.GetValue(0, 32 - 1);
            return this << (int)shifts;
            }

        public IntValue ShiftRight(IntValue numShifts)
            {
            // Uses the same count check and extraction as ShiftLeft, then shifts right.
            if (numShifts.ValueWidth >= 32)
                {
                throw new XJIntegerException("Shift value too large.");
                }

            uint shifts = (uint)numShifts.GetValue(0, 32 - 1);
            return this >> (int)shifts;
            }

        public IntValue LogicalAnd(IntValue other)
            {
            // Zero counts as false and anything else as true, the same as the Boolean conversion.
            IntValue result = new IntValue(!IsZero && !other.IsZero);
            return result;
            }

        public IntValue LogicalOr(IntValue other)
            {
            IntValue result = new IntValue(!IsZero || !other.IsZero);
            return result;
            }

        public IntValue LogicalNot()
            {
            IntValue result = new IntValue(IsZero);
            return result;
            }

        public IntValue BitwiseNot()
            {
            return ~this;
            }

        public IntValue BitwiseXor(IntValue other)
            {
            return this ^ other;
            }

        #endregion // End IntValue case
        #endregion // Operator overloads


        #region Static Functions
        /// <summary>
        /// Performs binary long division by shift and subtract. A zero denominator throws
        /// XJIntegerException before any other work is done.
        /// </summary>
        public static void Divide(
            IntValue numerator,
            IntValue denominator,
            out IntValue result,
            out IntValue remainder)
            {
            if (denominator.IsZero)
                {
                throw new XJIntegerException("Divide by zero.");
                }

            // bm starts as the denominator and is doubled until it exceeds the numerator. pos
            // counts the doublings, so bm ends as denominator << pos.
            IntValue bm = denominator; // BITMASK
            uint pos = 0;

            // When the numerator is below the denominator both loops are skipped, giving quotient
            // 0 and the whole numerator as remainder.
            if (numerator >= denominator)
                {
                do
                    {
                    bm = bm << 1;
                    ++pos;
                    } while (numerator >= bm);
                }
            IntValue d_zero = new IntValue(1u);
            // bv is the quotient bit that matches bm, starting at 1 << pos.
            IntValue bv = d_zero << (int)pos;  // BITVALUE
            IntValue p = numerator;   // REMAINING INPUT
            IntValue q = new IntValue(0u);    // RESULT

            // Each pass halves bm and bv, and when bm fits in the remainder it subtracts bm and
            // adds bv to q. The loop stops once the remainder is below the denominator, since no
            // lower quotient bit can be set. Tracing 13 / 3: bm doubles 3, 6, 12, 24 with pos 3,
            // so bv starts at 8. The first pass has bm 12 and bv 4, so 13 - 12 leaves 1 and q
            // becomes 4. Since 1 < 3 the loop ends.
            if (numerator >= denominator)
                {
                do
                    {
                    bm = bm >> 1;
                    bv = bv >> 1;
                    if (p >= bm)
                        {
                        p = p - bm;
                        q = q + bv;
                        }
                    } while (p >= denominator);
                }

            // Trim the bit length of the result.
            q.Data.Trim();
            // Only the quotient is trimmed; the remainder is returned as the subtractions left it.
            result = q;
            remainder = p;
            }
        #endregion // Static functions


        #region Non-Public Methods

        /// <summary>
        /// Bases 2, 10 and 16 each have their own printer, and any other base throws
        /// ArgumentException.
        /// </summary>
        public string ToString(int @base)
        {
            switch (@base)
            {
                case 2:
                    return PrintBinString();

                case 10:
                    return PrintDecString();

                case 16:
                    return PrintHexString();

                default:
                    throw new ArgumentException("base");

            }
        }

        /// <summary>
        /// The default text is decimal.
        /// </summary>
        public override string ToString()
            {
            return ToString(10);
            }

        /// <summary>
        /// A '%' spec is built from optional flags '#', '-' and '0', an optional decimal width,
        /// then a conversion. The conversion is x or X for hex, i for decimal, b for binary, a
        /// letter from m_dateFormatChars, or {name}, and '%%' writes a literal '%'. Other text is
        /// copied unchanged. A spec cut off by the end of the string writes nothing, and so does a
        /// '{' never closed by '}'.
        /// </summary>
        public string Format(string format, CustomFormatFieldProvider customProvider)
            {
            PrintfState state = PrintfState.Norm;

            char c;
            // fmt is replaced at every '%', so flags never carry over to the next spec.
            IntFormat fmt = new IntFormat();

            // Index of the '{' that opened the current {name} spec, used to cut out the name when
            // '}' arrives.
            int sp = -1;
            StringBuilder buf = new StringBuilder();
            // Stays null until the first date letter or unclaimed {name}, then is reused for the
            // rest of the string.
            DateTime? datetime = null;
            for (int i = 0; i < format.Length; ++i)
                {
                c = format[i];

                switch (state)
                    {
                    case PrintfState.Norm:
                        if (c == '%')
                            {
                            state = PrintfState.Flags;
                            fmt = new IntFormat();
                            }
                        else
                            {
                            buf.Append(c);
                            }
                        break;

                    case PrintfState.Flags:
                        if (c == '#')
                            {
                            fmt.ShowPrefix = true;
                            }
                        else if (c == '%')
                            {
                            buf.Append("%");
                            state = PrintfState.Norm;
                            }
                        else if (c == '-')
                            {
                            fmt.LeftAlign = true;
                            }
                        else if (c == '0')
                            {
                            fmt.ZeroPad = true;
                            }
                        else
                            {
                            // Any other character ends the flags and is examined again as a width
                            // digit or conversion, without consuming another character.
                            goto case PrintfState.Width;
                            }
                        break;

                    case PrintfState.Width:
                        // Width digits are gathered greedily. For "%-12i", '-' sets LeftAlign, '1'
                        // arrives here, the loop takes '2' and stops at 'i', and the width becomes
                        // 12. A leading '0' has already been taken as ZeroPad, so "%08x" means
                        // width 8 padded with zeros.
                        if (Char.IsDigit(c))
                            {
                            StringBuilder sbWidth = new StringBuilder(c.ToString());

                            if (i + 1 < format.Length)
                                {
                                int j = i + 1;
                                while (Char.IsDigit(format[j]))
                                    {
                                    ++i;
                                    ++j;

                                    sbWidth.Append(format[i]);
                                    if (j >= format.Length)
                                        break;
                                    }
                                }

                            uint width;
                            // sbWidth holds only digits, so parsing fails only when the width
                            // overflows a uint.
                            if (! uint.TryParse(sbWidth.ToString(), out width))
                                throw new FormatException("Invalid field width.");

                            fmt.Width = (int)width;
                            // Breaking here lets the loop advance, so the conversion character
                            // after the digits is read in the Base state on the next pass.
                            state = PrintfState.Base;
                            break;
                            }
                        // FALL THROUGH
                        goto case PrintfState.Base;

                    case PrintfState.Base:
                        switch (c)
                            {
                            // Each integer conversion sets the base and prints through PrintInt
                            // with the flags gathered so far, then goes back to copying text. Caps
                            // only affects base 16.
                            case 'x':
                                fmt.Base = 16;
                                fmt.Caps = false;
                                PrintInt(buf, ref fmt);
                                state = PrintfState.Norm;
                                break;

                            case 'X':
                                fmt.Base = 16;
                                fmt.Caps = true;
                                PrintInt(buf, ref fmt);
                                state = PrintfState.Norm;
                                break;

                            case 'i':
                                fmt.Base = 10;
                                PrintInt(buf, ref fmt);
                                state = PrintfState.Norm;
                                break;

                            case 'b':
                                fmt.Base = 2;
                                PrintInt(buf, ref fmt);
                                state = PrintfState.Norm;
                                break;

                            case '{':
                                state = PrintfState.Special;
                                // Records where the field name starts; the Special state then
                                // consumes characters up to '}'.
                                sp = i;
                                break;

                            default:
                                // Now we could have fmt as date/time?
                                if (m_dateFormatChars.IndexOf(c) < 0)
                                    {
                                    throw new FormatException(String.Format("Invalid character in format string: '{0}'.", c));
                                    }

                                if (! datetime.HasValue)
                                    {
                                    // The value is decoded once per Format call, and later date
                                    // letters reuse it.
                                    datetime = XJEaseDateFormat.Decode(Value);
                                    }
                                // The '#' flag is read inverted here: leading zeros are kept
                                // unless ShowPrefix is set. For day 5, "%d" prints 05 and "%#d"
                                // prints 5.
                                PrintDateComponent(buf, c, ! fmt.ShowPrefix, datetime.Value);
                                state = PrintfState.Norm;
                                break;
                            }

                        break;

                    case PrintfState.Special:
                        {
                            if (c == '}')
                            {
                                // The name is the text strictly between the braces, with sp at '{'
                                // and i at '}'.
                                String fieldName = format.Substring(sp + 1, i - sp - 1);
                                // The custom provider gets the first try. A null result falls back
                                // to the built-in names in PrintSystemDate, which throws
                                // FormatException for an unknown name.
                                String result = customProvider(fieldName, this);

                                if (result == null)
                                {
                                    // Not field name, try special date/time stuff.
                                    if (!datetime.HasValue)
                                    {
                                        datetime = XJEaseDateFormat.Decode(Value);
                                    }
                                    PrintSystemDate(buf, fieldName, datetime.Value);
                                }
                                else
                                {
                                    buf.Append(result);
                                }
                                state = PrintfState.Norm;
                            }
                            break;
                        }

                    default:
                        // A state with no case above is reported through Trace.Fail, and its
                        // character is skipped.
                        Trace.Fail("Internal error in FORMAT.");
                        break;
                    }
                }

                return buf.ToString();
            }


        /// <summary>
        /// Without a custom provider, every {name} goes straight to PrintSystemDate.
        /// </summary>
        public string Format(string format)
            {
            return Format(format, m_nullProvider);
            }

        /// <summary>
        /// Shown by the debugger through the DebuggerDisplay attribute without quotes. A width of 0
        /// shows as '-', anything else as lowercase hex after 0x.
        /// </summary>
        private String DebuggerDisplay
            {
            get
                {
                if (Width == 0)
                    return "-";

                // Lower case becuase 'b' and 'd' are easier to differentiate
                return "0x" + ToString(16).ToLower();
                }
            }

        /// <summary>
        /// Names are compared ordinally and case-insensitively, and "date" is an alias of "long
        /// date". The long, short and time forms follow the current culture. Any other name throws
        /// FormatException.
        /// </summary>
        private static void PrintSystemDate(StringBuilder buf, string fmt, DateTime datetime)
            {
            StringComparer comp = StringComparer.OrdinalIgnoreCase;
            if (comp.Equals(fmt, "long date") || comp.Equals(fmt, "date"))
                buf.Append(datetime.ToLongDateString());
            else if (comp.Equals(fmt, "short date"))
                buf.Append(datetime.ToShortDateString());
            else if (comp.Equals(fmt, "time"))
                buf.Append(datetime.ToLongTimeString());
            else if (comp.Equals(fmt, "iso 8601"))
                buf.Append(datetime.ToString("yyyy-MM-ddTHHmmss"));
            else
                throw new FormatException(String.Format("Unrecognised format: {0}", fmt));
            }

        private static void PrintDateComponent(StringBuilder buf, [MarshalAs(UnmanagedType.U2)] Char c, [MarshalAs(UnmanagedType.U1)] Boolean leadingZero, DateTime datetime)
            {
            // z only records whether leading zeros are wanted, choosing between zero-padded
            // patterns such as "00" and the plain "0".
            char z = leadingZero ? '0' : '\0';
            switch (c)
                {
                case 'A': // Day of week (full name)
                    buf.Append(datetime.ToString("dddd"));
                    break;

                case 'a': // Day of week (abbreviated)
                    buf.Append(datetime.ToString("ddd"));
                    break;

                case 'd': // Day of month
                    buf.Append(datetime.Day.ToString(z != '\0' ? "00" : "0"));
                    break;

                case 'H': // Hour (24hr clock)
                    buf.Append(datetime.Hour.ToString(z != '\0' ? "00" : "0"));
                    break;

                case 'h': // Hour (12hr clock)
                    {
                    // Maps hour 0 to 12 and hours 13 to 23 to 1 to 11, so midnight prints 12 and
                    // 15:00 prints 3.
                    int h = datetime.Hour % 12;
                    h = (h == 0 ? 12 : h);
                    buf.Append(h.ToString(z != '\0' ? "00" : "0"));
                    break;
                    }

                case 'M': // Minutes
                    buf.Append(datetime.Minute.ToString(z != '\0' ? "00" : "0"));
                    break;

                case 'm': // Month
                    buf.Append(datetime.Month.ToString(z != '\0' ? "00" : "0"));
                    break;

                case 'N': // Month long
                    buf.Append(datetime.ToString("MMMM"));
                    break;

                case 'n': // Month short
                    buf.Append(datetime.ToString("MMM"));
                    break;

                case 'S': // Seconds
                    buf.Append(datetime.Second.ToString(z != '\0' ? "00" : "0"));
                    break;

                case 'Y': // Year (4 digit)
                    // With leading zeros, a year below 1000 is padded to four digits. 'y' below
                    // uses the year modulo 100.
                    buf.Append(datetime.Year.ToString(z != '\0' ? "0000" : "0"));
                    break;

                case 'y': // Year (2 digit short)
                    buf.Append((datetime.Year % 100).ToString(z != '\0' ? "00" : "0"));
                    break;

                case 'w': // Day of week.
                    // Day of week comes from the DayOfWeek enum number, with Sunday as 0. The
                    // leading-zero flag does not affect it.
                    buf.Append((int)datetime.DayOfWeek);
                    break;

                default:
                    // Format never reaches this case, because it passes only letters found in
                    // m_dateFormatChars, and each of those has a case above.
                    Trace.Fail("Unexpected date/time format.");
                    break;
                }
            }


        private void PrintInt(StringBuilder buf, ref IntFormat fmt)
            {
            // Only bases 2 and 16 have a prefix, so '#' with 'i' writes none. The prefix comes
            // before any padding and is not counted in the width, so "%#06x" of 0x1F gives
            // 0x00001f.
            if (fmt.ShowPrefix)
                {
                switch (fmt.Base)
                    {
                    case 2:
                        { buf.Append("0b"); } break;

                    case 16:
                        {
                        if (fmt.Caps)
                            buf.Append("0X");
                        else
                            buf.Append("0x");       } break;
                    }
                }

            String str = ToString(fmt.Base);

            int numZeroes = 0;
            // Leading zeros are dropped, but at least one character is kept. "0005" gives
            // numZeroes 3 and prints "5", "0000" prints "0", and a one-character string is left
            // alone.
            if (numZeroes < str.Length - 1)
            {
                while (str[numZeroes] == '0')
                    {
                    ++numZeroes;
                    if (numZeroes >= str.Length - 1)
                        break;
                    }
            }

            int sublen = str.Length - numZeroes;

            // Left alignment pads with spaces after the digits, so ZeroPad has no effect here.
            if (fmt.LeftAlign)
                {
                AppendFormattedInt(buf, str, numZeroes, sublen, ref fmt);
                int width = fmt.Width;
                if (sublen < width)
                    buf.Append(' ', width - sublen);
                }
            else
                {
                int width = fmt.Width;
                if (sublen < width)
                    {
                    char padChar = fmt.ZeroPad ? '0' : ' ';
                    buf.Append(padChar, width - sublen);
                    }
                AppendFormattedInt(buf, str, numZeroes, sublen, ref fmt);
                }
            }


        /// <summary>
        /// Lowercases only the characters just appended, from pos onward, so earlier text in buf
        /// keeps its case. Only lowercase hex is touched.
        /// </summary>
        private static void AppendFormattedInt(StringBuilder buf, String str, int strStart, int strLen, ref IntFormat fmt)
            {
            uint pos = (uint)buf.Length;
            buf.Append(str, strStart, strLen);

            if ((!fmt.Caps) && (fmt.Base == 16))
                {
                for (uint i = pos, n = pos + (uint)strLen; i < n; ++i)
                    buf[(int)i] = Char.ToLower(buf[(int)i]);
                }
            }



        #region Null format field

        /// <summary>
        /// Returns null for every name, so each {name} falls back to PrintSystemDate.
        /// </summary>
        private static String NullFormatFieldProvider(String fieldName, IntValue value)
            {
            return null;
            }

        /// <summary>
        /// A cached delegate, so Format(string) reuses one instance on every call.
        /// </summary>
        private static CustomFormatFieldProvider m_nullProvider = NullFormatFieldProvider;
        #endregion // Null format field

        #endregion // Non-public methods
        }
    }
