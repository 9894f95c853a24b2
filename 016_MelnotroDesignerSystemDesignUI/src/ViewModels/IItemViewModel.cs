/*
 * Adds a settable current item to the base view-model contract, and in the second form a settable
 * filter as well, with both types required to derive from ObservableObject.
 */
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    public interface IItemViewModel<TEntity> : IViewModel where TEntity: ObservableObject
    {
        TEntity CurrentItem { get; set; }
    }

    public interface IItemViewModel<TEntity, TFilter> : IViewModel where TEntity : ObservableObject where TFilter : ObservableObject
    {
        TEntity CurrentItem { get; set; }
        TFilter Filter { get; set; }
    }
}
