/*
 * Lists the two formats that ILayerStackManager.ExportDocument accepts for writing out a stack-up
 * document.
 */
namespace Melnotro.LayerStackManager.DataModel.Documents
{
    public enum DocumentExportFormat
    {
        Csv,
        Simbeor
    }
}
