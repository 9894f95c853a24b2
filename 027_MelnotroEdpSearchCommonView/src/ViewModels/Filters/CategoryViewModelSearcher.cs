/*
 * Supplies the hierarchy callbacks a search behavior needs for a category tree: children of a
 * node, all nodes flattened, and a prefix test on one node. Items that are not CategoryViewModel
 * have no children and never match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.View.Behaviors;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters
{
    public class CategoryViewModelSearcher : IHierarchialSearcher
    {
        public IEnumerable<object> GetChildren(object item)
        {
            var categoryModel = item as CategoryViewModel;
            return categoryModel?.SubCategories ?? Enumerable.Empty<CategoryViewModel>();
        }

        public IEnumerable<object> GetFlatItems(IEnumerable<object> root)
        {
            return root.OfType<CategoryViewModel>().GetFlatListFromTree(c => c.SubCategories);
        }

        public bool IsMatch(object item, string text)
        {
            var categoryModel = item as CategoryViewModel;
            // Only the display value is upper-cased and text is compared as given, with
            // culture-sensitive StartsWith; a null item yields null, which == true turns into
            // false.
            return categoryModel?.DisplayValue.ToUpper().StartsWith(text) == true;
        }
    }
}
