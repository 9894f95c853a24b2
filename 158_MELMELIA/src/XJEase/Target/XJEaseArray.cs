using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using MELMELIA.Common.XJInteger;

#nullable enable

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// Common base for script arrays of any element type, so nested arrays can be deep-copied and
    /// walked without knowing their element type.
    /// </summary>
    [PublicAPI]
    public abstract class XJEaseArrayBase : IXJEaseValue
    {
        public abstract uint Width { get; }
        public abstract bool IsBottomLevelArray { get; }
        public abstract void WriteToStream(Stream stream);
        public abstract XJEaseArrayBase DeepCopy();
        public abstract IEnumerable<IXJEaseValue> GetAllEntries();
    }

    /// <summary>
    /// Storage is a list of pages (m_array); only the last page may hold unused slack, and
    /// m_lastArrayWidthUsed counts the live entries in it. m_width is the total live entries across
    /// all pages.
    /// </summary>
    [Serializable]
    [PublicAPI]
    public class XJEaseArray<T> : XJEaseArrayBase, IEnumerable<T>, ICollection<T>, IEquatable<XJEaseArray<T>>, ISerializable where T : IXJEaseValue, new()
    {
        #region Constructors

        public XJEaseArray()
        {
            m_array = Array.Empty<T[]>();
        }

        /// <summary>
        /// The given array becomes the single page without being copied, so later writes to it show
        /// through this object.
        /// </summary>
        public XJEaseArray(params T[] array)
        {
            m_array = new[] { array };
            m_width = array.Length;
            m_lastArrayWidthUsed = m_width;
        }

        public XJEaseArray(XJEaseArray<T> array) : this(array, false)
        {
        }

        /// <summary>
        /// For element types that are themselves arrays, every element is deep-copied at once and
        /// copy-on-write is not used. For other types the pages are shared and copied later, or
        /// immediately when forced or when the source has handed out references.
        /// </summary>
        public XJEaseArray(XJEaseArray<T> array, bool forceImmediateCopy)
        {
            if (typeof(T).IsSubclassOf(typeof(XJEaseArrayBase)))
            {
                if (array.Width == 0)
                {
                    m_array = Array.Empty<T[]>();

                    return;
                }

                // The values being copied are arrays. Need to make deep copies of all of them.
                m_array = new[] { new T[array.m_width] };

                // OfType drops null entries, so a source with null slots leaves trailing default
                // slots here while Width still counts the full source width.
                var arrayEntries = array.OfType<XJEaseArrayBase>().Select(i => i.DeepCopy()).OfType<T>();

                int index = 0;
                foreach (var entry in arrayEntries)
                {
                    m_array[0][index++] = entry;
                }

                m_width = m_array[0].Length;
                m_lastArrayWidthUsed = m_width;

                return;
            }

            // Pages are shared here; the copy-on-write branch below is what stops writes to one
            // array from appearing in the other.
            m_array = array.m_array;
            m_width = array.m_width;
            m_lastArrayWidthUsed = array.m_lastArrayWidthUsed;

            if (forceImmediateCopy || array.m_allowCopyOnWrite == false)
            {
                CopyArray();
            }
            else
            {
                // This copy becomes CopyOnWrite, and so does the original, as we're copying the entire array, rather than just a subsection.
                CopyOnWrite = true;
                array.CopyOnWrite = true;
            }
        }

        /// <summary>
        /// Field names must match those written in GetObjectData.
        /// </summary>
        protected XJEaseArray(SerializationInfo info, StreamingContext context)
        {
            m_array = (T[][])info.GetValue("m_array", typeof(T[][]))!;
            m_width = info.GetInt32("m_width");
            m_lastArrayWidthUsed = info.GetInt32("m_lastArrayWidthUsed");
            m_allowCopyOnWrite = info.GetBoolean("m_allowCopyOnWrite");
            CopyOnWrite = info.GetBoolean("CopyOnWrite");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_array", m_array);
            info.AddValue("m_width", m_width);
            info.AddValue("m_lastArrayWidthUsed", m_lastArrayWidthUsed);
            info.AddValue("m_allowCopyOnWrite", m_allowCopyOnWrite);
            info.AddValue("CopyOnWrite", CopyOnWrite);
        }

        public static XJEaseArray<T> CreateArrayWithParams([CanBeNull] params T[]? args)
        {
            if (args == null)
            {
                return new XJEaseArray<T>();
            }

            // Null arguments are replaced by fresh default values so every slot holds an object.
            return new XJEaseArray<T>(args.Select(a => a != null ? a : new T()));
        }

        #endregion

        #region Public properties

        public T this[[NotNull] IntValue index]
        {
            get => this[index.GetValue32()];
            set => this[index.GetValue32()] = value;
        }

        /// <summary>
        /// Only the start of the range is used; integer errors are rethrown as script runtime
        /// errors.
        /// </summary>
        public T this[[NotNull] BitRange range]
        {
            get
            {
                try
                {
                    return this[range.GetStartValue()];
                }
                catch (XJIntegerException ex)
                {
                    throw new XJEaseRuntimeException(ex.Message, ex);
                }
            }

            set
            {
                try
                {
                    this[range.GetStartValue()] = value;
                }
                catch (XJIntegerException ex)
                {
                    throw new XJEaseRuntimeException(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// The getter goes through GetRef, which grows the array, so reading past the end extends
        /// Width to index + 1.
        /// </summary>
        public T this[uint index]
        {
            get => GetRef(index);

            set
            {
                // The array is grown before the copy-on-write step, so the copy made by CopyArray
                // already includes the new width.
                int newWidth = (int)index + 1;
                ExtendArrayToWidth(newWidth);
                PerformCopyOnWrite();
                GetRef(index) = value;
            }
        }

        /// <summary>
        /// Negative indices become very large unsigned values, and the resulting index + 1
        /// overflows the int width.
        /// </summary>
        public T this[int index]
        {
            get => this[(uint)index];
            set => this[(uint)index] = value;
        }

        public ref T GetRef(BitRange range)
        {
            PerformCopyOnWrite();

            // This operation is inherently unsafe as we're returning a reference to the underlying structure.
            // The caller is not guaranteed to take notice of the modular arrays, where a read that spans multiple array pages needs to be spliced
            // together. But this is an alternative to performing the same operation in every class that uses the LogicalState array.
            // Setting m_allowCopyOnWrite to false ensures that future copy operations do a true deep copy, occupying consecutive memory.
            m_allowCopyOnWrite = false;

            uint index = range.GetStartValue();

            return ref GetRef(index);
        }

        #endregion

        #region Private interface

        /// <summary>
        /// Walks the pages, subtracting each page's length, to find the page holding the index. For
        /// example, with pages of 3 and 6 entries, index 4 maps to page 1, offset 1.
        /// </summary>
        private ref T GetRef(uint index)
        {
            ExtendArrayToWidth((int)index + 1);

            int elementsSoFar = 0;
            for (int i = 0; i < m_array.Length; ++i)
            {
                int width = m_array[i].Length;

                if (index < elementsSoFar + width)
                {
                    return ref m_array[i][index - elementsSoFar];
                }

                elementsSoFar += width;
            }

            throw new InvalidOperationException("XJEaseArray this[uint index] getter");
        }

        #endregion

        #region IXJEaseValue public interface

        public override uint Width => (uint)m_width;

        #endregion

        #region XJEaseArrayBase public interface

        public override void WriteToStream(Stream stream)
        {
            throw new NotSupportedException();
        }

        public override XJEaseArrayBase DeepCopy()
        {
            // Passing true to this constructor forces a deep copy, rather than a CopyOnWrite copy.
            return new XJEaseArray<T>(this, true);
        }

        public override IEnumerable<IXJEaseValue> GetAllEntries()
        {
            return this.Cast<IXJEaseValue>();
        }

        #endregion

        #region Private variables

        private XJEaseArray(IEnumerable<T> list)
        {
            m_array = new[] { list.ToArray() };
            m_lastArrayWidthUsed = m_width = m_array[0].Length;
        }

        internal T[][] AllElements
        {
            get {
                return m_array;
            }
        }

        private T[][] m_array;
        private int m_width;
        private int m_lastArrayWidthUsed;

        private bool m_allowCopyOnWrite = true;

        public override bool IsBottomLevelArray => false == typeof(T).IsSubclassOf(typeof(XJEaseArrayBase));

        private bool CopyOnWrite { get; set; }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Merges all pages into one exact-size page, so the result has no slack. Only
        /// m_lastArrayWidthUsed entries are taken from the last page, because the rest is slack.
        /// </summary>
        private void CopyArray()
        {
            if (Width == 0)
            {
                m_array = Array.Empty<T[]>();

                return;
            }

            // We can afford to use the original width size as we're reducing the number of arrays from N to 1.
            T[][] tmpArray = new[] { new T[m_width] };

            int dstIndex = 0;
            for (int i = 0; i < m_array.Length; ++i)
            {
                bool lastArray = (i == m_array.Length - 1);

                int width;
                if (lastArray)
                {
                    width = m_lastArrayWidthUsed;
                }
                else
                {
                    width = m_array[i].Length;
                }

                Array.Copy(m_array[i], 0, tmpArray[0], dstIndex, width);
                dstIndex += width;
            }

            m_array = tmpArray;
            m_lastArrayWidthUsed = m_width = m_array[0].Length;
        }

        // The end of the array is there as "slack" so we can keep growing the array and avoid this deep copying.
        // To make this efficient we should expect growth in steps of 2x, to reduce the number of allocs to a logarithmically-increasing number.
        private void ExtendArrayToWidth(int newWidth)
        {
            // Growth never shrinks; a width already covered is left as is.
            int currentWidth = m_width;

            if (newWidth <= currentWidth)
            {
                return;
            }

            var (needNewLastArray, desiredLastArrayWidthUsed, lastArrayWidth) = HowMuchToExtendArray(newWidth);

            if (needNewLastArray == false)
            {
                m_width = newWidth;
                m_lastArrayWidthUsed = desiredLastArrayWidthUsed;

                return;
            }

            ExtendArrayWithNewLastArray(newWidth, lastArrayWidth, desiredLastArrayWidthUsed);
        }

        /// <summary>
        /// Returns whether a new page is needed, how many of its entries become live, and the page
        /// length to allocate including slack.
        /// </summary>
        private (bool needNewLastArray, int desiredLastArrayWidthUsed, int lastArrayWidth) HowMuchToExtendArray(int desiredWidth)
        {
            int currentWidth = m_width;
            int additionalSpaceRequired = desiredWidth - currentWidth;

            int BiggestArrayWidth = m_array.Length > 0 ? m_array[m_array.Length - 1].Length : 0;
            int entriesRemainingInCurrentLastArray = BiggestArrayWidth - m_lastArrayWidthUsed;

            // The last page is full, or there are no pages at all, so the whole increase goes into
            // a new page.
            if (m_lastArrayWidthUsed >= BiggestArrayWidth)
            {
                return (true, additionalSpaceRequired, DecideLastArrayWidthIncludingSlack((int)Width, additionalSpaceRequired));
            }

            // We've got room in the current last array.
            if (additionalSpaceRequired <= entriesRemainingInCurrentLastArray)
            {
                return (false, m_lastArrayWidthUsed + additionalSpaceRequired, 0);
            }

            // Else the contents of the last array won't be enough to hold the extra space we want, so make a new array.
            int additionalArrayWidthRequired = additionalSpaceRequired - (BiggestArrayWidth - m_lastArrayWidthUsed);

            // But don't duplicate any of its contents just yet.
            return (true, additionalArrayWidthRequired, DecideLastArrayWidthIncludingSlack((int)Width, additionalArrayWidthRequired));
        }

        private void ExtendArrayWithNewLastArray(int newWidth, int lastArrayWidth, int lastArrayWidthUsed)
        {
            // Existing pages are reused rather than copied, so a shared copy-on-write page stays
            // shared until PerformCopyOnWrite runs.
            T[][] newArray = new T[m_array.Length + 1][];
            for (int i = 0; i < m_array.Length; ++i)
            {
                newArray[i] = m_array[i];
            }

            newArray[newArray.Length - 1] = CreateAndInitialiseEmptyArray(lastArrayWidth);

            m_array = newArray;
            m_width = newWidth;
            m_lastArrayWidthUsed = lastArrayWidthUsed;
        }

        /// <summary>
        /// Every slot gets a fresh default value, so growth never exposes null entries.
        /// </summary>
        private static T[] CreateAndInitialiseEmptyArray(int width)
        {
            T[] array = new T[width];
            for (int i = 0; i < width; ++i)
            {
                array[i] = new T();
            }

            return array;
        }

        /// <summary>
        /// For example, growing from width 10 by 1 gives max(20, 5) = 20, and growing from width 0
        /// by 1 gives 5.
        /// </summary>
        private static int DecideLastArrayWidthIncludingSlack(int currentWidth, int additionalSpaceRequired)
        {
            // Double the existing width
            int widthA = currentWidth * 2;

            // or have a 2x slack after the extension
            int widthB = Math.Max(5, additionalSpaceRequired * 2);

            return Math.Max(widthA, widthB);
        }

        /// <summary>
        /// Must run before any write to shared pages; after it, this array owns one private page.
        /// </summary>
        private void PerformCopyOnWrite()
        {
            if (CopyOnWrite)
            {
                CopyArray();
                CopyOnWrite = false;
            }
        }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Compares elements through the indexer up to Width; arrays of different widths are never
        /// equal.
        /// </summary>
        public bool Equals(XJEaseArray<T>? other)
        {
            if (other == null || other.Width != Width)
            {
                return false;
            }

            for (uint i = 0; i < m_width; ++i)
            {
                if (!this[i].Equals(other[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as XJEaseArray<T>);
        }

        // Using this object as a key in a dictionary is currently too risky, so we forbid it explicitly.
        public override int GetHashCode()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IEnumerable Implementation

        /// <summary>
        /// Stops after m_width elements, so slack at the end of the last page is never enumerated.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            int count = 0;
            foreach (var array in m_array)
            {
                foreach (var element in array)
                {
                    if (++count > m_width)
                    {
                        break;
                    }

                    yield return element;
                }

                if (count > m_width)
                {
                    break;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region ICollection Implementation

        // Because this collection is a sparse array, Count is ambiguous. I think we equate it to Width.
        int ICollection<T>.Count => m_width;
        bool ICollection<T>.IsReadOnly => false;
        /// <summary>
        /// Appends by writing one past the end, which grows the array through the indexer.
        /// </summary>
        void ICollection<T>.Add(T item) => this[m_width] = item;

        void ICollection<T>.Clear()
        {
            // The semantics for this are as follows. We don't want to return an empty collection. All semantics in XJEase refer to the Width,
            // so a collection will still be considered Ruined. Because ICollection doesn't define the Width operation, it's probably deliberate
            // so users shouldn't depend on this. The best way out is to drop a "Sorry - not implemented" in the code executed.
            throw new NotSupportedException();
        }

        bool ICollection<T>.Contains(T item)
        {
            return ((IEnumerable<T>)this).Contains(item);
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            // The whole width must fit in the target from arrayIndex on.
            if (arrayIndex < 0 || arrayIndex + m_width > array.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(arrayIndex));
            }

            for (int i = 0; i < m_width; ++i)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        bool ICollection<T>.Remove(T item) => throw new NotSupportedException();

        #endregion

        #region Constructors from IEnumerable

        /// <summary>
        /// Negative values are stored as their two's-complement bit pattern through the unsigned
        /// cast.
        /// </summary>
        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<int> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue((uint)i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<uint> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue(i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<long> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue((ulong)i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<ulong> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue(i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<short> enumerable)
        {
            // The ushort cast keeps only 16 bits before widening, so -1 becomes 65535 rather than
            // a 32-bit pattern.
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue((uint)(ushort)i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<ushort> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue((uint)i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<byte> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue((uint)i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<sbyte> enumerable)
        {
            // The byte cast keeps only 8 bits, so -1 becomes 255.
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue((uint)(byte)i)).ToList());
        }

        public static XJEaseArray<IntValue> ToIntValueArray(IEnumerable<bool> enumerable)
        {
            return new XJEaseArray<IntValue>(enumerable.Select(i => new IntValue(i)).ToList());
        }

        public static XJEaseArray<StringValue> ToStringValueArray(IEnumerable<string> enumerable)
        {
            return new XJEaseArray<StringValue>(enumerable.Select(i => new StringValue(i)).ToList());
        }

        #endregion
    }
}
