/*
 * Builds a sparse model of a possibly multi-dimensional array that fills in as the debugger reads
 * it. Each level is a DebuggerArray whose sorted map links an index either to a nested array with
 * one fewer dimension or, at the last dimension, to a stored value. An access path is a sequence
 * of indices. GetArrayFromEnumerator uses up all but the last index to reach the one-dimensional
 * level, and SetValue and GetValue then use the last index as the element key. The size is
 * recorded separately and may stay unknown, and DisplayString lists only the known elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
    public class DebuggerArray
    {
        public int NumDimensions { get; }
        public ExpressionType ElementType { get; }

        /// <summary>
        /// This stays null until SetSize reaches this level, and while it is null Size reads 0.
        /// </summary>
        private int? m_size;
        public bool SizeKnown => m_size.HasValue;
        public int Size => m_size.GetValueOrDefault();

        /// <summary>
        /// Keys are the indices at this level. Keeping them sorted lets display and GetKnownIndices
        /// walk upward and spot gaps.
        /// </summary>
        private readonly SortedDictionary<int, object> m_elements = new SortedDictionary<int, object>();

        public DebuggerArray(int numDimensions, ExpressionType elementType)
        {
            NumDimensions = numDimensions;
            ElementType = elementType;
        }

        /// <summary>
        /// Takes one index from it for each dimension above the last. For a 3-D array and the path
        /// [2,5,7], it uses 2 and 5 and leaves 7 unread for the caller. If the path runs out early
        /// it returns the current level. With create false, a missing level gives null.
        /// </summary>
        private DebuggerArray GetArrayFromEnumerator(IEnumerator<int> it, bool create)
        {
            if (NumDimensions == 1)
                return this;

            if (!it.MoveNext())
                return this;

            int index = it.Current;
            if (!m_elements.ContainsKey(index))
            {
                if (create)
                    m_elements.Add(index, new DebuggerArray(NumDimensions - 1, ElementType));
                else
                    return null;
            }
            // The ?. gives null when the stored entry is not a nested array, for example a value
            // written at a higher dimension.
            return (m_elements[index] as DebuggerArray)?.GetArrayFromEnumerator(it, create);
        }

        public DebuggerArray GetSubarray(IEnumerable<int> accessPath, bool create)
        {
            // Indices beyond those needed to reach the one-dimensional level are ignored. A full
            // element path therefore returns the array that holds that element.
            return GetArrayFromEnumerator(accessPath.GetEnumerator(), create);
        }

        public void SetSize(IEnumerable<int> accessPath, int size)
        {
            // Note - because of '$length' builtins, we could try to get the length of a
            // completely unknown array. In these cases, GetArrayFromEnumerator() should
            // not know about the values, and we'll need to make an entry for it.
            DebuggerArray subArray = GetArrayFromEnumerator(accessPath.GetEnumerator(), true);
            // Because create is true, null can only come from a non-array entry on the path.
            if (subArray != null)
                subArray.m_size = size;
        }

        public void SetValue(IEnumerable<int> accessPath, object obj)
        {
            IEnumerator<int> it = accessPath.GetEnumerator();
            DebuggerArray a = GetArrayFromEnumerator(it, true);
            // This takes the index left over after the descent. A path with no spare index stores
            // nothing.
            if (a != null && it.MoveNext())
                a.m_elements[it.Current] = obj;
        }

        private object GetValue(IEnumerable<int> accessPath)
        {
            IEnumerator<int> it = accessPath.GetEnumerator();
            DebuggerArray a = GetArrayFromEnumerator(it, false);
            if (a == null || !it.MoveNext())
                return null;

            object o;
            if (!a.m_elements.TryGetValue(it.Current, out o))
                return null;

            return o;
        }

        public void ClearElements(IEnumerable<int> accessPath)
        {
            DebuggerArray subArray = GetSubarray(accessPath, false);
            if (subArray == null)
                return;

            subArray.m_elements.Clear();
        }

        public DebuggerValue GetDebuggerValue(IEnumerable<int> accessPath)
        {
            object o = GetValue(accessPath);
            // A missing element, a nested array or any other object all come back as
            // DebuggerValue.Invalid.
            return o is DebuggerValue ? (DebuggerValue) o : DebuggerValue.Invalid;
        }

        public bool IsKnownIndex(int index)
        {
            return m_elements.ContainsKey(index);
        }

        public bool HasKnownElements()
        {
            return m_elements.Count > 0;
        }

        public bool AllElementsAreKnown()
        {
            // Counts only this level. When the size is unknown, Size is 0, so this is true only if
            // no elements are known.
            return m_elements.Count == Size;
        }

        public IEnumerable<int> GetKnownIndices()
        {
            return m_elements.Keys;
        }

        /// <summary>
        /// Counts the unbroken run of known indices from 0. For example, the keys {0,1,2,5} give 3.
        /// </summary>
        public int GetKnownRunSize()
        {
            int size = 0;
            while (m_elements.ContainsKey(size))
                size++;
            return size;
        }

        /// <summary>
        /// For example, a 2-D integer array with a known outer size of 4 gives "INT[4][]". Only the
        /// outermost size is shown.
        /// </summary>
        public string ShapeString()
        {
            StringBuilder buf = new StringBuilder();
            if (ElementType == ExpressionType.Integer)
                buf.Append("INT");
            else if (ElementType == ExpressionType.String)
                buf.Append("STRING");
            else
                return "<unknown type>";

            buf.Append('[');
            if (SizeKnown)
                buf.Append(Size);
            buf.Append(']');

            for (int i = 1; i < NumDimensions; i++)
                buf.Append("[]");

            return buf.ToString();
        }

        /// <summary>
        /// Writes one line per known element in index order, and nested levels recurse with the
        /// prefix indented by two spaces. The budget is checked before each element, so the text
        /// can run past maxNumChars by one entry. Truncation is shared through ref across the
        /// recursion.
        /// </summary>
        void AddToStringBuilder(StringBuilder buf, Func<IntValue, bool, string> displayInt,
            Func<StringValue, string> displayString, int maxNumChars, ref bool truncated, string appendToStart = null)
        {
            int index = 0;
            bool isStrings = NumDimensions == 1 && ElementType == ExpressionType.String;
            bool isInts = NumDimensions == 1 && ElementType == ExpressionType.Integer;

            foreach (int i in m_elements.Keys)
            {
                if (truncated)
                    return;

                bool gap = false;
                // index holds the next expected key. With the keys {0,1,4}, index is 2 when 4 is
                // reached, so a ".." line comes before [4].
                if (i != index)
                {
                    buf.Append(appendToStart + " ..");
                    buf.AppendLine();
                    gap = true;
                }

                // If a gap marker was just written, it also stands for the cut-off rest. Otherwise
                // a "[i] .." line marks where output stopped.
                if (buf.Length >= maxNumChars)
                {
                    truncated = true;
                    if (gap)
                        break;

                    buf.Append($"{appendToStart}[{i}] ..");
                    buf.AppendLine();
                    return;
                }

                index = i + 1;

                if (isStrings)
                {
                    DebuggerValue v = GetDebuggerValue(new[] { i });
                    buf.Append($"{appendToStart}[{i}] \"");
                    // Embedded quotes are doubled so that the quoted text stays unambiguous.
                    buf.Append(displayString((StringValue) v.Value).Replace("\"", "\"\""));
                    buf.Append('"');
                    buf.AppendLine();
                    continue;
                }

                if (isInts)
                {
                    DebuggerValue v = GetDebuggerValue(new[] { i });
                    IntValue value = (IntValue) v.Value;
                    buf.Append($"{appendToStart}[{i}] ");
                    buf.Append(displayInt(value, v.Truncated));
                    buf.AppendLine();
                    continue;
                }

                if (m_elements[i] is DebuggerArray subArray)
                {
                    string prefix = $"{appendToStart}[{i}]";
                    buf.Append(prefix);
                    buf.AppendLine();

                    subArray.AddToStringBuilder(buf, displayInt, displayString,
                        maxNumChars, ref truncated, $"  {prefix}");
                }
            }
        }

        public string DisplayString(Func<IntValue, bool, string> displayInt,
            Func<StringValue, string> displayString, int maxNumChars, out bool truncated)
        {
            truncated = false;

            // With no known elements, the shape such as "INT[]" is shown instead.
            if (m_elements.Count == 0)
                return ShapeString();

            StringBuilder buf = new StringBuilder();
            AddToStringBuilder(buf, displayInt, displayString, maxNumChars, ref truncated);
            return buf.ToString();
        }
    }
}
