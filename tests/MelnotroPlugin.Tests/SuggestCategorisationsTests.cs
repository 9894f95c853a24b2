using System.IO;
using System.Linq;
using Xunit;

// The host stand-in runs the extension's windows in the test process, one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelnotroPlugin.Tests
{
    public partial class OpenDftAssistantTests
    {
        /// <summary>
        /// The dialog lists the devices that need categorising and that the library suggests a definition for, under
        /// its column headers (the configuration column is hidden for passive suggestions).
        /// </summary>
        [Fact]
        public void SuggestCategorisations_shows_its_column_headers_and_the_panel_stays()
        {
            WriteProject(
                "[J1]\nPin.1=TDI\nPin.2=TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n" +
                "[U1]\nMELMELIA=cpld.bsd\nPin.1=TDI,Input\nPin.2=TDO,Output\nPin.3=TMS,Input\nPin.4=TCK,Input\nPin.5=GND,Power\n" +
                "[R1]\nComment=10k\nPin.1=TMS\nPin.2=VCC\n[R2]\nComment=10k\nPin.1=TCK\nPin.2=GND\n");

            var output = new StringWriter();
            string dialogTitle = null, columns = null;
            bool panelAfterDialog = false;
            int exitCode = RunAssistant(output,
                dialog =>
                {
                    // OK is enabled once the suggestions are made.
                    if (dialog.GetType().Name == "SuggestCategorisationDialog" && Find(dialog, "m_buttonOK").Enabled)
                    {
                        dialogTitle = dialog.Text;
                        var grid = (SourceGrid.Grid)Find(dialog, "m_grid");
                        columns = string.Join(", ", grid.Columns.Where(c => c.Visible).Select(c => ((SourceGrid.Cells.Cell)grid[0, c.Index]).DisplayText));
                        dialog.Close();
                    }
                },
                panel => Press(panel, "m_btnGenerate"),
                panel => Press(panel, "m_buttonSuggest"),
                panel => panelAfterDialog = dialogTitle != null && panel.Visible);

            Assert.Equal("Suggested Categorisation (Passive)", dialogTitle);
            Assert.Equal("Reference, Assign As, Definition, Assign", columns);
            Assert.True(panelAfterDialog, output.ToString());
            Assert.Equal(0, exitCode);
        }
    }
}
