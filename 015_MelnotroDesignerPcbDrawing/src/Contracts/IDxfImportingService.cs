/*
 * Contract for importing a DXF file into a drawing document, optionally silently.
 */
namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public interface IDxfImportingService
    {
        void ImportFromFile(string dxfFileName, DrawingDocument document, bool silent);
    }
}
