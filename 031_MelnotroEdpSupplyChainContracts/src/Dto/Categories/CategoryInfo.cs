using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Categories
{
    /// <summary>
    /// Category of a part by name; the id is the provider's.
    /// </summary>
    public class CategoryInfo
    {
        public string Id { get; set; }

        public string Name { get; }

        public IList<CategoryInfo> ChildCategories { get; set; }

        public CategoryInfo(string name)
        {
            Name = name;
        }
    }
}
