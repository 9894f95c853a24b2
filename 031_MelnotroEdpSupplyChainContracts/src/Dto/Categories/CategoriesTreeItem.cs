using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Categories
{
    public class CategoriesTreeItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public IList<CategoriesTreeItem> Children { get; set; }
    }
}
