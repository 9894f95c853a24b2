using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Melnotro.BOM
{
    public static class EnumExtensions
    {
        /// <summary>The values of the enumeration but its default (zero) one.</summary>
        public static IEnumerable<T> GetValuesExceptDefault<T>() where T : struct
        {
            return System.Linq.Enumerable.Where(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<T>(Enum.GetValues(typeof(T)))), v => !EqualityComparer<T>.Default.Equals(v, default(T)));
        }
    }

    public static class CommonExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>The value, or the alternative when the value is such as the predicate tells.</summary>
        public static T OrIf<T>(this T value, Func<T, bool> predicate, T alternative)
        {
            return predicate(value) ? alternative : value;
        }

        public static bool IsDigitOrDot(this char c)
        {
            return char.IsDigit(c) || c == '.';
        }

        /// <summary>
        /// The expression converted to <paramref name="type"/>: unchanged when it already has that type, otherwise
        /// converted at run time (values that do not convert become the type's default).
        /// </summary>
        public static Expression EnsureType(this Expression expression, Type type)
        {
            if (expression.Type == type)
                return expression;
            var convert = typeof(TypeHelper).GetMethod(nameof(TypeHelper.ConvertTo)).MakeGenericMethod(type);
            return Expression.Call(convert, Expression.Convert(expression, typeof(object)));
        }

        public static Expression EnsureType<T>(this Expression expression)
        {
            return expression.EnsureType(typeof(T));
        }

        private static readonly HashSet<Type> NumericTypes = new HashSet<Type>
        {
            typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
        };

        /// <summary>
        /// The type itself when it is numeric, otherwise double (text is compared as a number).
        /// </summary>
        public static Type ToNumericType(this Type type)
        {
            return NumericTypes.Contains(type) ? type : typeof(double);
        }
    }
}
