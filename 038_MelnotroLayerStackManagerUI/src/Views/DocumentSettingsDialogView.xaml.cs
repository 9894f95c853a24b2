/*
 * Runs a tabbed settings dialog by sending the dialog's Ok command to every IView found in the
 * visual tree under Tabs. Ok is enabled when at least one tab can accept it. Executing Ok applies
 * every tab inside one undo scope named "Modify settings", which wraps a
 * SuppressUndoTransactionScope. On closing, pending changes bring up a Yes/No/Cancel prompt: Yes
 * applies all tabs in a TransactionScope, Cancel stops the close, and No closes without applying.
 * Each handler runs its work through UIService.ExceptionBarrier.
 */
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.Infrastructure.Wpf.Windows;
using System.Transactions;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.LayerStackManager.UI.Views
{
    /// <summary>
    /// Interaction logic for DocumentSettingsDialogView.xaml
    /// </summary>
    public partial class DocumentSettingsDialogView : DIView
    {
        public DocumentSettingsDialogView()
        {
            InitializeComponent();
        }

        private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == DialogCommands.Ok)
            {
                // Ok starts disabled, and each tab's answer is ORed in; the loop stops at the
                // first tab that can accept Ok, so with no tabs Ok stays disabled.
                e.CanExecute = false;
                if (UIService.ExceptionBarrier(() =>
                {
                    foreach (IView view in Tabs.FindVisualChildren<IView>())
                    {
                        e.CanExecute |= DialogCommands.Ok.CanExecute(null, view);
                        if (e.CanExecute)
                        {
                            break;
                        }
                    }
                }) != null)
                {
                    // A non-null result from the barrier overrides any answer gathered so far and
                    // disables Ok.
                    e.CanExecute = false;
                }

                e.Handled = true;
            }
        }

        private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == DialogCommands.Ok)
            {
                if (UIService.ExceptionBarrier(() =>
                {
                    using (IUndoScope undoScope = UndoRecorder.BeginScope("Modify settings"))
                    {
                        using (SuppressUndoTransactionScope transaction = new SuppressUndoTransactionScope())
                        {
                            foreach (IView view in Tabs.FindVisualChildren<IView>())
                            {
                                DialogCommands.Ok.Execute(null, view);
                            }

                            // Both completions run only after every tab's Ok has run, so a tab
                            // that throws leaves the transaction and the undo scope uncompleted.
                            transaction.Complete();
                        }

                        undoScope.Complete();
                    }
                }) != null)
                {
                    // A non-null barrier result marks the event handled, so it does not route
                    // further up the element tree.
                    e.Handled = true;
                }
            }
        }

        private void OnWindowClosing(object sender, RoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                bool commandIsEnabled = false;
                foreach (IView view in Tabs.FindVisualChildren<IView>())
                {
                    commandIsEnabled |= DialogCommands.Ok.CanExecute(null, view);
                }

                // The prompt defaults to No. When no tab has pending Ok work, res is
                // DialogResult.Ok, which matches neither branch below, so the window closes
                // without a prompt.
                DialogResult res = commandIsEnabled ? UIService.DialogService.ShowConfirmation(Properties.Resources.Confirmation_SettingsApplyChangesOnDialogClosing, DialogButtons.YesNoCancel, DialogButton.No) : DialogResult.Ok;
                if (res == DialogResult.Yes)
                {
                    using (TransactionScope transaction = new TransactionScope())
                    {
                        foreach (IView view in Tabs.FindVisualChildren<IView>())
                        {
                            DialogCommands.Ok.Execute(null, view);
                        }
                        transaction.Complete();
                    }
                }
                else if (res == DialogResult.Cancel)
                {
                    // Cancel takes effect only when the args are WindowClosingEventArgs; the event
                    // is marked handled either way.
                    if (e is WindowClosingEventArgs args)
                    {
                        args.Cancel = true;
                    }
                    e.Handled = true;
                }
            });
        }
    }
}
