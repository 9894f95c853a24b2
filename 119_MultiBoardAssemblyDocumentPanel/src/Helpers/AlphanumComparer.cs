/*
 * Orders strings in natural order by splitting both into alternating runs of digits and non-digits
 * and comparing them run by run: digit runs by numeric value, other runs as text. The first
 * unequal pair decides, so "part2" sorts before "part10" because, after the equal "part" runs, 2
 * is less than 10. The generic and non-generic Compare methods both delegate to the static
 * AlphanumCompare.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MultiBoardAssembly.DocumentPanel.Helpers
{
    public class AlphanumComparer : IComparer, IComparer<string>
    {
        private enum ChunkType {Alphanumeric, Numeric};

        /// <summary>
        /// Returns true when ch is of the same kind as otherCh, the run's first character; here
        /// Alphanumeric stands for any non-digit.
        /// </summary>
        private static bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
                type = ChunkType.Numeric;

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch)) || 
                (type == ChunkType.Numeric && !char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        public static int AlphanumCompare(string x, string y)
        {
            string s1 = x;
            string s2 = y;

            // A null on either side makes the two strings compare equal.
            if (s1 == null || s2 == null)
            {
                return 0;
            }

            long thatNumericChunk = 0;
            int thisMarker = 0; 
            int thatMarker = 0; 

            while ((thisMarker < s1.Length) || (thatMarker < s2.Length)) 
            { 
                // When one string runs out while the other still has characters, the shorter one
                // sorts first, so "a" precedes "a1".
                if (thisMarker >= s1.Length) 
                    return -1;
                else if (thatMarker >= s2.Length) 
                    return 1;

                char thisCh = s1[thisMarker]; 
                char thatCh = s2[thatMarker]; 

                System.Text.StringBuilder thisChunk = new System.Text.StringBuilder(); 
                System.Text.StringBuilder thatChunk = new System.Text.StringBuilder();

                while ((thisMarker < s1.Length) && 
                    (thisChunk.Length==0 || InChunk(thisCh, thisChunk[0])))
                { 
                    thisChunk.Append(thisCh); 
                    thisMarker++; 

                    if (thisMarker < s1.Length) 
                    { 
                        thisCh = s1[thisMarker]; 
                    } 
                } 

                while ((thatMarker < s2.Length) && 
                    (thatChunk.Length==0 || InChunk(thatCh, thatChunk[0]))) 
                { 
                    thatChunk.Append(thatCh); 
                    thatMarker++; 

                    if (thatMarker < s2.Length)
                    { 
                        thatCh = s2[thatMarker]; 
                    } 
                } 

                // If both chunks contain numeric characters, sort them numerically 
                int result = 0;
                if (Char.IsDigit(thisChunk[0]) && Char.IsDigit(thatChunk[0]))
                { 
                    // The numeric value drops leading zeros, so "01" and "1" compare equal; a
                    // digit run too large for a long makes Convert.ToInt64 throw.
                    long thisNumericChunk = Convert.ToInt64(thisChunk.ToString());
                    thatNumericChunk = Convert.ToInt64(thatChunk.ToString()); 

                    if (thisNumericChunk < thatNumericChunk) 
                    { 
                        result = -1; 
                    } 

                    if (thisNumericChunk > thatNumericChunk) 
                    { 
                        result = 1; 
                    } 
                } 
                else 
                { 
                    // Non-digit runs, and a digit run set against a non-digit run, use
                    // String.CompareTo, which compares by the current culture.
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

        public int Compare(object x, object y)
        {
            string candX = x as string;
            string candY = y as string;

            // Arguments that are not strings compare as equal.
            if (candX == null || candY == null)
                return default(int);

            return AlphanumCompare(candX, candY);
        }
    }
}
