/*
 * Orders strings "naturally". Each string is cut into alternating runs of digits and non-digits,
 * and runs at the same position are compared in pairs: digit runs by their value as a long, other
 * runs with string.CompareTo. The first unequal pair decides the result. Both Compare overloads go
 * through the static AlphanumCompare. For example, "file10b" against "file9b" gives the runs
 * "file","10","b" and "file","9","b", so 10 > 9 returns 1, while a plain character comparison
 * would put "file10b" first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace CSharpPlugin
{
    public class AlphanumComparer : IComparer, IComparer<string>
    {
        private enum ChunkType
        {
            Alphanumeric,
            Numeric
        }

        /// <summary>
        /// Returns true when ch is the same kind, digit or non-digit, as otherCh, which is the
        /// first character of the run being built, so a run ends at the first character of the
        /// other kind.
        /// </summary>
        private static bool InChunk(char ch, char otherCh)
        {
            var type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
                type = ChunkType.Numeric;

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch))
                || (type == ChunkType.Numeric && !char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        public static int AlphanumCompare(string x, string y)
        {
            var s1 = x;
            var s2 = y;

            // A null on either side counts as equal to anything, so a null never sorts before or
            // after a string.
            if (s1 == null || s2 == null)
            {
                return 0;
            }

            long thisNumericChunk = 0;

            var thisMarker = 0;
            var thatMarker = 0;

            while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
            {
                // The strings are equal so far and one of them is used up, so the shorter one
                // sorts first: "a1" comes before "a1b".
                if (thisMarker >= s1.Length)
                    return -1;

                if (thatMarker >= s2.Length)
                    return 1;

                var thisCh = s1[thisMarker];
                var thatCh = s2[thatMarker];

                var thisChunk = new StringBuilder();
                var thatChunk = new StringBuilder();

                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
                {
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
                {
                    thatChunk.Append(thatCh);
                    thatMarker++;

                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                    }
                }

                var result = 0;
                // If both chunks contain numeric characters, sort them numerically
                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
                {
                    // A digit run beyond the long range makes Convert.ToInt64 throw
                    // OverflowException. Leading zeros drop out, so "007" and "7" give 0 here and
                    // the loop goes on to the next runs.
                    var thisLong = System.Convert.ToInt64(thisChunk.ToString());
                    thisNumericChunk = System.Convert.ToInt64(thatChunk.ToString());

                    if (thisLong < thisNumericChunk)
                    {
                        result = -1;
                    }

                    if (thisLong > thisNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    // CompareTo uses the current culture, so non-digit runs follow culture rules
                    // rather than raw character codes.
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0)
                    return result;
            }

            return 0;
        }

        public int Compare(string x, string y)
        {
            return AlphanumCompare(x, y);
        }

        /// <summary>
        /// Any argument that is not a string gives 0, the same as the null case.
        /// </summary>
        public int Compare(object x, object y)
        {
            string s1 = x as string;
            string s2 = y as string;

            if (s1 == null || s2 == null)
            {
                return 0;
            }

            return AlphanumCompare(s1, s2);
        }
        
    }
}
