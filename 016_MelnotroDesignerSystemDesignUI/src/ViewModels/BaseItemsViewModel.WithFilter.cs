using System.ComponentModel;
using System.Windows.Data;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;
using Melnotro.Designer.SystemDesign.UI.Extensions;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// Base items view model.
    /// </summary>
    /// <typeparam name="TEntity">Entity type.</typeparam>
    /// <typeparam name="TFilter">Filter type.</typeparam>
    public abstract class BaseItemsViewModel<TEntity, TFilter> : BaseItemViewModel<TEntity, TFilter>, IItemsViewModel<TEntity, TFilter>
        where TEntity : ObservableObject
        where TFilter : ObservableObject
    {
        private ObservableRangeCollection<TEntity> items;

        /// <summary>
        /// Creates <see cref="BaseItemsViewModel{TEntity,TFilter}"/>.
        /// </summary>
        protected BaseItemsViewModel()
        {
            items = new ObservableRangeCollection<TEntity>();
            // GetDefaultView is virtual and runs from this base constructor, so an override
            // executes before the derived constructor body; it must not rely on fields that the
            // derived class sets up.
            ItemsView = GetDefaultView();
        }

        /// <summary>
        /// Items collection property.
        /// </summary>
        public virtual ObservableRangeCollection<TEntity> Items
        {
            get { return items; }
            set
            {
                // Replacing the collection does not rebind ItemsView, which stays on the
                // collection created in the constructor; callers that want the view to follow
                // should change the contents instead of assigning a new collection.
                items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// Items view property.
        /// </summary>
        public virtual ICollectionView ItemsView { get; }

        protected virtual ICollectionView GetDefaultView()
        {
            return CollectionViewSource.GetDefaultView(Items);
        }

        /// <summary>
        /// Get result of view model editing.
        /// </summary>
        public override object GetResult()
        {
            // Returns the live collection itself, not a copy, so later changes to Items show up in
            // the result, which overrides the current item result of the base class.
            return items;
        }
    }
}
