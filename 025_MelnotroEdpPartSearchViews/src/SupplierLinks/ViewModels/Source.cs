namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    /// <summary>
    /// Where a supplier offer shown in the links editor comes from.
    /// </summary>
    public enum Source
    {
        Unknown,
        Service,
        Database
    }
}
