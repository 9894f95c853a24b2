using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;
using Melnotro.Designer.SystemDesign.UI.Messages;
using Infrastructure.Messaging.Implementation;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// Dialog item view model.
    /// </summary>
    /// <typeparam name="TEntity">Item model.</typeparam>
    /// <typeparam name="TFilter">Filter model.</typeparam>
    public abstract class DialogItemViewModel<TEntity, TFilter> : BaseItemViewModel<TEntity, TFilter>, IDialogViewModel
        where TEntity : ObservableObject
        where TFilter : ObservableObject
    {
        private ICommand cancelChangesCommand;
        private ICommand applyChangesCommand;

        /// <summary>
        /// Accept button label.
        /// </summary>
        public virtual string AcceptButtonContent { get; }

        /// <summary>
        /// Cancel button label.
        /// </summary>
        public virtual string CancelButtonContent { get; }

        /// <summary>
        /// Accept command.
        /// </summary>
        public virtual ICommand AcceptCommand => applyChangesCommand ?? (applyChangesCommand = new RelayCommand<object>(ApplyChanges, CanApplyChanges));

        /// <summary>
        /// Handles apply changes command.
        /// </summary>
        protected virtual void ApplyChanges(object args)
        {
            // Accept only asks the view to close; overrides store their result before calling this
            // base so it is ready when the dialog closes.
            Messenger.Send(new DialogMessage(this, DialogMessageType.Close));
        }

        /// <summary>
        /// Checks possibility to apply changes.
        /// </summary>
        protected virtual bool CanApplyChanges(object args)
        {
            return true;
        }

        /// <summary>
        /// Cancel command.
        /// </summary>
        public virtual ICommand CancelCommand => 
            cancelChangesCommand ?? (cancelChangesCommand = new RelayCommand<object>(CancelChanges, CanCancelChanges));

        /// <summary>
        /// Handles cancel command.
        /// </summary>
        protected virtual void CancelChanges(object args)
        {
            // Cancel closes exactly like accept; any difference in outcome lies only in what an
            // override leaves for GetResult.
            Messenger.Send(new DialogMessage(this, DialogMessageType.Close));
        }

        /// <summary>
        /// Checks possibility to cancel changes.
        /// </summary>
        protected virtual bool CanCancelChanges(object args)
        {
            return true;
        }
    }
}
