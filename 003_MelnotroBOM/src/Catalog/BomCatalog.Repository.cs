using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog
{
    public partial class BomCatalog
    {
        /// <summary>
        /// Brings the items in line with the repository: every design component (and every variation of it)
        /// gets its catalog item, found by unique id and grouping parameters or else created; existing items are
        /// re-imported from the component, and items no component refers to any more are removed.
        /// </summary>
        protected virtual void UpdateFromRepository()
        {
            var usedItemIds = new HashSet<long>();
            foreach (var component in Repository.Components.AllVariants())
            {
                var item = Items.Find(component);
                if (item == null)
                {
                    item = Factory.CreateItem(this, component);
                    Items.Add(item);
                }
                else if (!usedItemIds.Contains(item.Id))
                {
                    item.AsImportable<IBomRepositoryComponent>().ImportFrom(component);
                }
                usedItemIds.Add(item.Id);
            }

            foreach (var item in Items.Where(item => !usedItemIds.Contains(item.Id)).ToList())
            {
                Items.Remove(item);
            }
        }
    }
}
