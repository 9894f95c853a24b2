using Melnotro.BOM;
using Melnotro.BOM.Export;
using Xunit;

namespace Bom.Tests
{
    public class ExportTests
    {
        [Fact]
        public void Report_modes_map_to_exporter_names_and_a_mode_without_exporter_is_an_error()
        {
            Assert.Equal(ExporterName.Txt, BomReportMode.TabText.ToExporterName());
            Assert.Equal(ExporterName.Html, BomReportMode.Html.ToExporterName());

            var error = Assert.Throws<BomException>(() => BomReportMode.Project.ToExporterName());
            Assert.Equal("Unknown report mode: Project.", error.Message);
        }
    }
}
