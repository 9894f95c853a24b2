using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
    /// <summary>
    /// Extensions methods for the Transforms namespace.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Transforms the given <paramref name="schema"/> using the collection of transforms.
        /// </summary>
        /// <param name="transforms">The collection of <see cref="IBomSchemaTransform">transforms</see>.</param>
        /// <param name="schema">The schema to be transformed.</param>
        public static void TransformSchema(this IEnumerable<IBomSchemaTransform> transforms, ref IBomSchema schema)
        {
            try
            {
                // The transforms run in order, each one taking the schema returned by the one
                // before it.
                schema = transforms.Aggregate(schema, (s, transform) => transform.TransformSchema(s));
            }
            catch (AggregateException e)
            {
                // Only the first inner exception of a flattened AggregateException is rethrown,
                // and the rest are dropped; its original stack trace is replaced at this point.
                throw e.Flatten().InnerException;
            }
        }

        /// <summary>
        /// Transfroms the BOM components for Schema via transforms.
        /// </summary>
        /// <param name="transforms">The collection of <see cref="IBomComponentTransform">transforms</see>.</param>
        /// <param name="schema">The schema to be transformed.</param>
        /// <param name="applyToComponent">A predicate used to determine whether to apply the transforms to a component being iterated in the current schema or not.</param>
        public static void TransformComponents(this IEnumerable<IBomComponentTransform> transforms, IBomSchema schema, Predicate<IBomComponent> applyToComponent)
        {
            // We ToList the transforms to avoid reevaluating it on every iteration
            var transformList = transforms.ToList();
            // The count is read on every pass, and items are replaced in place rather than added
            // or removed, so the indexes stay valid throughout.
            for(var i = 0; i < schema.Components.Count; i++)
            {
                var component = schema.Components[i];
                if (applyToComponent(component))
                {
                    // Each transform gets the result of the previous one for the same component;
                    // components that fail the predicate are left untouched.
                    schema.Components[i] = transformList.Aggregate(component, (c, transform) => transform.TransformComponent(c));
                }
            }
        }
    } // Extensions;
}
