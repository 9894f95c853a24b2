/*
 * Backs a part-choice list editor with Add and Remove commands over a selectable
 * PartChoiceListViewModel_VaultBased. The Create overloads fill the list and keep the component
 * parameters that the add dialog needs later. Add opens a modal search dialog, turns each chosen
 * manufacturer part into a PartChoice, and hands it to the list, which drops duplicates and starts
 * that part's supplier lookup. Remove only edits the collection; persisting happens in the list
 * itself, and only when an item's SystemRank changes.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
    using Melnotro.Edp.PartSearch.Views.Dialogs;
    using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
    using Melnotro.Edp.SupplyChain.Contracts.Dto;

    using DevExpress.Mvvm;

    public class PartChoiceListEditorViewModel : NotifyPropertyChangedBase
    {
        private PartChoiceListViewModel_VaultBased partChoices;

        /// <summary>
        /// Resolved again on every access from the default service container, preferring a locally
        /// registered dialog service.
        /// </summary>
        private static IModalDialogService DialogService => ServiceContainer.Default.GetService<IModalDialogService>(ServiceSearchMode.PreferLocal);

        public PartChoiceListViewModel_VaultBased PartChoices
        {
            get
            {
                return this.partChoices;
            }

            set { this.Set(ref this.partChoices, value, nameof(this.PartChoices)); }
        }

        public ICommand AddCommand { get; }

        public ICommand RemoveCommand { get; }

        private IDictionary<string, string> ComponentParameters { get; set; }

        public PartChoiceListEditorViewModel()
        {
            this.AddCommand = new SimpleCommand(this.Add, this.CanAdd);
            this.RemoveCommand = new SimpleCommand(this.Remove, this.CanRemove);
            // The list starts with no Items until AssignItems runs, so CanAdd stays false for an
            // editor built through this constructor alone.
            this.PartChoices = new PartChoiceListViewModel_VaultBased { IsSelectable = true };
        }

        public static PartChoiceListEditorViewModel Create(IEnumerable<PartChoiceViewModel_VaultBased> items, IDictionary<string, string> componentParameters)
        {
            var m = new PartChoiceListEditorViewModel();

            m.PartChoices.AssignItems(items);
            
            m.ComponentParameters = componentParameters;
            return m;
        }

        public static PartChoiceListEditorViewModel Create(PartChoiceListViewModel_VaultBased partChoices, IDictionary<string, string> componentParameters)
        {
            // The nested initializer sets properties on the list instance the constructor already
            // created; it does not replace that instance with the argument.
            var m = new PartChoiceListEditorViewModel
            {
                partChoices =
                {
                    IsSelectable = partChoices.IsSelectable,
                    IsEditable = partChoices.IsEditable,
                    VaultGuid = partChoices.VaultGuid,
                    ItemGuid = partChoices.ItemGuid,
                    ApplyChanges = partChoices.ApplyChanges
                }
            };
            // Wraps the source's item view models in a new collection; the row objects themselves
            // are shared with the source list, not copied.
            m.PartChoices.AssignItems(partChoices.Items);

            m.ComponentParameters = componentParameters;
            return m;
        }

        public void StartLoadingDynamicData()
        {
            this.PartChoices.StartLoadingDynamicData();
        }

        private void Add()
        {
            const bool isPricingRequired = true;
            const bool buyNowEnabled     = false;

            var vm = new AddPartChoiceDialogViewModel(
                                this.ComponentParameters,
                                isPricingRequired,
                                buyNowEnabled);

            // A cancelled dialog and a dialog confirmed with no selection both end here without
            // changing the list.
            var parts = DialogService.Open(vm) ? vm.SelectedParts : null;
            if (parts == null || parts.Length == 0)
            {
                return;
            }

            foreach (var part in vm.SelectedParts)
            {
                var partChoice = PartChoice.Create(part);

                // AddItem skips a part already present, so picking the same part twice adds it
                // only once.
                this.PartChoices.AddItem(partChoice, part);
            }

            // Starts dynamic loading for every row, not only the new ones; what a repeated start
            // does depends on the loader.
            this.StartLoadingDynamicData();
        }

        private void Remove()
        {
            // prevent Operation not valid due to updating the collection.
            foreach (var partChoice in this.PartChoices.SelectedItems.ToList())
            {
                // Each removal raises CollectionChanged, which detaches the list's rank handler
                // from that row.
                this.PartChoices.Items.Remove(partChoice);
            }
        }

        private bool CanAdd()
        {
            return this.PartChoices.IsSelectable && this.PartChoices.Items != null; // always. if not prepared, there is issue.
        }

        private bool CanRemove()
        {
            // Requires at least one selected row; a null selection list also disables the command.
            return this.PartChoices.IsSelectable && this.PartChoices.SelectedItems != null && this.PartChoices.SelectedItems.Any();
        }
    }
}
