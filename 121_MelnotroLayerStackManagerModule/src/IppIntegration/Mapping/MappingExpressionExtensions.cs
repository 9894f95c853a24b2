/*
 * Extension methods that turn off AutoMapper's automatic member mapping, for every destination
 * member or for those the source doesn't declare, returning the same expression for chaining.
 */
using System;
using System.Linq;
using System.Reflection;
using AutoMapper;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    public static class MappingExpressionExtensions
    {
        public static IMappingExpression<TSource, TDest> IgnoreAll<TSource, TDest>(
            this IMappingExpression<TSource, TDest> expression)
        {
            expression.ForAllMembers(opt => opt.Ignore());
            return expression;
        }

        /// <summary>
        /// Ignores destination's properties that are not in source.
        /// Ignores destination's inherited properties.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllBase<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> expression)
        {
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            const BindingFlags bindingFlagsDeclaredOnly = bindingFlags | BindingFlags.DeclaredOnly;
            var sourceType = typeof(TSource);

            // Properties declared on the destination itself; inherited ones appear in the full
            // list below but not here.
            var declaredOnly = typeof(TDestination).GetProperties(bindingFlagsDeclaredOnly);

            foreach (var property in typeof(TDestination).GetProperties(bindingFlags))
            {
                // Kept only when declared on the destination and a same-named property is declared
                // directly on the source; types aren't compared.
                if (declaredOnly.Contains(property) &&
                    sourceType.GetProperty(property.Name, bindingFlagsDeclaredOnly) != null)
                    continue;

                // Ignored by name, so AutoMapper leaves this destination member untouched during
                // mapping.
                expression.ForMember(property.Name, opt => opt.Ignore());
            }

            return expression;
        }
    }
}
