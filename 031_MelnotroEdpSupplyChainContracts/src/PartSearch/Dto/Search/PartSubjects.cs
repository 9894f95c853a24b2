namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    /// <summary>
    /// Kind of parts a search is limited to.
    /// </summary>
    public enum PartSubjects
    {
        All = 0,
        Power
    }
}
