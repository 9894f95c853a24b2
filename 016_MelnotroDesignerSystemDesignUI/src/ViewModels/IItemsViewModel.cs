/*
 * Adds a replaceable ObservableRangeCollection of items, alongside the current item, to each form
 * of the item view-model contract.
 */
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;
using Melnotro.Designer.SystemDesign.UI.Extensions;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    public interface IItemsViewModel<TEntity> : IItemViewModel<TEntity> where TEntity : ObservableObject
    {
        ObservableRangeCollection<TEntity> Items { get; set; }
    }

    /// <summary>
    /// CurrentItem and Filter come from the two-argument IItemViewModel, so this form only adds the
    /// collection.
    /// </summary>
    public interface IItemsViewModel<TEntity, TFilter> : IItemViewModel<TEntity, TFilter> where TEntity : ObservableObject where TFilter : ObservableObject
    {
        ObservableRangeCollection<TEntity> Items { get; set; }
    }
}
