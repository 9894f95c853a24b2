/*
 * Exposes a source's part category tree, fetched either by a blocking call or as a Task.
 */
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public interface IHasPartCategories
    {
        CategoriesTree GetCategories();
        Task<CategoriesTree> GetCategoriesAsync();
    }
}
