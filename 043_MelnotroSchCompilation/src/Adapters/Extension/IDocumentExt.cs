/*
 * Declares three queries for a document's position: an int index and two number strings, one for
 * the document and one for the sheet.
 */
using Melnotro.Sch.Base.Interfaces;
using Melnotro.Sch.Interfaces.Items;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public interface IDocumentExt
    {
        int PhysicalDocumentIndex();
        string PhysicalDocumentNumber();
        string PhysicalSheetNumber();
    }
}
