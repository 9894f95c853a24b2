using System;

namespace MELMELIA.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>Applies the function to the value, so a value can be used within one expression (x.Let(f) is f(x)).</summary>
        public static TResult Let<T, TResult>(this T value, Func<T, TResult> func) => func(value);
    }
}
