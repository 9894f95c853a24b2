/*
 * Batch lookup keyed by supplier name and supplier part number. It has an exact-match flag,
 * include terms, a limit per query item and a metadata string.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{

    [Route("/81A39EE9-F1D6-4EC0-BDFE-125D59D5CDC9")]
    public class RequestMultipleSupplierComponentsByPartNumberForMelnotro
    {
        /// <summary>
        /// Starts QueryItems as an empty list, so callers can add items without a null check.
        /// </summary>
        public RequestMultipleSupplierComponentsByPartNumberForMelnotro()
        {
            QueryItems = new List<ManufacturerComponentBySupplierPartNumberQueryItem>();
        }

        [Category("Required")]
        [Description("Query item list.")]
        public List<ManufacturerComponentBySupplierPartNumberQueryItem> QueryItems { get; set; }
        [Category("Optional")]
        [Description("Exact match.")]
        [DefaultValue(false)]
        public bool ExactMatch { get; set; }

        [Category("Optional")]
        [Description("Pre-defined terms to request extension data of component.")]
        public List<string> Include { get; set; }

        #region Result
        /// <summary>
        /// Per its description, Limit caps results for each query item, in the range 1..1000. The
        /// default of 5 is only metadata, so a new instance holds 0.
        /// </summary>
        [Category("Required")]
        [Description("Max number of results of each query item; in range 1..1000.")]
        [DefaultValue(5)]
        public int Limit { get; set; }

        public string Metadata { get; set; }
        #endregion Result

    }
}
