/*
 * Orders ints by how many bits are set and breaks ties by value; Instance sorts ascending and
 * ReverseInstance sorts descending.
 */
using System.Collections.Generic;

namespace MELMELIA.ConnectionTest
{
    public class NumBitsSetComparer : IComparer<int>
    {
        public static NumBitsSetComparer Instance { get; } = new NumBitsSetComparer(true);
        public static NumBitsSetComparer ReverseInstance { get; } = new NumBitsSetComparer(false);
        private bool m_ascending;

        private NumBitsSetComparer(bool ascending)
        {
            m_ascending = ascending;
        }

        public static int GetNumBitsSet(int x)
        {
            int bits = 0;

            // Each pass clears the lowest set bit, so 12 (1100) becomes 8, then 0, giving 2; zero
            // and negative inputs give 0.
            while (x > 0)
            {
                x = x & (x - 1);
                bits++;
            }

            return bits;
        }

        public int Compare(int x, int y)
        {
            int diff;
            var nx = GetNumBitsSet(x);
            var ny = GetNumBitsSet(y);

            // In ascending order 4 (one bit) sorts before 3 (two bits), while 3 and 5 tie on bits,
            // so 3 comes first.
            if (nx == ny)
            {
                diff = x - y;
            }
            else
            {
                diff = nx - ny;
            }

            return m_ascending ? diff : 0 - diff;
        }
    }
}
