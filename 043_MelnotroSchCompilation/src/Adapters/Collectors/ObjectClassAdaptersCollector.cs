/*
 * Base for the class collectors. It parses comma-separated class name values from parameters and
 * sorts finished lists of class adapters by name.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public abstract class ObjectClassAdaptersCollector
    {
        /// <summary>
        /// Splits on commas, trims each part and drops empty parts. Exact duplicates are removed,
        /// so " A, B,,A " gives A and B, while "a" and "A" are kept apart. Null gives an empty set.
        /// The result is a HashSet, so its order is not guaranteed.
        /// </summary>
        protected IEnumerable<string> CreateClassNameList(string classNames)
        {
            if (classNames == null)
            {
                return new HashSet<string>();
            }

            var classNameList = new HashSet<string>();
            var classNameListRaw = classNames.Split(',');
            foreach (var className in classNameListRaw)
            {
                var trimmedClassName = className.Trim();
                if (!string.IsNullOrEmpty(trimmedClassName))
                {
                    classNameList.Add(trimmedClassName);
                }
            }

            return classNameList;
        }

        protected void SortObjectClassAdapters<T>(List<T> objectClassAdapters) where T : ObjectClassAdapter
        {
            // Sorts the list in place by DM_Name, using the shared comparer instance.
            objectClassAdapters.Sort((objClass1, objClass2) =>
                AlphaNumericComparatorFast.Instance.Compare(objClass1.DM_Name(), objClass2.DM_Name()));
        }
    }
}
