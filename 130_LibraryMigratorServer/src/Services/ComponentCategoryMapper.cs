/*
 * Translates between component category names and type names. Only the placeholder differs: the
 * category "Uncategorized" corresponds to the type "None", and every other value passes through
 * unchanged in both directions.
 */
using LibraryMigrator.Contracts;

namespace LibraryMigrator.Server.Services
{
    static class ComponentCategoryMapper
    {
        #region Public methods

        public static string TypeFromCategory(string category)
        {
            // This is an exact string comparison, while CategoryFromType uses
            // Contracts.Utils.IsSameText to recognise "None".
            if (category == CategoryNames.Uncategorized)
            {
                return "None";
            }

            return category;
        }

        public static string CategoryFromType(string type)
        {
            if (Contracts.Utils.IsSameText(type, "None"))
            {
                return CategoryNames.Uncategorized;
            }

            return type;
        }

        #endregion Public methods

        public static class CategoryNames
        {
            #region Public fields

            public const string Uncategorized = "Uncategorized";

            #endregion Public fields
        }
    }
}
