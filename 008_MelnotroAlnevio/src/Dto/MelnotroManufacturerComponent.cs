using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    /// <summary>
    /// Manufacturer component detail together with the Melnotro ids it is linked to.
    /// </summary>
    public class MelnotroManufacturerComponent : ManufacturerComponentDetail
    {
        public List<string> MelnotroIds { get; set; }

        /// <summary>
        /// Nullable; null means the count was not supplied.
        /// </summary>
        public int? SKUCount { get; set; }
    }

    #endregion Response Data
}
