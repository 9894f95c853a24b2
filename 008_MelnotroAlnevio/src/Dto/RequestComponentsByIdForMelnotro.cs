/*
 * Fetches manufacturer components by a list of long ids. It also takes an exact-match flag, a list
 * of include terms and a metadata string.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    [Route("/FD8C84CC-42E2-46F5-B8CC-2BFABFC0FE4D")]
    public class RequestComponentsByIdForMelnotro
    {
        #region Parameter

        [Category("Required")]
        [Description("List of Id manufacturer component.")]
        public List<long> ManufacturerComponentIds { get; set; }

        public bool ExactMatch { get; set; }

        public List<string> Include { get; set; }

        #region Response

        /// <summary>
        /// Despite the Response region, this is a settable property on the request, like the
        /// others.
        /// </summary>
        public string Metadata { get; set; }

        #endregion

        #endregion
    }
}
