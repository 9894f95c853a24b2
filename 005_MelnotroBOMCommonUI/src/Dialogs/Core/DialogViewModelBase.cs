using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Mvvm;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Themes;

namespace Melnotro.BOM.Common.UI.Dialogs.Core
{
    /// <summary>
    /// Base class for the Dialog window view-models
    /// </summary>
    public abstract class DialogViewModelBase : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The dialog title
        /// </summary>
        public abstract string Title { get; }
        public virtual bool NeedsMessageOnConfirmationFail { get; } = true;
        public virtual void DialogClosed(bool? dialogResult) { }
        public void OnConfirming(out bool succeeded, out string failReason)
        {
            // The flag is set before validating so error properties read during this check and the
            // refresh below already see it.
            ConfirmationAttempted = true;

            succeeded = Validate(out failReason);
            // An empty property name marks every property as changed, so all bindings, error
            // displays included, are re-evaluated.
            OnPropertyChanged(String.Empty);
        }

        /// <summary>
        /// A flag soi we can display irritating validation errors only once user has CLICKED OK/finish
        /// And until then, we can display a nicer hard-to-forget validation error
        /// </summary>
        protected bool ConfirmationAttempted { get; private set; }

        protected virtual bool Validate(out string failReason)
        {
            // Only view models implementing IDataErrorInfo can fail here. A null or empty Error
            // passes.
            failReason = (this as IDataErrorInfo)?.Error;
            if (!String.IsNullOrEmpty(failReason))
                return false;

            return true;
        }
    }
}
