using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// Base item view model.
    /// </summary>
    /// <typeparam name="TEntity">Item model.</typeparam>
    /// <typeparam name="TFilter">Filter model.</typeparam>
    public class BaseItemViewModel<TEntity, TFilter> : BaseItemViewModel<TEntity>, IItemViewModel<TEntity, TFilter>
        where TEntity : ObservableObject
        where TFilter : ObservableObject
    {
        private TFilter filter;

        /// <summary>
        /// Filter property.
        /// </summary>
        public TFilter Filter
        {
            get { return filter; }
            // The filter starts as null until something assigns it; derived view models must
            // handle a missing filter.
            set { SetAndNotify(ref filter, value); }
        }
    }
}
