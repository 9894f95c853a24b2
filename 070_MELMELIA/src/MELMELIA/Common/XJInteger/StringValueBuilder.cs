/*
 * A mutable byte string kept as packed uint words plus a byte length, which hands out StringValue
 * snapshots through Build. Build passes the live m_data array into each new StringValue, and when
 * asked it raises m_copyOnWrite; CopyOnWrite and CopyData then swap in a fresh array so the
 * builder can change without touching what was handed out. Equality, ordering and concatenation
 * all take a snapshot with the flag left alone and defer to StringValue's own operators. Resize
 * changes the byte length and zeroes any bytes past the new end, so the spare storage stays clean.
 */
using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Common.XJInteger
{
    /// <summary>
    /// Copy-on-write string buffer thinly disguised as reusable dynamic string value-type.
    /// </summary>
    public partial class StringValueBuilder : IEquatable<StringValueBuilder>, IComparable<StringValueBuilder>,
                                              IEquatable<StringValue>, IComparable<StringValue>
    {
        /// <summary>
        /// Content length in bytes. Width multiplies it by eight, and Resize masks the top word
        /// using newLength &amp; 3.
        /// </summary>
        private uint m_length;
        /// <summary>
        /// Backing words hold four bytes per uint, lowest byte first, as Resize's mask shows. The
        /// array may hold more words than the length needs, because Resize reallocates only when a
        /// grown length outruns it.
        /// </summary>
        private uint[] m_data;
        /// <summary>
        /// Build(true) raises this flag after a StringValue has been made from m_data. Only
        /// CopyData lowers it, once m_data points at a new array. CopyOnWrite reads it to decide
        /// whether a copy is needed.
        /// </summary>
        private bool m_copyOnWrite;

        #region Construction

        /// <summary>
        /// Converts the string to a StringValue first and uses its length as the capacity, then
        /// explicitly clears the copy-on-write flag after Initialise.
        /// </summary>
        public StringValueBuilder(string value)
        {
            StringValue sv = new StringValue(value);
            Initialise(sv, (uint)(sv.Length));
            m_copyOnWrite = false;
        }


        /// <summary>
        /// The capacity goes straight to Initialise together with the value.
        /// </summary>
        public StringValueBuilder(StringValue value, uint capacity)
        {
            Initialise(value, capacity);
        }


        /// <summary>
        /// The capacity defaults to the value's own length.
        /// </summary>
        public StringValueBuilder(StringValue value)
        {
            Initialise(value, (uint)(value.Length));
        }


        /// <summary>
        /// Starts from an empty StringValue, so only the requested capacity shapes the builder.
        /// </summary>
        public StringValueBuilder(uint capacity)
        {
            StringValue empty = new StringValue();
            Initialise(empty, capacity);
        }


        public static implicit operator StringValue(StringValueBuilder builder)
        {
            // The flag is raised only for contents over 8 bytes; at 8 bytes or fewer it keeps its
            // current value. For example, a 9-byte builder marks itself and a 3-byte one does not.
            // Build() applies the same rule.
            var copyOnWrite = builder.m_length > 8;
            return builder.Build(copyOnWrite);
        }


        public static implicit operator StringValueBuilder(string value)
        {
            // Each conversion goes through a constructor, so every converted string yields a new
            // builder.
            return new StringValueBuilder(value);
        }


        public static implicit operator StringValueBuilder(StringValue value)
        {
            return new StringValueBuilder(value);
        }


        #endregion Construction



        #region Public properties

        public int Length
        {
            // Casts the byte length to int.
            get { return (int)(m_length); }
        }


        public virtual uint Width
        {
            // Width in bits: 5 bytes give 40.
            get { return m_length * 8; }
        }


        public string Value
        {
            get
            {
                // Builds without raising the copy-on-write flag, then reads the string from the
                // snapshot.
                StringValue sv = Build(false);
                return sv.Value;
            }
        }

        #endregion Public properties



        #region Public methods

        public void SetChars(StringValue value, uint offset, uint count)
        {
            // Forwards with the final argument false to the four-argument overload, which gives
            // that argument its meaning.
            SetChars(value, offset, count, false);
        }

        #endregion Public methods



        #region Operators


        public static StringValue operator +(string a, StringValueBuilder b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");

            // When the string is empty, the builder's own snapshot becomes the result. It is built
            // with the flag raised because it comes straight from this builder's array rather than
            // from a concatenation.
            if (a.Length == 0)
                return b.Build(true);

            // Support prepending
            StringValue sa = new StringValue(a);

            // No copy-on-write. New string has already been copied.
            StringValue sb = b.Build(false);

            // StringValue's + operator joins the two snapshots, and the builder is left unmarked.
            return sa + sb;
        }


        public static StringValue operator +(StringValueBuilder a, string b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");
            // When the right side is empty, the left builder's snapshot is returned directly and
            // that builder is marked copy-on-write.
            if (b.Length == 0)
                return a.Build(true);

            // Support appending
            StringValue sb = new StringValue(b);

            // No copy-on-write. New string has already been copied.
            return a.Build(false) + sb;
        }


        public static StringValue operator +(StringValueBuilder a, StringValueBuilder b)
        {
            if (a == null)
                throw new ArgumentNullException("a");

            if (b == null)
                throw new ArgumentNullException("b");

            // If either builder is empty, the other one's snapshot is returned with that builder
            // marked. When both are empty, the first test matches and b is the one marked.
            if (a.m_length == 0)
                return b.Build(true);

            if (b.m_length == 0)
                return a.Build(true);

            // No copy-on-write. Second string has already been copied.
            StringValue sb = b.Build(false);

            // Both snapshots are taken without marking either builder before StringValue joins
            // them.
            return a.Build(false) + sb;
        }


        public static StringValue operator +(StringValue a, StringValueBuilder b)
        {
            // Only b is null-checked. An empty a returns b's snapshot and marks b copy-on-write.
            if (b == null)
                throw new ArgumentNullException("b");

            if (a.Length == 0)
                return b.Build(true);

            // No copy-on-write. Second string has already been copied.
            StringValue sb = b.Build(false);

            return a + sb;
        }


        public static StringValue operator +(StringValueBuilder a, StringValue b)
        {
            if (a == null)
                throw new ArgumentNullException("a");

            // An empty StringValue on the right returns a's own snapshot and marks a.
            if (b.Length == 0)
                return a.Build(true);

            // A non-empty b is joined to an unmarked snapshot of a.
            return a.Build(false) + b;
        }



        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(StringValue other)
        {

            // No copy-on-write. Comparing is non-destructive.
            return Build(false) == other;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(StringValueBuilder other)
        {
            // A null builder is simply unequal here, with no exception thrown.
            if (object.ReferenceEquals(other, null))
                return false;

            // No copy-on-write. Comparing is non-destructive.
            StringValue sv = other.Build(false);

            return Build(false) == sv;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object other)
        {
            // Anything that is not a StringValueBuilder becomes null and so compares unequal, even
            // a StringValue passed as object. GC.KeepAlive holds this instance reachable until the
            // comparison has returned.
            StringValueBuilder svb = other as StringValueBuilder;
            var ret = Equals(svb);
            GC.KeepAlive(this);
            return ret;
        }


        public virtual int CompareTo(StringValue other)
        {
            // No copy-on-write. Comparing is non-destructive.
            StringValue sv = Build(false);
            // The ordering comes entirely from StringValue.CompareTo on an unmarked snapshot.
            return sv.CompareTo(other);
        }


        public virtual int CompareTo(StringValueBuilder other)
        {
            // A null argument throws here, unlike Equals, which returns false.
            if (object.ReferenceEquals(other, null))
                throw new ArgumentNullException("other");

            // No copy-on-write. Comparing is non-destructive.
            StringValue sv = other.Build(false);

            // No copy-on-write. Comparing is non-destructive.
            StringValue thisStr = Build(false);

            return thisStr.CompareTo(sv);
        }


        /// <summary>
        /// SetCopyOnWrite will set the copy-on-write flag so any build performed repeatedly
        /// will give non-overlapping results. This is important if the StringValue is to be
        /// used in a hashtable or similar lookup table.
        /// </summary>
        /// <returns>Copy of StringValue</returns>
        private StringValue Build([MarshalAs(UnmanagedType.U1)]bool setCopyOnWrite)
        {
            // Creates a StringValue from the live array and byte length. A true argument raises
            // m_copyOnWrite, and nothing here ever lowers it, so only CopyData clears a flag set
            // this way.
            StringValue result = new StringValue(m_data, m_length);
            if (setCopyOnWrite)
                m_copyOnWrite = true;

            return result;
        }


        public StringValue Build()
        {
            // Marks copy-on-write only for contents longer than 8 bytes: at 8 bytes the flag is
            // left as is, and at 9 it is set.
            var copyOnWrite = m_length > 8;
            return Build(copyOnWrite);
        }


        public override string ToString()
        {
            // Saving the flag and restoring it after Build means ToString always leaves
            // m_copyOnWrite as it found it, whatever the length.
            var copyOnWrite = m_copyOnWrite;
            var copyWrite = m_length > 8;
            StringValue sv = Build(copyWrite);
            m_copyOnWrite = copyOnWrite;
            return sv.ToString();
        }

        #endregion Public methods



        #region Private methods

        /// <summary>
        /// Handle copy on write
        /// </summary>
        private void CopyOnWrite()
        {
            // Does nothing unless a snapshot was built with the flag raised. Otherwise it replaces
            // the array with one sized for the current length, which also drops any spare
            // capacity.
            if (m_copyOnWrite)
            {
                // m_length * 8 turns bytes into bits, the unit CalculateWords is given here and in
                // Resize.
                uint newsize = ValueCore.CalculateWords(m_length * 8);
                CopyData(newsize);
            }
        }


        /// <summary>
        /// Given new data size, provide new array.
        /// </summary>
        /// <param name="newSize">New word length</param>
        private void CopyData(uint newSize)
        {
            uint[] newData = new uint[newSize];
            var oldData = m_data;
            // Copies min(old, new) words. Shrinking truncates the data, and growing leaves the
            // added words zero because new arrays start zeroed.
            var count = (uint)(Math.Min(oldData.Length, newSize));
            System.Array.Copy(oldData, 0, newData, 0, (int)count);

            // Copy completed. Replace old data
            m_data = newData;
            // m_data is now an array that no earlier Build received, so the flag can be cleared.
            m_copyOnWrite = false;
        }


        /// <summary>
        /// Resize internal storage to accommodate new size. Will ensure data buffer is resized if it is outgrown.
        /// Length is measure in bytes.
        /// </summary>
        /// <param name="newLength">New length in bytes</param>
        private void Resize(uint newLength)
        {
            uint oldLength = m_length;
            // An unchanged length needs neither scrubbing nor allocation.
            if (newLength == oldLength)
                return;

            // Both word counts come from bit counts through the same call, so the old and new
            // sizes are rounded the same way.
            uint oldWordSize = (uint)(ValueCore.CalculateWords(oldLength * 8));
            uint newWordSize = (uint)(ValueCore.CalculateWords(newLength * 8));
            if (newLength > m_length)
            {
                // Growing reallocates only when the array is too short; otherwise the spare
                // capacity is reused. Those extra words are relied on to be zero, which the
                // shrinking branch ensures.
                if (newWordSize > m_data.Length)
                    CopyData(newWordSize);
            }
            else
            {
                // New length is smaller than old.
                // Scrub backing buffer if new storage takes fewer bytes.
                // If the length goes from 5 to 4 bytes, the last byte must be scrubbed.
                var i = (int)newWordSize;
                // Zeroes every word index from newWordSize up to oldWordSize - 1. The loop is
                // skipped when both lengths need the same number of words.
                if (i < oldWordSize)
                {
                    do
                    {
                        m_data[i] = 0;
                        ++i;
                    }
                    while (i < oldWordSize);
                }

                // Address of most significant byte. Mask out all bytes above this address.
                uint sigBit = newLength & 3;
                if (sigBit > 0)
                {
                    uint topByte = newWordSize - 1;
                    // Shift binds looser than multiplication, so the mask is (1 << sigBit*8) - 1:
                    // 0xFF for 1 byte, 0xFFFF for 2, 0xFFFFFF for 3. For a new length of 5, sigBit
                    // is 1, so only the lowest byte of the top word survives and its three upper
                    // bytes are zeroed.
                    m_data[topByte] &= (1u << ((int)(sigBit)) * 8) - 1u;
                }
            }
            // The length is updated last, after the storage has been grown or scrubbed.
            m_length = newLength;
        }

        #endregion Private methods



        #region Operators

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(StringValueBuilder a, StringValueBuilder b)
        {
            // Two null builders are equal, and one null against one non-null is unequal. Otherwise
            // the contents are compared through StringValue's == operator.
            if ((object)(a) == null)
                return ((object)(b) == null);

            if ((object)(b) == null)
                return false;

            StringValue bsb = b.Build(false);
            return a.Build(false) == bsb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(StringValue a, StringValueBuilder b)
        {
            // Only the builder can be null-checked here; a is compared against b's unmarked
            // snapshot.
            if ((object)(b) == null)
                return false;

            StringValue sb = b.Build(false);
            return a == sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(string a, StringValueBuilder b)
        {
            // A null string equals only a null builder.
            if (a == null)
                return ((object)(b) == null);
            if ((object)(b) == null)
                return false;

            // The string becomes a StringValue by implicit conversion before the contents are
            // compared.
            StringValue sa = a;
            StringValue bsb = b.Build(false);
            return sa == bsb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(StringValueBuilder a, StringValue b)
        {
            // A null builder never equals a StringValue.
            if ((object)(a) == null)
                return false;

            return a.Build(false) == b;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(StringValueBuilder a, string b)
        {
            // A null builder equals only a null string.
            if ((object)(a) == null)
            {
                return b == null;
            }
            if (b == null)
            {
                return false;
            }
            StringValue sb = b;
            return a.Build(false) == sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(StringValueBuilder a, StringValueBuilder b)
        {
            // Mirrors ==: null against null is not unequal, and null against a non-null builder
            // is.
            if ((object)(a) == null)
                return ((object)(b) != null);

            if ((object)(b) == null)
                return true;

            StringValue bsb = b.Build(false);
            return a.Build(false) != bsb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(StringValue a, StringValueBuilder b)
        {
            // A null builder always differs from a StringValue.
            if ((object)(b) == null)
                return true;

            StringValue sb = b.Build(false);
            return a != sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(string a, StringValueBuilder b)
        {
            // A null string differs from any builder that is not null.
            if (a == null)
                return ((object)(b) != null);
            if ((object)(b) == null)
                return true;

            StringValue sa = a;
            StringValue bsb = b.Build(false);
            return sa != bsb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(StringValueBuilder a, StringValue b)
        {
            // As with ==, a null builder never matches the StringValue.
            if ((object)(a) == null)
                return true;

            return a.Build(false) != b;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(StringValueBuilder a, string b)
        {
            // Null handling matches operator == with the result inverted.
            if ((object)(a) == null)
            {
                return b != null;
            }
            if (b == null)
            {
                return true;
            }

            StringValue sb = b;
            return a.Build(false) != sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(StringValueBuilder a, StringValueBuilder b)
        {
            // Ordering operators throw ArgumentNullException for a null operand instead of ranking
            // null first, unlike == and !=.
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a.Build(false) < sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(StringValue a, StringValueBuilder b)
        {
            // Only the builder side can be null-checked against a StringValue.
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a < sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(string a, StringValueBuilder b)
        {
            // The string is converted implicitly after both null checks.
            if (a == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sa = a;
            StringValue sb = b.Build(false);
            return sa < sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(StringValueBuilder a, StringValue b)
        {
            // None of the ordering operators mark either builder copy-on-write.
            if ((object)(a) == null)
                throw new ArgumentNullException("a");

            return a.Build(false) < b;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(StringValueBuilder a, string b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");

            StringValue sb = b;
            return a.Build(false) < sb;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(StringValueBuilder a, StringValueBuilder b)
        {
            // Same null rule and unmarked snapshots as operator <.
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a.Build(false) <= sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(StringValue a, StringValueBuilder b)
        {
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a <= sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(string a, StringValueBuilder b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sa = a;
            StringValue sb = b.Build(false);
            return sa <= sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(StringValueBuilder a, StringValue b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");

            return a.Build(false) <= b;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(StringValueBuilder a, string b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");

            StringValue sb = b;
            return a.Build(false) <= sb;
        }


        /// <summary>
        /// Takes b's snapshot first and then a's, both unmarked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(StringValueBuilder a, StringValueBuilder b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a.Build(false) > sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(StringValue a, StringValueBuilder b)
        {
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a > sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(string a, StringValueBuilder b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sa = a;
            StringValue sb = b.Build(false);
            return sa > sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(StringValueBuilder a, StringValue b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");

            return a.Build(false) > b;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(StringValueBuilder a, string b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");

            StringValue sb = b;
            return a.Build(false) > sb;
        }


        /// <summary>
        /// Follows the same pattern as the other ordering operators.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(StringValueBuilder a, StringValueBuilder b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a.Build(false) >= sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(StringValue a, StringValueBuilder b)
        {
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sb = b.Build(false);
            return a >= sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(string a, StringValueBuilder b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            if ((object)(b) == null)
                throw new ArgumentNullException("b");

            StringValue sa = a;
            StringValue sb = b.Build(false);
            return sa >= sb;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(StringValueBuilder a, StringValue b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");

            return a.Build(false) >= b;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(StringValueBuilder a, string b)
        {
            if ((object)(a) == null)
                throw new ArgumentNullException("a");
            if (b == null)
                throw new ArgumentNullException("b");

            StringValue sb = b;
            return a.Build(false) >= sb;
        }
        #endregion Operators

        
        #region Invokers

        /// <summary>
        /// Performs Build() then invokes corresponding method of StringValue
        /// </summary>
        /// <seealso cref="StringValue.GetValue"/>
        public string GetValue(uint startIndex, uint length)
        {
            // Every invoker builds with false, so reading through them never marks the builder
            // copy-on-write.
            var sv = Build(false);
            return sv.GetValue(startIndex, length);
        }


        /// <summary>
        /// Performs Build() then invokes corresponding method of StringValue
        /// </summary>
        /// <seealso cref="StringValue.GetByteArrayValue"/>
        public byte[] GetByteArrayValue()
        {
            // The byte array comes from the snapshot covering m_length bytes.
            var sv = Build(false);
            return sv.GetByteArrayValue();
        }


        /// <summary>
        /// Performs Build() then invokes corresponding method of StringValue
        /// </summary>
        /// <seealso cref="StringValue.Select"/>
        public StringValue Select(uint start, uint length)
        {
            // start and length are passed unchanged to StringValue.Select.
            StringValue sv = Build(false);
            return sv.Select(start, length);
        }


        public StringValue Select(uint start, uint length, [MarshalAs(UnmanagedType.U1)]bool convert)
        {
            // convert is passed through unchanged; StringValue.Select defines its effect.
            StringValue sv = Build(false);
            return sv.Select(start, length, convert);
        }

        #endregion Invokers
    }
}
