/*
 * Converts between CategoryTagInfo trees and SettingsCategoryViewModel trees.
 * CreateServerSubCategory builds the view model tree depth-first, giving every node its parent's
 * Guid and the same managed category icon. The reverse methods build tag info from a view model,
 * either for one node with an empty sub-list or for the whole subtree. Both carry the Guids of the
 * selected templates and the templates' HasChanges flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.ComponentSearch.View.Converters;
using Melnotro.Edp.ComponentSearch.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.Utils.Settings
{
    public class SettingsCategoryCreator
    {
        private static ImageSource imageInternal;
        public static ImageSource Image
        {
            get
            {
                // The icon is loaded on first access and the same instance is reused for every
                // category created afterwards.
                if (imageInternal == null)
                {
                    imageInternal = ComponentSearchTextToIconConverter.GetGeneralManagedCategoryIcon();
                }

                return imageInternal;
            }
        }

        public static SettingsCategoryViewModel CreateServerSubCategory(CategoryTagInfo value, SettingsCategoryViewModel.ValidateFunction validateDisplayName)
        {
            return CreateRecursive(value, validateDisplayName, Image);
        }

        private static SettingsCategoryViewModel CreateRecursive(CategoryTagInfo value, SettingsCategoryViewModel.ValidateFunction validateDisplayName, ImageSource image, SettingsCategoryViewModel parentCategory = null)
        {
            // Top-level nodes get string.Empty as their parent Guid, and children get the Guid of
            // the node built one level up.
            var categoryModel = new SettingsCategoryViewModel(
                                                              value.Value,
                                                              value.Guid,
                                                              value.Id,
                                                              parentCategory == null ? string.Empty : parentCategory.Guid,
                                                              validateDisplayName,
                                                              image,
                                                              false, value.TemplatesIds);
            var subCategories = new List<SettingsCategoryViewModel>();
            // Recursion follows the tag tree; for example, a root with two sub-values yields three
            // view models, and both children carry the root's Guid as parent.
            foreach (CategoryTagInfo subValue in value.SubValues)
            {
                subCategories.Add(CreateRecursive(subValue, validateDisplayName, image, categoryModel));
            }

            // Children are attached only after every one of them has been built.
            categoryModel.SetSubCategories(subCategories);
            return categoryModel;
        }

        public static CategoryTagInfo CreateSingleLevelTagInfo(SettingsCategoryViewModel componentTypeModel)
        {
            // Sub-values are left as an empty list, so the result holds only this node's own data
            // and template changes.
            return new CategoryTagInfo(componentTypeModel.Id, componentTypeModel.Guid, componentTypeModel.DisplayValue, componentTypeModel.ParentGuid,
                                       componentTypeModel.CategoryTemplatesModel.SelectedTemplates.Select(t => t.Guid).ToList(),
                                       new List<CategoryTagInfo>(), componentTypeModel.CategoryTemplatesModel.HasChanges);
        }

        public static CategoryTagInfo CreateTagInfoRecursive(SettingsCategoryViewModel componentTypeModel)
        {
            // Select is deferred, so the children are converted only when the CategoryTagInfo
            // constructor or later code enumerates that sequence.
            return new CategoryTagInfo(componentTypeModel.Id, componentTypeModel.Guid, componentTypeModel.DisplayValue, componentTypeModel.ParentGuid,
                                       componentTypeModel.CategoryTemplatesModel.SelectedTemplates.Select(t => t.Guid).ToList(),
                                       componentTypeModel.SubCategories.Select(CreateTagInfoRecursive), componentTypeModel.CategoryTemplatesModel.HasChanges);
        }
    }
}
