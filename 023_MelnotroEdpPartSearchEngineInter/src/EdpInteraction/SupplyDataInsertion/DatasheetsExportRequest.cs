using System.Collections.Generic;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    /// <summary>
    /// Datasheets exporting request. If element schematic is selected, this information is
    /// added to selected element. Otherwise new placed element with component data is added to document.
    /// </summary>
    public class DatasheetsExportRequest : ExportRequestBase
    {
        /// <summary>
        /// List of datasheet URLs.
        /// </summary>
        public IEnumerable<string> DatasheetUrls { get; set; }
    }
}
