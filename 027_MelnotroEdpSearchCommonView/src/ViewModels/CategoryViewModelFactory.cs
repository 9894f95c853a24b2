/*
 * Builds CategoryViewModel trees from CategoryValue data, recursing through SubValues so each
 * value becomes a view model with child view models. Root items get an icon converted from their
 * UniqueServerId. Subcategories get a resource-dictionary image chosen by whether they are the
 * Uncategorized value. The last constructor argument, true or false, marks an item as root or not.
 * Both methods share the event manager and converter passed in at construction.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
    using Melnotro.Edp.Search.Common.View.Controls;
    using Melnotro.Edp.Search.Common.View.Converters;
    using Melnotro.Edp.Search.Common.View.Services;

    public sealed class CategoryViewModelFactory
    {
        private readonly IEventManager eventManager;
        private readonly ITextToIconConverter converter;

        public const string ManagedComponentSubcategoryImageSourceKey = "ManagedComponentSubcategoryImageSourceKey";
        public const string ManagedComponentUncategorizedImageSourceKey = "ManagedComponentSubcategoryImageSourceKey";

        public CategoryViewModelFactory(IEventManager eventManager, ITextToIconConverter converter)
        {
            this.eventManager = eventManager;
            this.converter = converter;
        }

        public CategoryViewModel CreateSubCategory(CategoryValue value)
        {
            // Children are passed as a deferred Select, so they are built when the view model
            // enumerates them.
            return new CategoryViewModel(this.eventManager, value, this.GetSubcategoryImage(value), value.SubValues.Select(this.CreateSubCategory), false);
        }

        public CategoryViewModel CreateRootCategory(CategoryValue value)
        {
            ImageSource imageSource = this.converter.Convert(value.UniqueServerId);
            return new CategoryViewModel(this.eventManager, value, imageSource, value.SubValues.Select(this.CreateSubCategory), true);
        }

        private ImageSource GetSubcategoryImage(CategoryValue category)
        {
            string imageKey = ManagedComponentSubcategoryImageSourceKey;

            // Compares against the shared Uncategorized value's Id to switch to the uncategorized
            // key constant.
            if (category.Id == CategoryValue.Uncategorized.Id)
            {
                imageKey = ManagedComponentUncategorizedImageSourceKey;
            }

            return this.converter.GetByResourceDictionaryKey(imageKey);
        }
    }
}
