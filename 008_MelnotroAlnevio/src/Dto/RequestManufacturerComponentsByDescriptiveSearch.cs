/*
 * Keyword search over manufacturer components, paged by Start and Limit.
 */
using Melnotro.Alnevio.Attributes;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/65E70374-793C-4BA4-B87D-008474FCD3E9")]
    public class RequestManufacturerComponentsByDescriptiveSearch
    {
        /// <summary>
        /// Matches the 0..100 range in Limit's description, but nothing in this class clamps Limit
        /// to it.
        /// </summary>
        public const int MaxLimit = 100;

        [Category("Required")]
        [Description("Search key words.")]
        public string Description { get; set; }

        /// <summary>
        /// The DefaultValue attributes here are metadata only. A new instance has Limit and Start
        /// at 0 until they are set.
        /// </summary>
        [Category("Required")]
        [Description("Max mumber of records to return; in range 0..100.")]
        [DefaultValue(20)]
        public int Limit { get; set; }

        /// <summary>
        /// Starting position to query ... pagination
        /// </summary>
        [Category("Optional")]
        [Description("Start search position")]
        [DefaultValue(0)]
        public int Start { get; set; }
    }

    #endregion Request Parameters
}
