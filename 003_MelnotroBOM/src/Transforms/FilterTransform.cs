using System;
using System.Linq;
using Melnotro.BOM.Schema;
using Melnotro.BOM.ExpressionEvaluator;
using Melnotro.BOM.Filtering;

namespace Melnotro.BOM.Transforms
{
    /// <summary>
    /// Represents a schema transform that filters out components by using a filter string as a predicate.
    /// </summary>
    public sealed class FilterTransform: IBomSchemaTransform
    {
        private readonly Func<object, object> filterFunc;

        /// <summary>
        /// Creates a new instance of the <see cref="FilterTransform"/> class using the given <paramref name="filterString"/>.
        /// </summary>
        /// <param name="filterString">The predicate expression string that serves as the filter.</param>
        /// <remarks>
        /// If <see cref="filterString"/> is null or empty no filtering will be performed (i.e. the same schema will always be returned).
        /// </remarks>
        FilterTransform(string filterString)
        {
            var expression = ConvertFilter.FromStringToExpression(filterString);
            // When no expression is produced, filterFunc stays null and the transform then returns
            // the input schema unchanged.
            if (expression == null)
            {
                return;
            }

            var evaluator = new BomFilterEvaluator();
            filterFunc = evaluator.Compile(expression);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="FilterTransform"/> class.
        /// </summary>
        /// <param name="filterString">The predicate expression string that serves as the filter.</param>
        /// <remarks>
        /// If <see cref="filterString"/> is null or empty no filtering will be performed (i.e. the same schema will always be returned).
        /// </remarks>
        public static IBomSchemaTransform Filter(string filterString)
        {
            return new FilterTransform(filterString);
        }

        /// <summary>
        /// Transforms the given <paramref name="schema"/> by filtering out components using the filter string.
        /// </summary>
        /// <param name="schema">The schema to apply filtering to.</param>
        /// <returns>A Schema derived from <paramref name="schema"/> with some components removed.</returns>
        public IBomSchema TransformSchema(IBomSchema schema)
        {
            if (filterFunc == null)
            {
                return schema;
            }

            var filteredSchema = BomSchema.Factory.CreateSchema(schema);
            
            filteredSchema.AssignComponents(schema.Components.Where(IsMatchFilter));
            return filteredSchema;
        }

        private bool IsMatchFilter(IBomComponent component)
        {
            // The compiled filter must return a boolean; any other result type makes this cast
            // throw for that component.
            return (bool)filterFunc(component);
        }
    } // FilterTransform;
}
