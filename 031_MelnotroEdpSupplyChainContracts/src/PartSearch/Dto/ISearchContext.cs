namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto
{
    /// <summary>
    /// State a paged search keeps between pages; the part manager that made it reads it back.
    /// </summary>
    public interface ISearchContext
    {
    }
}
