/*
 * Export operation kinds: supplier links with or without parameters, parameters, datasheets, and
 * item to library.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
    public enum OperationKind
    {
        ExportSupplierLinks,
        ExportSupplierLinksWithParameters,
        ExportParameters,
        ExportDatasheets,
        ExportItemToLib
    }
}
