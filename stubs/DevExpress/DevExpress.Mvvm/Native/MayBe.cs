// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.Native): null-propagating and sequence helpers.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static class MayBe
    {
        public static TResult With<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator)
            where TInput : class where TResult : class
            => o == null ? null : evaluator(o);
    }

    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }

        public static IEnumerable<T> Yield<T>(this T singleElement)
        {
            yield return singleElement;
        }
    }
}
