using System;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// Base item view model.
    /// </summary>
    /// <typeparam name="TEntity">Item model.</typeparam>
    public class BaseItemViewModel<TEntity> : ViewModelBase, IItemViewModel<TEntity>
        where TEntity : ObservableObject
    {
        private TEntity currentItem;

        /// <summary>
        /// Current item property.
        /// </summary>
        public virtual TEntity CurrentItem
        {
            get { return currentItem; }
            set
            {
                // OnCurrentItemChanged runs after every assignment, even when the same value is
                // set again, so overrides should tolerate repeated calls with an unchanged item.
                SetAndNotify(ref currentItem, value);
                OnCurrentItemChanged();
            }
        }

        /// <summary>
        /// Lets callers check the result type against TEntity.
        /// </summary>
        public override Type ExpectedType => typeof(TEntity);

        /// <summary>
        /// Handles current item change.
        /// </summary>
        protected virtual void OnCurrentItemChanged()
        {
        }

        /// <summary>
        /// Get result of view model editing.
        /// </summary>
        public override object GetResult()
        {
            // Single item dialogs return the current item; the list bases override this to return
            // their collection.
            return CurrentItem;
        }
    }
}
