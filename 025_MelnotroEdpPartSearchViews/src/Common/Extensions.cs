using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    public static class ParameterExtensions
    {
        /// <summary>
        /// The parameter names, in the parts' order.
        /// </summary>
        public static IEnumerable<string> Names(this IEnumerable<Parameter> parameters)
        {
            return parameters.Select(parameter => parameter.Name);
        }

        /// <summary>
        /// The value (with its unit) of the first parameter of that name; names compare ignoring
        /// case.
        /// </summary>
        public static bool TryGetValue(this IEnumerable<Parameter> parameters, string name, out string value)
        {
            var parameter = parameters?.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            value = parameter?.Value;
            return parameter != null;
        }
    }

    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Makes the collection hold exactly the given items.
        /// </summary>
        public static void Assign<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            var list = new List<T>(items);
            collection.Clear();
            foreach (var item in list)
            {
                collection.Add(item);
            }
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Adds the items on the dispatcher's thread, the one the collection's views live on.
        /// </summary>
        public static void AddRange<T>(this ObservableCollectionEx<T> collection, IEnumerable<T> items, Dispatcher dispatcher)
        {
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                collection.AddRange(items);
            }
            else
            {
                dispatcher.Invoke(() => collection.AddRange(items));
            }
        }

        /// <summary>
        /// A dictionary of the items; an item whose key is already there is left out.
        /// </summary>
        public static IDictionary<TKey, TValue> ToDictionarySkipDuplicates<TSource, TKey, TValue>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (key != null && !result.ContainsKey(key))
                {
                    result.Add(key, valueSelector(item));
                }
            }
            return result;
        }
    }

    public static class ExpressionExtensions
    {
        /// <summary>
        /// The name of the property or field an expression like x => x.Name reads.
        /// </summary>
        public static string RetrieveMemberName<T, TProperty>(this Expression<Func<T, TProperty>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return (body as MemberExpression)?.Member.Name ?? throw new ArgumentException("The expression must name a member.", nameof(expression));
        }
    }

    public static class WpfExtensions
    {
        /// <summary>
        /// Whether a scrolled view is within threshold of its end.
        /// </summary>
        public static bool IsScrolledToEnd(double extentHeight, double viewportHeight, double verticalOffset, double threshold)
        {
            return verticalOffset + viewportHeight >= extentHeight - threshold;
        }
    }
}
