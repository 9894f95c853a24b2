using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Melnotro.Infrastructure.Helpers
{
    /// <summary>Property paths to and from member expressions.</summary>
    public static class ExpressionHelper
    {
        /// <summary>The dotted path of a member chain, e.g. () => LogicalObject.Designator gives "LogicalObject.Designator".</summary>
        public static string GetFullPropertyName<T>(Expression<Func<T>> property)
        {
            var names = new List<string>();
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            var member = body as MemberExpression;
            // The chain ends at the captured object (this or a closure), which is not part of the path.
            while (member != null && !(member.Expression is ConstantExpression))
            {
                names.Insert(0, member.Member.Name);
                member = member.Expression as MemberExpression;
            }
            return string.Join(".", names);
        }

        /// <summary>A member expression reading the dotted <paramref name="path"/> from a <typeparamref name="TSource"/>.</summary>
        public static Expression<Func<TSource, TResult>> ToExpression<TSource, TResult>(string path, TSource source)
        {
            var type = source != null ? source.GetType() : typeof(TSource);
            var parameter = Expression.Parameter(typeof(TSource), "source");
            Expression body = type == typeof(TSource) ? parameter : Expression.Convert(parameter, type);
            foreach (var name in path.Split('.'))
                body = Expression.PropertyOrField(body, name);
            if (body.Type != typeof(TResult))
                body = Expression.Convert(body, typeof(TResult));
            return Expression.Lambda<Func<TSource, TResult>>(body, parameter);
        }
    }
}
