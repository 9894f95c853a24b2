/*
 * A component category with an id and name. The nullable ParentCategoryId can link it to a parent
 * category.
 */
namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class ComponentCategory
    {
        public int CategoryId { get; set; }

        public string CategoryName { get; set; }

        public int? ParentCategoryId { get; set; }
    }

    #endregion Response Data
}
