/*
 * Lets the user rename or remove the placed instances of one custom BOM catalog item, and stages
 * every change until Apply commits it. Each instance becomes a row that holds a pending designator
 * and a pending remove action. Bulk commands flip the remove action for all rows or for the
 * selection. Any designator edit revalidates every row against the other rows and against the
 * other BOM items' components. Apply writes the staged removals and renames to the catalog inside
 * one BOM change scope.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Dialogs.Core;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.Controls.Wpf;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Server.Common;
using DevExpress.Mvvm;

using CommandState = Melnotro.BOM.Common.UI.Utils.CommandState;
using ViewModelBase = Melnotro.ActiveBOM.Server.Common.ViewModelBase;

namespace Melnotro.ActiveBOM.Server.Dialogs
{
    #region EditCustomComponentDialogViewModel

    public class EditCustomComponentDialogViewModel : DialogViewModelBase
    {
        public ViewModels.BomItem BomItem { get; }

        public override string Title { get; } = "Change / Remove";

        public EditCustomComponentDialogViewModel(ViewModels.BomItem bomItem)
        {
            SelectedItems = new ObservableCollectionEx<CustomComponentItem>();
            BomItem = bomItem;
            // Rows are built from a copy of the instance list, so Apply can remove instances from
            // the catalog while it iterates Items.
            var items = new ObservableCollection<CustomComponentItem>(
                BomItem.CatalogItem.ItemInstances
                    .Select(i => new CustomComponentItem(this, i)));
            Items = new ReadOnlyObservableCollection<CustomComponentItem>(items);

            RemoveAllCommand = new DelegateCommand(
                () => Items.ForEach(i => i.Remove()),
                () => Items.Any(i => i.Removed == false));

            RemoveNoneCommand = new DelegateCommand(
                () => Items.ForEach(i => i.Restore()),
                () => Items.Any(i => i.Removed));

            // The whole selection decides the toggle. If any selected row is still kept, every
            // selected row is removed, and rows are restored only when all are already removed.
            // Example: with kept row A and removed row B selected, both end up removed.
            Action<ICollection<CustomComponentItem>> toggleExecute =
                ii => ToggleRemoved(ii, ii.Any(i => i.Removed == false));
            // Enabled only for a non-empty selection. The caption reads "Remove Selected" when the
            // selection is null or holds a kept row, and "Restore Selected" otherwise.
            Func<ICollection<CustomComponentItem>, CommandState> toggleGetState =
                ii => new CommandState(ii?.Any() == true,
                    (ii?.Any(i => i.Removed == false) != false) ? "Remove Selected" : "Restore Selected");
            ToggleRemoveSelectedCommand = new TitledCommand<ICollection<CustomComponentItem>>(toggleExecute, toggleGetState);
            // This must run after Items is assigned, because UpdateErrors reads owner.Items, which
            // is still null while the rows are being constructed.
            Items.ForEach(i => i.UpdateErrors());
        }

        public ReadOnlyObservableCollection<CustomComponentItem> Items { get; }

        public ICommand RemoveAllCommand { get; }

        public ICommand RemoveNoneCommand { get; }

        public TitledCommand<ICollection<CustomComponentItem>> ToggleRemoveSelectedCommand { get; }

        public void Apply()
        {
            // All row changes share one BOM change scope, and the using block disposes that scope
            // even if a row's Apply throws.
            using (BomItem.Bom.Changing.BeginEnd())
            {
                foreach (CustomComponentItem customComponent in Items)
                {
                    customComponent.Apply();
                }
            }
        }
        
        public ObservableCollectionEx<CustomComponentItem> SelectedItems { get; }

        private void ToggleRemoved(ICollection<CustomComponentItem> targetItems, bool performRemove)
        {
            foreach (CustomComponentItem item in targetItems)
            {
                if (performRemove)
                {
                    item.Remove();
                }
                else
                {
                    item.Restore();
                }
            }
        }
    }

    /// <summary>
    /// Row for one catalog item instance. It keeps the original and pending designators and the
    /// pending remove action, and reports errors through IDataErrorInfo from a dictionary keyed by
    /// property name.
    /// </summary>
    public class CustomComponentItem : ViewModelBase, IDataErrorInfo
    {
        private readonly ViewModels.BillOfMaterials bom;
        private readonly EditCustomComponentDialogViewModel owner;
        private readonly IActiveBomCatalogItemInstance itemInstance;
        private RemoveAction removeAction;
        private string newDesignator;

        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();

        public CustomComponentItem(EditCustomComponentDialogViewModel owner, IActiveBomCatalogItemInstance itemInstance)
        {
            bom = owner.BomItem.Bom;
            this.owner = owner;
            this.itemInstance = itemInstance;

            OldDesignator = itemInstance.PhysicalDesignator;
            newDesignator = itemInstance.PhysicalDesignator;
            RemoveAction = RemoveAction.DoNotRemove;
        }

        public string OldDesignator { get; }

        public string NewDesignator
        {
            get { return newDesignator; }
            set
            {
                Set(ref newDesignator, value);
                // Every row is revalidated because a duplicate involves two rows. Changing B from
                // R2 to R1 while A is R1 flags both rows, and changing it back clears both. The
                // null check covers the time before Items exists.
                owner.Items?.ForEach(i => i.UpdateErrors());
            }
        }

        /// <summary>
        /// A null RemoveAction counts as not removed.
        /// </summary>
        public bool Removed => RemoveAction?.PerformRemove ?? false;

        public void Remove()
        {
            RemoveAction = RemoveAction.Remove;
        }

        public void Restore()
        {
            RemoveAction = RemoveAction.DoNotRemove;
        }

        public RemoveAction RemoveAction
        {
            get { return removeAction; }
            set
            {
                Set(ref removeAction, value);
                // Bindings on Removed and NewDesignator are refreshed whenever the action changes.
                OnPropertyChanged(nameof(Removed));
                OnPropertyChanged(nameof(NewDesignator));
            }
        }

        public void Apply()
        {
            // A removed instance is dropped from its catalog item and any rename is ignored.
            // Otherwise the designator is written only when it differs, so an unchanged row raises
            // no catalog change.
            if (Removed)
            {
                itemInstance.CatalogItem.ItemInstances.Remove(itemInstance);
                bom.OnCatalogChanged();
            }
            else if (NewDesignator != itemInstance.PhysicalDesignator)
            {
                itemInstance.PhysicalDesignator = NewDesignator;
                bom.OnCatalogChanged();
            }
        }

        public void ToggleRemoved()
        {
            if (Removed)
            {
                Restore();
            }
            else
            {
                Remove();
            }
        }

        internal void UpdateErrors()
        {
            string error = null;
            // A duplicate inside the dialog takes precedence over a clash with the rest of the
            // BOM, and only one message is kept. The edited BOM item is excluded by reference, so
            // an instance's current designator is not reported as a clash.
            if (owner.Items.Any(i => i != this && i.NewDesignator == NewDesignator))
            {
                error = "Duplicate designator";
            }
            else if (bom.Items
                .Where(i => !ReferenceEquals(i, owner.BomItem))
                .Any(i => i.ComponentsFlatten
                    .Any(c => c.Parameters["Designator"].StrValue == NewDesignator)))
            {
                error = $"There is an existing component with designator '{NewDesignator}'";
            }
            // A null entry means no error; the indexer returns null both for it and for unknown
            // column names.
            errors[nameof(NewDesignator)] = error;
        }

        public string this[string columnName]
        {
            get
            {
                string result;
                return errors.TryGetValue(columnName, out result) ? result : null;
            }
        }

        public string Error { get; }
    }

    /// <summary>
    /// Closed set of two shared instances, because the constructor is private. Reference equality
    /// therefore identifies them, and All lists Remove then DoNotRemove.
    /// </summary>
    public class RemoveAction
    {
        public string Text { get; }

        private RemoveAction(bool performRemove, string text)
        {
            PerformRemove = performRemove;
            Text = text;
        }

        public bool PerformRemove { get; }

        public static RemoveAction Remove { get; } = new RemoveAction(true, "Remove");

        public static RemoveAction DoNotRemove { get; } = new RemoveAction(false, "");

        public static RemoveAction[] All { get; } = { Remove, DoNotRemove };
    }

    #endregion
}
