/*
 * Abstract base for supply-chain view models that supplies Add and Remove commands and wraps each
 * subclass load. LoadSupplyChainDataAsync calls HandleLoadSupplyChainDataAsync and records whether
 * it threw. It then refreshes both commands, so their availability follows the read-only flag and
 * the outcome of the last load. Add opens a modal part-choice dialog seeded with
 * ComponentParameters. It pairs each selected part with a PartChoice created from it and passes
 * those pairs to the subclass's HandleAdd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.ViewModels
{
    public abstract class SupplyChainViewModelBase : NotifyPropertyChangedBase, ISupplyChainWpfViewModel
    {
        private readonly bool isReadOnly;
        /// <summary>
        /// Set to true when the last load threw and back to false after a load that returns
        /// normally, so both commands stay disabled until a later load completes.
        /// </summary>
        private bool isError;

        protected SupplyChainViewModelBase(bool isReadOnly)
        {
            this.isReadOnly = isReadOnly;

            AddCommand = new SimpleCommand(Add, CanAdd);
            RemoveCommand = new SimpleCommand(Remove, CanRemove);
        }

        public PartChoiceListViewModelBase PartChoices { get; set; }

        public SimpleCommand AddCommand { get; }
        public SimpleCommand RemoveCommand { get; }

        protected abstract Task<bool> HandleLoadSupplyChainDataAsync(CancellationToken cancellationToken);

        public Task<bool> LoadSupplyChainDataAsync()
        {
            return LoadSupplyChainDataAsync(CancellationToken.None);
        }

        public async Task<bool> LoadSupplyChainDataAsync(CancellationToken cancellationToken)
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so RefreshCommands raises
                // CanExecuteChanged on the caller's context and not on a pool thread.
                var result = await HandleLoadSupplyChainDataAsync(cancellationToken).ConfigureAwait(true);
                isError = false;
                RefreshCommands();
                return result;
            }
            catch (Exception)
            {
                // The exception is rethrown after the commands are disabled, so callers still
                // observe the failure.
                isError = true;
                RefreshCommands();
                throw;
            }
        }

        protected abstract void HandleAdd(IEnumerable<KeyValuePair<Engine.Interfaces.PartChoice.PartChoice, ManufacturerPart>> items);

        protected void Add()
        {
            var dialogModel = new AddPartChoiceDialogViewModel(ComponentParameters, true, true);
            // A false result from the dialog means it was dismissed, and nothing is added.
            if (!DialogService.Open(dialogModel))
            {
                return;
            }

            var selectedParts = dialogModel.SelectedParts;
            // A null or empty selection returns early, so HandleAdd is only ever called with at
            // least one pair.
            if (selectedParts == null || selectedParts.Length == 0)
            {
                return;
            }

            // Each pair's key is PartChoice.Create(part) and its value is the same part; ToArray
            // fixes the set before it is handed over.
            var items = selectedParts.Select(part => new KeyValuePair<Engine.Interfaces.PartChoice.PartChoice, ManufacturerPart>(Engine.Interfaces.PartChoice.PartChoice.Create(part), part)).ToArray();
            HandleAdd(items);
        }

        protected virtual bool CanAdd()
        {
            return !isReadOnly && !isError;
        }

        protected virtual bool CanRemove()
        {
            return !isReadOnly && !isError;
        }

        protected abstract void Remove();

        private void RefreshCommands()
        {
            AddCommand.RaiseCanExecuteChanged();
            RemoveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Null by default; subclasses override it to pass component parameters into the add
        /// dialog.
        /// </summary>
        protected virtual IDictionary<string, string> ComponentParameters => null;

        /// <summary>
        /// Resolved from the default container on every access instead of being cached.
        /// </summary>
        protected static IModalDialogService DialogService => DevExpress.Mvvm.ServiceContainer.Default.GetService<IModalDialogService>();
    }
}
