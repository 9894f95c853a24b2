using System.Linq;
using System.Collections.Generic;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
    /// <summary>
    /// Represents a schema transform that removes duplicates from the component collection of the schema and 
    /// combines duplicate components into a <see cref="IBomComponentGroup">component group</see>.
    /// </summary>
    public sealed class GroupTransform: IBomSchemaTransform
    {
        private readonly IEqualityComparer<IBomComponent> equalityComparer;

        GroupTransform(IEqualityComparer<IBomComponent> equalityComparer)
        {
            this.equalityComparer = equalityComparer;
        }

        /// <summary>Creates an instance of the <see cref="GroupTransform"/> using <see cref="BomComponentEqualityComparer.CatalogItem"/> as the equality comparer for group determination.</summary>
        /// <remarks>Components that reference the same catalog item but have possibly different parameters will be combined into a group.</remarks>
        public static IBomSchemaTransform CatalogItem
        {
            get { return new GroupTransform(BomComponentEqualityComparer.CatalogItem); }
        }

        /// <summary>Creates an instance of the <see cref="GroupTransform"/> using <see cref="BomComponentEqualityComparer.CatalogItemWithParameters"/> as the equality comparer for group determination.</summary>
        /// <remarks>Components that reference the same catalog item and the same <paramref name="groupParameters"/> will be combined into a group.</remarks>
        public static IBomSchemaTransform CatalogItemWithParameters(IEnumerable<string> groupParameters)
        {
            return new GroupTransform(BomComponentEqualityComparer.CatalogItemWithParameters(groupParameters));
        }

        /// <summary>Creates an instance of the <see cref="GroupTransform"/> using <see cref="BomComponentEqualityComparer.Parameters"/> as the equality comparer for group determination.</summary>
        /// <remarks>Components that have the same parameters defined by <paramref name="groupParameters"/> will be combined into a group.</remarks>
        public static IBomSchemaTransform Parameters(IEnumerable<string> groupParameters)
        {
            return new GroupTransform(BomComponentEqualityComparer.Parameters(groupParameters));
        }

        /// <summary>
        /// Transfroms the schema by grouping the components using <see cref="equalityComparer"/> as the group determinator.
        /// </summary>
        /// <param name="schema">The schema to be transformed.</param>
        /// <returns>A schema where the <see cref="IBomSchema.Components">components</see> collection is grouped as per component group determination performed using the <see cref="equalityComparer"/>.</returns>
        public IBomSchema TransformSchema(IBomSchema schema)
        {
            // Components that the comparer treats as equal are grouped together; a group of one is
            // kept as the component itself, so no group wrapper is created for it.
            var components = schema.Components.GroupBy(cmp => cmp, (cmp, cmpGroup) =>
                cmpGroup.Take(2).Count() == 1 ? cmpGroup.First() : BomSchema.Factory.CreateGroup(cmp.Schema, cmpGroup), equalityComparer);

            // The result is a new schema built from the input, and the input schema's component
            // list is not changed.
            var grouped = BomSchema.Factory.CreateSchema(schema);
            grouped.AssignComponents(components);
            return grouped;
        }
    } // GroupTransform;
}
