/*
 * Extension helpers for the server UI. They walk and search the WPF visual tree, keep a DevExpress
 * grid's horizontal scroll offset, do small list, set and dictionary jobs, and build message text.
 * The tree walkers are lazy iterators, so nothing is visited until the caller enumerates.
 * FindNearestVisualSibling combines VisualParentsAscending with the private VisualChildrenFlatten.
 * The scroll helpers always read and write the first ScrollViewer found depth-first under the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using Melnotro.BOM;
using TryFinally = Melnotro.Controls.Wpf.TryFinally;
using RT_Workspace;

namespace Melnotro.ActiveBOM.Server.Common
{
    public static class Extensions
    {
        public static IEnumerable<object> GetVisibleRows(this GridControl grid)
        {
            // Only visible indices below VisibleRowCount are walked, and each index is mapped to a
            // row handle before its row object is fetched.
            for (int i = 0; i < grid.VisibleRowCount; i++)
            {
                int rowhandle = grid.GetRowHandleByVisibleIndex(i);
                yield return grid.GetRow(rowhandle);
            }
        }

        /// <summary>
        /// Walks depth-first, pre-order: each matching child is yielded before its own descendants.
        /// With recursively false, only direct visual children are checked, and a null parent
        /// yields nothing.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject parent, bool recursively = true) where T : DependencyObject
        {
            if (parent == null) yield break;

            (parent as FrameworkElement)?.ApplyTemplate();

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount;i++)
            // Can't use foreach, since Enumeration has been changes during underlying method call GetTemplateChild?.ApplyTemplate();
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T) yield return (T)child;

                if (!recursively) continue;

                // This recursive call uses the default recursively = true. It is reached only when
                // recursion was requested.
                foreach (var subchild in child.ChildrenOfType<T>()) yield return subchild;
            }
        }

        /// <summary>
        /// Returns visual-parents in order of increased distance.
        /// </summary>
        public static IEnumerable<DependencyObject> VisualParentsAscending(this DependencyObject dependencyObject)
        {
            var parent = dependencyObject;
            while (true)
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) break;
                yield return parent;
            }
        }

        /// <summary>
        /// Searches outward from o. For each ancestor in turn, up to commonParentGrantnessLimit + 1
        /// of them, it scans that ancestor's descendants and returns the first one the selector
        /// accepts, or null if none does. Example: a limit of 0 searches only under the direct
        /// parent.
        /// </summary>
        public static DependencyObject FindNearestVisualSibling(this DependencyObject o, Func<DependencyObject, bool> selector, int commonParentGrantnessLimit)
        {
            // This set is shared by all ancestor scans. It seeds with o so the starting element is
            // never returned, and nodes already scanned under a nearer ancestor are not tested
            // again.
            var tested = new HashSet<DependencyObject> { o };
            var parents = o.VisualParentsAscending().Take(commonParentGrantnessLimit + 1);
            foreach (var parent in parents)
            {
                var result = parent.VisualChildrenFlatten(tested).FirstOrDefault(selector);
                if (result != null) return result;
            }

            return null;
        }

        /// <summary>
        /// Returns collection of itself and its children in Breadth-first order. Returned object may contain duplicates.
        /// </summary>
        static IEnumerable<DependencyObject> VisualChildrenFlatten(this DependencyObject o, HashSet<DependencyObject> tested = null)
        {
            // Yields the direct children first, then each child's descendants in turn. The
            // recursive call gets no set, so filtering against tested happens only at this level.
            var toExpand = new List<DependencyObject>();
            foreach (var child in o.VisualChildren(false))
            {
                if (tested != null && tested.Contains(child)) continue;
                yield return child;
                tested?.Add(child);
                toExpand.Add(child);
            }
            foreach (var child in toExpand)
            {
                foreach (var grandChild in child.VisualChildrenFlatten())
                {
                    if (tested != null && tested.Contains(grandChild)) continue;
                    yield return grandChild;
                    tested?.Add(grandChild);
                }
            }
        }

        /// <summary>
        /// Calls Equals on each stored element, so the list must hold no nulls. Returns the first
        /// matching index, or -1 if there is none.
        /// </summary>
        public static int IndexOf<T>(this IReadOnlyList<T> list, T item)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Equals(item)) return i;
            }

            return -1;
        }

        /// <summary>
        /// A null anchor puts the item at the front. An anchor that isn't found appends the item at
        /// the end. Otherwise the item goes right after the anchor's first occurrence. Example: [a,
        /// b, c] with anchor b gives [a, b, x, c], and with anchor z gives [a, b, c, x].
        /// </summary>
        public static void InsertAfter<T>(this List<T> list, T item, T insertAfter)
        {
            int index;
            if (insertAfter == null)
            {
                index = 0;
            }
            else
            {
                // This call resolves to the List<T>.IndexOf instance method, not to the
                // IReadOnlyList extension above.
                index = list.IndexOf(insertAfter);
                if (index < 0)
                    index = list.Count;
                else
                    index++;
            }

            list.Insert(index, item);
        }

        public static IEnumerable<T> ItemsOrEmpty<TKey, T>(this ILookup<TKey, T> lookup, TKey key)
        {
            if (lookup.Contains(key))
                return lookup[key];
            return Enumerable.Empty<T>();
        }

        public static IEnumerable<IDocument> LogicalDocuments(this IProject project, string documentKind = null)
        {
            // The count is read when this method is called. Documents are fetched by index, from 0
            // to count - 1, as the caller enumerates.
            var documents = Enumerable.Range(0, project.DM_LogicalDocumentCount()).Select(project.DM_LogicalDocuments);
            // When documentKind is given, a document is kept only if its DM_DocumentKind() equals
            // it as an exact string.
            return documentKind == null ? documents : documents.Where(d => d.DM_DocumentKind() == documentKind);
        }

        public static bool IsValidUrl(this string url)
        {
            Uri uriResult;
            // Returns true only for absolute URIs with an http or https scheme. Relative paths,
            // other schemes and null give false.
            return Uri.TryCreate(url, UriKind.Absolute, out uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }

        public static object SaveHorizontalscrollPosition(this GridControl grid)
        {
            // Returns the offset as a boxed double, or null when no ScrollViewer exists yet.
            // RestoreHorizontalscrollPosition expects exactly this object.
            return grid.ChildrenOfType<ScrollViewer>().FirstOrDefault()?.HorizontalOffset;
        }

        public static void RestoreHorizontalscrollPosition(this GridControl grid, object savedPositionState)
        {
            // Null means nothing was saved, so the current offset is left as it is.
            if (savedPositionState == null) return;
            grid.ChildrenOfType<ScrollViewer>().FirstOrDefault()?.ScrollToHorizontalOffset((double)savedPositionState);
        }

        public static IDisposable PreservingHorizontalScrollPosition(this GridControl grid)
        {
            // The offset is captured here, at call time. The restore runs as TryFinally's second
            // delegate, and the first delegate does nothing.
            var state = grid.SaveHorizontalscrollPosition();
            return new TryFinally(
                () => { },
                () => grid.RestoreHorizontalscrollPosition(state)
            );
        }
        
        public static string FormatAsBulletList(this IEnumerable<string> strings, string indent = "", int maxLines = -1)
        {
            // A negative maxLines means no limit. Example: items a, b, c with maxLines 2 give "•
            // a", "• b", then "  ...".
            if (maxLines < 0) maxLines = int.MaxValue;
            int lines = 0;
            bool hasRemaining = false;
            var builder = new StringBuilder();
            foreach (string s in strings)
            {
                if (lines >= maxLines)
                {
                    hasRemaining = true;
                    break;
                }
                builder.AppendLine(indent + "• " + s);
                lines++;
            }
            if (hasRemaining) builder.AppendLine(indent + "  ...");
            // Strips only the final newline left by AppendLine, using the string TrimEnd overload
            // defined below.
            return builder.ToString().TrimEnd(Environment.NewLine);
        }

        public static string JoinLines(this IEnumerable<string> strings)
        {
            // Joins with a bare "\n", not Environment.NewLine.
            return string.Join("\n", strings);
        }

        public static string Join(this IEnumerable<string> strings, string separator)
        {
            return string.Join(separator, strings);
        }

        public static string TrimEnd(this string input, string suffixToRemove)
        {
            // Removes a single trailing occurrence only. A null input or null suffix returns the
            // input unchanged.
            if (input != null && suffixToRemove != null && input.EndsWith(suffixToRemove))
            {
                return input.Substring(0, input.Length - suffixToRemove.Length);
            }

            return input;
        }

        public static T IfSingleOnly<T>(this IEnumerable<T> enumerable)
        {
            // Reads at most two elements. The result is the element when there is exactly one, and
            // default(T) for an empty sequence or for two or more, so the caller can't tell those
            // two cases apart.
            using (IEnumerator<T> e = enumerable.GetEnumerator())
            {
                if (!e.MoveNext()) return default(T);

                T resultCandidate = e.Current;
                // Single element
                if (!e.MoveNext()) return resultCandidate;
            }

            return default(T);
        }

        /// <summary>
        /// Returns an user-readable version of differentParamsPairs
        /// </summary>
        public static string ToDisplayString(this IEnumerable<KeyValuePair<string, IEnumerable<string>>> differentParamsPairs, int maxItemCount = 5)
        {
            // maxItemCount caps both the number of parameters listed and the values shown per
            // parameter, and zero or less means no limit. Example with the default 5: seven
            // parameters give five lines, then "More available...". A parameter with eight values
            // shows its first five followed by ", ...". The result keeps its trailing newline.
            if (maxItemCount <= 0) maxItemCount = int.MaxValue; 
            var result = new StringBuilder();
            int itemCount = 0;
            foreach (var pair in differentParamsPairs)
            {
                if (((++itemCount) > maxItemCount))
                {
                    result.AppendLine("More available...");
                    break;
                }
            
                var parameterName = pair.Key;
                // Each value sequence is enumerated twice, once by Count and once by Join.
                var valuesString = pair.Value.Count() > maxItemCount ? string.Join(", ", pair.Value.Take(maxItemCount)) + ", ..." : string.Join(", ", pair.Value);

                result.AppendLine("Parameter " + parameterName + " has different values: " + valuesString);
            }

            return result.ToString();
        }

        public static TData EnsureGet<TKey, TData>(this Dictionary<TKey, TData> dictionary, 
                                            TKey key,
                                            Func<TKey, TData> createData)
        {
            TData result;
            // createData runs only when the key is missing, and its result is stored, so later
            // calls return that same instance.
            if (!dictionary.TryGetValue(key, out result))
            {
                result = createData(key);
                dictionary.Add(key, result);
            }
            return result;
        }

        public static bool Strictly(this bool? nullable, bool exactValue)
        {
            // A null value matches neither true nor false.
            return nullable.HasValue && nullable.Value == exactValue;
        }

        public static HashSet<T> DistinctToSet<T>(this IEnumerable<T> enumerable)
        {
            return new HashSet<T>(enumerable.Distinct());
        }

        /// <summary>
        /// Sorts the elements of a sequence by key values in ascending order.
        /// </summary>
        public static void SortBy<T>(this IList<T> list, Func<T, IComparable> keySelector)
        {
            // OrderBy is stable, so items with equal keys keep their order. The sorted copy is
            // built in full before Assign writes it back to list.
            var sorted = list.OrderBy(keySelector).ToList();
            list.Assign(sorted);
        }

        public static IEnumerable<T> PeakWhileNotEmpty<T>(this HashSet<T> hashSet)
        {
            // Drains the set as the caller iterates. Each item is removed just before it is
            // yielded, items added meanwhile are picked up too, and stopping early leaves the rest
            // in the set.
            while (hashSet.Count > 0)
            {
                var item = hashSet.First();
                hashSet.Remove(item); // O(1)
                yield return item;
            }
        }

        /// <summary>
        /// Returns the first result if at least one property has an error. Otherwise returns null.
        /// </summary>
        public static string FirstErrorOf(this IDataErrorInfo errorInfo, params string[] properties)
        {
            // Properties are checked in the given order. A null or empty string counts as no
            // error.
            foreach (var property in properties)
            {
                var result = errorInfo[property];
                if (!string.IsNullOrEmpty(result)) return result;
            }

            return null;
        }
    }
}
