/*
 * Part number lookup with Start and Limit paging and an ExtraInfo flag, but no include list.
 * NormalizedTechnicalDetail, defined below, holds one parameter's name, unit and values.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;
namespace Melnotro.Alnevio.Dto
{
    [Route("/0088AA42-5DF6-45E1-A5A0-1B22CF104181")]
    public class RequestManufacturerComponentsByPartNumberForMelnotro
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

        [Category("Optional")]
        [Description("Include Technical details in result.")]
        [DefaultValue(false)]
        public bool ExtraInfo { get; set; }
        #region Result

        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// The description allows up to 1000 records, more than the 0..100 of
        /// RequestManufacturerComponentsByPartNumber. The default of 5 is only metadata.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,1000]")]
        [DefaultValue(5)]
        public int Limit { get; set; }
        #endregion Result
    }

    /// <summary>
    /// One technical parameter. ParameterValue is a list, so one name and unit can carry several
    /// values.
    /// </summary>
    public class NormalizedTechnicalDetail
    {
        public string ParameterName { get; set; }
        public string ParameterUnit { get; set; }
        public List<string> ParameterValue { get; set; }
    }
}
