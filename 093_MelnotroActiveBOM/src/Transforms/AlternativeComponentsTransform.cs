/*
 * Expands the schema with alternate components and then finishes only those alternates. Each
 * component's catalog alternates are turned into new components and inserted right after it. Then
 * the solutions transform, and designator grouping when it is enabled, are applied with a filter
 * that selects alternates. The order matters because the alternates must exist in the component
 * list before the later pass can reach them.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed class AlternativeComponentsTransform : IBomSchemaTransform
    {
        public static IBomSchemaTransform Default => new AlternativeComponentsTransform();

        private AlternativeComponentsTransform()
        {
        }

        public IBomSchema TransformSchema(IBomSchema schema)
        {
            // Insertion must come first, since the transform pass below only selects components
            // that are already alternates.
            AddAlternativeComponents(schema);
            TransformAlternativeComponents(schema);
            return schema;
        }

        private void AddAlternativeComponents(IBomSchema schema)
        {
            // The index is advanced manually, both past the original and past each inserted
            // alternate. Alternates are therefore never themselves expanded, and each one lands
            // directly after its source, e.g. [A, B] with A having alternates A1 and A2 becomes
            // [A, A1, A2, B].
            for(int i = 0; i < schema.Components.Count; )
            {
                IBomComponent c = schema.Components[i++];
                foreach(IBomComponent alt in GetAlternativeComponents(schema, c))
                {
                    schema.Components.Insert(i++, alt);
                }
            }
        }

        private IEnumerable<IBomComponent> GetAlternativeComponents(IBomSchema schema, IBomComponent component)
        {
            // A single component uses its own alternate items. A group uses the union of its
            // members' alternates, gathered in a HashSet so an item shared by several members
            // yields one alternate group, not several.
            IEnumerable<IBomCatalogItem> altItems =
                !component.IsGroup()
                    ? (IEnumerable<IBomCatalogItem>)((IActiveBomCatalogItem)component.CatalogItem).AlternateItems
                    : new HashSet<IBomCatalogItem>(component.AsGroup().Components
                        .SelectMany(cmp => ((IActiveBomCatalogItem)cmp.CatalogItem).AlternateItems));

            List<IBomComponent> result = new List<IBomComponent>();
            foreach(IBomCatalogItem altItem in altItems)
            {
                // For a group, each alternate item produces one alternate group. That group holds
                // one alternative component per original member, all built from the same alternate
                // item.
                IBomComponent alt = !component.IsGroup()
                    ? schema.Factory.CreateAlternativeComponent(schema, altItem, component)
                    : schema.Factory.CreateAlternativeGroup(schema,
                        component.AsGroup().Components.Select(cmp => schema.Factory.CreateAlternativeComponent(schema, altItem, cmp)),
                        component);
                result.Add(alt);
            }
            return result;
        }

        private void TransformAlternativeComponents(IBomSchema schema)
        {
            // Both the cast and the options read assume the schema is managed by an
            // ActiveBomManager.
            ActiveBomManager manager = (ActiveBomManager)schema.Manager;
            IActiveBomManagerOptions options = manager.Options;

            List<IBomComponentTransform> transforms = new List<IBomComponentTransform>
            {
                SolutionsTransform.Manager(manager)
            };
            if(options.DesignatorGrouping != DesignatorGroupingType.Disabled)
            {
                transforms.Add(DesignatorGroupingTransform.GroupingType(options.DesignatorGrouping));
            }

            // The predicate limits both transforms to alternates. Original components are expected
            // to be handled by other steps of the schema pipeline.
            transforms.TransformComponents(schema, c => c.IsAlternate());
        }
    }
}
