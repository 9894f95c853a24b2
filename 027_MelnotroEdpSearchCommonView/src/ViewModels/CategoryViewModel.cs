/*
 * Represents one node of a category tree as a selectable filter value. The constructor wraps the
 * given child view models in an observable collection and points each child's Parent back at this
 * node. Update swaps in new children the same way while change events are suppressed.
 * UpdateChildSelected walks descendants depth-first and sets IsChildSelected on the nodes it
 * visits. Setting IsChildSelected runs OnSelectionChangedAsync, which raises the shared
 * "CategorySelected" event; the freeze and unfreeze overrides hold that event back or release it
 * around batch changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Abstractions;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public sealed class CategoryViewModel : ParameterFilterValueViewModel, ISelectable, IParentChildren<CategoryViewModel>
    {
        private bool isChildSelected;
        private bool isExpanded;
        private bool isLoading;
        private bool isSelectedFilter;

        public CategoryViewModel(IEventManager eventManager, CategoryValue value, ImageSource image, IEnumerable<CategoryViewModel> subCategories, bool isRoot = false) : base(eventManager, value, new ValueDescriptor(ValueKind.Unknown, null))
        {
            // Id is read through the ParameterFilterValue base type of the value, while Guid, Type
            // and Level come from the CategoryValue itself.
            Id = ((ParameterFilterValue)value).Id;
            Guid = value.Guid;
            Image = image;
            Type = value.Type;
            Level = value.Level;
            IsRoot = isRoot;
            SelectCategoryCommand = new SimpleCommand(SelectCategoryExecute);
            SubCategories = new ObservableCollectionEx<CategoryViewModel>(subCategories);
            // Must run after SubCategories is assigned, because SetupChildren makes Children the
            // same collection and sets each child's Parent.
            SetupChildren();
        }

        public string Guid { get; }
        public object Id { get; }
        public ImageSource Image { get; }

        /// <summary>
        /// Only a root node whose type is not Unmanaged counts as the "all" category.
        /// </summary>
        public bool IsAllCategory => IsRoot && IsManaged;

        public bool IsChildSelected
        {
            get { return isChildSelected; }
            set { SetAndRunTask(ref isChildSelected, value, OnSelectionChangedAsync); }
        }

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set { Set(ref this.isExpanded, value); }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set { Set(ref isLoading, value); }
        }

        public bool IsManaged => Type != CategoryType.Unmanaged;
        public bool IsRoot { get; }

        public bool IsSelectedFilter
        {
            get { return this.isSelectedFilter; }
            set { Set(ref this.isSelectedFilter, value); }
        }

        public int Level { get; }

        /// <summary>
        /// Computed on every read: this node's count plus the counts of the nodes Traverse yields
        /// from the subcategories, with a null count adding zero. Nothing raises a change for it
        /// automatically, so NotifyResultsCountWithSubcategoriesRecursiveChanged must be called
        /// after counts below change.
        /// </summary>
        public long ResultsCountWithSubcategoriesRecursive => (ResultsCount ?? 0) + SubCategories.Traverse(x => x.SubCategories).Sum(x => x.ResultsCount ?? 0);

        public ICommand SelectCategoryCommand { get; }

        public ObservableCollectionEx<CategoryViewModel> SubCategories { get; }

        public CategoryType Type { get; }

        public string UniqueServerId => ((CategoryValue)this.Value).UniqueServerId;

        public override void FreezeSelectionChangedEvents()
        {
            EventManager.Freeze("CategorySelected");
        }

        public override bool IsMatch(string filter)
        {
            // Recursive, so a node matches when any descendant at any depth matches, and a parent
            // stays visible for a deep hit.
            return IsMatchByBaseRule(filter) || SubCategories.Any(s => s.IsMatch(filter));
        }

        public void NotifyResultsCountWithSubcategoriesRecursiveChanged()
        {
            RaisePropertyChanged(nameof(ResultsCountWithSubcategoriesRecursive));
        }

        public override void UnFreezeSelectionChangedEvents()
        {
            EventManager.Unfreeze("CategorySelected");
        }

        public void Update(IEnumerable<CategoryViewModel> subCategories)
        {
            // Suppressing events keeps Clear and AddRange from sending one notification per item;
            // SetupChildren inside the block relinks Parent for the new children.
            using (this.SubCategories.DeclareSuppressChangeEventsBlock())
            {
                this.SubCategories.Clear();
                this.SubCategories.AddRange(subCategories);
                SetupChildren();
            }
        }

        public bool UpdateChildSelected()
        {
            return UpdateChildSelected(this);
        }

        public IParentChildren<CategoryViewModel> Parent { get; set; }

        public IEnumerable<CategoryViewModel> Children { get; set; }

        protected override Task OnSelectionChangedAsync()
        {
            return EventManager.RaiseEvent("CategorySelected");
        }

        private void SelectCategoryExecute()
        {
            // Only ever sets selection to true; clearing it has to go through IsSelected directly.
            IsSelected = true;
        }

        private void SetupChildren()
        {
            Children = SubCategories;
            foreach (var child in Children)
            {
                child.Parent = this;
            }
        }

        /// <summary>
        /// Returns true as soon as one subcategory is selected or has a selected descendant. The
        /// break stops the walk there, so later siblings keep their previous IsChildSelected.
        /// </summary>
        private bool UpdateChildSelected(CategoryViewModel category)
        {
            var isChildSelected = false;
            foreach (var subCategory in category.SubCategories)
            {
                if (subCategory.IsSelected || UpdateChildSelected(subCategory))
                {
                    isChildSelected = true;
                    break;
                }
            }

            // The result is stored on the category through the property setter, which can raise
            // "CategorySelected", and the same value is returned to the caller up the recursion.
            return category.IsChildSelected = isChildSelected;
        }
    }
}
