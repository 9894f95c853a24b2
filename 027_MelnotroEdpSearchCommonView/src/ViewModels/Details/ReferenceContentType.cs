/*
 * Content kinds of a reference: default, office documents, PDF, or web.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public enum ReferenceContentType
    {
        Default,
        Excel,
        Word,
        Pdf,
        WebReference
    }
}
