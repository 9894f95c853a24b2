using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    /// <summary>
    /// Supplier links data type export request. If element schematic is selected, this information is
    /// added to selected element. Otherwise new placed element with Supplier Chain Parts data 
    /// is added to document.
    /// </summary>
    public class SupplierLinksExportRequest : ExportRequestBase
    {
        /// <summary>
        /// Links between manufacturers parts and suppliers parts
        /// </summary>
        public IDictionary<ManufacturerPart, IEnumerable<SupplierPart>> SupplierLinks {
            // Keyed by manufacturer part, so each part appears once with all of its supplier
            // parts.
            get;
            set;
        }

        /// <summary>
        /// If set to <code>true</code>, component parameters will be exported.
        /// Otherwise exporting just supplier links data.
        /// </summary>
        public bool IncludeParameters { get; set; }

	    /// <summary>
	    /// Independent of IncludeParameters; the two flags can be set in any combination.
	    /// </summary>
	    public bool ExportWholeItemToLib { get; set; }
    }
}
