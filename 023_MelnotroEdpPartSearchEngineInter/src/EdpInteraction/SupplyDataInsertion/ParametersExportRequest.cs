using System.Collections.Generic;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    /// <summary>
    /// Parameters data type export request. If element schematic is selected, this information is
    /// added to selected element. Otherwise new placed element with component data is added to document.
    /// </summary>
    public class ParametersExportRequest : ExportRequestBase
    {
        /// <summary>
        /// Parameter names mapped to string values; as dictionary keys, each name can appear only
        /// once.
        /// </summary>
        public IDictionary<string, string> Parameters { get; set; }
    }
}
