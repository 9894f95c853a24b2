using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Document;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM
{
    public sealed partial class ActiveBomManager
    {
        /// <summary>
        /// Rebuilds (or marks for rebuild) the schema. With <paramref name="forceAllConditions"/> the supply
        /// solutions are worked out again too, e.g. after their ranks changed.
        /// </summary>
        public void UpdateSchema(bool deferredUpdate = false, bool forceAllConditions = false)
        {
            if (forceAllConditions)
            {
                lock (prioritySolutionsFactoryLock)
                {
                    prioritySolutionsFactory = null;
                }
            }
            base.UpdateSchema(deferredUpdate);
        }

        /// <summary>
        /// The lines of the BOM: the design components (for the current variant, or for all variants when
        /// multi-variant), followed by the instances of the items that exist only in the BOM document.
        /// </summary>
        protected override IEnumerable<IBomComponent> GetComponents(IBomSchema schema)
        {
            var designComponents = Options.MultiVariant
                ? GetAutoComponentsForAllVariants(schema)
                : GetAutoComponentsForCurrentVariant(schema);
            foreach (var component in designComponents)
            {
                yield return component;
            }

            foreach (var catalogItem in ((IEnumerable<IActiveBomCatalogItem>)Catalog.Items).ToList())
            {
                foreach (var instance in catalogItem.ItemInstances)
                {
                    var component = schema.Factory.CreateComponent(schema, catalogItem, instance.Quantity);
                    instance.AsExportable<IBomParameterDictionary>().ExportTo(component.Parameters);
                    yield return component;
                }
            }
        }

        /// <summary>
        /// Takes the solution ranks and the pinned part choice priorities of the document's items over to the
        /// matching items (same unique id) of this catalog. True when anything was taken over.
        /// </summary>
        private bool ImportRanksFromDocument(IBomDocument document, out uint solutionRanksImported, out uint partChoicePrioritiesImported)
        {
            solutionRanksImported = 0;
            partChoicePrioritiesImported = 0;
            foreach (var documentItem in (IEnumerable<IActiveBomCatalogItem>)document.Catalog.Items)
            {
                var item = Catalog.Items.Find(documentItem.UniqueId, documentItem.ItemType) ?? Catalog.Items.Find(documentItem.UniqueId);
                if (item == null)
                {
                    continue;
                }

                var solutions = item.Solutions.ToList();
                foreach (var documentSolution in documentItem.Solutions.Where(s => s.Rank != 0))
                {
                    var solution = solutions.FirstOrDefault(s => s.Equals(documentSolution));
                    if (solution != null && solution.Rank != documentSolution.Rank)
                    {
                        solution.Rank = documentSolution.Rank;
                        solutionRanksImported++;
                    }
                }

                var partChoices = ((IEnumerable<IActiveBomPartChoice>)item.PartChoices).ToList();
                foreach (var documentPartChoice in ((IEnumerable<IActiveBomPartChoice>)documentItem.PartChoices).Where(p => p.Pinned))
                {
                    var partChoice = partChoices.FirstOrDefault(p => BomPartChoiceEqualityComparer.Default.Equals(p, documentPartChoice));
                    if (partChoice != null && (!partChoice.Pinned || partChoice.Priority != documentPartChoice.Priority))
                    {
                        partChoice.Pinned = true;
                        partChoice.Priority = documentPartChoice.Priority;
                        partChoicePrioritiesImported++;
                    }
                }
            }
            return solutionRanksImported + partChoicePrioritiesImported > 0;
        }
    }
}
