/*
 * A manufacturer component with an added nullable Confidence value, used in responses.
 */
namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class AlternativeManufacturerComponent : ManufacturerComponent
    {
        public double? Confidence { get; set; }
    }

    #endregion Response Data
}
