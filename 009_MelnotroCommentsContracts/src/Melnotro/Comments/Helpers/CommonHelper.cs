using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Comments.Helpers
{
    /// <summary>
    /// Extension helpers shared across the comments code for text comparison and empty checks.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        ///  Compares two specified System.String objects, ignoring their case,
        ///  and returns whether they are equal.
        /// </summary>       
        public static bool SameText(this string str1, string str2)
        {
            return String.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Treats a null sequence the same as an empty one, so callers need no separate null check.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null)
            {
                return true;
            }
            // now handle both ICollection and ICollection<T>
            ICollection nonGenericCollection;
            ICollection<T> genericCollection;
            // A count is read from either collection interface when present, so an ICollection is
            // never enumerated just to test for emptiness.
            if ((nonGenericCollection = enumerable as ICollection) != null)
            {
                return nonGenericCollection.Count == 0;
            }
            if ((genericCollection = enumerable as ICollection<T>) != null)
            {
                return genericCollection.Count == 0;
            }
            // can't get a count without enumerating, so do it the generic way
            return !enumerable.Any();
        }       
    }
}
