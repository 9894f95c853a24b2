/*
 * Extends the batch part number request with include terms, a metadata string and a nullable
 * filter mode. It repeats the base class route, so both types use one path.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/56C4154B-1E18-49AB-B1D4-544CBBF50986")]
    public class RequestMultipleManufacturerComponentsByPartNumberForMelnotro : RequestMultipleManufacturerComponentsByPartNumber
    {
        [Category("Optional")]
        [Description("Pre-defined terms (prices, stocks, techs, datasheets) to request extension data of component.")]
        public List<string> Include { get; set; }

        public string Metadata { get; set; }

        /// <summary>
        /// Being nullable, null is distinct from every MelnotroFilterMode value, including Layer,
        /// which is the enum's zero value.
        /// </summary>
        public MelnotroFilterMode? FilterMode { get; set; }
    }

    #endregion Request Parameters
}
