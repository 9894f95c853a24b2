/*
 * Compares strings for equality ignoring case by ordinal rules; its hash folds case before mixing,
 * so "a" and "A" get the same hash.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.Serialization
{
    class FastOrdinalIgnoreCaseComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            const int HASH_SEED = 5381;
            const int CASE_MASK = ~(1 << 5);

            int hash = HASH_SEED;

            for (int i = 0; i < obj.Length; i++)
            {
                int c = obj[i];
                if (c >= 97 && c <= 122) c &= CASE_MASK;
                else if (c > 127) c = char.ToUpperInvariant((char)c);
                // Multiplies by 33 and XORs in the folded char, so "a" or "A" gives 5381*33 ^ 65 =
                // 177636.
                hash = ((hash << 5) + hash) ^ c;
            }

            return hash;
        }
    }
}
