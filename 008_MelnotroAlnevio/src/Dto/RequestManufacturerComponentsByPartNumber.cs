/*
 * Looks up manufacturer components by manufacturer name and part number. It has flags for exact
 * matching and for including technical details, a result limit, and a list of include terms.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/006F09E5-32A6-4516-A56D-41883DDE9D23")]
    public class RequestManufacturerComponentsByPartNumber
    {
        [Category("Required")]
        [Description("Manufacturer name.")]
        public string ManufacturerName { get; set; }

        [Category("Required")]
        [Description("Manufacturer part number.")]
        public string ManufacturerPartNumber { get; set; }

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
        /// The default of 5 is metadata only, so an instance built in code starts at 0. The 0..100
        /// range is not enforced here.
        /// </summary>
        [Category("Required")]
        [Description("Max mumber of records to return; in range 0..100.")]
        [DefaultValue(5)]
        public int Limit { get; set; }

        /// <summary>
        /// No constructor creates this list, so it stays null unless it is set.
        /// </summary>
        [Category("Optional")]
        [Description("Pre-defined terms to request extension data of component.")]
        public List<string> Include { get; set; }

        #endregion Result
    }

    #endregion Request Parameters
}
