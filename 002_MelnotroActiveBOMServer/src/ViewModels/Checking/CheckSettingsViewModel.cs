/*
 * Edits a working copy of the BOM validation settings. AssignFrom loads a source into the private
 * storage and rebuilds the item tree, and the UI edits that copy through group view models.
 * ApplyTo then writes the copy back to a target and reports whether anything changed. The item
 * tree is a sourced collection regenerated from ComposeItems over the shared storage, and the
 * defaults command clears that storage after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM.Common.UI.Utils;
using DevExpress.Mvvm;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using ViewModelBase = Melnotro.ActiveBOM.Server.Common.ViewModelBase;

namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public class CheckSettingsViewModel : ViewModelBase
    {
        private readonly GetBomCheckAllowanceDelegate getCheckAllowanceInfo;

        public CheckSettingsViewModel(GetBomCheckAllowanceDelegate getCheckAllowanceInfo)
        {
            // Required because it is handed to every group view model for check allowance info.
            this.getCheckAllowanceInfo = getCheckAllowanceInfo ?? throw new ArgumentNullException(nameof(getCheckAllowanceInfo));

            SettingsStorage = new BomValidationSettingsStorage(null);
            Items = new SourcedCollection<CheckSettingsAbstractItemViewModel>(() => ComposeItems(SettingsStorage));

            SetToDefaultsCommand = new DelegateCommand<object>(o =>
            {
                if (MessageBox.Show("Set BOM Checks options to default state?", "BOM Checks options", MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                {
                    return;
                }

                SettingsStorage.Clear();
                // After clearing, bound rows are told to re-read their values from the now empty
                // storage.
                Items.RaiseChangedEvent();
            });
        }

        public BomValidationSettingsStorage SettingsStorage { get; }

        public SourcedCollection<CheckSettingsAbstractItemViewModel> Items { get; }

        public ICommand SetToDefaultsCommand { get; }

        public void AssignFrom(BomValidationSettingsStorage source)
        {
            // The changed flag is discarded because loading is not a user edit.
            SettingsStorage.AssignFrom(source, out _);
            Items.Update(true);
        }

        public void ApplyTo(BomValidationSettingsStorage target, out bool changed)
        {
            target.AssignFrom(SettingsStorage, out changed);
        }

        private IEnumerable<CheckSettingsAbstractItemViewModel> ComposeItems(BomValidationSettingsStorage settingsStorage)
        {
            // Item-related and supply-chain groups always come first, even when they have no
            // checks. Any other group found in BomChecks.All follows in first-seen order, and each
            // group gets only the applied domain checks of that group.
            var groups = new List<BomChecks.Group>
            {
                BomChecks.Group.ItemRelated,
                BomChecks.Group.SupplyChainRelated
            };

            groups.AddRange(BomChecks.All.Select(check => check.Group).Distinct().Except(groups));

            return groups.Select(g => new CheckSettingsGroupViewModel(
                settingsStorage,
                g,
                BomChecks.All.Where(ch => ch.IsAppliedDomainCheck() && ch.Group == g),
                getCheckAllowanceInfo));
        }
    }
}
