/*
 * Batch part number lookup. Many query items share one set of ExactMatch and ExtraInfo flags and a
 * Limit.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    /// <summary>
    /// The same route is used by the ForMelnotro subclass. QueryItems starts out empty rather than
    /// null.
    /// </summary>
    [Route("/56C4154B-1E18-49AB-B1D4-544CBBF50986")]
    public class RequestMultipleManufacturerComponentsByPartNumber
    {
        public RequestMultipleManufacturerComponentsByPartNumber()
        {
            QueryItems = new List<ManufacturerComponentByPartNumberQueryItem>();
        }

        [Category("Required")]
        [Description("Query item list.")]
        public List<ManufacturerComponentByPartNumberQueryItem> QueryItems { get; set; }
        /// <summary>
        /// These flags sit on the request, not on each query item, so one setting covers every item
        /// in QueryItems.
        /// </summary>
        [Category("Optional")]
        [Description("Exact match.")]
        [DefaultValue(false)]
        public bool ExactMatch { get; set; }

        [Category("Optional")]
        [Description("Include Technical details in result.")]
        [DefaultValue(false)]
        public bool ExtraInfo { get; set; }

        #region Result

        /// <summary>
        /// Limit applies to each query item rather than to the whole batch. Unlike the single-item
        /// requests, its stated range starts at 1. The default of 5 is metadata only, so a new
        /// instance holds 0.
        /// </summary>
        [Category("Required")]
        [Description("Max number of results of each query item; in range 1..1000.")]
        [DefaultValue(5)]
        public int Limit { get; set; }
        #endregion Result

    }

    #endregion Request Parameters
}
