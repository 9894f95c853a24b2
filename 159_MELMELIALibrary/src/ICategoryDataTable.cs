/*
 * Typed table of category rows with path and sort order, in ADO.NET DataTable shape; the indexer
 * is by position, FindById by key.
 */
using System.Collections.Generic;

namespace MELMELIA.Library
{
    internal interface ICategoryDataTable : ITableBase, IEnumerable<ICategoryRow>
    {
        ICategoryRow AddCategoryRow(string Path, int SortOrder);
        void AddCategoryRow(ICategoryRow row);
        ICategoryRow FindById(long id);
        ICategoryRow NewCategoryRow();
        void RemoveCategoryRow(ICategoryRow row);
        ICategoryRow this[int index] { get; }
    }
}
