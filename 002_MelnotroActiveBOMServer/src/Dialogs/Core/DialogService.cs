/*
 * Routes modal-window and task-dialog requests through a swappable IDialogService. The static
 * facade uses a WPF implementation unless another service has been substituted, and
 * ResetSubstitution restores it. The WPF implementation shows a DialogWindow sized to its content,
 * with the view model as data context. The delegate implementation answers from scripted responses
 * instead: one per view model type and one for the next task dialog, each used once.
 */
namespace Melnotro.ActiveBOM.Server.Dialogs.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Melnotro.BOM.Common.UI.Dialogs.Core;
    using static Common.TaskDialog;

    public static class DialogService
    {
        private static readonly WpfDialogService defaultInstance = new WpfDialogService();

        private static IDialogService substitutedInstance;

        /// <summary>
        /// Substituting null has the same effect as ResetSubstitution, because the default is used
        /// whenever no substitute is set.
        /// </summary>
        public static IDialogService Instance => substitutedInstance ?? defaultInstance;

        public static bool? ShowModalWindowFor(object viewModel)
        {
            return Instance.ShowModalWindowFor(viewModel);
        }

        public static SelectionOption ShowTaskDialog(Options options)
        {
            return Instance.ShowTaskDialog(options);
        }

        public static void SubstituteWith(IDialogService service)
        {
            substitutedInstance = service;
        }

        public static void ResetSubstitution()
        {
            substitutedInstance = null;
        }
    }

    public class WpfDialogService : IDialogService
    {
        public bool? ShowModalWindowFor(object viewModel)
        {
            return new DialogWindow
            {
                DataContext = viewModel,
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
            }.ShowDialog();
        }

        public SelectionOption ShowTaskDialog(Options options)
        {
            return Common.TaskDialog.Show(options);
        }
    }

    public class DialogDelegateService : IDialogService
    {
        private readonly Dictionary<Type, Func<object, bool?>> viewModelsRelatedMocks = new Dictionary<Type, Func<object, bool?>>();

        private Func<Options, SelectionOption> onNextTaskDialog;

        public Options LastTaskDialog { get; private set; }

        public void ResetLastTaskDialog()
        {
            LastTaskDialog = null;
        }

        public void OnNextDialog<TViewModel>(Func<TViewModel, bool?> mockFunc)
        {
            var key = typeof(TViewModel);

            // Registering again for the same type replaces the earlier response.
            viewModelsRelatedMocks[key] = o => mockFunc((TViewModel)o);
        }

        public void OnNextTaskDialogChoose(string buttonTitle)
        {
            // A null title makes the dialog return null. Otherwise the first button whose visible
            // title matches is chosen, and First throws when none matches.
            OnNextTaskDialog(oo => buttonTitle == null ? null : oo.CommandButtons.First(btn => btn.VisibleTitle() == buttonTitle));
        }

        public void OnNextTaskDialog(Func<Options, SelectionOption> buttonSelector)
        {
            onNextTaskDialog = buttonSelector;
        }

        bool? IDialogService.ShowModalWindowFor(object viewModel)
        {
            // Lookup uses the exact runtime type, so a response registered for a base type does
            // not match a derived view model. The entry is removed before it runs, so a second
            // dialog of that type throws unless it is registered again.
            var key = viewModel.GetType();
            Func<object, bool?> mock;

            if (!viewModelsRelatedMocks.TryGetValue(key, out mock))
            {
                throw new InvalidOperationException($"No mock defined for {key}");
            }

            viewModelsRelatedMocks.Remove(key);

            return mock(viewModel);
        }

        SelectionOption IDialogService.ShowTaskDialog(Options options)
        {
            if (this.onNextTaskDialog == null)
            {
                throw new InvalidOperationException("OnNextTaskDialog mock delegate has not been defined");
            }

            // The options are recorded before the selector runs and the selector is cleared
            // afterwards, so each scripted choice answers one task dialog.
            LastTaskDialog = options;

            var result = onNextTaskDialog?.Invoke(options);

            onNextTaskDialog = null;

            return result;
        }
    }
}
