/*
 * Sorts strings in natural order by splitting each one into alternating runs of digits and
 * non-digits, then comparing the runs pair by pair. Two digit runs are compared by their Int64
 * value and every other pair ordinally, so "file9" sorts before "file10". Compare walks both
 * strings in step, uses InChunk to find where each run ends, and returns at the first pair of runs
 * that differ.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Melnotro.Designer.SystemDesign.Services.Compare
{
    public class AlphanumericComparator : IComparer<string>
    {

        /// <summary>
        /// Returns true when ch is the same kind, digit or non-digit, as otherCh, the first
        /// character of the run being built. For example ('5','3') gives true and ('a','3') gives
        /// false.
        /// </summary>
        private bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (Char.IsDigit(otherCh))
            {
                type = ChunkType.Numeric;
            }

            if ((type == ChunkType.Alphanumeric && Char.IsDigit(ch))
                || (type == ChunkType.Numeric && !Char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        public int Compare(string s1, string s2)
        {
            // A null on either side makes the two strings compare equal, so nulls are not ordered
            // against other values.
            if (s1 == null || s2 == null)
            {
                return 0;
            }

            int thisMarker = 0;
            int thatMarker = 0;

            while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
            {
                // If all earlier runs matched and one string runs out while the other still has
                // characters, the shorter string sorts first: "a" comes before "a1".
                if (thisMarker >= s1.Length)
                {
                    return -1;
                }
                else if (thatMarker >= s2.Length)
                {
                    return 1;
                }

                char thisCh = s1[thisMarker];
                char thatCh = s2[thatMarker];

                StringBuilder thisChunk = new StringBuilder();
                StringBuilder thatChunk = new StringBuilder();

                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
                {
                    // Digit runs stop at 16 characters, which keeps each value inside Int64. A
                    // 20-digit run is split into a 16-digit run followed by a 4-digit run.
                    if (Char.IsDigit(thisCh) && thisChunk.Length == 16) 
                    {
                        break;
                    }
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
                {
                    if (Char.IsDigit(thatCh) && thatChunk.Length == 16)
                    {
                        break;
                    }
                    thatChunk.Append(thatCh);
                    thatMarker++;

                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                    }
                }

                int result = 0;
                // Runs with the same value but different leading zeros, such as "01" and "1",
                // compare equal here, and the scan goes on to the next runs.
                if (Char.IsDigit(thisChunk[0]) && Char.IsDigit(thatChunk[0]))
                {
                    Int64 _thisNumericChunk = Convert.ToInt64(thisChunk.ToString());
                    Int64 _thatNumericChunk = Convert.ToInt64(thatChunk.ToString());

                    if (_thisNumericChunk < _thatNumericChunk)
                    {
                        result = -1;
                    }

                    if (_thisNumericChunk > _thatNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    result = String.Compare(thisChunk.ToString(), thatChunk.ToString(), StringComparison.Ordinal);
                }

                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }

    }
}
