/*
 * String and tree helpers: the count of the most frequent character in a string, and a depth-first
 * search for a tree item by Id.
 */
using System;
using System.Collections.Generic;
using MultiBoardAssembly.DocumentPanel.Contracts;

namespace MultiBoardAssembly.DocumentPanel.Helpers
{
    public static class Extensions
    {
        public static int MaxUniqueCharCount(this String text, bool ignoreCase = false)
        {
            // With ignoreCase set, the text is lowercased in the current culture before counting.
            string ccstr = (ignoreCase) ? text.ToLower() : text;

            int[] counts = new int[text.Length];
            char[] chars = new char[text.Length];
            int max = 0, total = 0;

            // Each char is found by a linear scan of the distinct chars seen so far, and its tally
            // is raised; "Hello" gives 2 and an empty string gives 0.
            foreach (char ch in ccstr)
            {
                int charIndex = -1;
                for (int i = 0; i < total; i++)
                {
                    if (chars[i] == ch)
                    {
                        charIndex = i;
                        break;
                    }
                }

                if (charIndex == -1)
                {
                    // add to list
                    charIndex = total;
                    chars[charIndex] = ch;
                    total++;
                }
                var r = counts[charIndex];
                r++;
                if (r > max)
                {
                    max = r;
                }
                counts[charIndex] = r;
            }
            return max;
        }

        public static IAssemblyTreeItemViewModel FindItemById(this IEnumerable<IAssemblyTreeItemViewModel> items,
            Guid id)
        {
            // A null sequence, or a child collection of another element type, yields null.
            if (items == null)
                return null;

            foreach (IAssemblyTreeItemViewModel t in items)
            {
                // Each item is checked before its children, so the first pre-order match wins;
                // children are searched only when ChildrenView's source collection is an
                // IEnumerable<IAssemblyTreeItemViewModel>.
                if (t.Id == id)
                    return t;

                // ReSharper disable once PossibleMultipleEnumeration
                var found = (t.ChildrenView?.SourceCollection as IEnumerable<IAssemblyTreeItemViewModel>)?.FindItemById(id);
                if (found != default(IAssemblyTreeItemViewModel))
                    return found;
            }

            return null;
        }
    }
}
