/*
 * Comma-separated text export that doubles embedded double quotes, e.g. a"b becomes a""b, leaving
 * null and quote-free values unchanged.
 */
namespace Melnotro.BOM.Export.Exporters
{
    internal sealed class CsvExporterImpl : BaseTextExporterImpl
    {
        public CsvExporterImpl()
            : base(",")
        {
        }

        protected override string EscapeValue(string value)
        {
            if (value == null)
                return base.EscapeValue(value);

            return value.Contains("\"") ? value.Replace("\"", "\"\"") : base.EscapeValue(value);
        }
    }
}
