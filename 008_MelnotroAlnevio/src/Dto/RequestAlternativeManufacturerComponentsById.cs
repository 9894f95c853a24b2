/*
 * Asks for alternatives to one manufacturer component, identified by a long id.
 */
using Melnotro.Alnevio.Attributes;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/4322A156-A806-4538-8D4C-8DE6FD7DE406")]
    public class RequestAlternativeManufacturerComponentsById
    {
        [Category("Required")]
        [Description("Id of manufacturer component.")]
        public long ManufacturerComponentId { get; set; }

        /// <summary>
        /// DefaultValue(20) is only metadata, so a new instance still holds 0 unless Limit is set.
        /// The 0..100 range is not checked here.
        /// </summary>
        [Category("Required")]
        [Description("Max mumber of records to return; in range 0..100.")]
        [DefaultValue(20)]
        public int Limit { get; set; }
    }

    #endregion Request Parameters
}
