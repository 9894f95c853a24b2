/*
 * Describes a unit by id, name and alias. ParentId and Conversion are nullable, so a unit may lack
 * either.
 */
namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class AttributeUnit
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public int? ParentId { get; set; }
        public double? Conversion { get; set; }
    }

    #endregion Response Data
}
