/*
 * Backs the dialog that chooses which allowed suppliers to use and in what order. UpdateFrom
 * builds one Item per allowed supplier from the manager's favourite list, and ApplyTo writes the
 * selection and order back to the favourite-suppliers option and asks the BOM to update. Each Item
 * holds a reference to this dialog: toggling it refreshes SelectedAll, and setting its Priority
 * moves it within Items, renumbers every item and switches on UseSuppliersOrder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Melnotro.ActiveBOM.Options;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Dialogs.Core;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm;
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server.Dialogs
{
    public class SuppliersSelectionDialogViewModel : DialogViewModelBase
    {
        public override string Title { get; } = "Set Up Part Providers";

        public SuppliersSelectionDialogViewModel(BillOfMaterials bom)
        {
            Items = new ObservableCollectionEx<Item>();
            AvailablePriorities = new ObservableCollection<int>();
            OpenPartProvidersPreferencesCommand = new DelegateCommand(() => OpenPerferences(DXP.GlobalVars.Client, "IntegratedLibrary", "Parts Providers"));
            UpdateFrom(bom.Manager);
        }

        public ObservableCollectionEx<Item> Items { get; }

        public bool SelectedAll
        {
            get
            {
                // An empty list reads as not all selected. The setter sets each item in turn, and
                // each one raises the SelectedAll change.
                return Items.Any() && Items.All(i => i.Selected);
            }
            set { Items.ForEach(i => i.Selected = value); }
        }

        private Item selectedItem;

        public Item SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                Set(ref selectedItem, value);
            }
        }

        public bool SelectionEnabled => true;

        private bool useSuppliersOrder;

        public bool UseSuppliersOrder
        {
            get { return useSuppliersOrder; }
            set { Set(ref useSuppliersOrder, value); }
        }

        public void ApplyTo(BillOfMaterials bom)
        {
            bom.Manager.Options.FavoriteSuppliers.UseSupplierOrder = UseSuppliersOrder;
            IFavoriteSuppliersOption option = bom.Manager.Options.FavoriteSuppliers;
            // An empty list is saved when order is not in use and everything is ticked, and
            // UpdateFrom reads an empty list as all selected. Example: A, B and C all ticked with
            // order off stores []; with C unticked it stores [A, B].
            option.Suppliers = UseSuppliersOrder || Items.Any(i => !i.Selected)
                ? Items.Where(i => i.Selected).Select(i => i.SupplierName).ToList()
                : new List<string>();
            bom.OnNeedUpdate();
        }

        public ObservableCollection<int> AvailablePriorities { get; }

        public ICommand OpenPartProvidersPreferencesCommand { get; }

        protected override bool Validate(out string failReason)
        {
            failReason = null;
            if (!Items.Any(i => i.Selected))
            {
                failReason = "At least one supplier must be selected.";
            }
            return failReason == null;
        }

        private static void OpenPerferences(IClient client, string server, string pageName)
        {
            var launcher = client as IProcessLauncher;
            var preferencesToActivate = $"Server={server}|PageName={pageName}";

            // Nothing is sent when the client does not implement IProcessLauncher.
            launcher?.SendMessage(new StringBuilder("Client:SetupPreferences"),
                                  new StringBuilder(preferencesToActivate),
                                  preferencesToActivate.Length,
                                  client.GetCurrentView());
        }

        public class Item : NotifyPropertyChangedBase
        {
            private readonly SuppliersSelectionDialogViewModel owner;

            public Item(string supplierName, SuppliersSelectionDialogViewModel owner)
            {
                this.owner = owner;
                SupplierName = supplierName;
            }

            private bool selected;

            public bool Selected
            {
                get { return selected; }
                set
                {
                    Set(ref selected, value);
                    owner.OnItemSelectionChanged();
                }
            }

            public string SupplierName { get; }

            private int priority;

            public int Priority
            {
                get
                {
                    return priority;
                }
                set
                {
                    // The value is 1-based and must lie between 1 and Items.Count, the range
                    // offered by AvailablePriorities, because Insert uses it as an index. After
                    // the move, every item is renumbered from its position.
                    priority = value;
                    owner.UseSuppliersOrder = true;
                    owner.Items.Remove(this);
                    owner.Items.Insert(priority - 1, this);
                    for (int i = 0; i < owner.Items.Count; i++)
                    {
                        owner.Items[i].OnOrderChanged(i);
                    }
                }
            }

            public void OnOrderChanged(int newZeroBasedPosition)
            {
                // Writes the backing field directly, so renumbering does not re-enter the moving
                // logic of the Priority setter.
                priority = newZeroBasedPosition + 1;
                OnPropertyChanged(nameof(Priority));
            }
        }

        private void OnItemSelectionChanged()
        {
            OnPropertyChanged(nameof(SelectedAll));
        }

        private void UpdateFrom(IActiveBomManager manager)
        {
            var favorite = manager.Options.FavoriteSuppliers.Suppliers.ToList();
            // An empty favourite list selects every supplier. Suppliers not in the list sort last
            // and keep their allowed order, since OrderBy is stable. Example: favourites [B, A]
            // and allowed [A, B, C] give B=1, A=2, C=3, with C unticked.
            var items = manager.AllowedSuppliers
                .Select(s => new Item(s, this) { Selected = favorite.Count == 0 || favorite.Contains(s) })
                .OrderBy(i => favorite.IndexOf(i.SupplierName).OrIf(index => index < 0, int.MaxValue))
                .ToList();
            for (int i = 0; i < items.Count; i++)
            {
                items[i].OnOrderChanged(i);
            }
            // Priorities 1 to Count are offered, matching the positions set just above.
            AvailablePriorities.Assign(Enumerable.Range(1, items.Count));
            Items.AssignBulk(items);
            UseSuppliersOrder = manager.Options.FavoriteSuppliers.UseSupplierOrder;
        }
    }
}
