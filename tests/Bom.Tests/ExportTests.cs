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

        [Fact]
        public void A_copied_configuration_has_its_own_page_options()
        {
            var manager = new BomExportManager();
            var original = manager.CreateExportConfiguration("bom.xls");
            var copy = manager.CreateExportConfiguration();
            copy.AsCopyable().CopyFrom(original);

            copy.PageOptions.Orientation = Orientation.Landscape;

            Assert.Equal(Orientation.Portrait, original.PageOptions.Orientation);
            Assert.Equal("bom.xls", copy.OutputFile);
        }
    }
}
