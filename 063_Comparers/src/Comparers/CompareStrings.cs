/*
 * Compares rows of strings and designator strings for the collection and LINQ operations that take
 * comparers. The three equality comparers match rows on chosen column positions and give every row
 * hash code 0. As a result, hashed lookups fall through to Equals for every pair. SortObozn orders
 * designators by letters and then by number. SortArray orders rows column by column and keeps its
 * current column in a static field that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using ConstantSpace;
namespace Comparers
{
    /// <summary>
    /// Two rows are equal only when each listed column holds equal strings. With an empty index
    /// array the count 0 matches the length 0, so every pair is equal.
    /// </summary>
    public class Component_Repeat : IEqualityComparer<string[]>
    {
        private int[] i;
        bool IEqualityComparer<string[]>.Equals(string[] x, string[] y)
        {
            int k = 0;
            for (int n = 0; n < i.Length; n++)
            {
                if (x[i[n]].Equals(y[i[n]]))
                    k++;
            }
            return k.Equals(i.Length);
        }
        /// <summary>
        /// A constant hash puts every row in one bucket, so equality is decided by Equals alone.
        /// </summary>
        int IEqualityComparer<string[]>.GetHashCode(string[] obj)
        {
            return 0;
        }
        public Component_Repeat(int[] x)
        {
            i = x;
        }
    }
    /// <summary>
    /// Uses the same column-by-column equality and constant hash as Component_Repeat.
    /// </summary>
    public class Element_Repeat : IEqualityComparer<string[]>
    {
        private int[] i;
        bool IEqualityComparer<string[]>.Equals(string[] x, string[] y)
        {
            int k = 0;
            for (int n = 0; n < i.Length; n++)
            {
                if (x[i[n]].Equals(y[i[n]]))
                    k++;
            }
            return k.Equals(i.Length);
        }
        int IEqualityComparer<string[]>.GetHashCode(string[] obj)
        {
            return 0;
        }
        public Element_Repeat(int[] x)
        {
            i = x;
        }
    }
    /// <summary>
    /// Orders designators by their non-digit letters, then numerically by their digits, so "R2"
    /// sorts before "R12".
    /// </summary>
    public class SortObozn : IComparer<string>
    {
        public int Compare(string s1, string s2)
        {
            int i1 = 0;
            // Text from the first hyphen on is dropped, so "R12-3" is compared as "R12".
            if (s1.IndexOf("-") != -1)
            {
                i1 = s1.IndexOf("-");
                s1 = s1.Substring(0, i1);
            }
            if (s2.IndexOf("-") != -1)
            {
                i1 = s2.IndexOf("-");
                s2 = s2.Substring(0, i1);
            }
            // int.Parse throws FormatException when a designator keeps no digits after this
            // replacement.
            Regex StringPattern = new Regex(@"[^\d+]");
            int i = int.Parse(StringPattern.Replace(s1, ""));
            int j = int.Parse(StringPattern.Replace(s2, ""));
            Regex DigitPattren = new Regex(@"\d+");
            s1 = DigitPattren.Replace(s1, "");
            s2 = DigitPattren.Replace(s2, "");
            // With both letter parts "R", the numbers 12 and 2 decide the order.
            if (s1.Equals(s2))
            {
                return i.CompareTo(j);
            }
            else
                return s1.CompareTo(s2);
        }
    }
    /// <summary>
    /// Compares rows on the columns in the index array, taken in order.
    /// </summary>
    public class SortArray : IComparer<string[]>
    {
        private int[] index;
        /// <summary>
        /// The static field holds the current column across recursive calls, and the constructor
        /// resets it.
        /// </summary>
        private static int i = 0;
        public int Compare(string[] s1, string[] s2)
        {
            if (i >= index.Length) i = 0;
            int n = index[i];
            if (s1[n].Equals(s2[n]))
            {
                i++;
                // Rows whose full concatenations match are equal, even if they differ in unlisted
                // columns only by splitting.
                string s = String.Concat(s1);
                string s3 = string.Concat(s2);
                if (s.Equals(s3))
                {
                    i = 0;
                    return 0;
                }
                else if (i >= index.Length)
                {
                    i = 0;
                    return String.CompareOrdinal(s, s3);
                }
                else
                    return Compare(s1, s2);
            }
            // Resetting before returning makes the next comparison start again at the first listed
            // column.
            i = 0;
            return s1[n].CompareTo(s2[n]);
        }
        public SortArray(int[] indexses)
        {
            i = 0;
            index = indexses;
        }
    }
    public class SortRefConfiguration : IEqualityComparer<string[]>
    {
        /// <summary>
        /// Array.IndexOf gives -1 for a missing name, and indexing a row at -1 throws.
        /// </summary>
        private int[] indexes = new int[9] { Array.IndexOf(XMLConstants.tags_attributes, "Обозначение"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Fitted"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Наименование"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Формат"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Примечание"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Количество"),
                                         Array.IndexOf(XMLConstants.tags_attributes, "Перв.Примен.")
                                          };
        public SortRefConfiguration()
        {
        }
        #region IEqualityComparer<string[]> Members
        /// <summary>
        /// Concatenates the nine columns of each row and compares the two results.
        /// </summary>
        bool IEqualityComparer<string[]>.Equals(string[] x, string[] y)
        {
            string s = "";
            string s2 = "";
            for (int n = 0; n < indexes.Length; n++)
            {
                s += x[indexes[n]];
                s2 += y[indexes[n]];
            }
            return s.Equals(s2);
        }
        int IEqualityComparer<string[]>.GetHashCode(string[] obj)
        {
            return 0;
        }
        #endregion
    }
}
