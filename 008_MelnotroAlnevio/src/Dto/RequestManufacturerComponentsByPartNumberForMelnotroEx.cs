/*
 * Extended part number lookup that uses an Include list where the other variants have an ExtraInfo
 * flag. It adds Start and Limit paging and nullable RoHS and in-stock options.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/A8303E5D-F9EE-4598-84C2-C85BBD10B3AE")]
    public class RequestManufacturerComponentsByPartNumberForMelnotroEx
    {
        [Category("Required")]
        [Description("Manufacturer name")]
        public string ManufacturerName { get; set; }

        [Category("Required")]
        [Description("Manufacturer part number")]
        public string ManufacturerPartNumber { get; set; }

        [Category("Optional")]
        [Description("Exact match or partial match")]
        [DefaultValue(false)]
        public bool ExactMatch { get; set; }

        /// <summary>
        /// Includes all technical details defined in Melnotro vault.
        /// WARNING! This request returns both all parameters defined in the Melnotro content vault and all technical parameters contained in Alnevio DB.
        /// </summary>
        [Category("Optional")]
        [Description("Specify extra data to be included in result.")]
        public List<string> Include { get; set; }

        #region Pagination

        /// <summary>
        /// Both DefaultValue attributes in this region are metadata only, so a new instance has
        /// Start and Limit at 0.
        /// </summary>
        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// The stated range is [0,100], narrower than the [0,1000] in the non-Ex Melnotro request,
        /// and it is not checked here.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100]")]
        [DefaultValue(5)]
        public int Limit { get; set; }

        /// <summary>
        /// This and InStock are nullable, so each can be left null rather than set to true or
        /// false.
        /// </summary>
        [Category("Optional")]
        public bool? IsRoHS { get; set; }

        [Category("Optional")]
        public bool? InStock { get; set; }

        #endregion Pagination
    }

    #endregion Request Parameters
}
