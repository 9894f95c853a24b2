using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MELMELIA.Common.XJInteger
{
    /// <summary>
    /// Mutable integer value builder.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public partial class IntValueBuilder : IEquatable<IntValueBuilder>, IComparable<IntValueBuilder>, IEquatable<IntValue>, IComparable<IntValue>
    {
        private uint m_width;
        private uint[] m_data;
        private bool m_copyOnWrite;

        /// <summary>
        /// Creates a builder instance from unsigned byte array.
        /// </summary>
        /// <param name="value"></param>
        public IntValueBuilder(byte[] value)
        {
            // The byte array is first turned into an IntValue, and the width passed on is always 8
            // bits per byte, so a 3-byte array gives a 24-bit builder whatever the byte values
            // are.
            var v = new IntValue(value);
            Initialise(v, (uint)(value.Length * 8));
            // The builder starts owning its buffer, so the first write changes it in place without
            // copying first.
            m_copyOnWrite = false;
        }

        /// <summary>
        /// Creates a builder instance from an IntValue and a capacity.
        /// </summary>
        /// <param name="value">The value to copy.</param>
        /// <param name="capacity">The initial capacity of the builder to allocate.</param>
        public IntValueBuilder(IntValue value, uint capacity)
        {
            // The width is taken from the value before Initialise runs, and the capacity is passed
            // separately, so the capacity may be larger than the value's own width.
            m_width = value.Width;
            Initialise(value, capacity);
        }

        /// <summary>
        /// Creates a builder instance to an IntValue of an exactly specified width.
        /// </summary>
        /// <param name="value">The value to builder.</param>
        public IntValueBuilder(IntValue value)
        {
            Initialise(value, value.Width);
        }

        /// <summary>
        /// Creates a builder with the specified capacity (in bits).
        /// </summary>
        /// <param name="capacity">The capacity to allocate for this initial instance.</param>
        public IntValueBuilder(uint capacity)
        {
            // An empty IntValue is used as the seed, so the content comes only from the capacity
            // given here.
            IntValue val = new IntValue();
            Initialise(val, capacity);
        }

        /// <summary>
        /// Implements conversion from mutable to immutable type.
        /// </summary>
        /// <param name="builder">The value to be converted.</param>
        public static implicit operator IntValue(IntValueBuilder builder)
        {
            // Values of up to 64 bits are built without setting copy-on-write, and only wider ones
            // set it. Later writes to the builder therefore copy the buffer first only when the
            // width is over 64 bits.
            var b = builder.m_width <= 64U;
            return builder.Build(!b);
        }

        /// <summary>
        /// Implements conversion of boolean values to IntValueBuilder type.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        public static implicit operator IntValueBuilder([MarshalAs(UnmanagedType.U1)] bool value)
        {
            // The bool is passed to the capacity constructor, so true gives a 1-bit-wide builder
            // and false gives a zero-width one. For true, bit 0 is then set so the builder holds 1.
            var builder = new IntValueBuilder(value ? 1U : 0U);
            if (value)
                builder[0U] = true;
            return builder;
        }

        /// <summary>
        /// Implements conversion from immutable to mutable type.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        public static implicit operator IntValueBuilder(IntValue value)
        {
            return new IntValueBuilder(value);
        }

        /// <summary>
        /// Implements conversion from IntValueBuilder type to boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static implicit operator bool(IntValueBuilder value)
        {
            // Building with false leaves copy-on-write alone, because the built value is only
            // tested and then thrown away.
            var b = value.Build(false);
            return !b.IsZero;
        }

        /// <summary>
        /// Gets and sets individual bits in the value, optionally expanding it.
        /// </summary>
        /// <param name="offset">The 0-based bit offset.</param>
        public bool this[int offset]
        {
            get
            {
                // Negative offsets are rejected here because the cast to uint would turn them into
                // huge offsets. In the setter, such an offset would grow the value to about four
                // billion bits.
                if (offset < 0)
                    throw new ArgumentOutOfRangeException(nameof(offset));
                return this[(uint)offset];
            }

            set
            {
                if (offset < 0)
                    throw new ArgumentOutOfRangeException(nameof(offset));
                this[(uint)offset] = value;
            }
        }

        /// <summary>
        /// Gets and sets individual bits in the value, optionally expanding it.
        /// </summary>
        /// <param name="offset">The 0-based bit offset.</param>
        public bool this[uint offset]
        {
            get
            {
                var width = m_width;

                // Reading past the current width gives false rather than throwing, so bits above
                // the width read as zero.
                if (offset >= width)
                    return false;

                var data = m_data;
                // A bit offset splits into a 32-bit word index and a bit within that word. For
                // example, offset 37 is bit 5 of word 1.
                var bit = (int)offset & 31;
                var limbIndex = offset >> 5;
                var limb = data[limbIndex];
                // The int shift by bit is always between 0 and 31, so bit 31 gives the sign bit,
                // and the test against zero still works.
                return ((limb & (1 << bit)) != 0);
            }

            set
            {
                var width = m_width;
                // Writing past the width grows the value to offset + 1 bits. Setting bit 99 on a
                // 10-bit value makes it 100 bits wide, with bits 10 to 98 reading as zero.
                if (offset >= width)
                    Resize(offset + 1);

                // This runs after Resize. Growing may already have moved the data into a fresh
                // array and cleared the flag, and any copy here uses the new width's word count,
                // so the write below never lands in a buffer shared with a built IntValue.
                CopyIfNecessary();

                var limbIndex = (offset >> 5);
                // C# uses only the low 5 bits of an int shift count, so shifting by the full
                // offset is the same as shifting by offset & 31. For example, offset 37 gives the
                // mask 1 << 5 within word 1.
                var mask = (uint)(1 << (int)offset);

                if (value)
                {
                    m_data[limbIndex] |= mask;
                }
                else
                {
                    m_data[limbIndex] &= ~mask;
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the value.
        /// </summary>
        public uint Width
        {
            get { return m_width; }
            set { Resize(value); }
        }

        /// <summary>
        /// Returns the width of the current value.
        /// </summary>
        public uint ValueWidth
        {
            get
            {
                var val = Build(false);
                return val.ValueWidth;
            }
        }

        /// <summary>
        /// Returns numeric value as 64-bit unsigned integer.
        /// </summary>
        public ulong Value
        {
            get
            {
                var val = Build(false);
                return val.Value;
            }
        }

        /// <summary>
        /// Returns true if the numeric value is 0 and false otherwise.
        /// </summary>
        public bool IsZero
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var val = Build(false);
                return val.IsZero;
            }
        }

        /// <summary>
        /// Retrieve numeric value as word-size (machine native size).
        /// </summary>
        /// <param name="wordIndex">Index of the word to retrieve.</param>
        /// <returns>The associated word or 0 if there is no associated word.</returns>
        public uint GetWord(uint wordIndex)
        {
            // Words past the end of the array read as 0, which matches reading bits past the
            // width. Words inside the array but above the width are returned as stored.
            var n = m_data.Length;
            if (wordIndex >= n)
                return 0U;
            return m_data[wordIndex];
        }

        /// <summary>
        /// Writes n bits of value starting at bit offset and grows the builder if needed. A count
        /// of 0 means "use the value's width", which is then stretched so the write reaches the
        /// builder's current top bit.
        /// </summary>
        public void SetBits(IntValue value, uint offset, uint count, [MarshalAs(UnmanagedType.U1)] bool reverse)
        {
            var n = count;

            if (count == 0)
            {
                // For example, with a 40-bit builder, offset 8 and a 16-bit value, n starts at 16.
                // Because 16 + 8 is below 40, n becomes 32, and bits 8 to 39 are all written.
                n = value.Width;

                var w = m_width;
                if ((n + offset) < w)
                    n = w - offset;
            }

            // Writing nothing, with count 0 and a zero-width value, returns before any resize or
            // copy, so the buffer and its copy-on-write state are left untouched.
            if (n == 0)
                return;

            // This is the index of the highest bit written. If n + offset passes uint.MaxValue,
            // the sum wraps and ends up below offset.
            var widthM1 = n + offset - 1;

            // The wrap test catches overflow of n + offset. The MaxValue test rejects a top bit
            // index whose width, widthM1 + 1, could not fit in a uint.
            if (widthM1 < offset || widthM1 >= uint.MaxValue)
                throw new XJIntegerException("Variable width overflow.");

            // The builder only grows here and never shrinks, even when the written range ends
            // below the current width.
            if (widthM1 >= m_width)
                Resize(widthM1 + 1);

            // The copy happens after any resize and before the bit writers run, so they always
            // write into a buffer this builder owns.
            CopyIfNecessary();

            // Reverse order takes priority over alignment. When not reversed, an offset that is a
            // multiple of 32 goes to the word-aligned writer, so offsets 0, 32 and 64 are aligned
            // and 33 is not.
            if (reverse)
            {
                SetBitsReverse(value, offset, n);
            }
            else if ((offset & 31U) == 0)
            {
                SetBitsAligned(value, offset, n);
            }
            else
            {
                SetBitsUnaligned(value, offset, n);
            }
        }

        public void SetBits(IntValue value, uint offset, uint count)
        {
            SetBits(value, offset, count, false);
        }

        /// <summary>
        /// Build the IntValue from this mutable data.
        /// </summary>
        /// <remarks>
        /// Note that this cannot be defined as a property, because by design it has
        /// a side-effect on the copy-on-write state of the internal buffer, and computing
        /// that on a property getter would be very poor form and quite idiosyncratic.
        /// </remarks>
        /// <param name="setCopyOnWrite">Whether the instance should set a flag that forces
        /// a copy of the underlying data on further writes, to avoid overwriting the data
        /// of the new IntValue instance.</param>
        public IntValue Build([MarshalAs(UnmanagedType.U1)] bool setCopyOnWrite)
        {
            // The IntValue is made directly over m_data and m_width. The remarks above say the
            // built value may share the buffer, which is why the flag below is needed.
            var value = new IntValue(m_data, m_width);

            // Once this is set, the next write copies m_data first, so values already built keep
            // their bits. Passing false is only right when the result will not outlive the next
            // write.
            if(setCopyOnWrite)
                m_copyOnWrite = true;

            return value;
        }

        /// <summary>
        /// Build the IntValue from this mutable data.
        /// </summary>
        /// <remarks>
        /// Note that this cannot be defined as a property, because by design it has
        /// a side-effect on the copy-on-write state of the internal buffer, and computing
        /// that on a property getter would be very poor form and quite idiosyncratic.
        /// </remarks>
        public IntValue Build()
        {
            // Same rule as the implicit conversion: copy-on-write is set only for widths over 64
            // bits.
            var d = (m_width <= 64U);
            return Build(!d);
        }

        /// <summary> 
        /// Implements the Equals interface for IntValue.
        /// </summary>
        /// <param name="other">The value to compare to.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(IntValue other)
        {
            /* We can implement efficient comparison with mutable type by comparing
             * the non-copy instance. */
            return Build(false) == other;
        }

        /// <summary> 
        /// Implements the Equals interface for IntValueBuilder.
        /// </summary>
        /// <param name="other">The value to compare to.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                return false;

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue == otherValue;
        }

        /// <summary>
        /// Calls Object.Equals on value.
        /// </summary>
        /// <param name="other">The object to compare to.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object other)
        {
            bool value;

            try
            {
                var ovalue = other as IntValueBuilder;
                // A non-builder argument becomes null and gives false, so an IntValue passed as
                // object is never equal here even when its bits match.
                value = Equals(ovalue);
            }
            finally
            {
                // Keeps this instance reachable until the comparison has finished.
                GC.KeepAlive(this);
            }

            return value;
        }

        /// <summary>
        /// Compares this to another IntValue.
        /// </summary>
        /// <param name="other">The IntValue to compare to.</param>
        /// <returns>Integer value indicating sign of the result of the comparison.</returns>
        public virtual int CompareTo(IntValue other)
        {
            var x = Build(false);
            return x.CompareTo(other);
        }

        /// <summary>
        /// Compares to another IntValueBuilder.
        /// </summary>
        /// <param name="other">The IntValueBuilder to compare to.</param>
        /// <returns>Integer value indicating sign of the result of the comparison.</returns>
        public virtual int CompareTo(IntValueBuilder other)
        {
            // Comparing with null throws, while Equals with null returns false.
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.CompareTo(otherValue);
        }

        /// <summary>
        /// Formats the number according to the supplied radix.
        /// </summary>
        /// <param name="radix">Radix to use, must be one of 2, 8, 10 or 16.</param>
        /// <returns>The number in the specified radix.</returns>
        public string ToString(int radix)
        {
            var value = Build(false);
            return value.ToString(radix);
        }

        /// <summary>
        /// Formats the number in hexadecimal.
        /// </summary>
        /// <returns>The number in hexadecimal.</returns>
        public override string ToString()
        {
            var value = Build(false);
            // This always adds the 0x prefix, while ToString(int) returns the digits alone.
            return "0x" + value.ToString(16);
        }

        /// <summary>
        /// Minimises the width of the value.
        /// </summary>
        /// <returns></returns>
        public IntValue MinimiseWidth()
        {
            var val = Build(false);
            var ret = val.MinimiseWidth();
            // If the minimised result still refers to this builder's buffer, copy-on-write is set
            // so that later writes do not change it. If it got a buffer of its own, no copy is
            // forced.
            if (ret.Data.Buffer == m_data)
                m_copyOnWrite = true;
            return ret;
        }

        /// <summary>
        /// Constrains the value of this integer to a specific, possibly greater, width.
        /// </summary>
        /// <remarks>
        /// This plays a similar role to Resize(), with two differences: (i) this is
        /// a more performant alternative to calling Build() followed by conditionally
        /// expanding the width, (ii) this is an immutable operation that leaves values
        /// that fit the new width unchanged.
        /// </remarks>
        /// <param name="newWidth">The new width.</param>
        /// <returns></returns>
        public IntValue OfWidth(uint newWidth)
        {
            var val = Build(false);
            var ret = val.OfWidth(newWidth);
            // Same rule as MinimiseWidth: the flag is set only when the returned value shares
            // m_data.
            if (ret.Data.Buffer == m_data)
                m_copyOnWrite = true;
            return ret;
        }

        internal bool CopyOnWrite
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_copyOnWrite; }
        }

        private string DebuggerDisplay
        {
            get
            {
                // A zero-width builder shows as "-" rather than as a formatted zero.
                if (m_width == 0)
                    return "-";
                return "0x" + ToString(16).ToLower();
            }
        }

        private void CopyIfNecessary()
        {
            if (m_copyOnWrite)
            {
                // The copy size comes from the width, not from the array length, so this may also
                // trim spare capacity from an earlier grow.
                CopyData(ValueCore.CalculateWords(m_width));
            }
        }

        private void CopyData(uint newSize)
        {
            // A fresh array is always allocated, even when newSize equals the old size. This is
            // what breaks the sharing with values already built.
            var newData = new uint[newSize];
            var data = m_data;

            var oldSize = (uint)data.Length;
            // Only the overlapping words are copied. Growing leaves the new words at zero, and
            // shrinking drops the words at the top.
            var min = oldSize < newSize ? oldSize : newSize;

            Array.Copy(data, 0, newData, 0, (int)min);

            m_data = newData;
            // The new array is owned by this builder alone, so further writes need no copy until
            // Build sets the flag again.
            m_copyOnWrite = false;
        }

        private void Resize(uint newWidth)
        {
            var currentWidth = m_width;
            if (newWidth == currentWidth)
                return;

            var currentWords = ValueCore.CalculateWords(currentWidth);
            var newWords = ValueCore.CalculateWords(newWidth);

            // When growing, a new array is made only if the current one has too few words.
            // Otherwise the spare words are reused, and they must already be zero, which the
            // clearing in the shrink branch below ensures.
            if (newWidth > m_width)
            {
                if (newWords > m_data.Length)
                    CopyData(newWords);
            }
            else
            {
                // Copies first so that clearing bits when shrinking cannot change a value that was
                // built earlier and still shares the buffer.
                CopyIfNecessary();

                // Words that lie wholly above the new width are zeroed but kept in the array. A
                // later grow can then reuse them and read zeros there.
                for (var i = (int)newWords; i < currentWords; ++i)
                {
                    m_data[i] = 0;
                }

                // If the new width is not a multiple of 32, the unused high bits of the last kept
                // word are cleared. For example, a new width of 40 keeps the low 8 bits of word 1,
                // with mask 0xFF. A width of 64 skips this step because every kept word is full.
                var newBits = newWidth & 31U;
                if (newBits > 0)
                {
                    var index = (int)(newWords - 1);
                    var mask = (1U << (int)newBits) - 1;
                    m_data[index] &= mask;
                }
            }

            // The width is updated last, after the buffer has been sized and cleaned up for it.
            m_width = newWidth;
        }

        /// <summary>
        /// Tests two builders for equality of their values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(IntValueBuilder left, IntValueBuilder right)
        {
            // Two null builders are equal, and a null builder is never equal to a non-null one.
            if (ReferenceEquals(left, null))
                return ReferenceEquals(right, null);
            if (ReferenceEquals(right, null))
                return false;

            var rightValue = right.Build(false);
            return left.Build(false) == rightValue;
        }

        /// <summary>
        /// Tests a value and a builder for equality.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(IntValue left, IntValueBuilder right)
        {
            // Only the builder side is checked for null, because IntValue is passed as a value
            // here.
            if (ReferenceEquals(right, null))
                return false;

            var rightValue = right.Build(false);
            return left == rightValue;
        }

        /// <summary>
        /// Tests a builder and a value for equality.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                return false;

            return left.Build(false) == right;
        }

        /// <summary>
        /// Tests two builders for inequality of their values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(IntValueBuilder left, IntValueBuilder right)
        {
            // Follows the same null rules as == so that != is always its exact opposite.
            if (ReferenceEquals(left, null))
                return !ReferenceEquals(right, null);
            if (ReferenceEquals(right, null))
                return true;

            var rightValue = right.Build(false);
            return left.Build(false) != rightValue;
        }

        /// <summary>
        /// Tests a value and a builder for inequality.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                return true;

            var rightValue = right.Build(false);
            return left != rightValue;
        }

        /// <summary>
        /// Tests a builder and a value for inequality.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                return true;

            return left.Build(false) != right;
        }

        /// <summary>
        /// Less-than comparison of two builders.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(IntValueBuilder left, IntValueBuilder right)
        {
            // Ordering operators throw on null operands, while == and != accept them.
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) < rightValue;
        }

        /// <summary>
        /// Less-than comparison of a value and a builder.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left < rightValue;
        }

        /// <summary>
        /// Less-than comparison of a builder and a value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) < right;
        }

        /// <summary>
        /// Less-than-or-equal comparison of two builders.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) <= rightValue;
        }

        /// <summary>
        /// Less-than-or-equal comparison of a value and a builder.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left <= rightValue;
        }

        /// <summary>
        /// Less-than-or-equal comparison of a builder and a value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) <= right;
        }

        /// <summary>
        /// Greater-than comparison of two builders.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) > rightValue;
        }

        /// <summary>
        /// Greater-than comparison of a value and a builder.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left > rightValue;
        }

        /// <summary>
        /// Greater-than comparison of a builder and a value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) > right;
        }

        /// <summary>
        /// Greater-than-or-equal comparison of two builders.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) >= rightValue;
        }

        /// <summary>
        /// Greater-than-or-equal comparison of a value and a builder.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left >= rightValue;
        }

        /// <summary>
        /// Greater-than-or-equal comparison of a builder and a value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) >= right;
        }

        /// <summary>
        /// Adds two builders.
        /// </summary>
        public static IntValue operator +(IntValueBuilder left, IntValueBuilder right)
        {
            // Arithmetic and bitwise operators return an immutable IntValue, not a builder. Both
            // operands are built without copy-on-write because the results are computed from them.
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) + rightValue;
        }

        /// <summary>
        /// Adds a value and a builder.
        /// </summary>
        public static IntValue operator +(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left + rightValue;
        }

        /// <summary>
        /// Adds a builder and a value.
        /// </summary>
        public static IntValue operator +(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) + right;
        }

        /// <summary>
        /// Subtracts two builders.
        /// </summary>
        public static IntValue operator -(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) - rightValue;
        }

        /// <summary>
        /// Subtracts a builder from a value.
        /// </summary>
        public static IntValue operator -(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left - rightValue;
        }

        /// <summary>
        /// Subtracts a value from a builder.
        /// </summary>
        public static IntValue operator -(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) - right;
        }

        /// <summary>
        /// Multiplies two builders.
        /// </summary>
        public static IntValue operator *(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) * rightValue;
        }

        /// <summary>
        /// Multiplies a value and a builder.
        /// </summary>
        public static IntValue operator *(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left * rightValue;
        }

        /// <summary>
        /// Multiplies a builder and a value.
        /// </summary>
        public static IntValue operator *(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) * right;
        }

        /// <summary>
        /// Divides two builders.
        /// </summary>
        public static IntValue operator /(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) / rightValue;
        }

        /// <summary>
        /// Divides a value by a builder.
        /// </summary>
        public static IntValue operator /(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left / rightValue;
        }

        /// <summary>
        /// Divides a builder by a value.
        /// </summary>
        public static IntValue operator /(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) / right;
        }

        /// <summary>
        /// Remainder of two builders.
        /// </summary>
        public static IntValue operator %(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) % rightValue;
        }

        /// <summary>
        /// Remainder of a value divided by a builder.
        /// </summary>
        public static IntValue operator %(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left % rightValue;
        }

        /// <summary>
        /// Remainder of a builder divided by a value.
        /// </summary>
        public static IntValue operator %(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) % right;
        }

        /// <summary>
        /// Shifts the value left by the given number of bits.
        /// </summary>
        public static IntValue operator <<(IntValueBuilder value, int shift)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException(nameof(value));

            // A shift of zero returns the builder's own data instead of a shifted copy. Building
            // with true sets copy-on-write, so later writes to the builder do not change the
            // returned value.
            if (shift == 0)
                return value.Build(true);

            // A nonzero shift produces a new value, so the built operand is temporary and needs no
            // copy-on-write flag.
            return value.Build(false) << shift;
        }

        /// <summary>
        /// Shifts the value right by the given number of bits.
        /// </summary>
        public static IntValue operator >>(IntValueBuilder value, int shift)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException(nameof(value));

            if (shift == 0)
                return value.Build(true);

            return value.Build(false) >> shift;
        }

        /// <summary>
        /// Bitwise complement of the value.
        /// </summary>
        public static IntValue operator ~(IntValueBuilder value)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException(nameof(value));

            return ~value.Build(false);
        }

        /// <summary>
        /// Bitwise AND of two builders.
        /// </summary>
        public static IntValue operator &(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) & rightValue;
        }

        /// <summary>
        /// Bitwise AND of a value and a builder.
        /// </summary>
        public static IntValue operator &(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left & rightValue;
        }

        /// <summary>
        /// Bitwise AND of a builder and a value.
        /// </summary>
        public static IntValue operator &(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) & right;
        }

        /// <summary>
        /// Bitwise OR of two builders.
        /// </summary>
        public static IntValue operator |(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) | rightValue;
        }

        /// <summary>
        /// Bitwise OR of a value and a builder.
        /// </summary>
        public static IntValue operator |(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left | rightValue;
        }

        /// <summary>
        /// Bitwise OR of a builder and a value.
        /// </summary>
        public static IntValue operator |(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) | right;
        }

        /// <summary>
        /// Bitwise XOR of two builders.
        /// </summary>
        public static IntValue operator ^(IntValueBuilder left, IntValueBuilder right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left.Build(false) ^ rightValue;
        }

        /// <summary>
        /// Bitwise XOR of a value and a builder.
        /// </summary>
        public static IntValue operator ^(IntValue left, IntValueBuilder right)
        {
            if (ReferenceEquals(right, null))
                throw new ArgumentNullException(nameof(right));

            var rightValue = right.Build(false);
            return left ^ rightValue;
        }

        /// <summary>
        /// Bitwise XOR of a builder and a value.
        /// </summary>
        public static IntValue operator ^(IntValueBuilder left, IntValue right)
        {
            if (ReferenceEquals(left, null))
                throw new ArgumentNullException(nameof(left));

            return left.Build(false) ^ right;
        }

        /// <summary>
        /// Logical negation of the value.
        /// </summary>
        public static IntValue operator !(IntValueBuilder value)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException(nameof(value));

            return !value.Build(false);
        }

        /// <summary>
        /// Bitwise XOR with another builder.
        /// </summary>
        public IntValue BitwiseXor(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.BitwiseXor(otherValue);
        }

        /// <summary>
        /// Bitwise XOR with a value.
        /// </summary>
        public IntValue BitwiseXor(IntValue other)
        {
            var myValue = Build(false);
            return myValue.BitwiseXor(other);
        }

        /// <summary>
        /// Bitwise complement of the value.
        /// </summary>
        public IntValue BitwiseNot()
        {
            var myValue = Build(false);
            return myValue.BitwiseNot();
        }

        /// <summary>
        /// Concatenates another builder to this value.
        /// </summary>
        public IntValue Concatenate(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.Concatenate(otherValue);
        }

        /// <summary>
        /// Concatenates a value to this value.
        /// </summary>
        public IntValue Concatenate(IntValue other)
        {
            var myValue = Build(false);
            return myValue.Concatenate(other);
        }

        /// <summary>
        /// Greater-than comparison yielding an IntValue.
        /// </summary>
        public IntValue GreaterThan(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.GreaterThan(otherValue);
        }

        /// <summary>
        /// Greater-than comparison yielding an IntValue.
        /// </summary>
        public IntValue GreaterThan(IntValue other)
        {
            var myValue = Build(false);
            return myValue.GreaterThan(other);
        }

        /// <summary>
        /// Greater-than-or-equal comparison yielding an IntValue.
        /// </summary>
        public IntValue GreaterThanOrEqual(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.GreaterThanOrEqual(otherValue);
        }

        /// <summary>
        /// Greater-than-or-equal comparison yielding an IntValue.
        /// </summary>
        public IntValue GreaterThanOrEqual(IntValue other)
        {
            var myValue = Build(false);
            return myValue.GreaterThanOrEqual(other);
        }

        /// <summary>
        /// Less-than comparison yielding an IntValue.
        /// </summary>
        public IntValue LessThan(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.LessThan(otherValue);
        }

        /// <summary>
        /// Less-than comparison yielding an IntValue.
        /// </summary>
        public IntValue LessThan(IntValue other)
        {
            var myValue = Build(false);
            return myValue.LessThan(other);
        }

        /// <summary>
        /// Less-than-or-equal comparison yielding an IntValue.
        /// </summary>
        public IntValue LessThanOrEqual(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.LessThanOrEqual(otherValue);
        }

        /// <summary>
        /// Less-than-or-equal comparison yielding an IntValue.
        /// </summary>
        public IntValue LessThanOrEqual(IntValue other)
        {
            var myValue = Build(false);
            return myValue.LessThanOrEqual(other);
        }

        /// <summary>
        /// Logical AND with another builder.
        /// </summary>
        public IntValue LogicalAnd(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.LogicalAnd(otherValue);
        }

        /// <summary>
        /// Logical AND with a value.
        /// </summary>
        public IntValue LogicalAnd(IntValue other)
        {
            var myValue = Build(false);
            return myValue.LogicalAnd(other);
        }

        /// <summary>
        /// Logical negation of the value.
        /// </summary>
        public IntValue LogicalNot()
        {
            var myValue = Build(false);
            return myValue.LogicalNot();
        }

        /// <summary>
        /// Logical OR with another builder.
        /// </summary>
        public IntValue LogicalOr(IntValueBuilder other)
        {
            if (ReferenceEquals(other, null))
                throw new ArgumentNullException(nameof(other));

            var otherValue = other.Build(false);
            var myValue = Build(false);
            return myValue.LogicalOr(otherValue);
        }

        /// <summary>
        /// Logical OR with a value.
        /// </summary>
        public IntValue LogicalOr(IntValue other)
        {
            var myValue = Build(false);
            return myValue.LogicalOr(other);
        }

        /// <summary>
        /// Shifts the value left by the amount held in another builder.
        /// </summary>
        public IntValue ShiftLeft(IntValueBuilder shift)
        {
            if (ReferenceEquals(shift, null))
                throw new ArgumentNullException(nameof(shift));

            // Same as operator << with a shift of zero: this returns the unshifted data with
            // copy-on-write set, so the result survives later writes.
            if (shift.IsZero)
                return Build(true);

            var shiftValue = shift.Build(false);
            var myValue = Build(false);
            return myValue.ShiftLeft(shiftValue);
        }

        /// <summary>
        /// Shifts the value left by the given amount.
        /// </summary>
        public IntValue ShiftLeft(IntValue shift)
        {
            // A zero shift amount returns this builder's own data with copy-on-write set, instead
            // of passing the shift on.
            if (shift.IsZero)
                return Build(true);

            var myValue = Build(false);
            return myValue.ShiftLeft(shift);
        }

        /// <summary>
        /// Shifts the value right by the amount held in another builder.
        /// </summary>
        public IntValue ShiftRight(IntValueBuilder shift)
        {
            if (ReferenceEquals(shift, null))
                throw new ArgumentNullException(nameof(shift));

            // Same rule as ShiftLeft: a zero amount shares the buffer and forces a copy on the
            // next write.
            if (shift.IsZero)
                return Build(true);

            var shiftValue = shift.Build(false);
            var myValue = Build(false);
            return myValue.ShiftRight(shiftValue);
        }

        /// <summary>
        /// Shifts the value right by the given amount.
        /// </summary>
        public IntValue ShiftRight(IntValue shift)
        {
            if (shift.IsZero)
                return Build(true);

            var myValue = Build(false);
            return myValue.ShiftRight(shift);
        }

        /// <summary>
        /// Formats the value using a format string and field provider.
        /// </summary>
        public string Format(string format, CustomFormatFieldProvider provider)
        {
            // Both arguments are checked here, before anything is built.
            if (format == null)
                throw new ArgumentNullException(nameof(format));
            if (provider == null)
                throw new ArgumentNullException(nameof(provider));

            var myValue = Build(false);
            return myValue.Format(format, provider);
        }

        /// <summary>
        /// Formats the value using a format string.
        /// </summary>
        public string Format(string format)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));

            var myValue = Build(false);
            return myValue.Format(format);
        }

        /// <summary>
        /// Gets a single bit of the value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetBit(uint offset)
        {
            // Bit reads go through a built value, unlike the indexer, which reads m_data directly.
            var myValue = Build(false);
            return myValue.GetBit(offset);
        }

        /// <summary>
        /// Gets a 64-bit part of the value.
        /// </summary>
        public ulong GetValue(uint offset)
        {
            var myValue = Build(false);
            return myValue.GetValue(offset);
        }

        /// <summary>
        /// Gets a 64-bit part of the value.
        /// </summary>
        public ulong GetValue(uint offset, uint count)
        {
            var myValue = Build(false);
            return myValue.GetValue(offset, count);
        }

        /// <summary>
        /// Gets the value as a 32-bit unsigned integer.
        /// </summary>
        public uint GetValue32()
        {
            var myValue = Build(false);
            return myValue.GetValue32();
        }

        /// <summary>
        /// Gets the value as a byte array.
        /// </summary>
        public byte[] GetByteArrayValue()
        {
            var myValue = Build(false);
            return myValue.GetByteArrayValue();
        }

        /// <summary>
        /// Selects a range of bits from the value.
        /// </summary>
        public IntValue Select(uint offset, uint count)
        {
            var myValue = Build(false);
            return myValue.Select(offset, count);
        }

        /// <summary>
        /// Selects a range of bits from the value, optionally reversed.
        /// </summary>
        public IntValue Select(uint offset, uint count, [MarshalAs(UnmanagedType.U1)] bool reverse)
        {
            var myValue = Build(false);
            return myValue.Select(offset, count, reverse);
        }
    }
}
