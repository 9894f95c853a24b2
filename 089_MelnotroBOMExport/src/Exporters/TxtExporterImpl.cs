/*
 * Tab-separated text export that writes values without any escaping.
 */
namespace Melnotro.BOM.Export.Exporters
{
    internal sealed class TxtExporterImpl : BaseTextExporterImpl
    {
        public TxtExporterImpl()
            : base("\t")
        {
        }
    }
}
