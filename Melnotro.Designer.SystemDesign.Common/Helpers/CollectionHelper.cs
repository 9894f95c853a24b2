using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Melnotro.Designer.SystemDesign.Helpers
{
    /// <summary>Array and sequence helpers of the System Design editor.</summary>
    public static class CollectionHelper
    {
        public static T[] Empty<T>() => EmptyArray<T>.Value;

        public static IReadOnlyList<T> GetEmptyList<T>() => EmptyArray<T>.Value;

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

        public static bool SequenceEqual<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            if (ReferenceEquals(first, second)) return true;
            if (first == null || second == null) return false;
            return first.SequenceEqual(second);
        }

        public static T[] Concat<T>(T[] first, T[] second) => (first ?? Empty<T>()).Concat(second ?? Empty<T>()).ToArray();

        public static T[] SubArray<T>(this T[] source, int index, int length)
        {
            var result = new T[length];
            Array.Copy(source, index, result, 0, length);
            return result;
        }

        /// <summary>Every item followed by all its descendants (depth first) as given by <paramref name="children"/>.</summary>
        public static IEnumerable<T> RecursiveSelector<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> children)
        {
            foreach (var item in items)
            {
                yield return item;
                foreach (var child in RecursiveSelector(children(item) ?? Enumerable.Empty<T>(), children))
                    yield return child;
            }
        }

        /// <summary>The items sorted with the comparer.</summary>
        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> items, IComparer<T> comparer)
            => items.OrderBy(item => item, comparer);

        public static IEnumerable<T> EnumValues<T>() where T : struct => Enum.GetValues(typeof(T)).Cast<T>();

        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            if (items == null) return;
            foreach (var item in items)
                action(item);
        }

        public static bool InSet<T>(this T value, params T[] set) => set.Contains(value);

        /// <summary>The enum member's [Description], else its name.</summary>
        public static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }

        /// <summary>Ascending numbers as ranges, e.g. 1,2,3,5 gives "1-3,5".</summary>
        public static string GetStringRange(IEnumerable<int> numbers)
        {
            var parts = new List<string>();
            int? start = null, last = null;
            foreach (var n in numbers)
            {
                if (last.HasValue && n == last.Value + 1) { last = n; continue; }
                if (start.HasValue) parts.Add(start == last ? $"{start}" : $"{start}-{last}");
                start = last = n;
            }
            if (start.HasValue) parts.Add(start == last ? $"{start}" : $"{start}-{last}");
            return string.Join(",", parts);
        }

        private static class EmptyArray<T>
        {
            public static readonly T[] Value = new T[0];
        }
    }
}
