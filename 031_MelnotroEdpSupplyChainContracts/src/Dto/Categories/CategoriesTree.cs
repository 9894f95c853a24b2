using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Categories
{
    public class CategoriesTree
    {
        /// <summary>
        /// Both collections start empty rather than null, so a tree with no categories can be
        /// enumerated without null checks.
        /// </summary>
        public Dictionary<int, CategoriesTreeItem> Items { get; set; } = new Dictionary<int, CategoriesTreeItem>();
        public List<CategoriesTreeItem> RootItems { get; set; } = new List<CategoriesTreeItem>();

        /// <summary>
        /// Categories by name, for providers that name their categories rather than number them.
        /// </summary>
        public List<CategoryInfo> Categories { get; set; }
    }
}
